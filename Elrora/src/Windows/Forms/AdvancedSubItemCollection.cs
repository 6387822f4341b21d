using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Collections;
using System.Security.Permissions;
using System.Drawing.Design;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Represents a collection of elements in an <see cref="AdvancedListViewItem"/>.
	/// </summary>
	public class AdvancedSubItemCollection : WithEventsCollection
	{
		/// <summary>
		/// The row that owns these cells; every cell added is pointed back to it.
		/// </summary>
		private AdvancedListViewItem _listViewItem = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="AdvancedSubItemCollection"/> class.
		/// </summary>
		/// <param name="listViewItem"></param>
		public AdvancedSubItemCollection(AdvancedListViewItem listViewItem)
		{
			// The owner is fixed when the collection is made, before any cell is added.
			this._listViewItem = listViewItem;
		}

		/// <summary>
		/// Gets or sets the element represented by the element present at the specified index in the <see cref="List"/>.
		/// </summary>
		public AdvancedSubItem this[int index]
		{
			// Returns null if the slot holds something that is not an AdvancedSubItem.
			get { return this.List[index] as AdvancedSubItem; }
			set { this.List[index] = value; }
		}

		/// <summary>
		/// Performs additional processing before adding an item to the instance.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnAdding(CollectionChangeEventArgs e)
		{
			// The base hook runs first, then the back reference is set only for add actions.
			base.OnAdding (e);

			// The owning row is set before the cell enters the list, so it already knows its row
			// when OnAdded runs.
			if (e.Action == CollectionChangeAction.Add)
				((AdvancedSubItem)e.Element)._listViewItem = this._listViewItem;
		}

		/// <summary>
		/// Performs additional processing after adding an item to the instance.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnAdded(CollectionChangeEventArgs e)
		{
			// The cell redraws itself only after it has joined the row.
			base.OnAdded (e);
			((AdvancedSubItem)e.Element).Invalidate();
		}
		
		/// <summary>
		/// Performs additional processing after removing an item from the instance.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnRemoved(CollectionChangeEventArgs e)
		{
			// The cell is invalidated after removal so its old area gets repainted.
			base.OnRemoved (e);
			((AdvancedSubItem)e.Element).Invalidate();
		}
		
		/// <summary>
		/// Adds an element to the collection.
		/// </summary>
		/// <param name="item">Element to add.</param>
		public int Add(AdvancedSubItem item)
		{
			// Every add, including the overloads and AddRange, goes through List so OnAdding and
			// OnAdded run.
			return this.List.Add(item);
		}

		/// <summary>
		/// Adds the specified object to the collection.
		/// </summary>
		/// <param name="value">Object to add.</param>
		public AdvancedSubItem Add(object value)
		{
			// The cell is built from the value alone, then added to this row.
			AdvancedSubItem item = new AdvancedSubItem(value);
			
			this.Add(item);
			
			return item;
		}

		/// <summary>
		/// Adds a subitem with the specified value, minimum value and maximum value to the collection.
		/// </summary>
		/// <param name="value">Value to add.</param>
		/// <param name="minValue">Minimum value.</param>
		/// <param name="maxValue">Maximum value.</param>
		public AdvancedSubItem Add(object value, object minValue, object maxValue)
		{
			// The minimum and maximum are passed to the cell unchanged; nothing here checks them.
			AdvancedSubItem item = new AdvancedSubItem(value, minValue, maxValue);

			this.Add(item);
			
			return item;
		}

		/// <summary>
		/// Adds an array of <see cref="AdvancedSubItem"/> objects to the collection.
		/// </summary>
		/// <param name="items">Items to add.</param>
		public void AddRange(AdvancedSubItem[] items)
		{
			// Adds one cell at a time so each is linked to the row and invalidated.
			foreach (AdvancedSubItem item in items)
				this.Add(item);
		}

		/// <summary>
		/// Adds an existing subitem collection to the collection.
		/// </summary>
		/// <param name="items">Items to add.</param>
		public void AddRange(AdvancedSubItemCollection items)
		{
			// Passing this same collection would change it while it is being enumerated.
			foreach (AdvancedSubItem item in items)
				this.Add(item);
		}

		/// <summary>
		/// Inserts an item to the collection at the specified position.
		/// </summary>
		/// <param name="index">Index to add the item to.</param>
		/// <param name="item">Item to add.</param>
		public void Insert(int index, AdvancedSubItem item)
		{
			// Insert raises the same add hooks, so the inserted cell is also linked to the row.
			this.List.Insert(index, item);
		}

		/// <summary>
		/// Removes a specified item from the collection.
		/// </summary>
		/// <param name="item">Item to remove.</param>
		public void Remove(AdvancedSubItem item)
		{
			// After removal the cell still refers to this row.
			this.List.Remove(item);
		}

		/// <summary>
		/// Copies the entire contents of the colleciton to an array.
		/// </summary>
		/// <param name="array">Array that is the destination of the copied items.</param>
		/// <param name="index">Zero-based index in the <see cref="array"/> at which copying begins.</param>
		public void CopyTo(AdvancedSubItem[] array, int index)
		{
			this.List.CopyTo(array, index);
		}

		/// <summary>
		/// Returns the zero-based index of the specified item.
		/// </summary>
		/// <param name="item">List view item to get index for.</param>
		/// <returns>Zero-based index of specified item; otherwise -1.</returns>
		public int IndexOf(AdvancedSubItem item)
		{
			// Returns -1 when the cell is absent.
			return this.List.IndexOf(item);
		}

		/// <summary>
		/// Determines whether a specified list view item is contained in the collection.
		/// </summary>
		/// <param name="item">List view item to lookp for.</param>
		/// <returns></returns>
		public bool Contains(AdvancedSubItem item)
		{
			// Uses the list's equality test.
			return this.List.Contains(item);
		}
	}
}
