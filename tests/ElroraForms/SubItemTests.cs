/*
 * Checks how sub-item text follows its column's format and value type, that an item built with no
 * sub-items still takes text, and how ListViewSorter orders numbers, text and null.
 */
using System.Windows.Forms;
using Elrora.Windows.Forms;
using Xunit;

namespace Tests.ElroraForms
{
	[Collection("ElroraForms")]
	public class SubItemTests
	{
		[Fact]
		public void TextFollowsTheColumnFormatAndConvertsToItsValueType()
		{
			using (AdvancedListView list = new AdvancedListView())
			{
				list.Columns.Add("Name", 100, HorizontalAlignment.Left);
				Column size = list.Columns.Add("Size", 100, HorizontalAlignment.Right);
				// ItemFormat is applied to the value, so 3 shows as "3 KB".
				size.ItemFormat = "{0} KB";
				size.ValueType = typeof(int);
				AdvancedListViewItem item = new AdvancedListViewItem(new AdvancedSubItem[] { new AdvancedSubItem("a"), new AdvancedSubItem(3) });
				list.Items.Add(item);

				Assert.Equal("3 KB", item.SubItems[1].Text);

				// Text written back is parsed to the column's ValueType, giving the int 42 rather
				// than a string.
				item.SubItems[1].Text = "42";
				Assert.Equal(42, item.SubItems[1].Value);
			}
		}

		[Fact]
		public void AnItemBuiltFromNoSubItemsWithAnImageHasText()
		{
			// The array is empty, so setting Text must still give the item text, which ToString
			// then returns.
			AdvancedListViewItem item = new AdvancedListViewItem(new AdvancedSubItem[0], 1);
			item.Text = "a";
			Assert.Equal("a", item.ToString());
		}

		[Fact]
		public void SorterComparesNumbersAsNumbersAndOtherValuesAsText()
		{
			// The sorter compares sub-item 0 in ascending order.
			ListViewSorter sorter = new ListViewSorter(0, SortOrder.Ascending);
			AdvancedListViewItem nine = new AdvancedListViewItem(9);
			AdvancedListViewItem ten = new AdvancedListViewItem(10);
			AdvancedListViewItem text = new AdvancedListViewItem("B");
			AdvancedListViewItem empty = new AdvancedListViewItem((object)null);

			Assert.True(sorter.Compare(nine, ten) < 0);
			// Numbers sort before text.
			Assert.True(sorter.Compare(ten, text) < 0);
			// An ordinal comparison would put "B" first (66 < 97), so this comparison is not
			// ordinal.
			Assert.True(sorter.Compare(new AdvancedListViewItem("a"), text) < 0);
			// A null value sorts before numbers.
			Assert.True(sorter.Compare(empty, nine) < 0);

			sorter.Order = SortOrder.Descending;
			// Descending reverses the result for the same pair.
			Assert.True(sorter.Compare(nine, ten) > 0);
		}
	}
}
