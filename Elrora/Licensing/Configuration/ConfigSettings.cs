namespace Elrora.Licensing.Configuration
{
	using System;
	using System.Collections;
	using System.Xml;

	/// <summary>
	/// Reads the settings that <see cref="ConfigReadWriter"/> writes. An empty file
	/// name stands for the running program's own .config file.
	/// </summary>
	public class ConfigSettings
	{
		ConfigSettings()
		{
		}

		/// <summary>
		/// Gets the first value of a setting, or <paramref name="defaultValue"/> when it has none.
		/// </summary>
		public static string GetSetting(string name, string defaultValue, string file)
		{
			string[] values = GetSettings(name, file);
			if(values == null)
				return defaultValue;
			return values[0];
		}

		/// <summary>
		/// Gets a boolean setting, or <paramref name="defaultValue"/> when it has none or it isn't a boolean.
		/// </summary>
		public static bool GetSetting(string name, bool defaultValue, string file)
		{
			string value = GetSetting(name, (string)null, file);
			if(value == null)
				return defaultValue;
			try
			{
				return XmlConvert.ToBoolean(value.Trim().ToLowerInvariant());
			}
			catch(FormatException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Gets all the values of a setting, or null when it has none.
		/// </summary>
		public static string[] GetSettings(string name, string file)
		{
			file = ConfigReadWriter.ResolveFile(file);
			if(!System.IO.File.Exists(file))
				return null;
			XmlElement settings = ConfigReadWriter.GetSettings(ConfigReadWriter.LoadDocument(file), false);
			if(settings == null)
				return null;
			ArrayList entries = ConfigReadWriter.FindEntries(settings, name);
			if(entries.Count == 0)
				return null;
			string[] values = new string[entries.Count];
			for(int i = 0; i < values.Length; i++)
				values[i] = ((XmlElement)entries[i]).GetAttribute("value");
			return values;
		}
	}
}
