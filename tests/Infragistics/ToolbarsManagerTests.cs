using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Tests.Infragistics
{
	/// <summary>
	/// The toolbars manager of the stand-in, built the way the designer code builds one: a menu bar with a
	/// File menu (a button and the recent-files list), a toolbar with a button, and root tools holding the
	/// shared props, two of them under the empty key.
	/// </summary>
	public class ToolbarsManagerTests
	{
		private readonly Form form = new Form();
		private readonly UltraToolbarsManager manager = new UltraToolbarsManager(new System.ComponentModel.Container());
		private readonly UltraToolbarsDockArea topArea = new UltraToolbarsDockArea();
		private readonly UltraToolbar standard = new UltraToolbar("Standard");
		private readonly List<ToolClickEventArgs> clicks = new List<ToolClickEventArgs>();

		public ToolbarsManagerTests()
		{
			manager.BeginInit();
			manager.DockWithinContainer = form;
			UltraToolbar menuBar = new UltraToolbar("Menu");
			menuBar.IsMainMenuBar = true;
			menuBar.Tools.AddRange(new ToolBase[] { new PopupMenuTool("File") });
			standard.DockedRow = 1;
			standard.Tools.AddRange(new ToolBase[] { new ButtonTool("Save") });
			manager.Toolbars.AddRange(new UltraToolbar[] { menuBar, standard });
			PopupMenuTool file = new PopupMenuTool("File");
			ListTool recent = new ListTool("");
			recent.InstanceProps.IsFirstInGroup = true;
			file.Tools.AddRange(new ToolBase[] { new ButtonTool("Save"), recent });
			file.SharedProps.Caption = "&File";
			ButtonTool save = new ButtonTool("Save");
			save.SharedProps.Caption = "&Save";
			manager.Tools.AddRange(new ToolBase[] { file, new ButtonTool(""), save, new ListTool("") });
			manager.ToolClick += delegate(object sender, ToolClickEventArgs e) { clicks.Add(e); };
			topArea.DockedPosition = DockedPosition.Top;
			topArea.ToolbarsManager = manager;
			form.Controls.Add(topArea);
			manager.EndInit();
			form.Show();
			Application.DoEvents();
		}

		private IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				yield return item;
				if (item is ToolStripDropDownItem)
				{
					foreach (ToolStripItem child in Items(((ToolStripDropDownItem)item).DropDownItems))
					{
						yield return child;
					}
				}
			}
		}

		private IEnumerable<ToolStripItem> AllItems()
		{
			return topArea.Controls.OfType<ToolStrip>().SelectMany(strip => Items(strip.Items)).ToList();
		}

		private ToolStripItem ItemOf(string key, bool inMenu)
		{
			return AllItems().First(item => item.Tag is ToolBase && ((ToolBase)item.Tag).Key == key && (item is ToolStripMenuItem) == inMenu);
		}

		[Fact]
		public void ClickingAToolRaisesToolClickAndSharedPropsShowOnItsItems()
		{
			try
			{
				ToolStripItem button = ItemOf("Save", false);
				ToolStripItem menuItem = ItemOf("Save", true);
				Assert.Equal("&Save", button.Text);

				button.PerformClick();
				Assert.Single(clicks);
				Assert.Equal("Save", clicks[0].Tool.Key);
				Assert.Null(clicks[0].ListToolItem);

				manager.Tools["Save"].SharedProps.Enabled = false;
				Assert.False(button.Enabled);
				Assert.False(menuItem.Enabled);
				manager.Tools["Save"].SharedProps.Visible = false;
				Assert.False(button.Available);
				Assert.False(menuItem.Available);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void ASharedEmptyKeyFindsTheListToolWhoseItemsShowInTheMenuAndClick()
		{
			try
			{
				ListTool recent = manager.Tools[""] as ListTool;
				Assert.NotNull(recent);
				recent.ListToolItems.Clear();
				recent.ListToolItems.Add(null, "one.lic");
				recent.ListToolItems.Add(null, "two.lic");

				ToolStripMenuItem fileMenu = (ToolStripMenuItem)ItemOf("File", true);
				fileMenu.ShowDropDown();
				Application.DoEvents();
				List<ToolStripItem> listed = fileMenu.DropDownItems.Cast<ToolStripItem>().Where(item => item.Tag is ListToolItem).ToList();
				Assert.Equal(new[] { "one.lic", "two.lic" }, listed.Select(item => item.Text));

				listed[1].PerformClick();
				Assert.Equal("", clicks.Single().Tool.Key);
				Assert.Equal("two.lic", clicks.Single().ListToolItem.Text);
				fileMenu.HideDropDown();
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void LoadFromBinaryRestoresTheSavedToolbarLayout()
		{
			try
			{
				ToolStrip strip = topArea.Controls.OfType<ToolStrip>().Single(s => !(s is MenuStrip));
				int shownHeight = topArea.Height;
				standard.Visible = false;
				standard.DockedColumn = 3;
				Assert.False(strip.Visible);
				Assert.True(topArea.Height < shownHeight);

				MemoryStream stream = new MemoryStream();
				manager.SaveAsBinary(stream, true);
				standard.Visible = true;
				standard.DockedColumn = 0;
				Assert.True(strip.Visible);

				manager.LoadFromBinary(new MemoryStream(stream.ToArray()));
				Assert.False(standard.Visible);
				Assert.Equal(3, standard.DockedColumn);
				Assert.False(strip.Visible);
			}
			finally
			{
				form.Dispose();
			}
		}
	}
}
