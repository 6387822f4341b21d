// Stand-in for Infragistics.Win.Misc: the UltraButton, here a plain Windows Forms button.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A push button.
	/// </summary>
	public class UltraButton : Button
	{
	}
}
