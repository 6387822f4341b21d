namespace Elrora.Licensing
{
	using System;
	using System.ComponentModel;
	using System.IO;
	using System.Reflection;
	using System.Security.Cryptography;
	using System.Xml;

	/// <summary>
	/// An RSA key pair that signs licenses. A new instance holds a new key pair;
	/// licenses are checked against the public key, which a licensed assembly
	/// embeds as a .plsk resource (see <see cref="Export"/>).
	/// </summary>
	[LicenseProvider(typeof(ExtendedLicenseProvider))]
	public class LicenseSigningKey
	{
		RSACryptoServiceProvider _rsa = new RSACryptoServiceProvider(2048);
		Version _version = new Version(2, 0);
		string _location;

		/// <summary>
		/// Creates a new key pair.
		/// </summary>
		public LicenseSigningKey()
		{
		}

		/// <summary>
		/// Gets the format version of the key.
		/// </summary>
		public Version Version
		{
			get { return _version; }
		}

		/// <summary>
		/// Gets the file the key was last loaded from or saved to, or null.
		/// </summary>
		public string Location
		{
			get { return _location; }
		}

		/// <summary>
		/// Raises the key's format version.
		/// </summary>
		public void UpgradeVersion(Version version)
		{
			_version = version;
		}

		/// <summary>
		/// Gets the key of the given file name (with or without extension) in the
		/// key folder: the newest such file that holds a private key, or null.
		/// </summary>
		public static LicenseSigningKey GetSigningKey(string name)
		{
			string folder = ExtendedLicense.KeyFolder;
			string[] files = Directory.GetFiles(folder, name + ".*");
			if(File.Exists(Path.Combine(folder, name)))
				files = new string[] { Path.Combine(folder, name) };
			LicenseSigningKey found = null;
			DateTime newest = DateTime.MinValue;
			foreach(string file in files)
			{
				if(files.Length > 1 && String.Compare(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase) != 0)
					continue;
				LicenseSigningKey key = new LicenseSigningKey();
				try
				{
					key.Load(file);
				}
				catch(Exception)
				{
					continue;
				}
				DateTime written = File.GetLastWriteTimeUtc(file);
				if(!key._rsa.PublicOnly && (found == null || written > newest))
				{
					found = key;
					newest = written;
				}
			}
			return found;
		}

		/// <summary>
		/// Loads a key file (a key pair, or a public key written by <see cref="Export"/>).
		/// </summary>
		public void Load(string path)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.Load(path);
			ReadXml(document);
			_location = Path.GetFullPath(path);
		}

		/// <summary>
		/// Saves the key pair to a key file.
		/// </summary>
		public void Save(string path)
		{
			WriteXml(path, true);
			_location = Path.GetFullPath(path);
		}

		/// <summary>
		/// Writes the public key (.plsk), for the licensed assembly to embed.
		/// </summary>
		public void Export(string path)
		{
			WriteXml(path, false);
		}

		/// <summary>
		/// Signs a license with the private key.
		/// </summary>
		public void Sign(ExtendedLicense license)
		{
			license.Signature = Convert.ToBase64String(_rsa.SignData(license.GetSignedData(), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
		}

		/// <summary>
		/// Checks a license's signature against the public key.
		/// </summary>
		public bool Verify(ExtendedLicense license)
		{
			if(license.Signature == null)
				return false;
			try
			{
				return _rsa.VerifyData(license.GetSignedData(), Convert.FromBase64String(license.Signature), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
			}
			catch(FormatException)
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the public key that an assembly embeds as a .plsk resource, or null.
		/// </summary>
		internal static LicenseSigningKey FromAssembly(Assembly assembly)
		{
			foreach(string name in assembly.GetManifestResourceNames())
			{
				if(!name.EndsWith(".plsk", StringComparison.OrdinalIgnoreCase))
					continue;
				XmlDocument document = new XmlDocument();
				document.XmlResolver = null;
				using(Stream stream = assembly.GetManifestResourceStream(name))
					document.Load(stream);
				LicenseSigningKey key = new LicenseSigningKey();
				key.ReadXml(document);
				return key;
			}
			return null;
		}

		void ReadXml(XmlDocument document)
		{
			XmlElement root = document.DocumentElement;
			if(root == null || root.Name != "LicenseSigningKey" || root["RSAKeyValue"] == null)
				throw new XmlException("The file holds no license signing key.");
			_rsa.FromXmlString(root["RSAKeyValue"].OuterXml);
			_version = root.HasAttribute(StringDecryptor.Decrypt(",?()354")) ? new Version(root.GetAttribute(StringDecryptor.Decrypt(",?()354"))) : new Version(1, 0);
		}

		void WriteXml(string path, bool includePrivate)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml("<LicenseSigningKey>" + _rsa.ToXmlString(includePrivate) + "</LicenseSigningKey>");
			document.DocumentElement.SetAttribute(StringDecryptor.Decrypt(",?()354"), _version.ToString());
			string folder = Path.GetDirectoryName(Path.GetFullPath(path));
			if(!Directory.Exists(folder))
				Directory.CreateDirectory(folder);
			document.Save(path);
		}
	}
}
