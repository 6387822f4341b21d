using System;
using System.Collections;
using System.ComponentModel;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// List collection that runs OnAdding, OnAdded and OnRemoved for every add, insert, replace,
	/// remove and clear, and raises Added and Removed for an owner that watches it.
	/// </summary>
	public abstract class WithEventsCollection : CollectionBase
	{
		/// <summary>
		/// Set by MakeReadOnly; every change after that throws NotSupportedException.
		/// </summary>
		private bool _readOnly = false;
		/// <summary>
		/// Elements held between OnClear and OnClearComplete, so each can be reported as removed.
		/// </summary>
		private object[] _clearing = null;

		/// <summary>
		/// Raised after an element has entered the collection.
		/// </summary>
		public event CollectionChangeEventHandler Added;
		/// <summary>
		/// Raised after an element has left the collection.
		/// </summary>
		public event CollectionChangeEventHandler Removed;

		/// <summary>
		/// Freezes the collection: from now on any change throws NotSupportedException.
		/// </summary>
		public void MakeReadOnly()
		{
			_readOnly = true;
		}

		/// <summary>
		/// Runs before an element enters the collection.
		/// </summary>
		protected virtual void OnAdding(CollectionChangeEventArgs e)
		{
		}

		/// <summary>
		/// Runs after an element has entered the collection.
		/// </summary>
		protected virtual void OnAdded(CollectionChangeEventArgs e)
		{
			if (Added != null)
				Added(this, e);
		}

		/// <summary>
		/// Runs after an element has left the collection.
		/// </summary>
		protected virtual void OnRemoved(CollectionChangeEventArgs e)
		{
			if (Removed != null)
				Removed(this, e);
		}

		private void CheckWritable()
		{
			if (_readOnly)
				throw new NotSupportedException("The collection is read-only.");
		}

		protected override void OnInsert(int index, object value)
		{
			CheckWritable();
			OnAdding(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
		}

		protected override void OnInsertComplete(int index, object value)
		{
			OnAdded(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			CheckWritable();
			OnAdding(new CollectionChangeEventArgs(CollectionChangeAction.Add, newValue));
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			OnRemoved(new CollectionChangeEventArgs(CollectionChangeAction.Remove, oldValue));
			OnAdded(new CollectionChangeEventArgs(CollectionChangeAction.Add, newValue));
		}

		protected override void OnRemove(int index, object value)
		{
			CheckWritable();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			OnRemoved(new CollectionChangeEventArgs(CollectionChangeAction.Remove, value));
		}

		protected override void OnClear()
		{
			CheckWritable();
			_clearing = InnerList.ToArray();
		}

		protected override void OnClearComplete()
		{
			object[] removed = _clearing;
			_clearing = null;
			foreach (object value in removed)
				OnRemoved(new CollectionChangeEventArgs(CollectionChangeAction.Remove, value));
		}

		/// <summary>
		/// Reorders the elements in place; no element enters or leaves, so no hook runs.
		/// </summary>
		internal void Sort(IComparer comparer)
		{
			CheckWritable();
			InnerList.Sort(comparer);
		}
	}
}
