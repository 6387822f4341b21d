/*
 * Code-behind that reports, after a post, the address, date and note the controls hold, and
 * whether the address changed. Address_AddressChanged only sets a flag, which ShowButton_Click
 * then reads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Elrora.Web.UI.WebControls;

namespace ElroraWeb
{
	/// <summary>
	/// Shows the values the Elrora controls read back from a post.
	/// </summary>
	public class DefaultPage : Page
	{
		protected IPAddress Address;
		protected DateDdl When;
		protected TextBox NoteBox;
		protected Label Result;

		private bool _addressChanged = false;

		protected void Address_AddressChanged( object sender, EventArgs e )
		{
			_addressChanged = true;
		}

		protected void ShowButton_Click( object sender, EventArgs e )
		{
			string date = When.Date.ToString( "yyyy-MM-dd" );
			// Encoded so that posted text shows as literal text in the label.
			Result.Text = HttpUtility.HtmlEncode( string.Format(
				"Address: {0} (changed: {1}); Date: {2}; Note: {3}",
				Address.Address, _addressChanged, date, NoteBox.Text ) );
		}
	}
}
