namespace Elrora.Licensing
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Security.Cryptography;
	using System.Text;
	using System.Windows.Forms;
	using System.Xml;
	using Elrora.Licensing.Configuration;

	/// <summary>
	/// A license for the types of one assembly: its serial number, its limits and
	/// the signature made with the assembly's signing key.
	/// </summary>
	public class ExtendedLicense : License
	{
		static string _keyFolder;
		static string _templateFolder;
		string _assemblyName = "";
		int _serialNumber;
		bool _unlockBySerial;
		LimitCollection _limits = new LimitCollection();
		bool _registered;

		/// <summary>
		/// The base-64 signature, or null when the license isn't signed.
		/// </summary>
		internal string Signature;

		/// <summary>
		/// The path of the template the license was made from, or null.
		/// </summary>
		internal string CreationTemplate;

		/// <summary>
		/// Creates an empty license with a new random serial number.
		/// </summary>
		public ExtendedLicense()
		{
			byte[] bytes = new byte[4];
			using(RandomNumberGenerator random = RandomNumberGenerator.Create())
				random.GetBytes(bytes);
			_serialNumber = BitConverter.ToInt32(bytes, 0) & 0x7FFFFFFF;
		}

		/// <summary>
		/// Gets or sets the folder of the signing keys, kept in the program's .config file.
		/// </summary>
		public static string KeyFolder
		{
			get
			{
				if(_keyFolder == null)
					_keyFolder = ReadFolder("Elrora.Licensing.KeyFolder", "Keys");
				return _keyFolder;
			}
			set
			{
				_keyFolder = WriteFolder("Elrora.Licensing.KeyFolder", value);
			}
		}

		/// <summary>
		/// Gets or sets the folder of the license templates, kept in the program's .config file.
		/// </summary>
		public static string TemplateFolder
		{
			get
			{
				if(_templateFolder == null)
					_templateFolder = ReadFolder("Elrora.Licensing.TemplateFolder", "Templates");
				return _templateFolder;
			}
			set
			{
				_templateFolder = WriteFolder("Elrora.Licensing.TemplateFolder", value);
			}
		}

		static string ReadFolder(string setting, string defaultName)
		{
			string folder = ConfigSettings.GetSetting(setting, (string)null, "");
			if(folder == null || folder.Length == 0)
				folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Elrora.Licensing"), defaultName);
			if(!Directory.Exists(folder))
				Directory.CreateDirectory(folder);
			return folder;
		}

		static string WriteFolder(string setting, string value)
		{
			ConfigReadWriter config = new ConfigReadWriter("");
			if(value == null || value.Length == 0)
				config.RemoveValue(setting);
			else
				config.SetValue(setting, value);
			return null;
		}

		/// <summary>
		/// Gets or sets the name of the licensed assembly.
		/// </summary>
		[Category("License"), Description("The name of the licensed assembly.")]
		public string AssemblyName
		{
			get { return _assemblyName; }
			set { _assemblyName = value == null ? "" : value; }
		}

		/// <summary>
		/// Gets or sets the serial number of the license.
		/// </summary>
		[Category("License"), Description("The serial number of the license.")]
		public int SerialNumber
		{
			get { return _serialNumber; }
			set { _serialNumber = value; }
		}

		/// <summary>
		/// Gets the serial number without its sign.
		/// </summary>
		[Browsable(false)]
		public long AbsoluteSerialNumber
		{
			get { return Math.Abs((long)_serialNumber); }
		}

		/// <summary>
		/// Gets or sets whether entering the serial number registers a trial license.
		/// </summary>
		[Category("License"), Description("Whether entering the serial number registers a trial license.")]
		public bool UnlockBySerial
		{
			get { return _unlockBySerial; }
			set { _unlockBySerial = value; }
		}

		/// <summary>
		/// Gets the limits the license must meet.
		/// </summary>
		[Category("License"), Description("The limits the license must meet.")]
		public LimitCollection Limits
		{
			get { return _limits; }
		}

		/// <summary>
		/// Gets whether the license is an unregistered trial.
		/// </summary>
		[Browsable(false)]
		public bool IsTrial
		{
			get { return !_registered && GetTrialLimit() != null; }
		}

		/// <summary>
		/// Gets the license in its saved form.
		/// </summary>
		[Browsable(false)]
		public override string LicenseKey
		{
			get { return WriteXml(new XmlDocument(), true).OuterXml; }
		}

		/// <summary>
		/// Gets the first trial limit, or null.
		/// </summary>
		public TrialLimit GetTrialLimit()
		{
			foreach(Limit limit in _limits)
			{
				if(limit is TrialLimit)
					return (TrialLimit)limit;
			}
			return null;
		}

		/// <summary>
		/// Gets the assembly name without version, culture or key.
		/// </summary>
		public string GetShortAssemblyName()
		{
			int comma = _assemblyName.IndexOf(',');
			return (comma == -1 ? _assemblyName : _assemblyName.Substring(0, comma)).Trim();
		}

		/// <summary>
		/// Asks for the serial number of a trial license that is unlocked by serial;
		/// the right one registers the license for this session.
		/// </summary>
		/// <returns>True when the license was registered.</returns>
		public bool ShowRegistrationForm()
		{
			TrialLimit trial = GetTrialLimit();
			if(trial == null)
				return false;
			using(Form form = new Form())
			{
				Label message = new Label();
				message.Bounds = new Rectangle(12, 12, 336, 48);
				message.Text = trial.Message;
				Label serialLabel = new Label();
				serialLabel.Bounds = new Rectangle(12, 68, 100, 20);
				serialLabel.Text = "&Serial number:";
				TextBox serialBox = new TextBox();
				serialBox.Bounds = new Rectangle(116, 66, 232, 20);
				Button okButton = new Button();
				okButton.Bounds = new Rectangle(192, 110, 75, 23);
				okButton.Text = "OK";
				okButton.DialogResult = DialogResult.OK;
				Button cancelButton = new Button();
				cancelButton.Bounds = new Rectangle(273, 110, 75, 23);
				cancelButton.Text = "Cancel";
				cancelButton.DialogResult = DialogResult.Cancel;
				form.Controls.AddRange(new Control[] { message, serialLabel, serialBox, okButton, cancelButton });
				form.AcceptButton = okButton;
				form.CancelButton = cancelButton;
				form.ClientSize = new Size(360, 145);
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.MaximizeBox = false;
				form.MinimizeBox = false;
				form.StartPosition = FormStartPosition.CenterScreen;
				form.Text = "Register " + GetShortAssemblyName();
				if(form.ShowDialog() != DialogResult.OK)
					return false;
				if(!_unlockBySerial || serialBox.Text.Trim() != AbsoluteSerialNumber.ToString(CultureInfo.InvariantCulture))
				{
					MessageBox.Show(form, "The serial number does not register this license.", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			_registered = true;
			return true;
		}

		public override void Dispose()
		{
		}

		public override string ToString()
		{
			return String.Format(CultureInfo.InvariantCulture, "{0} ({1})", GetShortAssemblyName(), _serialNumber);
		}

		/// <summary>
		/// Gets the bytes the signature covers.
		/// </summary>
		internal byte[] GetSignedData()
		{
			return Encoding.UTF8.GetBytes(WriteXml(new XmlDocument(), false).OuterXml);
		}

		internal XmlElement WriteXml(XmlDocument document, bool complete)
		{
			XmlElement element = document.CreateElement("License");
			element.SetAttribute("assembly", _assemblyName);
			element.SetAttribute("serial", XmlConvert.ToString(_serialNumber));
			element.SetAttribute("unlockBySerial", XmlConvert.ToString(_unlockBySerial));
			element.AppendChild(_limits.WriteXml(document));
			if(complete && CreationTemplate != null)
				element.SetAttribute("template", CreationTemplate);
			if(complete && Signature != null)
				element.AppendChild(document.CreateElement("Signature")).InnerText = Signature;
			return element;
		}

		internal static ExtendedLicense ReadXml(XmlElement element)
		{
			ExtendedLicense license = new ExtendedLicense();
			license._assemblyName = element.GetAttribute("assembly");
			license._serialNumber = XmlConvert.ToInt32(element.GetAttribute("serial"));
			license._unlockBySerial = XmlConvert.ToBoolean(element.GetAttribute("unlockBySerial"));
			license._limits.ReadXml(element["Limits"]);
			if(element.HasAttribute("template"))
				license.CreationTemplate = element.GetAttribute("template");
			if(element["Signature"] != null)
				license.Signature = element["Signature"].InnerText;
			return license;
		}
	}
}
