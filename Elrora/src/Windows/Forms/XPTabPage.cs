using System.Windows.Forms;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Tab page of the License Manager's forms; the standard control draws it.
	/// </summary>
	public class XPTabPage : TabPage
	{
	}
}
