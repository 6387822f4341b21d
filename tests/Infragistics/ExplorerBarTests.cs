using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinStatusBar;
using Xunit;

namespace Tests.Infragistics
{
	/// <summary>
	/// The explorer bar and status bar of the stand-in.
	/// </summary>
	public class ExplorerBarTests
	{
		[Fact]
		public void ClickingAnItemRaisesItemClickAndAFoldedGroupHidesItsItems()
		{
			using (Form form = new Form())
			{
				UltraExplorerBar bar = new UltraExplorerBar();
				UltraExplorerBarGroup group = new UltraExplorerBarGroup();
				UltraExplorerBarItem open = new UltraExplorerBarItem();
				open.Key = "Open";
				open.Text = "Open";
				bar.BeginInit();
				group.Items.AddRange(new UltraExplorerBarItem[] { new UltraExplorerBarItem(), open });
				group.Text = "Licenses";
				bar.Groups.AddRange(new UltraExplorerBarGroup[] { group });
				List<string> clicked = new List<string>();
				bar.ItemClick += delegate(object sender, ItemEventArgs e) { clicked.Add(e.Item.Key); };
				form.Controls.Add(bar);
				bar.EndInit();
				form.Show();
				Application.DoEvents();

				Button button = bar.Controls.OfType<Button>().Single(b => b.Tag == open);
				button.PerformClick();
				Assert.Equal(new[] { "Open" }, clicked);

				Label header = bar.Controls.OfType<Label>().Single();
				header.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(header, new object[] { EventArgs.Empty });
				Assert.False(button.Visible);
			}
		}

		[Fact]
		public void AProgressOutsideItsRangeShowsAtTheNearestEnd()
		{
			using (Form form = new Form())
			{
				UltraStatusBar statusBar = new UltraStatusBar();
				UltraStatusPanel progress = new UltraStatusPanel();
				progress.Style = PanelStyle.Progress;
				statusBar.Panels.AddRange(new UltraStatusPanel[] { new UltraStatusPanel(), progress });
				form.Controls.Add(statusBar);

				ProgressBarInfo info = statusBar.Panels[1].ProgressBarInfo;
				info.Maximum = 50;
				info.Value = -1;
				ToolStripProgressBar bar = statusBar.Items.OfType<ToolStripProgressBar>().Single();
				Assert.Equal(0, bar.Value);
				info.Value = 80;
				Assert.Equal(50, bar.Value);
			}
		}
	}
}
