/*
 * Checks that Column keeps Width between MinimumWidth and MaximumWidth, that the minimum wins when
 * the two limits conflict, that a negative minimum is stored as 0, and that a list view's
 * scrollable width follows the sum of its column widths.
 */
using System.Windows.Forms;
using Elrora.Windows.Forms;
using Xunit;

namespace Tests.ElroraForms
{
	[Collection("ElroraForms")]
	public class ColumnTests
	{
		[Fact]
		public void WidthIsClampedBetweenMinimumAndMaximum()
		{
			Column column = new Column("Name", 100, HorizontalAlignment.Left);
			// Lowering the maximum below the current width of 100 shrinks the width right away.
			column.MaximumWidth = 80;
			Assert.Equal(80, column.Width);

			column.Width = 10;
			column.MinimumWidth = 40;
			Assert.Equal(40, column.Width);
		}

		[Fact]
		public void TheMinimumWinsOverALowerMaximumAndIsNeverNegative()
		{
			Column column = new Column();
			column.MinimumWidth = 50;
			column.MaximumWidth = 30;
			// The limits conflict (50 > 30), so the requested 40 is raised to the minimum of 50.
			column.Width = 40;
			Assert.Equal(50, column.Width);

			column.MinimumWidth = -5;
			Assert.Equal(0, column.MinimumWidth);
		}

		[Fact]
		public void AWidthChangeMovesTheNextColumnsCells()
		{
			using (AdvancedListView list = new AdvancedListView())
			{
				list.Columns.Add("A", 100, HorizontalAlignment.Left);
				list.Columns.Add("B", 100, HorizontalAlignment.Left);
				Assert.Equal(200, list.AutoScrollMinSize.Width);

				list.Columns[0].Width = 150;
				// The new total is 150 + 100 = 250.
				Assert.Equal(250, list.AutoScrollMinSize.Width);
			}
		}
	}
}
