/*
 * Represents one row of an AdvancedListView as a collection of subitems. The first subitem
 * supplies the row's Text and Font, while color changes are written to every subitem. The owning
 * list view is linked through the internal _listView field, and most setters call back into it to
 * re-sort, re-select or repaint; a detached item only stores the value. Images come from the list
 * view's ImageList or Images when no explicit Image was assigned. Disposing the item disposes its
 * explicit image and each subitem.
 */
namespace Elrora.Windows.Forms
{
	using System;
	using System.Web;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	
	[
	ToolboxItem(false),
	DesignTimeVisible(false),
	DefaultProperty("Text"),
	TypeConverter(typeof(AdvancedListViewItemConverter))
	]
	public class AdvancedListViewItem : IDisposable 
	{
		/// <summary>
		/// Each constructor leaves at least one entry here, because Text, Font and the color
		/// getters read element 0.
		/// </summary>
		AdvancedSubItemCollection _items = null;
		object _tag = null;	
		/// <summary>
		/// -1 means no image index, and the Image getter then skips the list-view lookup.
		/// </summary>
		int _imageIndex = -1;
		Image _image = null;
		internal bool _selected = false;
		SortPosition _sortPosition = SortPosition.SortOrder;
		internal bool _hot = false;
		internal AdvancedListView _listView = null;
		internal Rectangle _bounds = Rectangle.Empty;

		public AdvancedListViewItem()
		{
			_items = new AdvancedSubItemCollection(this);
			_items.Add(new AdvancedSubItem());

		}
		
		public AdvancedListViewItem(object value, int imageIndex)
		{
			_imageIndex = imageIndex;
			_items = new AdvancedSubItemCollection(this);
			_items.Add(new AdvancedSubItem(value));
		}
		
		public AdvancedListViewItem(object value)
		{
			_items = new AdvancedSubItemCollection(this);
			_items.Add(new AdvancedSubItem(value));
		}

		public AdvancedListViewItem(AdvancedSubItem[] subItems, int imageIndex)
		{
			_imageIndex = imageIndex;
			_items = new AdvancedSubItemCollection(this);
			_items.AddRange(subItems);

			// An empty array would leave no subitem 0, so a blank one is added; the other array
			// constructors do the same.
			if (_items.Count == 0)
				_items.Add(new AdvancedSubItem());
		}
		
		public AdvancedListViewItem(AdvancedSubItem[] subItems, int imageIndex, bool selected, SortPosition sortPosition)
		{
			_imageIndex = imageIndex;
			_selected = selected;
			_sortPosition = sortPosition;
			_items = new AdvancedSubItemCollection(this);
			_items.AddRange(subItems);

			if (_items.Count == 0)
				_items.Add(new AdvancedSubItem());
		}

		public AdvancedListViewItem(AdvancedSubItem[] subItems)
		{
			_items = new AdvancedSubItemCollection(this);
			_items.AddRange(subItems);

			if (_items.Count == 0)
				_items.Add(new AdvancedSubItem());

		}
		
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Only the managed path releases anything. The finalizer passes false and so touches
		/// neither the image nor the subitems, which may already have been finalized.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_image != null)
				{
					_image.Dispose();
				}
				for (int x = 0; x < _items.Count; x++)
				{
					_items[x].Dispose();
				}
			}
		}
		
		~AdvancedListViewItem()
		{
			this.Dispose(false);
		}
		
		[
		Category("Behavior"),
		Description("Determines where the object will be sorted to during sorting."),
		DefaultValue(SortPosition.SortOrder)
		]
		public SortPosition SortPosition
		{
			get { return _sortPosition; }
			// Every assignment, even of an unchanged value, makes the owning list view sort again.
			set 
			{ 
				_sortPosition = value;
				if (_listView != null)
				{
					_listView.Sort();
				}
			}
		}
		
		[
		Category("Appearance"),
		Description("The font to use for the item.")
		]
		public Font Font
		{
			get { return _items[0].Font; }
			// Only subitem 0 receives the font, and unlike the color setters this setter asks for
			// no repaint.
			set 
			{
				_items[0].Font = value;
			}
		}
		private bool ShouldSerializeFont()
		{
			return _items[0].ShouldSerializeFont();
		}
		private void ResetFont()
		{
			_items[0].ResetFont();
		}
		
		[
		Category("Appearance"),
		Description("Fore color for the list item.")
		]
		public Color ForeColor
		{
			get { return _items[0].ForeColor; }
			// The setter applies the color to every subitem so the whole row shares it, while the
			// getter reports only subitem 0.
			set 
			{ 
				for (int x = 0; x < _items.Count; x++)
				{
					_items[x].ForeColor = value;
				}
				this.Invalidate();
			}
		}
		private bool ShouldSerializeForeColor()
		{
			// The color is serialized only when subitem 0's color is set, so an unset row color
			// stays out of designer code.
			return (ForeColor != Color.Empty);
		}	
		
		[
		Category("Appearance"),
		Description("Back color for the list item.")
		]
		public Color BackColor
		{
			get { return _items[0].BackColor; }
			set 
			{
				for (int x = 0; x < _items.Count; x++)
				{
					_items[x].BackColor = value;
				}
				this.Invalidate();
			}
		}
		private bool ShouldSerializeBackColor()
		{
			return (BackColor != Color.Empty);
		}
		
		[
		Category("Appearance"),
		Description("Text to display in the header")
		]
		public string Text
		{
			get { return _items[0].Text; }
			set { _items[0].Text = value; }
		}
		
		[
		Browsable(false)
		]
		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}
		
		[
		Category("Appearance"),
		Description("Indicates if the item is selected."),
		DefaultValue(false)
		]
		public bool Selected
		{
			get { return _selected; }
			// An attached item routes the change through the list view's SetSelected instead of
			// writing _selected; only a detached item stores the value directly.
			set 
			{ 
				if (_listView != null)
				{
					_listView.SetSelected(this, value);
				}
				else
				{
					_selected = value; 
				}
			}
		}
		
		[
		Category("Appearance"),
		Description("The image index to use."),
		DefaultValue(-1)
		]
		public int ImageIndex
		{
			get { return _imageIndex; }
			set 
			{
				_imageIndex = value;
				this.Invalidate();
			}
		}
		
		[
		Category("Appearance"),
		Description("Gets or sets the image to use for the item."),
		Browsable(false)
		]
		public Image Image
		{
			// An explicitly assigned image wins. Otherwise, for an attached item with an index,
			// the list view's ImageList is used if it has one, else its Images collection.
			// Example: index 2 with an ImageList of 3 images returns Images[2]; with only 2 images
			// the bounds check fails and the null _image is returned.
			get 
			{
				if (_image == null && this._imageIndex != -1 && _listView != null)
				{
					if (this._listView.ImageList != null && this._listView.ImageList.Images.Count > this._imageIndex)
						return this._listView.ImageList.Images[this._imageIndex];
					else if (this._listView.ImageList == null && this._listView.Images.Count > this._imageIndex)
						return this._listView.Images[this._imageIndex];
				}
				return _image; 
			}
			set 
			{
				_image = value;
				// Setting ImageIndex later leaves _image in place, and the getter keeps returning
				// it while it is non-null.
				_imageIndex = -1;
				this.Invalidate();
			}
		}
		
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public AdvancedListView ListView
		{
			get { return _listView; }
		}
		
		[
		Browsable(false)
		]
		public int ListIndex
		{
			get 
			{
				// Returns -1 when detached; otherwise the item's position in the owner's Items.
				if (_listView == null)
				{
					return -1;
				}
				else
				{
					return _listView.Items.IndexOf(this);
				}
			}
		}

		[
		Category("Data")
		]
		public AdvancedSubItemCollection SubItems
		{
			get { return _items; }
		}
		
		public override string ToString()
		{
			return this.Text;
		}
		
		public void Invalidate()
		{
			// Asks the owning list view to repaint only this item, and does nothing while
			// detached.
			if (_listView != null)
			{
				_listView.InvalidateItem(this, null);
			}
		}
		
		public void ScrollIntoView()
		{
			if (_listView != null)
			{
				_listView.ScrollIntoView(this);
			}
		}
	}
}
