/*
 * Describes one list-view column: its header text, width limits and alignment, and the default
 * font, colors, format and sorter for the cells under it. Each setter stores its value. When the
 * column is attached through the internal _listView field, which ColumnCollection sets, the setter
 * also asks the view to recompute layout, repaint the column or repaint everything. Several
 * properties treat an empty value as inherited: a null font follows the list view's font, and an
 * empty alternate color means the Highlight system color. The ShouldSerialize methods keep such
 * defaults out of designer-generated code.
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
	
	[DesignTimeVisible(false)]
	[ToolboxItem(false)]
	[DefaultProperty("Text")]
	public class Column : Component
	{
		string _text = null;
		int _width = 100;
		/// <summary>
		/// -1 means DisplayWidth reports _width instead.
		/// </summary>
		int _displayWidth = -1;
		HorizontalAlignment _textAlign = HorizontalAlignment.Left;
		int _minimumWidth = 0;
		int _maximumWidth = int.MaxValue;
		Color _backColor = Color.Empty;
		Color _foreColor = Color.Empty;
		Color _altForeColor = Color.Empty;
		Font _font = null;
		string _format = "{0}";
		/// <summary>
		/// Null until ValueType is first assigned, because its setter replaces null with
		/// typeof(string).
		/// </summary>
		Type _valueType = null;
		ListViewSorter _sorter = null;
		ItemDisplayStyle _displayStyle = ItemDisplayStyle.Default;
		internal Rectangle _bounds = Rectangle.Empty;
		internal Rectangle _innerBounds = Rectangle.Empty;
		internal bool _hover = false;
		internal bool _down = false;
		internal AdvancedListView _listView = null;
		
		public Column()
		{
		}
		
		public Column(string text, int width, HorizontalAlignment alignment)
		{
			_text = text;
			_width = width;
			_textAlign = alignment;
		}
		
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		
		[
		Category("Appearance"),
		Description("Item display style."),
		DefaultValue(ItemDisplayStyle.Default)
		]
		public ItemDisplayStyle DisplayStyle
		{
			get { return _displayStyle; }
			set 
			{
				// Repaints only when the value actually changes.
				if (_displayStyle != value)
				{
					_displayStyle = value;
					this.Invalidate();
				}
			}
		}		
		
		
		[
		Category("Behavior"),
		Description("The sorting type to use on the column.")
		]
		public ListViewSorter Sorter
		{
			get { return _sorter; }
			set 
			{
				_sorter = value;
				// If this column is the list view's current sort column, the new sorter becomes
				// the view's item sorter at once; otherwise it is only stored.
				if (_listView != null && _listView.SortColumn == this.ColumnIndex)
				{
					_listView.ListViewItemSorter = value;
				}
			}
		}
		
		private bool ShouldSerializeSorter()
		{
			// Only sorters of a derived type are serialized; none, or a plain ListViewSorter, is
			// left out.
			return (_sorter != null && _sorter.GetType() != typeof(ListViewSorter));
		}
		
		[
		Category("Data"),
		Browsable(true),
		Description("Gets the Type of the value stored by this column."),
		TypeConverter(typeof(TypeTypeConverter))
		]
		public Type ValueType
		{
			get { return _valueType; }
			set 
			{
				// Null becomes typeof(string), so after any assignment the stored type is non-null
				// and ShouldSerializeValueType returns true.
				if (value == null)
				{
					value = typeof(string);
				}
				_valueType = value;
			}
		}
		
		internal bool ShouldSerializeValueType()
		{
			return (_valueType != null);
		}
		
		[
		Category("Appearance"),
		Description("The format to apply to the item data."),
		DefaultValue("{0}")
		]
		public string ItemFormat
		{
			get { return _format; }
			set 
			{
				_format = value;
				this.Invalidate();
			}
		}
		
		[
		Category("Appearance"),
		Description("The font to use when drawing the items in the column."),
		AmbientValue(null)
		]
		public Font ItemFont
		{
			// A null _font means the column inherits the list view's font; a detached column
			// returns the raw field, which may be null.
			get { return (_listView != null && _font == null ? _listView.Font : _font); }
			set 
			{
				// Assigning the list view's own font stores null, so the column keeps following
				// later changes to that font.
				if (_listView != null && value == _listView.Font)
					value = null;

				_font = value;
				// A font change alters measurement, so layout is recomputed rather than only
				// repainted.
				if (_listView != null)
					_listView.InvalidateMetrics();
			}
		}
		private bool ShouldSerializeItemFont()
		{
			return (_font != null);
		}
		
		[
		Category("Appearance"),
		Description("Fore color for the list item.")
		]
		public Color ItemForeColor
		{
			get { return _foreColor; }
			set 
			{
				_foreColor = value;
				this.Invalidate();
			}
		}
		private bool ShouldSerializeItemForeColor()
		{
			return (_foreColor != Color.Empty);
		}	
		
		[
		Category("Appearance"),
		Description("Alternate fore color for the list item.")
		]
		public Color ItemAltForeColor
		{
			// Empty stands for the Highlight system color, and assigning Highlight stores Empty so
			// that default is not serialized.
			get { return (_altForeColor == Color.Empty ? Color.FromKnownColor(KnownColor.Highlight) : _altForeColor); }
			set 
			{
				if (value == Color.FromKnownColor(KnownColor.Highlight))
					value = Color.Empty;

				_altForeColor = value;
				this.Invalidate();
			}
		}	
		private bool ShouldSerializeItemAltForeColor()
		{
			return (_altForeColor != Color.Empty);
		}
		
		[
		Category("Appearance"),
		Description("Back color for the list item.")
		]
		public Color ItemBackColor
		{
			get { return _backColor; }
			set 
			{
				_backColor = value;
				this.Invalidate();
			}
		}
		private bool ShouldSerializeItemBackColor()
		{
			return (_backColor != Color.Empty);
		}
		
		[
		Category("Appearance"),
		Description("Text to display in the header")
		]
		public string Text
		{
			get { return _text; }
			set 
			{
				_text = value; 
				if (_listView != null)
				{
					_listView.InvalidateMetrics();
				}
			}
		}
		
		[
		Category("Appearance"),
		Description("Width of the header"),
		DefaultValue(100)
		]
		public int Width
		{
			get { return _width; }
			set 
			{
				// The maximum is applied before the minimum, so the minimum wins when MinimumWidth
				// exceeds MaximumWidth: with min 50 and max 30, a value of 40 becomes 30 and then
				// 50.
				if (value > MaximumWidth) value = MaximumWidth;
				if (value < MinimumWidth) value = MinimumWidth;
				// Layout is recomputed only when the clamped width actually changes.
				if (value != _width)
				{
					_width = value;
					if (_listView != null)
					{
						_listView.InvalidateMetrics();
					}
				}
			}
		}
		
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public int DisplayWidth
		{
			get
			{
				// DisplayWidth mirrors Width until it is assigned.
				return (_displayWidth == -1 ? _width : _displayWidth);
			}
			set
			{
				// Clamped like Width. MinimumWidth is never negative, so this setter cannot store
				// -1, and once assigned the display width no longer mirrors Width.
				if (value > MaximumWidth) value = MaximumWidth;
				if (value < MinimumWidth) value = MinimumWidth;
				if (value != _displayWidth)
				{
					_displayWidth = value;
					if (_listView != null)
					{
						_listView.InvalidateMetrics();
					}
				}
			}
		}
		
		[
		Category("Appearance"),
		Description("The minimum width of the column."),
		DefaultValue(0)
		]
		public int MinimumWidth
		{
			get { return _minimumWidth; }
			set 
			{
				// A negative minimum becomes 0.
				if (value < 0) value = 0;
				_minimumWidth = value;
				Width = Width; // set the width using the new min width
				if (_listView != null)
				{
					_listView.InvalidateMetrics();
				}
			}
		}
		
		[
		Category("Appearance"),
		Description("The maximum width of the column."),
		DefaultValue(int.MaxValue)
		]
		public int MaximumWidth
		{
			get { return _maximumWidth; }
			set 
			{ 
				_maximumWidth = value;
				Width = Width; // set the width using the new max width
				if (_listView != null)
				{
					_listView.InvalidateMetrics();
				}
			}
		}
		
		[
		Category("Appearance"),
		Description("Text alignment for the column"),
		DefaultValue(HorizontalAlignment.Left)
		]
		public HorizontalAlignment TextAlign
		{
			get { return _textAlign; }
			set 
			{ 
				// Alignment only affects how this column is drawn, so only the column is
				// invalidated.
				_textAlign = value;
				if (_listView != null)
				{
					_listView.InvalidateColumn(this);
				}
			}
		}
		
		[
		Browsable(false)
		]
		public int ColumnIndex
		{
			get 
			{
				// Returns -1 when detached; otherwise the column's position in the owner's
				// Columns.
				if (_listView == null)
				{
					return -1;
				}
				else
				{
					return _listView.Columns.IndexOf(this);
				}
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
		
		public override string ToString()
		{
			return this.Text;
		}
		
		/// <summary>
		/// Color, format and display-style changes repaint the whole list view, because the
		/// column's cells span every row.
		/// </summary>
		void Invalidate()
		{
			if (_listView != null)
			{
				_listView.Invalidate();
			}
		}
	}
}
