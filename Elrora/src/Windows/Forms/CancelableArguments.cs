using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design;
using System.Security.Permissions;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Provides data for sub-item editing events.
	/// </summary>
	public class EditEventArgs : CancelEventArgs
	{
		/// <summary>
		/// The sub-item being edited; handlers may replace it.
		/// </summary>
		private AdvancedSubItem _item = null;
		/// <summary>
		/// Starts as the item's current value; a handler can change it before the edit is applied.
		/// </summary>
		private object _value = null;
		/// <summary>
		/// Optional editing control; null when none is given.
		/// </summary>
		private Control _control = null;
		/// <summary>
		/// Empty unless bounds are given.
		/// </summary>
		private Rectangle _bounds = Rectangle.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="EditEventArgs"/> class.
		/// </summary>
		public EditEventArgs()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EditEventArgs"/> class.
		/// </summary>
		/// <param name="item">Sub-item being edited.</param>
		/// <param name="control">Control used for editing. OPTIONAL.</param>
		/// <param name="bounds">Bounds an editing control should reside in. OPTIONAL.</param>
		public EditEventArgs(AdvancedSubItem item, Control control, Rectangle bounds)
		{
			// item must not be null; its Value is read at once.
			this._item = item;
			// A snapshot of the value taken now; later changes to the item are not reflected here.
			this._value = item.Value;
			this._control = control;
			this._bounds = bounds;
		}

		/// <summary>
		/// Gets or sets the value that will be used when modifying the sub-item.
		/// </summary>
		public object Value
		{
			get { return this._value; }
			set { this._value = value; }
		}

		/// <summary>
		/// Gets or sets the sub-item being edited.
		/// </summary>
		public AdvancedSubItem Item
		{
			get { return this._item; }
			set { this._item = value; }
		}

		/// <summary>
		/// Gets or sets the control to move during editing.
		/// </summary>
		public Control Control
		{
			get { return this._control; }
			set { this._control = value; }
		}

		/// <summary>
		/// Gets or sets the bounds the control will be moved to.
		/// </summary>
		public Rectangle Bounds
		{
			get { return this._bounds; }
			set { this._bounds = value; }
		}
	}

	/// <summary>
	/// Provides data for a selection changed event.
	/// </summary>
	public class SelectionChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Owner is null because this is a detached snapshot, not tied to any list view.
		/// </summary>
		private AdvancedListViewItemCollection _previousSelection = new AdvancedListViewItemCollection(null);

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionChangedEventArgs"/> class.
		/// </summary>
		/// <param name="previousSelection"></param>
		public SelectionChangedEventArgs(AdvancedListViewItemCollection previousSelection)
		{
			// A null previous selection leaves the snapshot empty rather than throwing.
			if (previousSelection != null)
				this._previousSelection.AddRange(previousSelection);
			
			// Made read-only so handlers cannot change the recorded selection.
			this._previousSelection.MakeReadOnly();
		}

		/// <summary>
		/// Gets the previous selection.
		/// </summary>
		public AdvancedListViewItemCollection PreviousSelection
		{
			get { return this._previousSelection; }
		}
	}

	/// <summary>
	/// Provides data for a selection changing event.
	/// </summary>
	public class SelectionChangingEventArgs : CancelEventArgs
	{
		/// <summary>
		/// Detached copy with no owning list view.
		/// </summary>
		private AdvancedListViewItemCollection _newSelection = new AdvancedListViewItemCollection(null);
		/// <summary>
		/// Defaults to true, though the constructor always overwrites it.
		/// </summary>
		private bool _selected = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionChangingEventArgs"/> class.
		/// </summary>
		/// <param name="newSelection">New selection being made.</param>
		/// <param name="selected">true if selected; otherwise false.</param>
		public SelectionChangingEventArgs(AdvancedListViewItemCollection newSelection, bool selected)
		{
			// A null argument gives an empty new selection.
			if (newSelection != null)
				this._newSelection.AddRange(newSelection);
			
			// Frozen after copying so handlers can only read it or cancel the change.
			this._newSelection.MakeReadOnly();
			this._selected = selected;
		}

		/// <summary>
		/// Gets the new selection.
		/// </summary>
		public AdvancedListViewItemCollection NewSelection
		{
			get { return this._newSelection; }
		}

		/// <summary>
		/// Gets a value indicating whether the selection state is being set true.
		/// </summary>
		public bool Selected
		{
			get { return this._selected; }
		}
	}
}
