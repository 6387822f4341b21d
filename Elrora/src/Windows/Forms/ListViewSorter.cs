using System;
using System.Collections;
using System.Windows.Forms;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Compares <see cref="AdvancedListViewItem"/> objects by the sub-item in one column. The list
	/// view sets Column and Order before it sorts; items' SortPosition is applied by the list view.
	/// </summary>
	public class ListViewSorter : IComparer
	{
		private int _column = 0;
		private SortOrder _order = SortOrder.Ascending;

		public ListViewSorter()
		{
		}

		public ListViewSorter(int column, SortOrder order)
		{
			_column = column;
			_order = order;
		}

		/// <summary>
		/// Gets or sets the index of the sub-item compared.
		/// </summary>
		public int Column
		{
			get { return _column; }
			set { _column = value; }
		}

		/// <summary>
		/// Gets or sets the direction; Descending reverses every comparison.
		/// </summary>
		public SortOrder Order
		{
			get { return _order; }
			set { _order = value; }
		}

		public int Compare(object x, object y)
		{
			int result = CompareValues(GetValue(x as AdvancedListViewItem), GetValue(y as AdvancedListViewItem));
			return (_order == SortOrder.Descending ? -result : result);
		}

		/// <summary>
		/// Compares two cell values in ascending order. Missing values come first; values of the
		/// same comparable type compare as such (numbers as numbers, dates as dates); anything else
		/// compares by its text, ignoring case.
		/// </summary>
		protected virtual int CompareValues(object x, object y)
		{
			if (x == null || y == null)
				return (x == null ? (y == null ? 0 : -1) : 1);

			if (x.GetType() == y.GetType() && x is IComparable)
				return ((IComparable)x).CompareTo(y);

			return string.Compare(x.ToString(), y.ToString(), true);
		}

		private object GetValue(AdvancedListViewItem item)
		{
			if (item == null || _column < 0 || _column >= item.SubItems.Count)
				return null;
			return item.SubItems[_column].Value;
		}
	}
}
