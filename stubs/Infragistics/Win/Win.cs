// Stand-in for Infragistics.Win, the shared part of the Infragistics Windows Forms controls:
// appearances (an image and its alignment), the three-state boolean and the collections the controls keep.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Infragistics.Win
{
	/// <summary>
	/// A boolean that may be left to its default.
	/// </summary>
	public enum DefaultableBoolean
	{
		Default,
		True,
		False
	}

	/// <summary>
	/// Vertical alignment.
	/// </summary>
	public enum VAlign
	{
		Middle
	}

	/// <summary>
	/// How caption buttons are drawn.
	/// </summary>
	public enum UIElementButtonStyle
	{
		WindowsXPCommandButton
	}

	/// <summary>
	/// How an element looks: its image (any object; only an Image shows, null shows none).
	/// </summary>
	public class Appearance
	{
		private object image;

		internal event EventHandler Changed;

		public object Image
		{
			get { return image; }
			set
			{
				image = value;
				if (Changed != null)
				{
					Changed(this, EventArgs.Empty);
				}
			}
		}

		public VAlign ImageVAlign { get; set; }
	}

	/// <summary>
	/// Holds the appearance of one size (small or large images).
	/// </summary>
	public class AppearanceHolder
	{
		public Appearance Appearance { get; set; }

		internal System.Drawing.Image Image
		{
			get { return Appearance == null ? null : Appearance.Image as System.Drawing.Image; }
		}
	}

	/// <summary>
	/// The list behind each collection of the controls; tells its owner when it changes.
	/// </summary>
	public class ItemCollection<T> : Collection<T>
	{
		internal Action Changed;

		public void AddRange(T[] items)
		{
			foreach (T item in items)
			{
				Items.Add(item);
			}
			OnChanged();
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			OnChanged();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			OnChanged();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			OnChanged();
		}

		private void OnChanged()
		{
			if (Changed != null)
			{
				Changed();
			}
		}
	}
}
