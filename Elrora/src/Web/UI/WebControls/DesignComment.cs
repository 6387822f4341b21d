/*
 * Holds a piece of text written in the tag's inner markup and writes it to the page as an HTML
 * comment only when Output is true; otherwise it renders nothing. Before writing, the text is used
 * as a format string with the parent control as {0} and the parent's ID as {1}.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using Elrora.Web.UI.Design.WebControls;

namespace Elrora.Web.UI.WebControls
{
	[
	DesignerAttribute( typeof( DesignCommentDesigner ) ),
	ToolboxData("<{0}:DesignComment ID='DesignComment1' runat='server'></{0}:DesignComment>"),
	DefaultProperty("Text"),
	ToolboxBitmap( typeof( DesignCommentDesigner ), "DesignComment.bmp" )
	]
	public class DesignComment : Control
	{
		private string _text = "";
		private bool _output = false;

		[
		Category("Appearance"),
		Bindable(false),
		DefaultValue(""),
		Description("The text to display in the comment"),
		PersistenceMode(PersistenceMode.InnerDefaultProperty)
		]
		public string Text
		{
			get
			{
				return _text;
			}

			set
			{
				// Surrounding whitespace is trimmed, so the rendered comment has only the single
				// spaces that Render adds.
				_text = value.Trim();
			}
		}

		[
		Category("Behavior"),
		Bindable( false ),
		Description( "True if the control should render HTML comments into the output stream." ),
		DefaultValue( false ) 
		]
		public bool Output
		{
			get
			{
				return _output;
			}
			set
			{
				_output = value;
			}
		}

		protected override void AddParsedSubObject(object obj)
		{
			if( obj is LiteralControl )
			{
				Text = ((LiteralControl)obj).Text;
			}
		}

		protected override void Render(HtmlTextWriter output)
		{
			if( Output )
			{
				output.WriteLine( string.Format( "<!-- {0} -->", GetRenderText() ) );
			}
		}

		public virtual string GetRenderText()
		{
			// E.g. Text "In {1}" under a parent with ID "Panel1" renders as <!-- In Panel1 -->.
			return string.Format( Text, Parent, Parent.ID );
		}
	}
}
