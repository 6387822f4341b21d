/*
 * Shows one signing key's details when opened with a MainForm as owner. On load it takes the first
 * selected item in the owner's file list and treats its text as the key name. It loads that key
 * through LicenseSigningKey.GetSigningKey and shows its version, location and file date.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using Elrora.Licensing;

/// <summary>
/// Shows the details of the key selected in the key manager (MainForm's info tool).
/// </summary>
public class KeyGeneratorForm : System.Windows.Forms.Form
{
	internal System.Windows.Forms.Label DetailsLabel;
	internal System.Windows.Forms.Button CloseButton;

	public KeyGeneratorForm()
	{
		InitializeComponent();
	}

	internal void InitializeComponent()
	{
		this.DetailsLabel = new System.Windows.Forms.Label();
		this.CloseButton = new System.Windows.Forms.Button();
		this.SuspendLayout();
		this.DetailsLabel.Location = new System.Drawing.Point(12, 12);
		this.DetailsLabel.Size = new System.Drawing.Size(376, 100);
		this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.CloseButton.Location = new System.Drawing.Point(316, 120);
		this.CloseButton.Size = new System.Drawing.Size(72, 23);
		this.CloseButton.Text = "&Close";
		this.AcceptButton = this.CloseButton;
		this.CancelButton = this.CloseButton;
		this.ClientSize = new System.Drawing.Size(400, 155);
		this.Controls.Add(this.DetailsLabel);
		this.Controls.Add(this.CloseButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Key Information";
		this.ResumeLayout(false);
	}

	/// <summary>
	/// A missing or non-MainForm owner, or an empty selection, shows a notice instead of key
	/// details.
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		MainForm manager = this.Owner as MainForm;
		if(manager == null || manager.FileListView.SelectedItems.Count == 0)
		{
			DetailsLabel.Text = "No key is selected.";
			return;
		}
		// Only the first selected item is shown, even when several are selected.
		ShowKey(manager.FileListView.SelectedItems[0].Text);
	}

	/// <summary>Shows the name, version, file and date of a key of the key folder.</summary>
	internal void ShowKey(string name)
	{
		// A null result means the key could not be loaded, and the name is reported instead.
		LicenseSigningKey key = LicenseSigningKey.GetSigningKey(name);
		if(key == null)
		{
			DetailsLabel.Text = String.Format(CultureInfo.InvariantCulture, "The key '{0}' could not be loaded.", name);
			return;
		}
		// The modified date is the file's last write time in local time.
		DetailsLabel.Text = String.Format(CultureInfo.InvariantCulture, "Name: {0}\r\nVersion: {1}\r\nFile: {2}\r\nModified: {3}",
			name, key.Version, key.Location, File.GetLastWriteTime(key.Location));
	}
}
