/*
 * Makes pressing Enter in a form field click a chosen button in the browser. Each field is paired
 * with a target by an entry in Targets, or else falls back to DefaultTarget. At init the control
 * hooks PreRender on the fields, and each field's PreRender then resolves its target and adds an
 * onkeypress script to that field. At design time it also acts as an extender provider, so
 * qualifying controls show an EventTarget property whose setter adds an entry. It renders no
 * markup of its own.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection.Emit;
using System.Web.UI;
using System.Web.UI.WebControls;
using Elrora.Web.UI.Design.WebControls;

namespace Elrora.Web.UI.WebControls
{
	[
	ParseChildren( true, "Targets" ),
	PersistChildren( false ),
	DefaultProperty("Targets"),
	Designer( typeof( NonRenderingDesigner ) ),
	ToolboxBitmap( typeof( NonRenderingDesigner ), "EventTarget.bmp" ),
	ProvideProperty( "EventTarget", typeof( Control ) )
	]
	public class EventTarget : Control, IExtenderProvider
	{
		private EventTargetEntryCollection _targets = 
			new EventTargetEntryCollection();

		public EventTarget()
		{

		}

		[
		PersistenceMode( PersistenceMode.InnerDefaultProperty ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
		NotifyParentProperty( true )
		]
		public EventTargetEntryCollection Targets
		{
			get
			{
				return _targets;
			}
		}

		[
		Category( "Behavior" ),
		DescriptionAttribute( "The default target for controls that do not have an explicit target set." ),
		TypeConverter( typeof( EventHandlerTypeConverter ) )
		]
		public string DefaultTarget
		{
			get
			{
				return ViewState[ "DefaultTarget" ] as string;
						
			}
			set
			{
				ViewState[ "DefaultTarget" ] = value;
			}
		}

		/// <summary>
		/// A control qualifies only if it handles post data and is also an HTML or web control,
		/// which is the same test AttachToControls uses.
		/// </summary>
		public bool CanExtend( object control )
		{
			if( control is IPostBackDataHandler )
			{
				if( control is System.Web.UI.HtmlControls.HtmlControl || 
					control is WebControl )
				{
					return true;
				}
			}
			
			return false;
		}

		[
		DescriptionAttribute( "The control that should be the EventTarget when the enter key is used on the control." ),
		DefaultValue( (string)null )
		]
		public Control GetEventTarget( Control control )
		{
			// Entries are matched on the field's ID, and a field without an entry uses
			// DefaultTarget.
			int index = Targets.IndexOf( control.ID );
			if( index == -1 )
				return WebUtility.FindControlRecursiveInverse( control, DefaultTarget );
			else
				return WebUtility.FindControlRecursiveInverse( control, Targets[ index ].Target );
		}

		public void SetEventTarget( Control control, IPostBackEventHandler target )
		{
			EventTargetEntry entry = null;
			IDesignerHost host = null;
			IDesigner designer = null;

			// At design time the entry is created through the designer host, so it becomes a sited
			// component with designer defaults; without a host a plain entry is made.
			if( Site != null )
				host = Site.GetService( typeof(IDesignerHost) ) as IDesignerHost;

			if( host != null )
			{
				entry = host.CreateComponent( typeof(EventTargetEntry) ) as EventTargetEntry;
				designer = host.GetDesigner( entry );
				((ComponentDesigner)designer).OnSetComponentDefaults();
			}

			if( entry == null )
				entry = new EventTargetEntry();

			// set the entry
			entry.Control = control.ID;
			entry.Target = ((Control)target).ID;

			Targets.Add( entry );
		}

		private void Control_PreRender( object sender, System.EventArgs e )
		{
			System.Web.UI.AttributeCollection attributes = null;
			Control webControl = sender as Control;

			Control target = GetEventTarget( webControl );
			
			if( webControl is System.Web.UI.HtmlControls.HtmlControl )
				attributes = ((System.Web.UI.HtmlControls.HtmlControl)webControl).Attributes;
			else if( webControl is WebControl )
				attributes = ((WebControl)webControl).Attributes;
			else
				// get outta here
				return;

			// The script is added once: an onkeypress handler that already tests for key 13 is
			// left alone, and any other existing handler is kept in front of the new code.
			if( attributes[ "onkeypress" ] == null || attributes[ "onkeypress" ].IndexOf( "== 13" ) == -1 )
			{
				// Netscape reports the key in event.which and cancels with return false; other
				// browsers use event.keyCode and event.returnValue.
				if( Page.Request.Browser.Browser == "Netscape" )
				{
					attributes[ "onkeypress" ] = string.Format( 
						"{0};if( event.which == 13 ){{ {1}.click();return false; }}",
						attributes[ "onkeypress" ],
						target.ClientID );
				}
				else
				{
					attributes[ "onkeypress" ] = string.Format(
						"{0};if( event.keyCode == 13 ){{ {1}.click();event.returnValue = false; }}",
						attributes[ "onkeypress" ],
						target.ClientID );
				}
			}
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit (e);


			// With a DefaultTarget, every qualifying control in the page tree is hooked, and
			// listed entries still override the default for their own fields. Without one, only
			// the fields named in Targets are hooked, and names that aren't found are skipped.
			if( DefaultTarget != null && DefaultTarget.Length > 0 )
			{
				AttachToControls( Page.Controls );
			}
			else
			{
				foreach( EventTargetEntry entry in Targets )
				{
					Control control = WebUtility.FindControlRecursive( Page, entry.Control );
					if( control != null )
						control.PreRender += new EventHandler( Control_PreRender );
				}
			}
		}

		private void AttachToControls( System.Web.UI.ControlCollection controls )
		{
			foreach( Control control in controls )
			{
				if( control is IPostBackDataHandler )
				{
					if( control is System.Web.UI.HtmlControls.HtmlControl || 
						control is WebControl )
					{
						control.PreRender += new EventHandler( Control_PreRender );
					}
				}

				if( control.HasControls() )
					AttachToControls( control.Controls );
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{

		}
	}
}
