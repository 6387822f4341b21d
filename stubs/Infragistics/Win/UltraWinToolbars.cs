// Stand-in for Infragistics.Win.UltraWinToolbars: the toolbars manager. It draws its toolbars into the dock
// areas that name it (the main menu bar as a MenuStrip, the others as ToolStrips, placed by row and column),
// builds popup menus, list tools (one item per list item) and the MDI window list, raises ToolClick when a
// tool or list item is clicked, applies SharedProps (Caption, Enabled, Visible) at once, and saves and loads
// the toolbars' layout (row, column, shown or hidden). A right click on a dock area lists the toolbars that
// may be hidden. Tools placed on a toolbar or menu share the SharedProps of the manager's tool of the same
// key and kind. Keys may repeat (the empty one does).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The side a dock area sits on.
	/// </summary>
	public enum DockedPosition
	{
		Top,
		Left,
		Right,
		Bottom
	}

	/// <summary>
	/// The look of the toolbars.
	/// </summary>
	public enum ToolbarStyle
	{
		OfficeXP,
		Office2003
	}

	/// <summary>
	/// Whether an MDI window list shows a command.
	/// </summary>
	public enum MdiWindowListCommandDisplayStyle
	{
		Hide,
		DisplayOnMenu
	}

	/// <summary>
	/// How a toolbar's grab handle is drawn.
	/// </summary>
	public enum GrabHandleStyle
	{
		Default,
		None
	}

	/// <summary>
	/// What the tools of one key share: caption, state, images and sizes.
	/// </summary>
	public class SharedProps
	{
		private string caption = "";
		private bool enabled = true;
		private bool visible = true;
		private readonly AppearanceHolder appearancesSmall = new AppearanceHolder();
		private readonly AppearanceHolder appearancesLarge = new AppearanceHolder();
		internal readonly List<ToolStripItem> Items = new List<ToolStripItem>();

		public string Caption
		{
			get { return caption; }
			set { caption = value ?? ""; Apply(); }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; Apply(); }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Apply(); }
		}

		public string Category { get; set; }

		public int MergeOrder { get; set; }

		public Shortcut Shortcut { get; set; }

		public AppearanceHolder AppearancesSmall
		{
			get { return appearancesSmall; }
		}

		public AppearanceHolder AppearancesLarge
		{
			get { return appearancesLarge; }
		}

		public int MinWidth { get; set; }

		public bool Spring { get; set; }

		public int Width { get; set; }

		/// <summary>
		/// Shows the caption and state on every item drawn for the tools of this key (a text box keeps its text).
		/// </summary>
		internal void Apply()
		{
			foreach (ToolStripItem item in Items)
			{
				if (!(item is ToolStripTextBox))
				{
					item.Text = caption;
				}
				item.Enabled = enabled;
				item.Available = visible;
			}
		}
	}

	/// <summary>
	/// What belongs to one placement of a tool.
	/// </summary>
	public class InstanceProps
	{
		public bool IsFirstInGroup { get; set; }
	}

	/// <summary>
	/// A tool: a root tool of the manager, or its placement on a toolbar or menu (same key).
	/// </summary>
	public abstract class ToolBase
	{
		private readonly string key;
		private readonly SharedProps sharedProps = new SharedProps();
		private readonly InstanceProps instanceProps = new InstanceProps();
		internal ToolBase Root;

		protected ToolBase(string key)
		{
			this.key = key;
		}

		public string Key
		{
			get { return key; }
		}

		/// <summary>
		/// The props shared with the manager's tool of this key and kind.
		/// </summary>
		public SharedProps SharedProps
		{
			get { return Root != null && Root != this ? Root.SharedProps : sharedProps; }
		}

		public InstanceProps InstanceProps
		{
			get { return instanceProps; }
		}
	}

	/// <summary>
	/// A button.
	/// </summary>
	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key)
		{
		}
	}

	/// <summary>
	/// A menu of tools.
	/// </summary>
	public class PopupMenuTool : ToolBase
	{
		private readonly ToolsCollection tools = new ToolsCollection();

		public PopupMenuTool(string key) : base(key)
		{
		}

		public ToolsCollection Tools
		{
			get { return tools; }
		}
	}

	/// <summary>
	/// A text box.
	/// </summary>
	public class TextBoxTool : ToolBase
	{
		private string text = "";

		public TextBoxTool(string key) : base(key)
		{
		}

		/// <summary>
		/// The text, shared with the manager's tool of this key and shown in each of its boxes.
		/// </summary>
		public string Text
		{
			get { return Root != null && Root != this ? ((TextBoxTool)Root).Text : text; }
			set
			{
				if (Root != null && Root != this)
				{
					((TextBoxTool)Root).Text = value;
					return;
				}
				text = value ?? "";
				foreach (ToolStripItem item in SharedProps.Items)
				{
					if (item is ToolStripTextBox && item.Text != text)
					{
						item.Text = text;
					}
				}
			}
		}
	}

	/// <summary>
	/// An item of a list tool.
	/// </summary>
	public class ListToolItem
	{
		public ListToolItem(string key, string text)
		{
			Key = key;
			Text = text;
		}

		public string Key { get; private set; }

		public string Text { get; private set; }
	}

	/// <summary>
	/// The items of a list tool.
	/// </summary>
	public class ListToolItemsCollection : ItemCollection<ListToolItem>
	{
		public ListToolItem Add(string key, string text)
		{
			ListToolItem item = new ListToolItem(key, text);
			Add(item);
			return item;
		}
	}

	/// <summary>
	/// A list of items shown in a menu one after the other (such as recent files).
	/// </summary>
	public class ListTool : ToolBase
	{
		private readonly ListToolItemsCollection listToolItems = new ListToolItemsCollection();

		public ListTool(string key) : base(key)
		{
		}

		public bool DisplayCheckmark { get; set; }

		/// <summary>
		/// The items (the manager's tool of this key holds them).
		/// </summary>
		public ListToolItemsCollection ListToolItems
		{
			get { return Root != null && Root != this ? ((ListTool)Root).ListToolItems : listToolItems; }
		}
	}

	/// <summary>
	/// The list of the MDI children of the form, with commands to arrange them.
	/// </summary>
	public class MdiWindowListTool : ToolBase
	{
		public MdiWindowListTool(string key) : base(key)
		{
		}

		public MdiWindowListCommandDisplayStyle DisplayArrangeIconsCommand { get; set; }

		public MdiWindowListCommandDisplayStyle DisplayCascadeCommand { get; set; }

		public MdiWindowListCommandDisplayStyle DisplayMinimizeCommand { get; set; }

		public MdiWindowListCommandDisplayStyle DisplayTileHorizontalCommand { get; set; }

		public MdiWindowListCommandDisplayStyle DisplayTileVerticalCommand { get; set; }
	}

	/// <summary>
	/// Tools, found by key.
	/// </summary>
	public class ToolsCollection : ItemCollection<ToolBase>
	{
		/// <summary>
		/// The tool with the key. When several share it, a tool that is more than a button (a list, text box
		/// or menu, which callers cast to its kind) comes before buttons; otherwise the first one added.
		/// </summary>
		public ToolBase this[string key]
		{
			get
			{
				ToolBase found = null;
				foreach (ToolBase tool in this)
				{
					if (tool.Key == key && (found == null || (found is ButtonTool && !(tool is ButtonTool))))
					{
						found = tool;
					}
				}
				if (found == null)
				{
					throw new KeyNotFoundException(key);
				}
				return found;
			}
		}
	}

	/// <summary>
	/// Settings of a toolbar.
	/// </summary>
	public class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize { get; set; }

		public DefaultableBoolean AllowDockBottom { get; set; }

		public DefaultableBoolean AllowDockLeft { get; set; }

		public DefaultableBoolean AllowDockRight { get; set; }

		public DefaultableBoolean AllowFloating { get; set; }

		public DefaultableBoolean AllowHiding { get; set; }

		public DefaultableBoolean FillEntireRow { get; set; }

		public GrabHandleStyle GrabHandleStyle { get; set; }
	}

	/// <summary>
	/// A toolbar (or the main menu bar) of tools, docked at the top in a row and column.
	/// </summary>
	public class UltraToolbar
	{
		private readonly string key;
		private readonly ToolsCollection tools = new ToolsCollection();
		private readonly ToolbarSettings settings = new ToolbarSettings();
		private bool visible = true;
		internal UltraToolbarsManager Manager;

		public UltraToolbar(string key)
		{
			this.key = key;
			ShowInToolbarList = true;
		}

		public string Key
		{
			get { return key; }
		}

		public string Text { get; set; }

		public int DockedColumn { get; set; }

		public int DockedRow { get; set; }

		public bool IsMainMenuBar { get; set; }

		public bool ShowInToolbarList { get; set; }

		/// <summary>
		/// Whether the toolbar shows (the user hides it from the dock area's menu).
		/// </summary>
		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				if (Manager != null)
				{
					Manager.Arrange();
				}
			}
		}

		public ToolbarSettings Settings
		{
			get { return settings; }
		}

		public ToolsCollection Tools
		{
			get { return tools; }
		}
	}

	/// <summary>
	/// Data of a ToolClick: the tool, and the list item when a list tool's item was clicked.
	/// </summary>
	public class ToolClickEventArgs : EventArgs
	{
		private readonly ToolBase tool;
		private readonly ListToolItem listToolItem;

		public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem)
		{
			this.tool = tool;
			this.listToolItem = listToolItem;
		}

		public ToolBase Tool
		{
			get { return tool; }
		}

		public ListToolItem ListToolItem
		{
			get { return listToolItem; }
		}
	}

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	/// <summary>
	/// A side of the container where the manager draws its toolbars.
	/// </summary>
	public class UltraToolbarsDockArea : Control
	{
		private UltraToolbarsManager toolbarsManager;
		private DockedPosition dockedPosition;
		private bool arranging;
		private bool again;
		internal readonly List<KeyValuePair<UltraToolbar, ToolStrip>> Strips = new List<KeyValuePair<UltraToolbar, ToolStrip>>();

		public UltraToolbarsDockArea()
		{
			Dock = DockStyle.Top;
		}

		public DockedPosition DockedPosition
		{
			get { return dockedPosition; }
			set
			{
				dockedPosition = value;
				Dock = value == DockedPosition.Left ? DockStyle.Left : value == DockedPosition.Right ? DockStyle.Right : value == DockedPosition.Bottom ? DockStyle.Bottom : DockStyle.Top;
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return toolbarsManager; }
			set
			{
				toolbarsManager = value;
				if (value != null)
				{
					value.AddDockArea(this);
				}
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			Arrange();
		}

		/// <summary>
		/// Places the shown toolbars by row, then column; a toolbar filling its row (and the menu bar) takes
		/// the rest of the row. The area takes the height of its rows (or width, at the sides).
		/// </summary>
		internal void Arrange()
		{
			if (arranging)
			{
				again = true;
				return;
			}
			arranging = true;
			for (int pass = 0; pass < 3 && (pass == 0 || again); pass++)
			{
				again = false;
				ArrangeOnce();
			}
			arranging = false;
		}

		/// <summary>
		/// The height a strip needs: a menu strip's is taken from its items (Mono's PreferredSize of a menu
		/// strip grows with its current height).
		/// </summary>
		private static int StripHeight(ToolStrip strip)
		{
			if (!(strip is MenuStrip))
			{
				return strip.PreferredSize.Height;
			}
			int height = 0;
			foreach (ToolStripItem item in strip.Items)
			{
				height = Math.Max(height, item.GetPreferredSize(Size.Empty).Height);
			}
			return height + strip.Padding.Vertical;
		}

		/// <summary>
		/// One pass of Arrange (resizing the area may resize it again, by docking, which asks for another).
		/// </summary>
		private void ArrangeOnce()
		{
			SortedDictionary<int, List<KeyValuePair<UltraToolbar, ToolStrip>>> rows = new SortedDictionary<int, List<KeyValuePair<UltraToolbar, ToolStrip>>>();
			foreach (KeyValuePair<UltraToolbar, ToolStrip> pair in Strips)
			{
				pair.Value.Visible = pair.Key.Visible;
				if (!pair.Key.Visible)
				{
					continue;
				}
				if (!rows.ContainsKey(pair.Key.DockedRow))
				{
					rows[pair.Key.DockedRow] = new List<KeyValuePair<UltraToolbar, ToolStrip>>();
				}
				rows[pair.Key.DockedRow].Add(pair);
			}
			int y = 0;
			foreach (List<KeyValuePair<UltraToolbar, ToolStrip>> row in rows.Values)
			{
				row.Sort(delegate(KeyValuePair<UltraToolbar, ToolStrip> a, KeyValuePair<UltraToolbar, ToolStrip> b) { return a.Key.DockedColumn.CompareTo(b.Key.DockedColumn); });
				int x = 0;
				int height = 0;
				for (int i = 0; i < row.Count; i++)
				{
					ToolStrip strip = row[i].Value;
					bool fill = i == row.Count - 1 && (row[i].Key.IsMainMenuBar || row[i].Key.Settings.FillEntireRow == DefaultableBoolean.True);
					int width = fill ? Math.Max(ClientSize.Width - x, 0) : strip.PreferredSize.Width;
					strip.SetBounds(x, y, width, StripHeight(strip));
					x += width;
					height = Math.Max(height, strip.Height);
				}
				y += height;
			}
			if (Dock == DockStyle.Left || Dock == DockStyle.Right)
			{
				Width = y;
			}
			else
			{
				Height = y;
			}
		}
	}

	/// <summary>
	/// The toolbars manager.
	/// </summary>
	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		private readonly ItemCollection<UltraToolbar> toolbars = new ItemCollection<UltraToolbar>();
		private readonly ToolsCollection tools = new ToolsCollection();
		private readonly List<UltraToolbarsDockArea> dockAreas = new List<UltraToolbarsDockArea>();
		private readonly List<SharedProps> drawn = new List<SharedProps>();
		private bool initializing;

		public event ToolClickEventHandler ToolClick;

		public UltraToolbarsManager()
		{
			toolbars.Changed = Build;
			tools.Changed = Build;
		}

		public UltraToolbarsManager(IContainer container) : this()
		{
			container.Add(this);
		}

		public Control DockWithinContainer { get; set; }

		public bool LockToolbars { get; set; }

		public bool MdiMergeable { get; set; }

		public int ShowFullMenusDelay { get; set; }

		public bool ShowQuickCustomizeButton { get; set; }

		public ToolbarStyle Style { get; set; }

		public ItemCollection<UltraToolbar> Toolbars
		{
			get { return toolbars; }
		}

		public ToolsCollection Tools
		{
			get { return tools; }
		}

		public void BeginInit()
		{
			initializing = true;
		}

		public void EndInit()
		{
			initializing = false;
			Build();
		}

		/// <summary>
		/// Raises ToolClick.
		/// </summary>
		protected virtual void OnToolClick(ToolClickEventArgs e)
		{
			if (ToolClick != null)
			{
				ToolClick(this, e);
			}
		}

		/// <summary>
		/// Writes the toolbars' keys, rows, columns and whether they show.
		/// </summary>
		public void SaveAsBinary(Stream stream, bool saveUserCustomizations)
		{
			BinaryWriter writer = new BinaryWriter(stream, System.Text.Encoding.UTF8, true);
			writer.Write(toolbars.Count);
			foreach (UltraToolbar toolbar in toolbars)
			{
				writer.Write(toolbar.Key ?? "");
				writer.Write(toolbar.DockedRow);
				writer.Write(toolbar.DockedColumn);
				writer.Write(toolbar.Visible);
			}
			writer.Flush();
		}

		/// <summary>
		/// Restores what SaveAsBinary wrote, toolbar by toolbar in the same order (one whose key differs is left).
		/// </summary>
		public void LoadFromBinary(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream, System.Text.Encoding.UTF8, true);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				string key = reader.ReadString();
				int row = reader.ReadInt32();
				int column = reader.ReadInt32();
				bool visible = reader.ReadBoolean();
				if (i < toolbars.Count && (toolbars[i].Key ?? "") == key)
				{
					toolbars[i].DockedRow = row;
					toolbars[i].DockedColumn = column;
					toolbars[i].Visible = visible;
				}
			}
			Arrange();
		}

		internal void AddDockArea(UltraToolbarsDockArea area)
		{
			if (!dockAreas.Contains(area))
			{
				dockAreas.Add(area);
				area.MouseUp += OnDockAreaMouseUp;
			}
			Build();
		}

		internal void Arrange()
		{
			foreach (UltraToolbarsDockArea area in dockAreas)
			{
				area.Arrange();
			}
		}

		/// <summary>
		/// Draws the toolbars again into the top dock area (toolbars of the stand-in dock at the top).
		/// </summary>
		private void Build()
		{
			if (initializing)
			{
				return;
			}
			foreach (SharedProps props in drawn)
			{
				props.Items.Clear();
			}
			drawn.Clear();
			foreach (UltraToolbarsDockArea area in dockAreas)
			{
				area.SuspendLayout();
				foreach (KeyValuePair<UltraToolbar, ToolStrip> pair in area.Strips)
				{
					pair.Value.Dispose();
				}
				area.Strips.Clear();
				if (area.DockedPosition == DockedPosition.Top)
				{
					foreach (UltraToolbar toolbar in toolbars)
					{
						toolbar.Manager = this;
						ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
						strip.Dock = DockStyle.None;
						strip.AutoSize = false;
						strip.Text = toolbar.Text;
						if (toolbar.Settings.GrabHandleStyle == GrabHandleStyle.None || LockToolbars)
						{
							strip.GripStyle = ToolStripGripStyle.Hidden;
						}
						AddItems(strip.Items, toolbar.Tools, toolbar.IsMainMenuBar);
						area.Controls.Add(strip);
						area.Strips.Add(new KeyValuePair<UltraToolbar, ToolStrip>(toolbar, strip));
						if (toolbar.IsMainMenuBar && area.FindForm() != null && area.FindForm().MainMenuStrip == null)
						{
							area.FindForm().MainMenuStrip = (MenuStrip)strip;
						}
					}
				}
				area.ResumeLayout();
				area.Arrange();
			}
		}

		/// <summary>
		/// The manager's tool for a placed tool: the first of the same key and kind (the tool itself if none).
		/// </summary>
		private ToolBase RootOf(ToolBase tool)
		{
			foreach (ToolBase root in tools)
			{
				if (root.Key == tool.Key && root.GetType() == tool.GetType())
				{
					return root;
				}
			}
			return tool;
		}

		/// <summary>
		/// Adds an item per placed tool (a separator before each one starting a group).
		/// </summary>
		private void AddItems(ToolStripItemCollection items, ToolsCollection placed, bool inMenu)
		{
			foreach (ToolBase tool in placed)
			{
				tool.Root = RootOf(tool);
				if (tool.InstanceProps.IsFirstInGroup && items.Count > 0)
				{
					items.Add(new ToolStripSeparator());
				}
				items.Add(CreateItem(tool, inMenu));
			}
		}

		private ToolStripItem CreateItem(ToolBase tool, bool inMenu)
		{
			ToolBase root = tool.Root;
			SharedProps props = tool.SharedProps;
			ToolStripItem item;
			if (inMenu && (tool is ListTool || tool is MdiWindowListTool))
			{
				item = new ToolStripMenuItem();
				item.Tag = tool;
				item.Available = false;
				return item;
			}
			if (tool is TextBoxTool)
			{
				ToolStripTextBox box = new ToolStripTextBox();
				box.AutoSize = false;
				box.Width = Math.Max(props.Width, props.MinWidth) > 0 ? Math.Max(props.Width, props.MinWidth) : 100;
				box.Text = ((TextBoxTool)tool).Text;
				box.TextChanged += delegate { ((TextBoxTool)tool).Text = box.Text; };
				item = box;
			}
			else if (tool is ButtonTool)
			{
				item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
				item.Click += delegate { OnToolClick(new ToolClickEventArgs(tool, null)); };
				ToolStripMenuItem menuItem = item as ToolStripMenuItem;
				if (menuItem != null && props.Shortcut != Shortcut.None)
				{
					menuItem.ShortcutKeys = (Keys)props.Shortcut;
				}
			}
			else
			{
				ToolStripDropDownItem dropDown = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
				if (root is PopupMenuTool)
				{
					AddItems(dropDown.DropDownItems, ((PopupMenuTool)root).Tools, true);
				}
				else
				{
					dropDown.DropDownItems.Add(new ToolStripSeparator());
				}
				dropDown.DropDownOpening += delegate { FillLists(dropDown); };
				item = dropDown;
			}
			item.Tag = tool;
			item.Image = props.AppearancesSmall.Image ?? props.AppearancesLarge.Image;
			props.Items.Add(item);
			if (!drawn.Contains(props))
			{
				drawn.Add(props);
			}
			props.Apply();
			return item;
		}

		/// <summary>
		/// Before a menu opens: puts in the current items of its list tools and MDI window lists (after the
		/// hidden item that holds their place); a list tool opened as a menu of its own lists into it.
		/// </summary>
		private void FillLists(ToolStripDropDownItem menu)
		{
			ToolBase own = menu.Tag as ToolBase;
			if (own is ListTool || own is MdiWindowListTool)
			{
				menu.DropDownItems.Clear();
				menu.DropDownItems.AddRange(ListItems(own).ToArray());
				return;
			}
			for (int i = menu.DropDownItems.Count - 1; i >= 0; i--)
			{
				if (menu.DropDownItems[i].Tag is ListToolItem || menu.DropDownItems[i].Tag is Form || menu.DropDownItems[i].Tag is MdiLayout)
				{
					menu.DropDownItems.RemoveAt(i);
				}
			}
			for (int i = menu.DropDownItems.Count - 1; i >= 0; i--)
			{
				ToolBase tool = menu.DropDownItems[i].Tag as ToolBase;
				if (tool is ListTool || tool is MdiWindowListTool)
				{
					List<ToolStripItem> listed = ListItems(tool);
					for (int j = listed.Count - 1; j >= 0; j--)
					{
						listed[j].Enabled &= tool.SharedProps.Enabled;
						listed[j].Available = tool.SharedProps.Visible;
						menu.DropDownItems.Insert(i + 1, listed[j]);
					}
				}
			}
		}

		/// <summary>
		/// The items of a list tool (each raising ToolClick with itself), or of an MDI window list: the shown
		/// arrange commands, then a check-marked item per MDI child of the container's form, which activates it.
		/// </summary>
		private List<ToolStripItem> ListItems(ToolBase tool)
		{
			List<ToolStripItem> items = new List<ToolStripItem>();
			ListTool list = tool as ListTool;
			if (list != null)
			{
				foreach (ListToolItem listItem in list.ListToolItems)
				{
					ListToolItem clicked = listItem;
					ToolStripMenuItem item = new ToolStripMenuItem(listItem.Text);
					item.Tag = listItem;
					item.Click += delegate { OnToolClick(new ToolClickEventArgs(tool, clicked)); };
					items.Add(item);
				}
				return items;
			}
			MdiWindowListTool windows = (MdiWindowListTool)(tool.Root ?? tool);
			Form form = DockWithinContainer == null ? null : DockWithinContainer.FindForm();
			if (form == null)
			{
				return items;
			}
			AddCommand(items, form, windows.DisplayCascadeCommand, "&Cascade", MdiLayout.Cascade);
			AddCommand(items, form, windows.DisplayTileHorizontalCommand, "Tile &Horizontal", MdiLayout.TileHorizontal);
			AddCommand(items, form, windows.DisplayTileVerticalCommand, "Tile &Vertical", MdiLayout.TileVertical);
			AddCommand(items, form, windows.DisplayArrangeIconsCommand, "&Arrange Icons", MdiLayout.ArrangeIcons);
			foreach (Form child in form.MdiChildren)
			{
				Form activated = child;
				ToolStripMenuItem item = new ToolStripMenuItem(child.Text);
				item.Checked = child == form.ActiveMdiChild;
				item.Tag = child;
				item.Click += delegate { activated.Activate(); };
				items.Add(item);
			}
			return items;
		}

		private static void AddCommand(List<ToolStripItem> items, Form form, MdiWindowListCommandDisplayStyle display, string text, MdiLayout layout)
		{
			if (display == MdiWindowListCommandDisplayStyle.DisplayOnMenu)
			{
				ToolStripMenuItem item = new ToolStripMenuItem(text);
				item.Tag = layout;
				item.Enabled = form.MdiChildren.Length > 0;
				item.Click += delegate { form.LayoutMdi(layout); };
				items.Add(item);
			}
		}

		/// <summary>
		/// A right click on a dock area lists the toolbars that may be hidden, with a check on those shown.
		/// </summary>
		private void OnDockAreaMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
			{
				return;
			}
			ContextMenuStrip menu = new ContextMenuStrip();
			foreach (UltraToolbar toolbar in toolbars)
			{
				if (toolbar.ShowInToolbarList && !toolbar.IsMainMenuBar && toolbar.Settings.AllowHiding != DefaultableBoolean.False)
				{
					UltraToolbar toggled = toolbar;
					ToolStripMenuItem item = new ToolStripMenuItem(toolbar.Text);
					item.Checked = toolbar.Visible;
					item.Click += delegate { toggled.Visible = !toggled.Visible; };
					menu.Items.Add(item);
				}
			}
			if (menu.Items.Count > 0)
			{
				menu.Show((Control)sender, e.Location);
			}
		}
	}
}
