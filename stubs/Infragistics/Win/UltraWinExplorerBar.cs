// Stand-in for Infragistics.Win.UltraWinExplorerBar: a bar of groups (headers that fold) holding items
// (flat buttons with an image and text) that raises ItemClick when an item is clicked.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// How fast groups fold.
	/// </summary>
	public enum AnimationSpeed
	{
		Faster
	}

	/// <summary>
	/// Settings of an item, or the defaults of all items.
	/// </summary>
	public class ItemSettings
	{
		private readonly AppearanceHolder appearancesSmall = new AppearanceHolder();

		public AppearanceHolder AppearancesSmall
		{
			get { return appearancesSmall; }
		}

		public DefaultableBoolean UseDefaultImage { get; set; }

		public int MaxLines { get; set; }
	}

	/// <summary>
	/// Settings of a group, or the defaults of all groups.
	/// </summary>
	public class GroupSettings
	{
		public DefaultableBoolean ShowToolTips { get; set; }

		public int MaxLines { get; set; }
	}

	/// <summary>
	/// An item of a group.
	/// </summary>
	public class UltraExplorerBarItem
	{
		private readonly ItemSettings settings = new ItemSettings();

		public string Key { get; set; }

		public string Text { get; set; }

		public ItemSettings Settings
		{
			get { return settings; }
		}
	}

	/// <summary>
	/// A group of items under a header.
	/// </summary>
	public class UltraExplorerBarGroup
	{
		private readonly ItemCollection<UltraExplorerBarItem> items = new ItemCollection<UltraExplorerBarItem>();
		private readonly GroupSettings settings = new GroupSettings();
		internal bool Expanded = true;

		public string Key { get; set; }

		public string Text { get; set; }

		public ItemCollection<UltraExplorerBarItem> Items
		{
			get { return items; }
		}

		public GroupSettings Settings
		{
			get { return settings; }
		}
	}

	/// <summary>
	/// Data of an item event.
	/// </summary>
	public class ItemEventArgs : EventArgs
	{
		private readonly UltraExplorerBarItem item;

		public ItemEventArgs(UltraExplorerBarItem item)
		{
			this.item = item;
		}

		public UltraExplorerBarItem Item
		{
			get { return item; }
		}
	}

	public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);

	/// <summary>
	/// The explorer bar: its groups one under the other, each header folding its items away.
	/// </summary>
	public class UltraExplorerBar : Panel, ISupportInitialize
	{
		private readonly ItemCollection<UltraExplorerBarGroup> groups = new ItemCollection<UltraExplorerBarGroup>();
		private readonly GroupSettings groupSettings = new GroupSettings();
		private readonly ItemSettings itemSettings = new ItemSettings();
		private bool initializing;

		public event ItemClickEventHandler ItemClick;

		public UltraExplorerBar()
		{
			AutoScroll = true;
			BackColor = SystemColors.Window;
			groups.Changed = Rebuild;
		}

		public AnimationSpeed AnimationSpeed { get; set; }

		public Appearance Appearance { get; set; }

		public ItemCollection<UltraExplorerBarGroup> Groups
		{
			get { return groups; }
		}

		public GroupSettings GroupSettings
		{
			get { return groupSettings; }
		}

		public ItemSettings ItemSettings
		{
			get { return itemSettings; }
		}

		public bool ShowDefaultContextMenu { get; set; }

		public bool SupportThemes { get; set; }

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
		/// Raises ItemClick for an item.
		/// </summary>
		protected virtual void OnItemClick(ItemEventArgs e)
		{
			if (ItemClick != null)
			{
				ItemClick(this, e);
			}
		}

		/// <summary>
		/// Makes a header per group and a button per item.
		/// </summary>
		private void Rebuild()
		{
			if (initializing)
			{
				return;
			}
			while (Controls.Count > 0)
			{
				Controls[0].Dispose();
			}
			foreach (UltraExplorerBarGroup group in groups)
			{
				UltraExplorerBarGroup header = group;
				Label label = new Label();
				label.Text = group.Text;
				label.Font = new Font(Font, FontStyle.Bold);
				label.BackColor = SystemColors.ActiveCaption;
				label.ForeColor = SystemColors.ActiveCaptionText;
				label.TextAlign = ContentAlignment.MiddleLeft;
				label.Height = 22;
				label.Tag = group;
				label.Click += delegate
				{
					header.Expanded = !header.Expanded;
					Arrange();
				};
				Controls.Add(label);
				foreach (UltraExplorerBarItem item in group.Items)
				{
					UltraExplorerBarItem clicked = item;
					Button button = new Button();
					button.FlatStyle = FlatStyle.Flat;
					button.FlatAppearance.BorderSize = 0;
					button.Text = item.Text;
					button.Image = item.Settings.AppearancesSmall.Image;
					button.ImageAlign = ContentAlignment.MiddleLeft;
					button.TextAlign = ContentAlignment.MiddleLeft;
					button.TextImageRelation = TextImageRelation.ImageBeforeText;
					button.Height = 24;
					button.Tag = item;
					button.Click += delegate { OnItemClick(new ItemEventArgs(clicked)); };
					Controls.Add(button);
				}
			}
			Arrange();
		}

		/// <summary>
		/// Stacks the headers and the items of unfolded groups.
		/// </summary>
		private void Arrange()
		{
			int y = 0;
			bool expanded = true;
			foreach (Control control in Controls)
			{
				UltraExplorerBarGroup group = control.Tag as UltraExplorerBarGroup;
				if (group != null)
				{
					expanded = group.Expanded;
					y += y > 0 ? 6 : 0;
				}
				else if (!expanded)
				{
					control.Visible = false;
					continue;
				}
				control.Visible = true;
				control.SetBounds(0, y + AutoScrollPosition.Y, ClientSize.Width, control.Height);
				control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				y += control.Height;
			}
		}
	}
}
