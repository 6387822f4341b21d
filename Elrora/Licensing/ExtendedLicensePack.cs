namespace Elrora.Licensing
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Xml;

	/// <summary>
	/// The licenses of one license file.
	/// </summary>
	public class ExtendedLicensePack : IEnumerable
	{
		ArrayList _licenses = new ArrayList();
		string _location;

		/// <summary>
		/// Creates an empty pack.
		/// </summary>
		public ExtendedLicensePack()
		{
		}

		/// <summary>
		/// Gets the number of licenses.
		/// </summary>
		public int Count
		{
			get { return _licenses.Count; }
		}

		/// <summary>
		/// Gets the license at an index.
		/// </summary>
		public ExtendedLicense this[int index]
		{
			get { return (ExtendedLicense)_licenses[index]; }
		}

		/// <summary>
		/// Gets the file the pack was last loaded from or saved to, or null.
		/// </summary>
		public string Location
		{
			get { return _location; }
		}

		/// <summary>
		/// Adds a license.
		/// </summary>
		public void Add(ExtendedLicense license)
		{
			_licenses.Add(license);
		}

		/// <summary>
		/// Removes a license.
		/// </summary>
		public void Remove(ExtendedLicense license)
		{
			_licenses.Remove(license);
		}

		public IEnumerator GetEnumerator()
		{
			return _licenses.GetEnumerator();
		}

		/// <summary>
		/// Loads a pack from a license file.
		/// </summary>
		public static ExtendedLicensePack Load(string path)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.Load(path);
			ExtendedLicensePack pack = ReadXml(document);
			pack._location = Path.GetFullPath(path);
			return pack;
		}

		/// <summary>
		/// Saves the pack to a license file. Each license whose assembly has a
		/// signing key in the key folder is signed with it first.
		/// </summary>
		public void Save(string path)
		{
			foreach(ExtendedLicense license in _licenses)
			{
				LicenseSigningKey key = LicenseSigningKey.GetSigningKey(license.GetShortAssemblyName());
				if(key != null)
					key.Sign(license);
			}
			XmlDocument document = new XmlDocument();
			document.AppendChild(WriteXml(document));
			document.Save(path);
			_location = Path.GetFullPath(path);
		}

		internal XmlElement WriteXml(XmlDocument document)
		{
			XmlElement element = document.CreateElement("Licenses");
			foreach(ExtendedLicense license in _licenses)
				element.AppendChild(license.WriteXml(document, true));
			return element;
		}

		internal static ExtendedLicensePack ReadXml(XmlDocument document)
		{
			if(document.DocumentElement == null || document.DocumentElement.Name != "Licenses")
				throw new XmlException("The file holds no licenses.");
			ExtendedLicensePack pack = new ExtendedLicensePack();
			foreach(XmlElement element in document.DocumentElement.SelectNodes("License"))
				pack.Add(ExtendedLicense.ReadXml(element));
			return pack;
		}
	}
}
