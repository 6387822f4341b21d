using System;
using System.ComponentModel;
using System.Drawing;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// One cell of an <see cref="AdvancedListViewItem"/>. Unset colours read Empty and an unset
	/// font reads as the column's item font, so the column (and then the list view) decides.
	/// </summary>
	[
	ToolboxItem(false),
	DesignTimeVisible(false),
	DefaultProperty("Value"),
	TypeConverter(typeof(AdvancedSubItemConverter))
	]
	public class AdvancedSubItem : IDisposable
	{
		private object _value = null;
		private object _minValue = null;
		private object _maxValue = null;
		private Color _foreColor = Color.Empty;
		private Color _altForeColor = Color.Empty;
		private Color _backColor = Color.Empty;
		private Font _font = null;
		private Type _valueType = null;
		/// <summary>
		/// Set by AdvancedSubItemCollection when the cell joins a row.
		/// </summary>
		internal AdvancedListViewItem _listViewItem = null;

		public AdvancedSubItem()
		{
		}

		public AdvancedSubItem(object value)
		{
			_value = value;
		}

		public AdvancedSubItem(object value, object minValue, object maxValue)
		{
			_value = value;
			_minValue = minValue;
			_maxValue = maxValue;
		}

		public AdvancedSubItem(object value, object minValue, object maxValue, Color foreColor, Color altForeColor, Color backColor, Font font, Type valueType)
		{
			_value = value;
			_minValue = minValue;
			_maxValue = maxValue;
			_foreColor = foreColor;
			_altForeColor = altForeColor;
			_backColor = backColor;
			_font = font;
			_valueType = valueType;
		}

		/// <summary>
		/// Detaches the cell from its row; the font and values belong to the caller.
		/// </summary>
		public void Dispose()
		{
			_listViewItem = null;
		}

		[Category("Data"), Description("The value shown in the cell."), DefaultValue(null)]
		public object Value
		{
			get { return _value; }
			set
			{
				_value = value;
				this.Invalidate();
			}
		}

		[Category("Data"), Description("The value at which a progress bar cell is empty."), DefaultValue(null)]
		public object MinValue
		{
			get { return _minValue; }
			set
			{
				_minValue = value;
				this.Invalidate();
			}
		}

		[Category("Data"), Description("The value at which a progress bar cell is full."), DefaultValue(null)]
		public object MaxValue
		{
			get { return _maxValue; }
			set
			{
				_maxValue = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets the value as the column formats it (ItemFormat, "{0}" without a column); null
		/// reads as "". Setting it stores the text converted to ValueType when that is not string.
		/// </summary>
		[Category("Appearance"), Description("The text shown in the cell.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Text
		{
			get
			{
				if (_value == null)
					return "";
				Column column = this.Column;
				return string.Format(column != null ? column.ItemFormat : "{0}", _value);
			}
			set
			{
				Type type = this.ValueType;
				if (value != null && type != null && type != typeof(string))
					this.Value = TypeDescriptor.GetConverter(type).ConvertFromString(value);
				else
					this.Value = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of the value: the cell's own, else its column's, else the type of
		/// the value itself.
		/// </summary>
		[Category("Data"), Description("The type of the value."), TypeConverter(typeof(TypeTypeConverter))]
		public Type ValueType
		{
			get
			{
				if (_valueType != null)
					return _valueType;
				Column column = this.Column;
				if (column != null && column.ValueType != null)
					return column.ValueType;
				return (_value == null ? null : _value.GetType());
			}
			set { _valueType = value; }
		}

		internal bool ShouldSerializeValueType()
		{
			return (_valueType != null);
		}

		[Category("Appearance"), Description("The font of the cell.")]
		public Font Font
		{
			get
			{
				Column column = this.Column;
				return (_font == null && column != null ? column.ItemFont : _font);
			}
			set
			{
				_font = value;
				this.Invalidate();
			}
		}

		internal bool ShouldSerializeFont()
		{
			return (_font != null);
		}

		internal void ResetFont()
		{
			this.Font = null;
		}

		[Category("Appearance"), Description("Fore color of the cell.")]
		public Color ForeColor
		{
			get { return _foreColor; }
			set
			{
				_foreColor = value;
				this.Invalidate();
			}
		}

		internal bool ShouldSerializeForeColor()
		{
			return (_foreColor != Color.Empty);
		}

		[Category("Appearance"), Description("Fore color of the cell while the mouse is over its row.")]
		public Color AltForeColor
		{
			get { return _altForeColor; }
			set
			{
				_altForeColor = value;
				this.Invalidate();
			}
		}

		internal bool ShouldSerializeAltForeColor()
		{
			return (_altForeColor != Color.Empty);
		}

		[Category("Appearance"), Description("Back color of the cell.")]
		public Color BackColor
		{
			get { return _backColor; }
			set
			{
				_backColor = value;
				this.Invalidate();
			}
		}

		internal bool ShouldSerializeBackColor()
		{
			return (_backColor != Color.Empty);
		}

		/// <summary>
		/// Gets the list view column this cell sits under, or null while it has none.
		/// </summary>
		[Browsable(false)]
		public Column Column
		{
			get
			{
				if (_listViewItem == null || _listViewItem.ListView == null)
					return null;
				int index = _listViewItem.SubItems.IndexOf(this);
				ColumnCollection columns = _listViewItem.ListView.Columns;
				return (index >= 0 && index < columns.Count ? columns[index] : null);
			}
		}

		/// <summary>
		/// Redraws the cell's row; does nothing while detached.
		/// </summary>
		public void Invalidate()
		{
			if (_listViewItem != null && _listViewItem.ListView != null)
				_listViewItem.ListView.InvalidateItem(_listViewItem, this);
		}

		public override string ToString()
		{
			return this.Text;
		}
	}
}
