using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Xunit;

namespace Tests.Infragistics
{
	/// <summary>
	/// The dock manager of the stand-in, built the way the designer code builds one: a control in a
	/// dockable window in a docking area on the left of the form, and the pane naming that control.
	/// </summary>
	public class DockManagerTests
	{
		private readonly Form form = new Form();
		private readonly UltraDockManager manager = new UltraDockManager();
		private readonly WindowDockingArea area = new WindowDockingArea();
		private readonly DockableWindow window = new DockableWindow();
		private readonly TextBox content = new TextBox();

		public DockManagerTests()
		{
			DockAreaPane areaPane = new DockAreaPane(DockedLocation.DockedLeft, Guid.NewGuid());
			DockableControlPane pane = new DockableControlPane(Guid.NewGuid(), Guid.Empty, -1, Guid.Empty, 0);
			manager.BeginInit();
			pane.Control = content;
			pane.Key = "Tasks";
			pane.Text = "Tasks";
			areaPane.Panes.AddRange(new DockablePaneBase[] { pane });
			manager.DockAreas.AddRange(new DockAreaPane[] { areaPane });
			manager.HostControl = form;
			window.Controls.Add(content);
			window.Owner = manager;
			area.Controls.Add(window);
			area.Dock = DockStyle.Left;
			area.Owner = manager;
			form.Controls.Add(area);
			manager.EndInit();
			form.Show();
			Application.DoEvents();
		}

		[Fact]
		public void PaneFromKeyFindsThePaneThatClosesAndShows()
		{
			try
			{
				DockableControlPane pane = manager.PaneFromKey("Tasks") as DockableControlPane;
				Assert.Same(content, pane.Control);
				Assert.Null(manager.PaneFromKey("Other"));
				Assert.True(content.Visible);

				Label close = window.Controls.OfType<Panel>().Single().Controls.OfType<Label>().Single(label => label.Text == "x");
				close.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(close, new object[] { EventArgs.Empty });
				Assert.True(pane.Closed);
				Assert.False(area.Visible);

				pane.Show();
				pane.Activate();
				Assert.False(pane.Closed);
				Assert.True(area.Visible);
				Assert.True(content.Visible);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void LoadFromBinaryRestoresAClosedPane()
		{
			try
			{
				DockableControlPane pane = (DockableControlPane)manager.PaneFromKey("Tasks");
				pane.Close();
				MemoryStream stream = new MemoryStream();
				manager.SaveAsBinary(stream);
				pane.Show();

				manager.LoadFromBinary(new MemoryStream(stream.ToArray()));
				Assert.True(pane.Closed);
				Assert.False(area.Visible);
			}
			finally
			{
				form.Dispose();
			}
		}
	}
}
