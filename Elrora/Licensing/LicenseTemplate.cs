namespace Elrora.Licensing
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Xml;

	/// <summary>
	/// A named pattern for new licenses: the assembly and the limits they get.
	/// </summary>
	public class LicenseTemplate
	{
		string _name = "";
		string _description = "";
		string _assembly = "";
		string _location;
		LimitCollection _limits = new LimitCollection();

		/// <summary>
		/// Creates an empty template.
		/// </summary>
		public LicenseTemplate()
		{
		}

		/// <summary>
		/// Creates a template with the assembly and the limits of a license.
		/// </summary>
		public LicenseTemplate(ExtendedLicense license)
		{
			_assembly = license.AssemblyName;
			license.Limits.CopyTo(_limits);
		}

		/// <summary>
		/// Gets or sets the template's name.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Gets or sets the template's description.
		/// </summary>
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		/// <summary>
		/// Gets or sets the name of the assembly the licenses are for.
		/// </summary>
		public string Assembly
		{
			get { return _assembly; }
			set { _assembly = value; }
		}

		/// <summary>
		/// Gets the limits new licenses get.
		/// </summary>
		public LimitCollection Limits
		{
			get { return _limits; }
		}

		/// <summary>
		/// Gets the file the template was last loaded from or saved to, or null.
		/// </summary>
		public string Location
		{
			get { return _location; }
		}

		/// <summary>
		/// Gets the template a license was made from, or null when it has none or it is gone.
		/// </summary>
		public static LicenseTemplate GetCreationTemplate(ExtendedLicense license)
		{
			if(license.CreationTemplate == null || !File.Exists(license.CreationTemplate))
				return null;
			try
			{
				return Load(license.CreationTemplate);
			}
			catch(Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the templates found in the template folder and its subfolders.
		/// </summary>
		public static LicenseTemplate[] GetTemplates()
		{
			ArrayList templates = new ArrayList();
			foreach(string file in Directory.GetFiles(ExtendedLicense.TemplateFolder, "*", SearchOption.AllDirectories))
			{
				try
				{
					templates.Add(Load(file));
				}
				catch(Exception)
				{
				}
			}
			return (LicenseTemplate[])templates.ToArray(typeof(LicenseTemplate));
		}

		/// <summary>
		/// Loads a template file.
		/// </summary>
		public static LicenseTemplate Load(string path)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.Load(path);
			XmlElement element = document.DocumentElement;
			if(element == null || element.Name != "LicenseTemplate")
				throw new XmlException("The file holds no license template.");
			LicenseTemplate template = new LicenseTemplate();
			template._name = element.GetAttribute("name");
			template._description = element.GetAttribute("description");
			template._assembly = element.GetAttribute("assembly");
			template._limits.ReadXml(element["Limits"]);
			template._location = Path.GetFullPath(path);
			return template;
		}

		/// <summary>
		/// Saves the template to a file.
		/// </summary>
		public void Save(string path)
		{
			XmlDocument document = new XmlDocument();
			XmlElement element = document.CreateElement("LicenseTemplate");
			element.SetAttribute("name", _name);
			element.SetAttribute("description", _description);
			element.SetAttribute("assembly", _assembly);
			element.AppendChild(_limits.WriteXml(document));
			document.AppendChild(element);
			document.Save(path);
			_location = Path.GetFullPath(path);
		}

		/// <summary>
		/// Makes a new license from the template.
		/// </summary>
		public ExtendedLicense CreateLicense()
		{
			ExtendedLicense license = new ExtendedLicense();
			license.AssemblyName = _assembly;
			_limits.CopyTo(license.Limits);
			license.CreationTemplate = _location;
			return license;
		}

		public override string ToString()
		{
			return _name;
		}
	}
}
