/*
 * Stores the field-to-button pairs used by EventTarget and supplies the designer drop-down lists
 * for editing them. Each EventTargetEntry keeps a field ID and a target ID in view state, and the
 * collection finds an entry by field ID. The two converters list IDs from the designer's
 * container: one offers controls that handle post data, the other controls that handle postback
 * events, such as buttons.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Elrora.Web.UI.WebControls
{
	public class DataHandlerTypeConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{ 
			return true; 
		}

		public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
		{ 
			// Not exclusive, so an ID that isn't in the list may still be typed.
			return false; 
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) 
		{
			// Without a designer context no list is offered.
			if( context == null )
				return null;

			ArrayList values = new ArrayList();

			// create a blank entry
			values.Add( "" );

			foreach( object component in context.Container.Components )
			{
				if( component is System.Web.UI.IPostBackDataHandler )
				{
					if( component is System.Web.UI.HtmlControls.HtmlControl || 
						component is WebControl )
					{
						values.Add( ((Control)component).ID );
					}
				}
			}

			// Sorting keeps the blank entry first, since the empty string orders before any ID.
			values.Sort();

			return new TypeConverter.StandardValuesCollection( values );
		}
	}

	public class EventHandlerTypeConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{ 
			return true; 
		}

		public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
		{ 
			return false; 
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) 
		{
			if( context == null )
				return null;

			ArrayList values = new ArrayList();

			// create a blank entry
			values.Add( "" );

			foreach( object component in context.Container.Components )
			{
				// Unlike the converter above, this one lists postback event handlers, the controls
				// that can be clicked to submit.
				if( component is System.Web.UI.IPostBackEventHandler )
				{
					if( component is System.Web.UI.HtmlControls.HtmlControl || 
						component is WebControl )
					{
						values.Add( ((Control)component).ID );
					}
				}
			}

			values.Sort();

			return new TypeConverter.StandardValuesCollection( values );
		}
	}

	[ToolboxItem( false )]
	public class EventTargetEntry : System.Web.UI.Control
	{
		[
		NotifyParentProperty( true ),
		Description( "The control to set the event target on." ),
		TypeConverter( typeof( DataHandlerTypeConverter ) )
		]
		public string Control
		{
			get
			{
				return ViewState[ "Control" ] as string;
			}
			set
			{
				ViewState[ "Control" ] = value;
			}
		}

		[
		NotifyParentProperty( true ),
		Description( "The target button to receive the submit event." ),
		TypeConverter( typeof( EventHandlerTypeConverter ) )
		]
		public string Target
		{
			get
			{
				return ViewState[ "Target" ] as string;
			}
			set
			{
				ViewState[ "Target" ] = value;
			}
		}
	}
	
	public class EventTargetEntryCollection : CollectionBase
	{
		public EventTargetEntry this[ int index ]
		{
			get
			{
				return List[ index ] as EventTargetEntry;
			}
			set
			{
				if( List[ index ] == null )
					Add( value );
				else
					List[ index ] = value;
			}
		}

		public int IndexOf( string control )
		{
			// Linear search by exact, case-sensitive string equality; when a field is listed twice
			// the first entry wins, and -1 means there is no entry.
			for( int i=0; i<Count; ++i )
			{
				if( this[i].Control == control )
					return i;
			}

			return -1;
		}

		public void Add( EventTargetEntry entry )
		{
			List.Add( entry );
		}

		/// <summary>
		/// Builds a plain entry outside any designer host.
		/// </summary>
		public void Add( string control, string target )
		{
			EventTargetEntry entry = new EventTargetEntry();
			entry.Control = control;
			entry.Target = target;

			Add( entry );
		}
	}
}
