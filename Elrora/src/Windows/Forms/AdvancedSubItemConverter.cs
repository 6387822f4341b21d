using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.Reflection;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Special type converter for <see cref="AdvancedSubItem"/> that is used to dynamically create code for the object during run-time.
	/// </summary>
	public class AdvancedSubItemConverter : TypeConverter
	{
		/// <summary>
		/// Determines whether or not this type can be converted to another type.
		/// </summary>
		/// <param name="context">Context reference.</param>
		/// <param name="destinationType">Type to convert to.</param>
		/// <returns></returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// InstanceDescriptor support lets the designer write a constructor call for each cell.
			if (destinationType == typeof(InstanceDescriptor))
				return true;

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
			// Only cells headed for an InstanceDescriptor are handled here.
			if (value is AdvancedSubItem && destinationType == typeof(InstanceDescriptor))
			{
				// fetch the sub-item
				AdvancedSubItem item = value as AdvancedSubItem;

				// setup the constructor parameters
				object[] param = new object[]{ item.Value, item.MinValue, item.MaxValue, item.ShouldSerializeForeColor() ? item.ForeColor : Color.Empty, item.ShouldSerializeAltForeColor() ? item.AltForeColor : Color.Empty, item.ShouldSerializeBackColor() ? item.BackColor : Color.Empty, item.ShouldSerializeFont() ? item.Font : null, item.ShouldSerializeValueType() ? item.ValueType : null};
				
				// setup the types
				Type[] types = new Type[]{ typeof(object), typeof(object), typeof(object), typeof(Color), typeof(Color), typeof(Color), typeof(Font), typeof(Type) };

				// pull out the constructor we'll use at run-time
				ConstructorInfo ci = typeof(AdvancedSubItem).GetConstructor(types);

				// return our descriptor object
				return new InstanceDescriptor(ci, param);
			}

			// All other conversions go to the base converter.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
