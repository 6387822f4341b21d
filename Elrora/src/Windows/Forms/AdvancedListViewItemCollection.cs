using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Collections;
using System.Security.Permissions;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Represents a collection of items in an <see cref="AdvancedListView"/>.
	/// </summary>
	public class AdvancedListViewItemCollection : WithEventsCollection
	{
		/// <summary>
		/// Owning list view; it may be null, as the selection event data builds detached
		/// collections with no owner.
		/// </summary>
		private AdvancedListView _listView = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="AdvancedListViewItemCollection"/> class.
		/// </summary>
		/// <param name="listView"></param>
		public AdvancedListViewItemCollection(AdvancedListView listView)
		{
			// Only stored here; null is accepted.
			this._listView = listView;
		}

		/// <summary>
		/// Gets or sets the item represented by the item present at the specified index in the <see cref="List"/>.
		/// </summary>
		public AdvancedListViewItem this[int index]
		{
			// Returns null rather than throwing if the slot holds something that is not an
			// AdvancedListViewItem.
			get { return this.List[index] as AdvancedListViewItem; }
			set { this.List[index] = value; }
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="item">Item to add.</param>
		public int Add(AdvancedListViewItem item)
		{
			// Goes through List so the WithEventsCollection hooks run for every add, including
			// those made by the overloads below.
			return this.List.Add(item);
		}

		/// <summary>
		/// Adds the specified object to the collection.
		/// </summary>
		/// <param name="value">Object to add.</param>
		public AdvancedListViewItem Add(object value)
		{
			// An image index of -1 means the new row has no image.
			AdvancedListViewItem item = new AdvancedListViewItem(value, -1);
			
			this.Add(item);
			
			return item;
		}

		/// <summary>
		/// Adds a list view item with the specified value and image index to the collection.
		/// </summary>
		/// <param name="value">Value to add.</param>
		/// <param name="imageIndex">Image index.</param>
		public AdvancedListViewItem Add(object value, int imageIndex)
		{
			AdvancedListViewItem item = new AdvancedListViewItem(value, imageIndex);

			this.Add(item);

			return item;
		}

		/// <summary>
		/// Adds an array of <see cref="AdvancedListViewItem"/> objects to the collection.
		/// </summary>
		/// <param name="items">Items to add.</param>
		public void AddRange(AdvancedListViewItem[] items)
		{
			// Adds one at a time so each item raises its own events; a null array throws before
			// anything is added.
			foreach (AdvancedListViewItem item in items)
				this.Add(item);
		}

		/// <summary>
		/// Adds an existing list view item collection to the collection.
		/// </summary>
		/// <param name="items">Items to add.</param>
		public void AddRange(AdvancedListViewItemCollection items)
		{
			// Passing this same collection would change it while it is being enumerated, and the
			// enumeration would fail.
			foreach (AdvancedListViewItem item in items)
				this.Add(item);
		}

		/// <summary>
		/// Inserts an item to the collection at the specified position.
		/// </summary>
		/// <param name="index">Index to add the item to.</param>
		/// <param name="item">Item to add.</param>
		public void Insert(int index, AdvancedListViewItem item)
		{
			// Insert also passes through List, so the same add hooks fire as for Add.
			this.List.Insert(index, item);
		}

		/// <summary>
		/// Removes a specified item from the collection.
		/// </summary>
		/// <param name="item">Item to remove.</param>
		public void Remove(AdvancedListViewItem item)
		{
			// Removing an item that is not in the collection is ignored by the underlying list.
			this.List.Remove(item);
		}

		/// <summary>
		/// Copies the entire contents of the colleciton to an array.
		/// </summary>
		/// <param name="array">Array that is the destination of the copied items.</param>
		/// <param name="index">Zero-based index in the <see cref="array"/> at which copying begins.</param>
		public void CopyTo(AdvancedListViewItem[] array, int index)
		{
			this.List.CopyTo(array, index);
		}

		/// <summary>
		/// Returns the zero-based index of the specified item.
		/// </summary>
		/// <param name="item">List view item to get index for.</param>
		/// <returns>Zero-based index of specified item; otherwise -1.</returns>
		public int IndexOf(AdvancedListViewItem item)
		{
			// Returns -1 when the item is absent.
			return this.List.IndexOf(item);
		}

		/// <summary>
		/// Determines whether a specified list view item is contained in the collection.
		/// </summary>
		/// <param name="item">List view item to lookp for.</param>
		/// <returns></returns>
		public bool Contains(AdvancedListViewItem item)
		{
			return this.List.Contains(item);
		}
	}
}
