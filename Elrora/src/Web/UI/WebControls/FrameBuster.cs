/*
 * On the first request of a page, while Bust is true, registers a browser script that moves the
 * whole browser window to this page when it was loaded inside a frame.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using Elrora.Web.UI.Design;
using Elrora.Web.UI.Design.WebControls;
using System.Drawing;

namespace Elrora.Web.UI.WebControls
{
	[
	Designer( typeof( NonRenderingDesigner ) ),
	ToolboxBitmap( typeof( DesignCommentDesigner ), "FrameBuster.bmp" ),
	DefaultProperty( "Text" )
	]
	public class FrameBuster : Control
	{
		public FrameBuster()
		{
			Bust = true;
		}

		[
		Category( "Behavior" ),
		Description( "Indicates if the page should be busted." )
		]
		[DefaultValue( true )]
		public bool Bust
		{
			get
			{
				return (bool)ViewState[ "Bust" ];
			}
			set
			{
				ViewState[ "Bust" ] = value;
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);

			if( Bust && Page.IsPostBack == false )
			{
				// The fixed key registers the script once per page, even with several instances.
				Page.RegisterClientScriptBlock(
					"FrameBuster", 
					"<script language=\"JavaScript\">" + 
					"if( window.top != self ){" +
					"  window.top.location.replace( self.location ); " + 
					"}" +
					"</script>" );
			}
		}

	}
}
