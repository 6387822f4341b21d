// Stand-in for Infragistics.Win.UltraWinTabControl: a tab control whose tabs show the page controls
// given to them, drawn with a Windows Forms TabControl.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The page of one tab.
	/// </summary>
	public class UltraTabPageControl : Panel
	{
	}

	/// <summary>
	/// The page whose controls all tabs share (the stand-in keeps it hidden).
	/// </summary>
	public class UltraTabSharedControlsPage : UltraTabPageControl
	{
	}

	/// <summary>
	/// A tab: its caption and its page.
	/// </summary>
	public class UltraTab
	{
		public UltraTabPageControl TabPage { get; set; }

		public string Text { get; set; }
	}

	/// <summary>
	/// The tab control.
	/// </summary>
	public class UltraTabControl : Control, ISupportInitialize
	{
		private readonly ItemCollection<UltraTab> tabs = new ItemCollection<UltraTab>();
		private readonly TabControl tabControl = new TabControl();
		private bool initializing;

		public UltraTabControl()
		{
			tabControl.Dock = DockStyle.Fill;
			tabs.Changed = Rebuild;
		}

		public ItemCollection<UltraTab> Tabs
		{
			get { return tabs; }
		}

		public UltraTabSharedControlsPage SharedControlsPage { get; set; }

		public void BeginInit()
		{
			initializing = true;
		}

		public void EndInit()
		{
			initializing = false;
			Rebuild();
		}

		/// <summary>
		/// Puts each tab's page in a tab of its own ('&amp;' marks no mnemonic on a tab, so it is dropped).
		/// </summary>
		private void Rebuild()
		{
			if (initializing)
			{
				return;
			}
			if (tabControl.Parent != this)
			{
				tabControl.Bounds = ClientRectangle;
				Controls.Add(tabControl);
			}
			if (SharedControlsPage != null)
			{
				SharedControlsPage.Visible = false;
			}
			tabControl.TabPages.Clear();
			foreach (UltraTab tab in tabs)
			{
				TabPage page = new TabPage((tab.Text ?? "").Replace("&", ""));
				if (tab.TabPage != null)
				{
					tab.TabPage.Dock = DockStyle.Fill;
					page.Controls.Add(tab.TabPage);
				}
				tabControl.TabPages.Add(page);
			}
		}
	}
}
