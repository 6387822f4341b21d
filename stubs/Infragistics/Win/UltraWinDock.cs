// Stand-in for Infragistics.Win.UltraWinDock: the dock manager. Each pane's control sits in a window with
// a caption (its text and a close button) inside a docking area along a side of the host; the area's inner
// edge drags to resize it. Panes close, show and activate, are found by key, and their layout (closed or
// not, area size) saves and loads. The stand-in keeps every pane pinned (no auto-hide, no floating windows).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Where an area of panes sits.
	/// </summary>
	public enum DockedLocation
	{
		Floating,
		DockedLeft,
		DockedRight,
		DockedBottom
	}

	/// <summary>
	/// How an area arranges its panes.
	/// </summary>
	public enum ChildPaneStyle
	{
		TabGroup
	}

	/// <summary>
	/// How fast panes slide.
	/// </summary>
	public enum AnimationSpeed
	{
		Fastest
	}

	/// <summary>
	/// How a dragged pane is drawn.
	/// </summary>
	public enum DragWindowStyle
	{
		Layered
	}

	/// <summary>
	/// A pane: an area of panes or a pane holding a control.
	/// </summary>
	public abstract class DockablePaneBase
	{
		public string Key { get; set; }

		public string Text { get; set; }

		public Size Size { get; set; }

		public bool Closed { get; internal set; }
	}

	/// <summary>
	/// An area of panes docked at one side of the host.
	/// </summary>
	public class DockAreaPane : DockablePaneBase
	{
		private readonly ItemCollection<DockablePaneBase> panes = new ItemCollection<DockablePaneBase>();
		internal readonly DockedLocation DockedLocation;

		public DockAreaPane(DockedLocation location, Guid id)
		{
			DockedLocation = location;
		}

		public ChildPaneStyle ChildPaneStyle { get; set; }

		public Point FloatingLocation { get; set; }

		public ItemCollection<DockablePaneBase> Panes
		{
			get { return panes; }
		}
	}

	/// <summary>
	/// A pane holding a control.
	/// </summary>
	public class DockableControlPane : DockablePaneBase
	{
		internal DockableWindow Window;

		public DockableControlPane(Guid id, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex)
		{
		}

		public Control Control { get; set; }

		public Rectangle OriginalControlBounds { get; set; }

		/// <summary>
		/// Panes of the stand-in stay pinned.
		/// </summary>
		public bool Pinned
		{
			get { return true; }
		}

		public void Show()
		{
			SetClosed(false);
		}

		public void Close()
		{
			SetClosed(true);
		}

		/// <summary>
		/// Shows the pane and gives its control the focus.
		/// </summary>
		public void Activate()
		{
			SetClosed(false);
			if (Control != null)
			{
				Control.Focus();
			}
		}

		/// <summary>
		/// Slides an unpinned pane out; pinned panes (all of the stand-in's) are just activated.
		/// </summary>
		public void Flyout()
		{
			Activate();
		}

		/// <summary>
		/// Shows or hides the pane's window, and its docking area when no pane of it stays open.
		/// </summary>
		internal void SetClosed(bool closed)
		{
			Closed = closed;
			if (Window == null)
			{
				return;
			}
			Window.Visible = !closed;
			WindowDockingArea area = Window.Parent as WindowDockingArea;
			if (area != null)
			{
				bool open = false;
				foreach (Control child in area.Controls)
				{
					DockableWindow window = child as DockableWindow;
					open |= window != null && window.Pane != null && !window.Pane.Closed;
				}
				area.Visible = open;
			}
		}
	}

	/// <summary>
	/// The window that shows a pane: a caption over the pane's control.
	/// </summary>
	public class DockableWindow : Control
	{
		internal DockableControlPane Pane;

		public UltraDockManager Owner { get; set; }

		/// <summary>
		/// Takes the pane's control and puts a caption with the pane's text and a close button above it.
		/// </summary>
		internal void Attach(DockableControlPane pane)
		{
			Pane = pane;
			pane.Window = this;
			Dock = DockStyle.Fill;
			pane.Control.Dock = DockStyle.Fill;
			Panel caption = new Panel();
			caption.Dock = DockStyle.Top;
			caption.Height = 18;
			caption.BackColor = SystemColors.InactiveCaption;
			Label title = new Label();
			title.Text = pane.Text;
			title.ForeColor = SystemColors.InactiveCaptionText;
			title.TextAlign = ContentAlignment.MiddleLeft;
			title.Dock = DockStyle.Fill;
			Label close = new Label();
			close.Text = "x";
			close.ForeColor = SystemColors.InactiveCaptionText;
			close.TextAlign = ContentAlignment.MiddleCenter;
			close.Cursor = Cursors.Hand;
			close.Dock = DockStyle.Right;
			close.Width = 18;
			close.Click += delegate { pane.Close(); };
			caption.Controls.Add(title);
			caption.Controls.Add(close);
			Controls.Add(caption);
		}
	}

	/// <summary>
	/// An area along a side of the host holding pane windows; its inner edge drags to resize it.
	/// </summary>
	public class WindowDockingArea : Control
	{
		private const int Edge = 5;
		private Point dragStart;
		private Size dragSize;
		private bool dragging;

		public UltraDockManager Owner { get; set; }

		internal void Attach()
		{
			switch (Dock)
			{
				case DockStyle.Left:
					Padding = new Padding(0, 0, Edge, 0);
					break;
				case DockStyle.Right:
					Padding = new Padding(Edge, 0, 0, 0);
					break;
				case DockStyle.Top:
					Padding = new Padding(0, 0, 0, Edge);
					break;
				case DockStyle.Bottom:
					Padding = new Padding(0, Edge, 0, 0);
					break;
			}
			Cursor = Dock == DockStyle.Left || Dock == DockStyle.Right ? Cursors.VSplit : Cursors.HSplit;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			dragging = e.Button == MouseButtons.Left;
			dragStart = MousePosition;
			dragSize = Size;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!dragging)
			{
				return;
			}
			int dx = MousePosition.X - dragStart.X;
			int dy = MousePosition.Y - dragStart.Y;
			switch (Dock)
			{
				case DockStyle.Left:
					Width = Math.Max(Edge * 4, dragSize.Width + dx);
					break;
				case DockStyle.Right:
					Width = Math.Max(Edge * 4, dragSize.Width - dx);
					break;
				case DockStyle.Top:
					Height = Math.Max(Edge * 4, dragSize.Height + dy);
					break;
				case DockStyle.Bottom:
					Height = Math.Max(Edge * 4, dragSize.Height - dy);
					break;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			dragging = false;
		}
	}

	/// <summary>
	/// Where unpinned panes show their tabs (the stand-in pins every pane, so it stays empty).
	/// </summary>
	public class UnpinnedTabArea : Control
	{
		public UltraDockManager Owner { get; set; }
	}

	/// <summary>
	/// Where an unpinned pane slides out (the stand-in pins every pane, so it stays empty).
	/// </summary>
	public class AutoHideControl : Control
	{
		public UltraDockManager Owner { get; set; }
	}

	/// <summary>
	/// The dock manager.
	/// </summary>
	public class UltraDockManager : Component, ISupportInitialize
	{
		private readonly ItemCollection<DockAreaPane> dockAreas = new ItemCollection<DockAreaPane>();

		public UltraDockManager()
		{
		}

		public UltraDockManager(IContainer container)
		{
			container.Add(this);
		}

		public AnimationSpeed AnimationSpeed { get; set; }

		public UIElementButtonStyle CaptionButtonStyle { get; set; }

		public ItemCollection<DockAreaPane> DockAreas
		{
			get { return dockAreas; }
		}

		public DragWindowStyle DragWindowStyle { get; set; }

		public Control HostControl { get; set; }

		public bool SupportThemes { get; set; }

		public void BeginInit()
		{
		}

		/// <summary>
		/// Puts each pane's control in a window in a docking area at its side of the host, using the window
		/// and area the designer code already made where there is one.
		/// </summary>
		public void EndInit()
		{
			foreach (DockAreaPane areaPane in dockAreas)
			{
				foreach (DockablePaneBase child in areaPane.Panes)
				{
					DockableControlPane pane = child as DockableControlPane;
					if (pane == null || pane.Control == null || pane.Window != null)
					{
						continue;
					}
					DockableWindow window = pane.Control.Parent as DockableWindow;
					if (window == null && HostControl != null && areaPane.DockedLocation != DockedLocation.Floating)
					{
						WindowDockingArea area = new WindowDockingArea();
						area.Owner = this;
						area.Dock = areaPane.DockedLocation == DockedLocation.DockedLeft ? DockStyle.Left : areaPane.DockedLocation == DockedLocation.DockedRight ? DockStyle.Right : DockStyle.Bottom;
						area.Size = areaPane.Size;
						window = new DockableWindow();
						window.Owner = this;
						window.Controls.Add(pane.Control);
						area.Controls.Add(window);
						HostControl.Controls.Add(area);
						HostControl.Controls.SetChildIndex(area, 0);
					}
					if (window != null)
					{
						window.Attach(pane);
						WindowDockingArea parent = window.Parent as WindowDockingArea;
						if (parent != null)
						{
							parent.Attach();
						}
					}
				}
			}
		}

		/// <summary>
		/// The first pane with the key, or null.
		/// </summary>
		public DockablePaneBase PaneFromKey(string key)
		{
			foreach (DockableControlPane pane in ControlPanes())
			{
				if (pane.Key == key)
				{
					return pane;
				}
			}
			return null;
		}

		/// <summary>
		/// Writes each pane's key, whether it is closed and the size of its docking area.
		/// </summary>
		public void SaveAsBinary(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream, System.Text.Encoding.UTF8, true);
			List<DockableControlPane> panes = ControlPanes();
			writer.Write(panes.Count);
			foreach (DockableControlPane pane in panes)
			{
				Control area = pane.Window == null ? null : pane.Window.Parent;
				writer.Write(pane.Key ?? "");
				writer.Write(pane.Closed);
				writer.Write(area == null ? 0 : area.Width);
				writer.Write(area == null ? 0 : area.Height);
			}
			writer.Flush();
		}

		/// <summary>
		/// Restores what SaveAsBinary wrote, pane by pane in the same order (a pane whose key differs is left).
		/// </summary>
		public void LoadFromBinary(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream, System.Text.Encoding.UTF8, true);
			List<DockableControlPane> panes = ControlPanes();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				string key = reader.ReadString();
				bool closed = reader.ReadBoolean();
				Size size = new Size(reader.ReadInt32(), reader.ReadInt32());
				if (i >= panes.Count || (panes[i].Key ?? "") != key)
				{
					continue;
				}
				Control area = panes[i].Window == null ? null : panes[i].Window.Parent as WindowDockingArea;
				if (area != null && size.Width > 0 && size.Height > 0)
				{
					area.Size = size;
				}
				panes[i].SetClosed(closed);
			}
		}

		private List<DockableControlPane> ControlPanes()
		{
			List<DockableControlPane> panes = new List<DockableControlPane>();
			foreach (DockAreaPane area in dockAreas)
			{
				foreach (DockablePaneBase pane in area.Panes)
				{
					if (pane is DockableControlPane)
					{
						panes.Add((DockableControlPane)pane);
					}
				}
			}
			return panes;
		}
	}
}
