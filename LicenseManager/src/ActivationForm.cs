using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Web.Services.Protocols;
using System.Windows.Forms;

using Elrora.Licensing;
using Elrora.Licensing.Configuration;

/// <summary>
/// Licence information and activation: shows a licence and this machine's id, and activates the
/// licence on the licence server (LicensingService.Register) with the serial number the user enters.
/// The server's answer, a refusal included, is shown in the form.
/// </summary>
public class ActivationForm : System.Windows.Forms.Form
{
	/// <summary>
	/// The setting (appSettings of the program's .config) that holds the licence server's address.
	/// </summary>
	internal const string ServerSetting = "LicensingService.Url";

	internal ExtendedLicense License;
	internal System.Windows.Forms.Label InfoLabel;
	internal System.Windows.Forms.Label SerialLabel;
	internal System.Windows.Forms.TextBox SerialBox;
	internal System.Windows.Forms.Label StatusLabel;
	internal System.Windows.Forms.Button ActivateButton;
	internal System.Windows.Forms.Button CloseButton;

	public ActivationForm() : this(null, null)
	{
	}

	public ActivationForm(ExtendedLicense license, string serialNumber)
	{
		InitializeComponent();
		License = license;
		SerialBox.Text = serialNumber == null ? "" : serialNumber;
		string info = String.Format(CultureInfo.InvariantCulture, "License Manager {0}\r\nMachine id: {1}\r\nLicense server: {2}",
			typeof(ActivationForm).Assembly.GetName().Version, ActivationLimit.CurrentMachineId, GetServerUrl() == null ? "(not set)" : GetServerUrl());
		if(license != null)
		{
			info = String.Format(CultureInfo.InvariantCulture, "License {0} of {1}\r\nTrial: {2}\r\n", license.SerialNumber, license.GetShortAssemblyName(), license.IsTrial ? "yes" : "no") + info;
		}
		InfoLabel.Text = info;
	}

	internal void InitializeComponent()
	{
		this.InfoLabel = new System.Windows.Forms.Label();
		this.SerialLabel = new System.Windows.Forms.Label();
		this.SerialBox = new System.Windows.Forms.TextBox();
		this.StatusLabel = new System.Windows.Forms.Label();
		this.ActivateButton = new System.Windows.Forms.Button();
		this.CloseButton = new System.Windows.Forms.Button();
		this.SuspendLayout();
		this.InfoLabel.Bounds = new Rectangle(12, 12, 376, 76);
		this.SerialLabel.Bounds = new Rectangle(12, 98, 90, 20);
		this.SerialLabel.Text = "&Serial number:";
		this.SerialBox.Bounds = new Rectangle(106, 96, 282, 20);
		this.StatusLabel.Bounds = new Rectangle(12, 126, 376, 48);
		this.ActivateButton.Bounds = new Rectangle(232, 182, 75, 23);
		this.ActivateButton.Text = "&Activate";
		this.ActivateButton.Click += new EventHandler(this.OnActivateClick);
		this.CloseButton.Bounds = new Rectangle(313, 182, 75, 23);
		this.CloseButton.DialogResult = DialogResult.Cancel;
		this.CloseButton.Text = "Close";
		this.Controls.AddRange(new Control[] { this.InfoLabel, this.SerialLabel, this.SerialBox, this.StatusLabel, this.ActivateButton, this.CloseButton });
		this.AcceptButton = this.ActivateButton;
		this.CancelButton = this.CloseButton;
		this.ClientSize = new Size(400, 217);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "License Information";
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Gets the licence server's address from the program's settings, or null when none is set.
	/// </summary>
	internal static string GetServerUrl()
	{
		string url = ConfigSettings.GetSetting(ServerSetting, (string)null, "");
		return url == null || url.Length == 0 ? null : url;
	}

	/// <summary>
	/// Registers the serial number for this machine on the licence server. On success the licence's
	/// activation limits record this machine; otherwise the status line tells why.
	/// </summary>
	/// <returns>True when the server accepted the activation.</returns>
	public bool Activate()
	{
		string url = GetServerUrl();
		if(url == null)
		{
			StatusLabel.Text = "No license server is set (setting " + ServerSetting + " in the program's .config file).";
			return false;
		}
		try
		{
			using(LicensingService service = new LicensingService(url))
			{
				service.Register(SerialBox.Text.Trim(), ActivationLimit.CurrentMachineId);
			}
		}
		catch(SoapException ex)
		{
			StatusLabel.Text = "The license server refused the activation: " + ex.Message;
			return false;
		}
		catch(WebException ex)
		{
			StatusLabel.Text = "The license server could not be reached: " + ex.Message;
			return false;
		}
		if(License != null)
		{
			foreach(Limit limit in License.Limits)
			{
				if(limit is ActivationLimit)
				{
					((ActivationLimit)limit).MachineId = ActivationLimit.CurrentMachineId;
				}
			}
		}
		StatusLabel.Text = "The license is activated on this machine.";
		return true;
	}

	internal void OnActivateClick(object sender, EventArgs e)
	{
		this.Cursor = Cursors.WaitCursor;
		if(Activate())
		{
			this.DialogResult = DialogResult.OK;
		}
		this.Cursor = Cursors.Default;
	}
}
