/*
 * Exercises AdvancedListView through a subclass that feeds a left mouse press and release at
 * computed points, so clicks go through the control's own mouse handling. MakeList builds a
 * 300x400 list with a left-aligned Name column and a right-aligned Size column, each 100 wide, and
 * adds one item per given value. Names joins the item texts with commas in list order, so each
 * test can check sort and membership results with one string comparison. The tests cover header
 * sorting, cancellable selection, custom sorters, pinned items, item membership, scrolling and
 * read-only selection snapshots.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrora.Windows.Forms;
using Xunit;

namespace Tests.ElroraForms
{
	[Collection("ElroraForms")]
	public class AdvancedListViewTests
	{
		/// <summary>
		/// Lets a test press the mouse on the control the way a user does.
		/// </summary>
		private class ClickableListView : AdvancedListView
		{
			public void Click(int x, int y)
			{
				// The press comes before the release at the same point with a click count of 1, as
				// a single user click would.
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
			}

			public void ClickHeader(int column)
			{
				// This x assumes every column before this one has the same width as this one. With
				// MakeList's 100-wide columns, column 1 gives x = 100 * 1 + 5 = 105, and y = 2
				// lands inside the header.
				Click(this.Columns[column].Width * column + 5, 2);
			}

			public void ClickRow(int row)
			{
				// Assumes a header of font height + 6 and rows of font height + 4. With a font
				// height of 13, the header is 19 and row 1 is clicked at y = 19 + 2 + 1 * 17 = 38,
				// two pixels into that row.
				int header = this.Font.Height + 6;
				Click(5, header + 2 + row * (this.Font.Height + 4));
			}
		}

		private static ClickableListView MakeList(params object[] sizes)
		{
			ClickableListView list = new ClickableListView();
			list.Size = new Size(300, 400);
			list.Columns.Add("Name", 100, HorizontalAlignment.Left);
			list.Columns.Add("Size", 100, HorizontalAlignment.Right);
			foreach (object size in sizes)
			{
				// The first sub-item is the text "file" plus the value and the second is the raw
				// value, so an int keeps numeric meaning in the Size column.
				AdvancedListViewItem item = new AdvancedListViewItem(new AdvancedSubItem[] { new AdvancedSubItem("file" + size), new AdvancedSubItem(size) });
				list.Items.Add(item);
			}
			return list;
		}

		private static string Names(AdvancedListView list)
		{
			// An empty list yields an empty string; the separator is added only before the second
			// and later names.
			string names = "";
			foreach (AdvancedListViewItem item in list.Items)
				names += (names.Length == 0 ? "" : ",") + item.Text;
			return names;
		}

		[Fact]
		public void ClickingAHeaderSortsByThatColumnAndAgainReverses()
		{
			using (ClickableListView list = MakeList(10, 9, 100, 50))
			{
				// Item 3 is file50; pinning it to the top must hold in both sort directions.
				list.Items[3].SortPosition = SortPosition.Top;
				Column clicked = null;
				list.ColumnClick += delegate(object sender, AdvancedColumnClickEventArgs e) { clicked = e.Column; };

				list.ClickHeader(1);
				Assert.Same(list.Columns[1], clicked);
				// The remaining items are in numeric order 9, 10, 100; sorting them as text would
				// have put file100 before file9.
				Assert.Equal("file50,file9,file10,file100", Names(list));

				list.ClickHeader(1);
				Assert.Equal(SortOrder.Descending, list.Sorting);
				// A second click on the same header flips the order to descending, yet file50
				// stays first, so the Top pin is applied apart from the sort direction.
				Assert.Equal("file50,file100,file10,file9", Names(list));
			}
		}

		[Fact]
		public void ClickingARowSelectsItUnlessAHandlerCancels()
		{
			using (ClickableListView list = MakeList(1, 2, 3))
			{
				bool cancel = true;
				SelectionChangingEventArgs changing = null;
				SelectionChangedEventArgs changed = null;
				// The handler records its arguments and copies the captured flag into Cancel, so
				// the same handler first vetoes the change and later lets it through.
				list.SelectionChanging += delegate(object sender, SelectionChangingEventArgs e) { changing = e; e.Cancel = cancel; };
				list.SelectionChanged += delegate(object sender, SelectionChangedEventArgs e) { changed = e; };

				list.ClickRow(1);
				Assert.True(changing.Selected);
				Assert.Same(list.Items[1], changing.NewSelection[0]);
				// A cancelled change leaves the item unselected and never raises SelectionChanged.
				Assert.False(list.Items[1].Selected);
				Assert.Null(changed);

				cancel = false;
				list.ClickRow(1);
				Assert.True(list.Items[1].Selected);
				// Nothing was selected before, so the snapshot of the previous selection is empty.
				Assert.Empty(changed.PreviousSelection);

				// A click on another row replaces the selection, and the event's snapshot still
				// holds item 1 from before the change.
				list.ClickRow(2);
				Assert.False(list.Items[1].Selected);
				Assert.True(list.Items[2].Selected);
				Assert.Same(list.Items[1], changed.PreviousSelection[0]);
			}
		}

		[Fact]
		public void SetSelectedKeepsTheRestOfTheSelection()
		{
			using (ClickableListView list = MakeList(1, 2, 3))
			{
				// Setting Selected directly adds to the selection instead of replacing it as a
				// click does.
				list.Items[0].Selected = true;
				list.Items[2].Selected = true;
				Assert.Equal(2, list.SelectedItems.Count);

				list.Items[0].Selected = false;
				Assert.Same(list.Items[2], Assert.Single(list.SelectedItems));
			}
		}

		[Fact]
		public void TheSortColumnsSorterIsUsedAndEqualItemsKeepTheirOrder()
		{
			using (ClickableListView list = MakeList(3, 1, 2))
			{
				// Setting the sort column sorts at once with the default sorter, by the numeric
				// Size values.
				list.SortColumn = 1;
				Assert.Equal("file1,file2,file3", Names(list));

				// Every item compares equal: the order stays as it was.
				list.Columns[1].Sorter = new EverythingEqualSorter();
				Assert.Equal("file1,file2,file3", Names(list));

				list.Items[0].SortPosition = SortPosition.Bottom;
				// The Bottom pin outranks the comparison, which is 0 for every pair: file1 moves
				// last while file2 and file3 keep their relative order.
				Assert.Equal("file2,file3,file1", Names(list));
			}
		}

		private class EverythingEqualSorter : ListViewSorter
		{
			/// <summary>
			/// Only CompareValues is overridden; the Bottom-pin assertion above shows that
			/// ListViewSorter still applies sort positions around this comparison.
			/// </summary>
			protected override int CompareValues(object x, object y)
			{
				return 0;
			}
		}

		[Fact]
		public void ItemsJoinAndLeaveTheListViewThroughEveryChange()
		{
			using (ClickableListView list = MakeList(1, 2))
			{
				AdvancedListViewItem first = list.Items[0];
				AdvancedListViewItem inserted = new AdvancedListViewItem("new");
				// Inserting sets the item's ListView back-reference to this list.
				list.Items.Insert(0, inserted);
				Assert.Same(list, inserted.ListView);

				AdvancedListViewItem replacement = new AdvancedListViewItem("other");
				// Assigning through the indexer detaches the old item and attaches the new one at
				// index 0.
				list.Items[0] = replacement;
				Assert.Null(inserted.ListView);
				Assert.Equal(0, replacement.ListIndex);

				list.Items.Remove(first);
				// A removed item reports ListIndex -1.
				Assert.Equal(-1, first.ListIndex);

				list.Items.Clear();
				// Clear detaches every item, including the one placed by indexer assignment.
				Assert.Null(replacement.ListView);
			}
		}

		[Fact]
		public void ScrollIntoViewBringsALowRowIntoSight()
		{
			// The list is put on a shown form and the message queue is pumped so the handle and
			// layout exist before scrolling is measured.
			using (Form form = new Form())
			using (ClickableListView list = MakeList(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20))
			{
				list.Size = new Size(200, 100);
				form.Controls.Add(list);
				form.Show();
				Application.DoEvents();

				list.Items[19].ScrollIntoView();
				int header = list.Font.Height + 6;
				int rowHeight = list.Font.Height + 4;
				// The bottom edge of row 20 is the header plus 20 row heights, moved up by the
				// scroll offset; AutoScrollPosition.Y is negative once scrolled.
				int bottom = header + 20 * rowHeight + list.AutoScrollPosition.Y;
				Assert.True(list.AutoScrollPosition.Y < 0);
				Assert.True(bottom <= list.ClientSize.Height);

				list.Items[0].ScrollIntoView();
				// Scrolling the first row into view returns the list to the very top.
				Assert.Equal(0, list.AutoScrollPosition.Y);
			}
		}

		[Fact]
		public void SelectionEventSnapshotsAreReadOnly()
		{
			// The collection has no owning list, so a snapshot can be built without a control.
			AdvancedListViewItemCollection items = new AdvancedListViewItemCollection(null);
			items.Add(new AdvancedListViewItem("a"));
			SelectionChangedEventArgs e = new SelectionChangedEventArgs(items);

			Assert.Throws<NotSupportedException>(() => e.PreviousSelection.Add(new AdvancedListViewItem("b")));
			Assert.Throws<NotSupportedException>(() => e.PreviousSelection.Clear());
			// The rejected calls leave the single original item in place.
			Assert.Single(e.PreviousSelection);
		}
	}
}
