/*
 * Edits an IPv4-style address as four small text boxes joined by dots, with a browser script that
 * moves focus between boxes while typing. Each part is kept as a normalized integer string.
 * Address joins the parts, and its setter splits a dotted string back into them. On postback the
 * four box values, posted under UniqueID and UniqueID plus 2, 3 and 4, are read back, and
 * AddressChanged fires if the joined address differs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using Elrora.Web.UI.Design.WebControls;
using System.Text;
using System.Collections.Specialized;

namespace Elrora.Web.UI.WebControls
{
	[ToolboxBitmap(typeof(NonRenderingDesigner), "IPAddress.bmp"),
	ValidationProperty("Address"),
	DefaultProperty("Address")]
	public class IPAddress : System.Web.UI.WebControls.WebControl, IPostBackDataHandler
	{
		public IPAddress()
		{
		}

		[
		Category("Action"),
		Description("Fired after the value of the address changes")
		]
		public event System.EventHandler AddressChanged;
		protected virtual void OnAddressChanged( System.EventArgs e )
		{
			if( AddressChanged != null )
				AddressChanged( this, e );
		}

		[
		Description("The IP address"),
		DefaultValue("")
		]
		public string Address
		{
			get
			{
				StringBuilder sb = new StringBuilder( 16 );
				// Only non-empty parts are written, and parts 2 to 4 each get a leading dot; e.g.
				// parts 10, 0, null, null give "10.0".
				if( Part1 != null && Part1 != "" )
					sb.Append( Part1 );
				if( Part2 != null && Part2 != "" )
					sb.AppendFormat( ".{0}", Part2 );
				if( Part3 != null && Part3 != "" )
					sb.AppendFormat( ".{0}", Part3 );
				if( Part4 != null && Part4 != "" )
					sb.AppendFormat( ".{0}", Part4 );

				return sb.ToString();
			}
			set
			{
				string[] parts = value.Split( new char[] { '.' } );
				// The fields are cleared directly so that parts missing from the new value don't
				// keep old ones; e.g. "10.0" leaves parts 3 and 4 null.
				_part1 = _part2 = _part3 = _part4 = null;
				if( parts.Length > 0 )
					Part1 = parts[ 0 ];

				if( parts.Length > 1 )
					Part2 = parts[ 1 ];

				if( parts.Length > 2 )
					Part3 = parts[ 2 ];

				if( parts.Length > 3 )
					Part4 = parts[ 3 ];
			}
		}

		private string _part1 = null;
		protected string Part1
		{
			get
			{
				return _part1;
			}
			set
			{
				// Convert.ToInt32 normalizes the text, e.g. "007" becomes "7". Text that fails to
				// convert is ignored and the part keeps its previous value, while a null string
				// converts to 0.
				try
				{
					_part1 = Convert.ToInt32( value ).ToString();
				}
				catch
				{
				}
			}
		}

		private string _part2 = null;
		protected string Part2
		{
			get
			{
				return _part2;
			}
			set
			{
				try
				{
					_part2 = Convert.ToInt32( value ).ToString();
				}
				catch
				{
				}
			}
		}
		private string _part3 = null;
		protected string Part3
		{
			get
			{
				return _part3;
			}
			set
			{
				try
				{
					_part3 = Convert.ToInt32( value ).ToString();
				}
				catch
				{
				}
			}
		}
		private string _part4 = null;
		protected string Part4
		{
			get
			{
				return _part4;
			}
			set
			{
				try
				{
					_part4 = Convert.ToInt32( value ).ToString();
				}
				catch
				{
				}
			}
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection values)
		{
			string oldAddress = Address;

			// Cleared first, as in the Address setter, so an emptied or non-numeric box posts as empty.
			_part1 = _part2 = _part3 = _part4 = null;
			Part1 = values[postDataKey];
			Part2 = values[postDataKey+"2"];
			Part3 = values[postDataKey+"3"];
			Part4 = values[postDataKey+"4"];
				
			// Returning true makes the page call RaisePostDataChangedEvent later, which raises
			// AddressChanged.
			return oldAddress != Address;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
			OnAddressChanged( EventArgs.Empty );
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);

			// A fixed key lets several instances on a page share one copy of the script. On key-up
			// the script ignores Tab, cuts the box at a typed dot and moves to the next box, moves
			// on after three digits, and moves back to the previous box when the box is emptied.
			Page.RegisterClientScriptBlock(
				"Elrora.Web.UI.WebControls.IPAddress",
				@"
<script language=""JavaScript"">
function xheoweb_ipAddress( evt, control, next, prev )
{
	if( ( evt.which && evt.which == 9 ) || evt.keyCode == 9 )
		return;

	if( control.value.indexOf( '.' ) > -1 )
	{
		control.value = control.value.substring( 0, control.value.indexOf( '.' ) );
		if( control.value.length > 0 && next != null )
			next.focus();
	}
	else
	{
		if( control.value.length == 3 && next != null )
			next.focus();
		else if( control.value.length == 0 && prev != null )
			prev.focus();
	}
} 
</script>" );
			// Registering ensures LoadPostData is called on each postback.
			Page.RegisterRequiresPostBack( this );
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// id and name are removed so the copied attributes don't clash with the ones written
			// for each box below.
			Attributes.Remove( "id" );
			Attributes.Remove( "name" );

			Attributes.AddAttributes( writer );
			writer.AddAttribute( "id", ClientID );
			writer.AddAttribute( "name", UniqueID );
			writer.AddAttribute( "maxlength", "3" );
			writer.AddAttribute( "size", "1" );
			writer.AddAttribute( "value", _part1 );
			writer.AddAttribute( "onFocus", "select()" );
			// Each box's handler names the box itself, the next box and the previous box by id;
			// the first box has no previous and the last no next.
			writer.AddAttribute( "onKeyUp", string.Format( "xheoweb_ipAddress( event, {0}, {0}2, null );", ClientID ) );
			writer.AddStyleAttribute( "width", "30px" );
			
			writer.RenderBeginTag( "input" );
			writer.RenderEndTag();

			writer.Write( "." );

			Attributes.AddAttributes( writer );
			writer.AddAttribute( "id", ClientID + "2" );
			writer.AddAttribute( "name", UniqueID + "2" );
			writer.AddAttribute( "maxlength", "3" );
			writer.AddAttribute( "size", "1" );
			writer.AddAttribute( "value", _part2 );
			writer.AddAttribute( "onFocus", "select()" );
			writer.AddAttribute( "onKeyUp", string.Format( "xheoweb_ipAddress( event, {0}2, {0}3, {0} );", ClientID ) );
			writer.AddStyleAttribute( "width", "30px" );
			
			writer.RenderBeginTag( "input" );
			writer.RenderEndTag();

			writer.Write( "." );
			
			Attributes.AddAttributes( writer );
			writer.AddAttribute( "id", ClientID + "3" );
			writer.AddAttribute( "name", UniqueID + "3" );
			writer.AddAttribute( "maxlength", "3" );
			writer.AddAttribute( "size", "1" );
			writer.AddAttribute( "value", _part3 );
			writer.AddAttribute( "onFocus", "select()" );
			writer.AddAttribute( "onKeyUp", string.Format( "xheoweb_ipAddress( event, {0}3, {0}4, {0}2 );", ClientID ) );
			writer.AddStyleAttribute( "width", "30px" );
			
			writer.RenderBeginTag( "input" );
			writer.RenderEndTag();

			writer.Write( "." );
			
			Attributes.AddAttributes( writer );
			writer.AddAttribute( "id", ClientID + "4" );
			writer.AddAttribute( "name", UniqueID + "4" );
			writer.AddAttribute( "maxlength", "3" );
			writer.AddAttribute( "size", "1" );
			writer.AddAttribute( "value", _part4 );
			writer.AddAttribute( "onFocus", "select()" );
			writer.AddAttribute( "onKeyUp", string.Format( "xheoweb_ipAddress( event, {0}4, null, {0}3 );", ClientID ) );
			writer.AddStyleAttribute( "width", "30px" );
			
			writer.RenderBeginTag( "input" );
			writer.RenderEndTag();
		}
	}
}
