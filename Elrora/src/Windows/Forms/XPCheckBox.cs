using System.Windows.Forms;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Check box of the License Manager's forms; the standard control draws it.
	/// </summary>
	public class XPCheckBox : CheckBox
	{
	}
}
