namespace Elrora.Licensing
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Xml;

	/// <summary>
	/// A condition a license must meet to be valid. Limit-provider assemblies
	/// hold non-abstract subclasses; each needs a public parameterless
	/// constructor so a saved limit can be read back. A limit is saved as its
	/// public read/write properties.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class Limit
	{
		/// <summary>
		/// Creates a limit.
		/// </summary>
		protected Limit()
		{
		}

		/// <summary>
		/// Checks whether the limit allows the license now.
		/// </summary>
		public abstract bool Validate(ExtendedLicense license);

		public override string ToString()
		{
			return GetType().Name;
		}

		internal XmlElement WriteXml(XmlDocument document)
		{
			XmlElement element = document.CreateElement("Limit");
			element.SetAttribute("type", GetType().FullName + ", " + GetType().Assembly.GetName().Name);
			foreach(PropertyDescriptor property in TypeDescriptor.GetProperties(this))
			{
				object value = property.GetValue(this);
				if(property.IsReadOnly || value == null)
					continue;
				XmlElement item = document.CreateElement("Property");
				item.SetAttribute("name", property.Name);
				if(value is DateTime)
					item.InnerText = XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
				else
					item.InnerText = property.Converter.ConvertToInvariantString(value);
				element.AppendChild(item);
			}
			return element;
		}

		internal static Limit ReadXml(XmlElement element)
		{
			Type type = Type.GetType(element.GetAttribute("type"), true);
			if(!typeof(Limit).IsAssignableFrom(type))
				throw new XmlException(String.Format(CultureInfo.InvariantCulture, "{0} is not a limit.", type.FullName));
			Limit limit = (Limit)Activator.CreateInstance(type);
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(limit);
			foreach(XmlElement item in element.SelectNodes("Property"))
			{
				PropertyDescriptor property = properties[item.GetAttribute("name")];
				if(property == null || property.IsReadOnly)
					continue;
				if(property.PropertyType == typeof(DateTime))
					property.SetValue(limit, XmlConvert.ToDateTime(item.InnerText, XmlDateTimeSerializationMode.RoundtripKind));
				else
					property.SetValue(limit, property.Converter.ConvertFromInvariantString(item.InnerText));
			}
			return limit;
		}
	}
}
