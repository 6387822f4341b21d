namespace Elrora.Licensing
{
	using System;
	using System.Collections;
	using System.Xml;

	/// <summary>
	/// The limits of a license or a template.
	/// </summary>
	public class LimitCollection : CollectionBase
	{
		/// <summary>
		/// Gets or sets the limit at an index.
		/// </summary>
		public Limit this[int index]
		{
			get
			{
				return (Limit)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Adds a limit and returns its index.
		/// </summary>
		public int Add(Limit limit)
		{
			return List.Add(limit);
		}

		/// <summary>
		/// Removes a limit.
		/// </summary>
		public void Remove(Limit limit)
		{
			List.Remove(limit);
		}

		protected override void OnValidate(object value)
		{
			if(!(value is Limit))
				throw new ArgumentException("Only limits can be added.", "value");
		}

		internal XmlElement WriteXml(XmlDocument document)
		{
			XmlElement element = document.CreateElement("Limits");
			foreach(Limit limit in List)
				element.AppendChild(limit.WriteXml(document));
			return element;
		}

		internal void ReadXml(XmlElement element)
		{
			Clear();
			if(element == null)
				return;
			foreach(XmlElement item in element.SelectNodes("Limit"))
				Add(Limit.ReadXml(item));
		}

		/// <summary>
		/// Copies the limits into another collection, through their saved form.
		/// </summary>
		internal void CopyTo(LimitCollection target)
		{
			target.ReadXml(WriteXml(new XmlDocument()));
		}
	}
}
