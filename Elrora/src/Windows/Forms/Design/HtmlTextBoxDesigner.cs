/*
 * Designer for HtmlTextBox that adds nothing to the behaviour of ControlDesigner.
 */
using System.Windows.Forms.Design;

namespace Elrora.Windows.Forms.Design
{
	public class HtmlTextBoxDesigner : ControlDesigner
	{
		public HtmlTextBoxDesigner()
		{
		}
	}
}
