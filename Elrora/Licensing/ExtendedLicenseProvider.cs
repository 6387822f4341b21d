namespace Elrora.Licensing
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Globalization;
	using System.IO;
	using System.Xml;

	/// <summary>
	/// The license provider of licensed types
	/// (<c>[LicenseProvider(typeof(ExtendedLicenseProvider))]</c>). For a type it
	/// reads the licenses saved in the license context (a runtime .licenses
	/// resource) or, failing that, the license file named after the type
	/// (<c>&lt;type full name&gt;.xml</c>) beside the type's assembly. It accepts
	/// the first license of the type's assembly that is signed with the public key
	/// the assembly embeds (.plsk resource) and whose limits all allow it, and
	/// throws <see cref="LicenseException"/> when there is none.
	/// </summary>
	public class ExtendedLicenseProvider : LicenseProvider
	{
		static Hashtable _cache = new Hashtable();

		/// <summary>
		/// Creates the provider.
		/// </summary>
		public ExtendedLicenseProvider()
		{
		}

		/// <summary>
		/// Forgets the license found for a type, so the next check looks again.
		/// </summary>
		public static void ResetCacheForType(Type type)
		{
			lock(_cache)
				_cache.Remove(type);
		}

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			lock(_cache)
			{
				if(_cache[type] != null)
					return (License)_cache[type];
			}
			string reason;
			string text = null;
			ExtendedLicense found = null;
			LicenseSigningKey key = LicenseSigningKey.FromAssembly(type.Assembly);
			if(key == null)
			{
				reason = String.Format(CultureInfo.InvariantCulture, "The assembly of {0} embeds no public key (.plsk), so no license can be checked.", type.FullName);
			}
			else
			{
				reason = String.Format(CultureInfo.InvariantCulture, "No license was found for {0}.", type.FullName);
				text = context.GetSavedLicenseKey(type, null);
				if(text == null && type.Assembly.Location.Length > 0)
				{
					string file = Path.Combine(Path.GetDirectoryName(type.Assembly.Location), type.FullName + ".xml");
					if(File.Exists(file))
						text = File.ReadAllText(file);
				}
				if(text != null)
					found = FindLicense(text, type, key, ref reason);
			}
			if(found == null)
			{
				if(allowExceptions)
					throw new LicenseException(type, instance, reason);
				return null;
			}
			if(context.UsageMode == LicenseUsageMode.Designtime)
				context.SetSavedLicenseKey(type, text);
			lock(_cache)
				_cache[type] = found;
			return found;
		}

		static ExtendedLicense FindLicense(string text, Type type, LicenseSigningKey key, ref string reason)
		{
			ExtendedLicensePack pack;
			try
			{
				XmlDocument document = new XmlDocument();
				document.XmlResolver = null;
				document.LoadXml(text);
				pack = ExtendedLicensePack.ReadXml(document);
			}
			catch(Exception ex)
			{
				reason = String.Format(CultureInfo.InvariantCulture, "The license for {0} can't be read: {1}", type.FullName, ex.Message);
				return null;
			}
			string assemblyName = type.Assembly.GetName().Name;
			foreach(ExtendedLicense license in pack)
			{
				if(String.Compare(license.GetShortAssemblyName(), assemblyName, StringComparison.OrdinalIgnoreCase) != 0)
					continue;
				if(!key.Verify(license))
				{
					reason = String.Format(CultureInfo.InvariantCulture, "The license {0} is not signed with the key of {1}.", license.SerialNumber, assemblyName);
					continue;
				}
				Limit failed = null;
				foreach(Limit limit in license.Limits)
				{
					if(!limit.Validate(license))
					{
						failed = limit;
						break;
					}
				}
				if(failed == null)
					return license;
				reason = String.Format(CultureInfo.InvariantCulture, "The {0} of license {1} does not allow {2}.", failed, license.SerialNumber, type.FullName);
			}
			return null;
		}
	}
}
