// Stand-in for Infragistics.Win.UltraWinTabbedMdi: the tabbed MDI manager. The stand-in leaves the MDI
// children as ordinary MDI windows of their parent (the Window menu lists and arranges them).
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// Manages the MDI children of a form.
	/// </summary>
	public class UltraTabbedMdiManager : Component, ISupportInitialize
	{
		public Form MdiParent { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
