/*
 * RoundTrip asks TypeDescriptor for a value's converter, requires that converter to produce an
 * InstanceDescriptor, and invokes the descriptor to build a new object. The copy therefore shows
 * exactly what the descriptor's member and arguments carry. The tests check that items and
 * sub-items survive this round trip, including which unset properties stay unset, and how
 * TypeTypeConverter turns types into text and back.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using Elrora.Windows.Forms;
using Xunit;

namespace Tests.ElroraForms
{
	[Collection("ElroraForms")]
	public class ConverterTests
	{
		private static object RoundTrip(object value)
		{
			TypeConverter converter = TypeDescriptor.GetConverter(value);
			// The capability is asserted first, so a converter without descriptor support fails
			// here rather than at the cast below.
			Assert.True(converter.CanConvertTo(typeof(InstanceDescriptor)));
			InstanceDescriptor descriptor = (InstanceDescriptor)converter.ConvertTo(value, typeof(InstanceDescriptor));
			// Invoke only calls the described constructor or member with the stored arguments, so
			// any state the descriptor omits is missing from the copy.
			return descriptor.Invoke();
		}

		[Fact]
		public void AnItemIsRebuiltFromItsInstanceDescriptor()
		{
			AdvancedListViewItem item = new AdvancedListViewItem(new AdvancedSubItem[] { new AdvancedSubItem("a"), new AdvancedSubItem(5) }, 2);
			item.Selected = true;
			item.SortPosition = SortPosition.Bottom;

			AdvancedListViewItem copy = (AdvancedListViewItem)RoundTrip(item);

			Assert.Equal(2, copy.SubItems.Count);
			Assert.Equal("a", copy.Text);
			Assert.Equal(5, copy.SubItems[1].Value);
			Assert.Equal(2, copy.ImageIndex);
			// Selected and SortPosition come back, so the descriptor must carry them along with
			// the sub-items and image index.
			Assert.True(copy.Selected);
			Assert.Equal(SortPosition.Bottom, copy.SortPosition);
		}

		[Fact]
		public void ASubItemKeepsWhatWasSetAndLeavesTheRestUnset()
		{
			using (Font font = new Font(FontFamily.GenericSansSerif, 12))
			{
				// The arguments are the value followed by its minimum and maximum.
				AdvancedSubItem sub = new AdvancedSubItem(5, 0, 10);
				sub.ForeColor = Color.Red;
				sub.Font = font;
				sub.ValueType = typeof(int);

				AdvancedSubItem copy = (AdvancedSubItem)RoundTrip(sub);

				Assert.Equal(5, copy.Value);
				Assert.Equal(0, copy.MinValue);
				Assert.Equal(10, copy.MaxValue);
				Assert.Equal(Color.Red, copy.ForeColor);
				// The copy holds the same Font object, not an equal copy.
				Assert.Same(font, copy.Font);
				Assert.Equal(typeof(int), copy.ValueType);
				// Colors that were never set read back as Color.Empty on the copy.
				Assert.Equal(Color.Empty, copy.BackColor);
				Assert.Equal(Color.Empty, copy.AltForeColor);
			}
		}

		[Fact]
		public void TypeTypeConverterRoundTripsATypeThroughText()
		{
			TypeTypeConverter converter = new TypeTypeConverter();
			string text = (string)converter.ConvertTo(typeof(DateTime), typeof(string));
			Assert.Equal(typeof(DateTime), converter.ConvertFrom(text));
			// A null type converts to an empty string.
			Assert.Equal("", converter.ConvertTo(null, typeof(string)));
		}

		[Fact]
		public void AnUnknownTypeNameReadsAsStringOnAColumn()
		{
			TypeTypeConverter converter = new TypeTypeConverter();
			Column column = new Column();
			Assert.Null(column.ValueType);

			// The converted value is assigned to the column, which ends up with string instead of
			// the null it held before, even though the name names no type.
			column.ValueType = (Type)converter.ConvertFrom("No.Such.Type");
			Assert.Equal(typeof(string), column.ValueType);
		}
	}
}
