using System;
using System.Web;
using System.Web.UI;

namespace Elrora.Web.UI.Design
{
	/// <summary>
	/// Builds the boxes the designers show in place of controls that render nothing visible.
	/// </summary>
	public sealed class DesignTimeHtml
	{
		private DesignTimeHtml()
		{
		}

		/// <summary>
		/// A grey box naming the control, followed by the text (HTML encoded) when there is some.
		/// </summary>
		public static string CreateBox( Control control, string text )
		{
			string html = string.Format(
				"<span style=\"border: solid 1px gray; background-color: #EEEEEE; font: 8pt Tahoma; padding: 2px\"><b>{0}</b> - {1}",
				control.GetType().Name,
				HttpUtility.HtmlEncode( control.ID ) );

			if( text != null && text.Length > 0 )
				html += ": " + HttpUtility.HtmlEncode( text );

			return html + "</span>";
		}
	}
}
