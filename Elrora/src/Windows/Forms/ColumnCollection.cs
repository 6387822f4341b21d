/*
 * Holds the columns of one AdvancedListView and ties each column to that view. The add hook from
 * WithEventsCollection gives a column its owner. The added and removed hooks make the view
 * recompute its layout. Typed wrappers pass each call to the underlying List.
 */
namespace Elrora.Windows.Forms
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class ColumnCollection : WithEventsCollection
	{
		AdvancedListView _listView = null;
		
		/// <summary>
		/// The list view must be non-null, because OnAdded and OnRemoved call into it.
		/// </summary>
		public ColumnCollection(AdvancedListView listView)
		{
			_listView = listView;
		}
		
		public Column this[int index]
		{
			get { return List[index] as Column; }
			set { List[index] = value; }
		}
		
		protected override void OnAdding(CollectionChangeEventArgs e)
		{
			base.OnAdding (e);
			// The back-reference is set before the add completes, so the column's setters can
			// reach the owner from then on.
			if (e.Action == CollectionChangeAction.Add)
			{
				((Column)e.Element)._listView = _listView;
			}
		}
		
		protected override void OnAdded(CollectionChangeEventArgs e)
		{
			base.OnAdded (e);
			_listView.InvalidateMetrics();
		}
		
		protected override void OnRemoved(CollectionChangeEventArgs e)
		{
			base.OnRemoved (e);
			_listView.InvalidateMetrics();
		}
		
		public int Add(Column column)
		{
			return List.Add(column);
		}
		
		public Column Add(string text, int width, HorizontalAlignment alignment)
		{
			Column column = new Column(text, width, alignment);
			this.Add(column);
			return column;
		}
		
		public void AddRange(Column[] columns)
		{
			// Columns are added one at a time through Add, so each is handled exactly as a single
			// Add would handle it.
			foreach (Column column in columns)
			{
				Add(column);
			}
		}
		
		public void AddRange(ColumnCollection columns)
		{
			foreach (Column column in columns)
			{
				Add(column);
			}
		}
		
		public void Insert(int index, Column column)
		{
			List.Insert(index, column);
		}
		
		public void Remove(Column column)
		{
			List.Remove(column);
		}
		
		public void CopyTo(Column[] array, int index)
		{
			List.CopyTo(array, index);
		}
		
		public int IndexOf(Column column)
		{
			return List.IndexOf(column);
		}
		
		public bool Contains(Column column)
		{
			return List.Contains(column);
		}
	}
}
