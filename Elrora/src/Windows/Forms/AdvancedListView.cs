using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elrora.Windows.Forms
{
	public delegate void AdvancedColumnClickEventHandler(object sender, AdvancedColumnClickEventArgs e);
	public delegate void SelectionChangingEventHandler(object sender, SelectionChangingEventArgs e);
	public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
	public delegate void EditEventHandler(object sender, EditEventArgs e);

	/// <summary>
	/// Owner-drawn list view: a header of <see cref="Column"/> objects over rows of
	/// <see cref="AdvancedListViewItem"/> objects, one sub-item per column. A click on a header
	/// sorts by that column (again to reverse), a click on a row selects it (Ctrl toggles), and a
	/// double click on a cell raises ItemEdit.
	/// </summary>
	[
	Designer(typeof(AdvancedListViewDesigner)),
	DefaultProperty("Items"),
	DefaultEvent("SelectionChanged")
	]
	public class AdvancedListView : ScrollableControl
	{
		private AdvancedListViewItemCollection _items = null;
		private ColumnCollection _columns = null;
		private ImageCollection _images = new ImageCollection();
		private ImageList _imageList = null;
		/// <summary>
		/// -1 while no column sorts the list.
		/// </summary>
		private int _sortColumn = -1;
		private SortOrder _sortOrder = SortOrder.Ascending;
		/// <summary>
		/// The sort column's Sorter; null means a plain ListViewSorter.
		/// </summary>
		private ListViewSorter _sorter = null;
		private int _headerHeight = 0;
		private int _rowHeight = 0;
		private AdvancedListViewItem _hotItem = null;
		private Column _downColumn = null;

		public event AdvancedColumnClickEventHandler ColumnClick;
		public event SelectionChangingEventHandler SelectionChanging;
		public event SelectionChangedEventHandler SelectionChanged;
		/// <summary>
		/// Raised when a cell is double-clicked. The handler sets Value (or cancels); the value is
		/// then stored in the sub-item.
		/// </summary>
		public event EditEventHandler ItemEdit;

		public AdvancedListView()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
				| ControlStyles.UserPaint | ControlStyles.Selectable, true);
			this.BackColor = SystemColors.Window;
			this.AutoScroll = true;

			_items = new AdvancedListViewItemCollection(this);
			_items.Added += new CollectionChangeEventHandler(Items_Added);
			_items.Removed += new CollectionChangeEventHandler(Items_Removed);
			_columns = new ColumnCollection(this);
			_images.Added += new CollectionChangeEventHandler(Images_Changed);
			_images.Removed += new CollectionChangeEventHandler(Images_Changed);
			InvalidateMetrics();
		}

		#region Properties
		[Category("Data"), Description("The rows of the list."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AdvancedListViewItemCollection Items
		{
			get { return _items; }
		}

		[Category("Appearance"), Description("The columns of the list."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColumnCollection Columns
		{
			get { return _columns; }
		}

		[Category("Appearance"), Description("Images the items' ImageIndex points into when ImageList is not set."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ImageCollection Images
		{
			get { return _images; }
		}

		[Category("Appearance"), Description("Image list the items' ImageIndex points into."), DefaultValue(null)]
		public ImageList ImageList
		{
			get { return _imageList; }
			set
			{
				_imageList = value;
				InvalidateMetrics();
			}
		}

		/// <summary>
		/// Gets a detached copy of the selected items, in list order.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AdvancedListViewItemCollection SelectedItems
		{
			get
			{
				AdvancedListViewItemCollection selected = new AdvancedListViewItemCollection(null);
				foreach (AdvancedListViewItem item in _items)
				{
					if (item._selected)
						selected.Add(item);
				}
				return selected;
			}
		}

		/// <summary>
		/// Gets or sets the index of the column the list is sorted by (-1 for none). Setting it
		/// adopts that column's Sorter and sorts.
		/// </summary>
		[Category("Behavior"), Description("The index of the column to sort by."), DefaultValue(-1)]
		public int SortColumn
		{
			get { return _sortColumn; }
			set
			{
				_sortColumn = value;
				_sorter = (value >= 0 && value < _columns.Count ? _columns[value].Sorter : null);
				Sort();
			}
		}

		[Category("Behavior"), Description("The sort direction; None leaves the order as it is."), DefaultValue(SortOrder.Ascending)]
		public SortOrder Sorting
		{
			get { return _sortOrder; }
			set
			{
				_sortOrder = value;
				Sort();
			}
		}

		/// <summary>
		/// Gets or sets the comparer used by Sort; null means a plain ListViewSorter.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ListViewSorter ListViewItemSorter
		{
			get { return _sorter; }
			set
			{
				_sorter = value;
				Sort();
			}
		}
		#endregion

		#region Sorting and selection
		/// <summary>
		/// Sorts the items by SortColumn and Sorting. Top items come first and Bottom items last,
		/// whatever the direction; items that compare equal keep their order.
		/// </summary>
		public void Sort()
		{
			if (_sortColumn < 0 || _sortColumn >= _columns.Count || _sortOrder == SortOrder.None)
				return;

			ListViewSorter sorter = (_sorter != null ? _sorter : new ListViewSorter());
			sorter.Column = _sortColumn;
			sorter.Order = _sortOrder;
			_items.Sort(new ItemComparer(sorter, _items));
			Invalidate();
		}

		/// <summary>
		/// Selects or deselects one item, keeping the rest of the selection; raises the selection
		/// events unless the item is already in that state.
		/// </summary>
		public void SetSelected(AdvancedListViewItem item, bool selected)
		{
			if (item._selected == selected)
				return;

			ArrayList next = new ArrayList(this.SelectedItems);
			if (selected)
				next.Add(item);
			else
				next.Remove(item);
			ChangeSelection(next, selected);
		}

		/// <summary>
		/// Makes next the selection: SelectionChanging first (a handler may cancel, and then
		/// nothing changes), then SelectionChanged with the previous selection.
		/// </summary>
		private bool ChangeSelection(ArrayList next, bool selected)
		{
			AdvancedListViewItemCollection previous = this.SelectedItems;
			bool same = (previous.Count == next.Count);
			foreach (AdvancedListViewItem item in next)
				same = same && item._selected;
			if (same)
				return true;

			AdvancedListViewItemCollection newSelection = new AdvancedListViewItemCollection(null);
			foreach (AdvancedListViewItem item in next)
				newSelection.Add(item);

			SelectionChangingEventArgs changing = new SelectionChangingEventArgs(newSelection, selected);
			OnSelectionChanging(changing);
			if (changing.Cancel)
				return false;

			foreach (AdvancedListViewItem item in _items)
				item._selected = next.Contains(item);
			Invalidate();

			OnSelectionChanged(new SelectionChangedEventArgs(previous));
			return true;
		}

		protected virtual void OnSelectionChanging(SelectionChangingEventArgs e)
		{
			if (SelectionChanging != null)
				SelectionChanging(this, e);
		}

		protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, e);
		}

		/// <summary>
		/// Raises ColumnClick, then sorts by the column: ascending, or reversed when it already
		/// sorts the list ascending.
		/// </summary>
		protected virtual void OnColumnClick(AdvancedColumnClickEventArgs e)
		{
			if (ColumnClick != null)
				ColumnClick(this, e);

			int index = e.Column.ColumnIndex;
			_sortOrder = (index == _sortColumn && _sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
			this.SortColumn = index;
		}

		protected virtual void OnItemEdit(EditEventArgs e)
		{
			if (ItemEdit != null)
				ItemEdit(this, e);
		}
		#endregion

		#region Metrics and invalidation
		/// <summary>
		/// Re-measures the header, the rows and the column positions, and redraws.
		/// </summary>
		public void InvalidateMetrics()
		{
			_headerHeight = this.Font.Height + 6;

			int height = this.Font.Height;
			foreach (Column column in _columns)
				height = Math.Max(height, column.ItemFont.Height);
			if (_imageList != null)
				height = Math.Max(height, _imageList.ImageSize.Height);
			else if (_images.Count > 0 && _images[0] != null)
				height = Math.Max(height, _images[0].Height);
			_rowHeight = height + 4;

			int x = 0;
			foreach (Column column in _columns)
			{
				column._bounds = new Rectangle(x, 0, column.DisplayWidth, _headerHeight);
				x += column.DisplayWidth;
			}

			this.AutoScrollMinSize = new Size(x, _headerHeight + (_items == null ? 0 : _items.Count) * _rowHeight);
			Invalidate();
		}

		/// <summary>
		/// Redraws the item's row; the sub-item, if given, lies in that row.
		/// </summary>
		public void InvalidateItem(AdvancedListViewItem item, AdvancedSubItem subItem)
		{
			int index = _items.IndexOf(item);
			if (index >= 0)
				Invalidate(GetRowBounds(index));
		}

		public void InvalidateColumn(Column column)
		{
			Rectangle bounds = column._bounds;
			Invalidate(new Rectangle(bounds.X + this.AutoScrollPosition.X, 0, bounds.Width, this.ClientSize.Height));
		}

		/// <summary>
		/// Scrolls vertically just enough for the item's row to show below the header.
		/// </summary>
		public void ScrollIntoView(AdvancedListViewItem item)
		{
			int index = _items.IndexOf(item);
			if (index < 0)
				return;

			int top = index * _rowHeight;
			int view = this.ClientSize.Height - _headerHeight;
			int scroll = -this.AutoScrollPosition.Y;
			if (top < scroll)
				scroll = top;
			else if (top + _rowHeight > scroll + view)
				scroll = top + _rowHeight - view;

			this.AutoScrollPosition = new Point(-this.AutoScrollPosition.X, scroll);
			Invalidate();
		}

		private Rectangle GetRowBounds(int index)
		{
			return new Rectangle(this.AutoScrollPosition.X, _headerHeight + index * _rowHeight + this.AutoScrollPosition.Y,
				Math.Max(this.AutoScrollMinSize.Width, this.ClientSize.Width), _rowHeight);
		}

		private AdvancedListViewItem GetItemAt(int y)
		{
			if (y < _headerHeight)
				return null;
			int index = (y - _headerHeight - this.AutoScrollPosition.Y) / _rowHeight;
			return (index < _items.Count ? _items[index] : null);
		}

		private Column GetColumnAt(int x)
		{
			x -= this.AutoScrollPosition.X;
			foreach (Column column in _columns)
			{
				Rectangle bounds = column._bounds;
				if (x >= bounds.Left && x < bounds.Right)
					return column;
			}
			return null;
		}
		#endregion

		#region Collection hooks
		private void Items_Added(object sender, CollectionChangeEventArgs e)
		{
			((AdvancedListViewItem)e.Element)._listView = this;
			InvalidateMetrics();
		}

		private void Items_Removed(object sender, CollectionChangeEventArgs e)
		{
			AdvancedListViewItem item = (AdvancedListViewItem)e.Element;
			if ( ! _items.Contains(item))
				item._listView = null;
			if (item == _hotItem)
				_hotItem = null;
			InvalidateMetrics();
		}

		private void Images_Changed(object sender, CollectionChangeEventArgs e)
		{
			InvalidateMetrics();
		}
		#endregion

		#region Mouse
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			this.Focus();

			if (e.Y < _headerHeight)
			{
				_downColumn = GetColumnAt(e.X);
				if (_downColumn != null)
				{
					_downColumn._down = true;
					Invalidate();
				}
				return;
			}

			AdvancedListViewItem item = GetItemAt(e.Y);
			if (item == null)
				return;

			if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
			{
				SetSelected(item, ! item._selected);
			}
			else
			{
				ArrayList next = new ArrayList();
				next.Add(item);
				ChangeSelection(next, true);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (_downColumn == null)
				return;

			Column column = _downColumn;
			column._down = false;
			_downColumn = null;
			Invalidate();
			if (e.Y < _headerHeight && GetColumnAt(e.X) == column)
				OnColumnClick(new AdvancedColumnClickEventArgs(column));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			SetHotItem(GetItemAt(e.Y));
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			SetHotItem(null);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			AdvancedListViewItem item = GetItemAt(e.Y);
			Column column = GetColumnAt(e.X);
			if (item == null || column == null || column.ColumnIndex >= item.SubItems.Count)
				return;

			Rectangle row = GetRowBounds(item.ListIndex);
			Rectangle cell = column._bounds;
			cell = new Rectangle(cell.X + row.X, row.Y, cell.Width, row.Height);
			EditEventArgs edit = new EditEventArgs(item.SubItems[column.ColumnIndex], null, cell);
			OnItemEdit(edit);
			if ( ! edit.Cancel)
				edit.Item.Value = edit.Value;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			Invalidate();
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);
			// The header stays put while the rows move, so scrolled pixels cannot be reused.
			Invalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			InvalidateMetrics();
		}

		private void SetHotItem(AdvancedListViewItem item)
		{
			if (item == _hotItem)
				return;
			if (_hotItem != null)
			{
				_hotItem._hot = false;
				_hotItem.Invalidate();
			}
			_hotItem = item;
			if (item != null)
			{
				item._hot = true;
				item.Invalidate();
			}
		}
		#endregion

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;

			for (int i = Math.Max(0, -this.AutoScrollPosition.Y / _rowHeight); i < _items.Count; i++)
			{
				Rectangle row = GetRowBounds(i);
				if (row.Top >= this.ClientSize.Height)
					break;
				_items[i]._bounds = row;
				PaintItem(g, _items[i], row);
			}

			g.FillRectangle(SystemBrushes.Control, 0, 0, this.ClientSize.Width, _headerHeight);
			foreach (Column column in _columns)
			{
				Rectangle r = column._bounds;
				r.X += this.AutoScrollPosition.X;
				ControlPaint.DrawBorder3D(g, r, column._down ? Border3DStyle.Sunken : Border3DStyle.RaisedInner);
				r.Inflate(-4, 0);
				TextRenderer.DrawText(g, column.Text, this.Font, r, SystemColors.ControlText, GetTextFlags(column.TextAlign));
			}
		}

		private void PaintItem(Graphics g, AdvancedListViewItem item, Rectangle row)
		{
			if (item._selected)
				g.FillRectangle(SystemBrushes.Highlight, row);

			for (int c = 0; c < _columns.Count && c < item.SubItems.Count; c++)
			{
				Column column = _columns[c];
				AdvancedSubItem sub = item.SubItems[c];
				Rectangle cell = column._bounds;
			cell = new Rectangle(cell.X + row.X, row.Y, cell.Width, row.Height);

				Color back = (sub.BackColor != Color.Empty ? sub.BackColor : column.ItemBackColor);
				if ( ! item._selected && back != Color.Empty)
				{
					using (SolidBrush brush = new SolidBrush(back))
						g.FillRectangle(brush, cell);
				}

				Image image = (c == 0 ? item.Image : null);
				if (image != null)
				{
					g.DrawImage(image, cell.X + 2, cell.Y + (cell.Height - image.Height) / 2, image.Width, image.Height);
					cell.X += image.Width + 2;
					cell.Width -= image.Width + 2;
				}

				if (column.DisplayStyle == ItemDisplayStyle.ProgressBar)
					PaintBar(g, sub, cell);

				Color fore;
				if (item._selected)
					fore = SystemColors.HighlightText;
				else if (item._hot)
					fore = (sub.AltForeColor != Color.Empty ? sub.AltForeColor : column.ItemAltForeColor);
				else if (sub.ForeColor != Color.Empty)
					fore = sub.ForeColor;
				else
					fore = (column.ItemForeColor != Color.Empty ? column.ItemForeColor : this.ForeColor);

				cell.Inflate(-2, 0);
				TextRenderer.DrawText(g, sub.Text, sub.Font, cell, fore, GetTextFlags(column.TextAlign));
			}
		}

		/// <summary>
		/// Fills the cell by where Value lies between MinValue and MaxValue; cells without all
		/// three numbers get no bar.
		/// </summary>
		private void PaintBar(Graphics g, AdvancedSubItem sub, Rectangle cell)
		{
			if ( ! (sub.Value is IConvertible && sub.MinValue is IConvertible && sub.MaxValue is IConvertible))
				return;

			double min = Convert.ToDouble(sub.MinValue);
			double max = Convert.ToDouble(sub.MaxValue);
			double fraction = (max > min ? (Convert.ToDouble(sub.Value) - min) / (max - min) : 0);
			fraction = Math.Max(0, Math.Min(1, fraction));

			Rectangle bar = Rectangle.Inflate(cell, -2, -2);
			g.DrawRectangle(SystemPens.ControlDark, bar);
			bar.Width = (int)(bar.Width * fraction);
			g.FillRectangle(SystemBrushes.ActiveCaption, bar);
		}

		private static TextFormatFlags GetTextFlags(HorizontalAlignment alignment)
		{
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
			if (alignment == HorizontalAlignment.Center)
				return flags | TextFormatFlags.HorizontalCenter;
			if (alignment == HorizontalAlignment.Right)
				return flags | TextFormatFlags.Right;
			return flags;
		}
		#endregion

		/// <summary>
		/// Orders items by SortPosition, then by the sorter, then by their place before the sort,
		/// so the sort is stable.
		/// </summary>
		private class ItemComparer : IComparer
		{
			private IComparer _sorter;
			private Hashtable _index = new Hashtable();

			public ItemComparer(IComparer sorter, AdvancedListViewItemCollection items)
			{
				_sorter = sorter;
				for (int i = 0; i < items.Count; i++)
					_index[items[i]] = i;
			}

			public int Compare(object x, object y)
			{
				AdvancedListViewItem a = (AdvancedListViewItem)x;
				AdvancedListViewItem b = (AdvancedListViewItem)y;
				int result = Rank(a) - Rank(b);
				if (result == 0)
					result = _sorter.Compare(a, b);
				if (result == 0)
					result = (int)_index[a] - (int)_index[b];
				return result;
			}

			private static int Rank(AdvancedListViewItem item)
			{
				if (item.SortPosition == SortPosition.Top)
					return -1;
				if (item.SortPosition == SortPosition.Bottom)
					return 1;
				return 0;
			}
		}
	}
}
