namespace Elrora.Licensing.Configuration
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Xml;

	/// <summary>
	/// Writes settings into the appSettings section of a .config file, one
	/// &lt;add key="..." value="..."/&gt; element per value. An empty file name
	/// stands for the running program's own .config file.
	/// </summary>
	public class ConfigReadWriter
	{
		string _file;

		/// <summary>
		/// Creates a writer for the given .config file (empty: the program's own).
		/// </summary>
		public ConfigReadWriter(string file)
		{
			_file = file;
		}

		/// <summary>
		/// Gets the path of the .config file that is written.
		/// </summary>
		public string File
		{
			get
			{
				return ResolveFile(_file);
			}
		}

		/// <summary>
		/// Sets a setting to one value, replacing all the values it had.
		/// </summary>
		public void SetValue(string name, string value)
		{
			SetValues(name, new string[] { value });
		}

		/// <summary>
		/// Sets a setting to a list of values, replacing all the values it had.
		/// </summary>
		public void SetValues(string name, string[] values)
		{
			string file = File;
			XmlDocument document = LoadDocument(file);
			XmlElement settings = GetSettings(document, true);
			RemoveEntries(settings, name);
			foreach(string value in values)
			{
				XmlElement entry = document.CreateElement("add");
				entry.SetAttribute("key", name);
				entry.SetAttribute("value", value == null ? "" : value);
				settings.AppendChild(entry);
			}
			string folder = Path.GetDirectoryName(Path.GetFullPath(file));
			if(!Directory.Exists(folder))
				Directory.CreateDirectory(folder);
			document.Save(file);
		}

		/// <summary>
		/// Removes every value of a setting.
		/// </summary>
		public void RemoveValue(string name)
		{
			string file = File;
			if(!System.IO.File.Exists(file))
				return;
			XmlDocument document = LoadDocument(file);
			XmlElement settings = GetSettings(document, false);
			if(settings == null)
				return;
			RemoveEntries(settings, name);
			document.Save(file);
		}

		internal static string ResolveFile(string file)
		{
			if(file == null || file.Length == 0)
				return AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			return file;
		}

		internal static XmlDocument LoadDocument(string file)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			if(System.IO.File.Exists(file))
				document.Load(file);
			if(document.DocumentElement == null)
				document.AppendChild(document.CreateElement("configuration"));
			return document;
		}

		internal static XmlElement GetSettings(XmlDocument document, bool create)
		{
			XmlElement settings = document.DocumentElement["appSettings"];
			if(settings == null && create)
				settings = (XmlElement)document.DocumentElement.AppendChild(document.CreateElement("appSettings"));
			return settings;
		}

		/// <summary>
		/// Gets the add elements of a setting, in file order.
		/// </summary>
		internal static ArrayList FindEntries(XmlElement settings, string name)
		{
			ArrayList entries = new ArrayList();
			foreach(XmlNode node in settings.ChildNodes)
			{
				XmlElement entry = node as XmlElement;
				if(entry != null && entry.Name == "add" && entry.GetAttribute("key") == name)
					entries.Add(entry);
			}
			return entries;
		}

		internal static void RemoveEntries(XmlElement settings, string name)
		{
			foreach(XmlElement entry in FindEntries(settings, name))
				settings.RemoveChild(entry);
		}
	}
}
