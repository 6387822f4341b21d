using System;
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Special type converter for <see cref="AdvancedListViewItem"/> that is used to dynamically create code for the object during run-time.
	/// </summary>
	public class AdvancedListViewItemConverter : TypeConverter
	{
		/// <summary>
		/// Determines whether or not this type can be converted to another type.
		/// </summary>
		/// <param name="context">Context reference.</param>
		/// <param name="destinationType">Type to convert to.</param>
		/// <returns></returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// InstanceDescriptor is what the designer code serializer asks for; answering true
			// here lets it emit a constructor call for each row.
			if (destinationType == typeof(InstanceDescriptor))
				return true;

			// Any other target type falls back to the default TypeConverter behaviour.
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts an object to another type.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Only rows headed for an InstanceDescriptor are handled here; everything else goes to
			// the base converter.
			if (value is AdvancedListViewItem && destinationType == typeof(InstanceDescriptor))
			{
				// fetch the item
				AdvancedListViewItem item = value as AdvancedListViewItem;

				// setup the constructor parameters
				object[] param = new object[]{ item.SubItems, item.ImageIndex, item.Selected, item.SortPosition };
				
				// setup the types
				Type[] types = new Type[]{ typeof(AdvancedSubItem[]), typeof(int), typeof(bool), typeof(SortPosition) };

				// setup the element reference
				AdvancedSubItem[] items = new AdvancedSubItem[item.SubItems.Count];
				// The constructor takes an AdvancedSubItem array, not the collection, so the cells
				// are copied into a plain array of the same length.
				item.SubItems.CopyTo(items, 0);
				// This replaces the collection placed in slot 0 above, so the argument matches the
				// first entry in the types array.
				param[0] = items;

				// pull out the constructor we'll use at run-time
				ConstructorInfo ci = typeof(AdvancedListViewItem).GetConstructor(types);

				// return our descriptor object
				return new InstanceDescriptor(ci, param);
			}

			// Values of another type, or other destination types, are left to the base converter.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
