using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using Elrora.Licensing;

/// <summary>
/// Lets a trial user pick a licence file they already have; it is copied to the file the
/// licence provider reads for the program (the type's full name + ".xml" beside its assembly).
/// </summary>
public class SelectExistingLicenseForm : System.Windows.Forms.Form
{
	internal ExtendedLicense License;
	internal System.Windows.Forms.Label MessageLabel;
	internal System.Windows.Forms.TextBox FileBox;
	internal System.Windows.Forms.Button BrowseButton;
	internal System.Windows.Forms.Button OkButton;
	internal System.Windows.Forms.Button CancelButton2;

	public SelectExistingLicenseForm(ExtendedLicense license)
	{
		License = license;
		this.MessageLabel = new System.Windows.Forms.Label();
		this.FileBox = new System.Windows.Forms.TextBox();
		this.BrowseButton = new System.Windows.Forms.Button();
		this.OkButton = new System.Windows.Forms.Button();
		this.CancelButton2 = new System.Windows.Forms.Button();
		this.MessageLabel.Bounds = new Rectangle(12, 12, 376, 32);
		this.MessageLabel.Text = "Select the license file of " + license.GetShortAssemblyName() + " that you received:";
		this.FileBox.Bounds = new Rectangle(12, 50, 295, 20);
		this.BrowseButton.Bounds = new Rectangle(313, 48, 75, 23);
		this.BrowseButton.Text = "&Browse...";
		this.BrowseButton.Click += new EventHandler(this.OnBrowseClick);
		this.OkButton.Bounds = new Rectangle(232, 86, 75, 23);
		this.OkButton.Text = "OK";
		this.OkButton.Click += new EventHandler(this.OnOkClick);
		this.CancelButton2.Bounds = new Rectangle(313, 86, 75, 23);
		this.CancelButton2.DialogResult = DialogResult.Cancel;
		this.CancelButton2.Text = "Cancel";
		this.Controls.AddRange(new Control[] { this.MessageLabel, this.FileBox, this.BrowseButton, this.OkButton, this.CancelButton2 });
		this.AcceptButton = this.OkButton;
		this.CancelButton = this.CancelButton2;
		this.ClientSize = new Size(400, 121);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "Select Existing License";
	}

	/// <summary>
	/// Gets the file the licence provider reads for the program's licence.
	/// </summary>
	internal static string GetInstalledFile()
	{
		return Path.Combine(Path.GetDirectoryName(typeof(LicenseSigningKey).Assembly.Location), typeof(LicenseSigningKey).FullName + ".xml");
	}

	/// <summary>
	/// Copies a licence file to the file the provider reads; false (after a message) when it can't be read or copied.
	/// </summary>
	public bool InstallLicenseFile(string path)
	{
		try
		{
			ExtendedLicensePack.Load(path);
			File.Copy(path, GetInstalledFile(), true);
		}
		catch(Exception ex)
		{
			MessageBox.Show(this, String.Format(CultureInfo.InvariantCulture, "Unable to use {0}.\r\n\r\n{1}", path, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
		return true;
	}

	internal void OnBrowseClick(object sender, EventArgs e)
	{
		using(OpenFileDialog dialog = new OpenFileDialog())
		{
			dialog.Filter = "License files (*.xml)|*.xml|All files (*.*)|*.*";
			if(dialog.ShowDialog(this) == DialogResult.OK)
			{
				FileBox.Text = dialog.FileName;
			}
		}
	}

	internal void OnOkClick(object sender, EventArgs e)
	{
		if(InstallLicenseFile(FileBox.Text))
		{
			this.DialogResult = DialogResult.OK;
		}
	}
}
