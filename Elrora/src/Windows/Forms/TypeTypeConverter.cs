/*
 * Lets a property grid edit a Type-valued property, such as Column.ValueType, by picking from a
 * fixed list or entering a type name. Types are written as assembly-qualified names and read back
 * with Type.GetType.
 */
namespace Elrora.Windows.Forms
{
	using System;
	using System.Globalization;
	using System.ComponentModel;
	
	public class TypeTypeConverter : TypeConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// With a descriptor context, the grid offers a drop-down limited to the five standard
			// types; without one, the base behavior applies.
			if (context != null)
			{
				return true;
			}
			return base.GetStandardValuesSupported (context);
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			if (context != null)
			{
				return true;
			}
			return base.GetStandardValuesExclusive (context);
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(new Type[]
				{
					typeof(string),
					typeof(int),
					typeof(double),
					typeof(bool),
					typeof(System.DateTime)
				});
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo (context, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom (context, sourceType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				if (value != null)
				{
					// An assembly-qualified name lets Type.GetType resolve types outside the core
					// library when the value is read back.
					return ((Type)value).AssemblyQualifiedName;
				}
				else
				{
					return "";
				}
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				// Type.GetType returns null for a name it cannot resolve, and Column.ValueType
				// turns a null into typeof(string).
				return Type.GetType((string)value);
			}
			return base.ConvertFrom (context, culture, value);
		}
	}
}
