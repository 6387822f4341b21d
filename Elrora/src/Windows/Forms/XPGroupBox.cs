using System.Windows.Forms;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Group box of the License Manager's forms; the standard control draws it.
	/// </summary>
	public class XPGroupBox : GroupBox
	{
	}
}
