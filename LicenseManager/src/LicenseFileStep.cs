/*
 * Wizard step where the user chooses a key file, either by typing a path or through the Browse
 * button's open dialog. When the step is committed, it stops the wizard if the path is empty or
 * names no existing file. Otherwise it stores the path and derived values in the wizard's shared
 * data, choosing one of two sets of values by the file's ending. When the stored boolean flag is
 * true, it also sets the next step of another named wizard step.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using Microsoft.Win32;

using Elrora.Windows.Forms.Wizard;

public class LicenseFileStep : StandardStep
{
	internal System.Windows.Forms.Panel BrowsePanel;
	internal System.Windows.Forms.Label HeadingLabel;
	internal System.Windows.Forms.TextBox PathTextBox;
	internal System.Windows.Forms.Button BrowseButton;
	internal System.Windows.Forms.Panel ContentPanel;
	internal System.Windows.Forms.OpenFileDialog OpenDialog;
	internal System.ComponentModel.IContainer components = null;

	public LicenseFileStep()
	{
		InitializeComponent();
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	internal void InitializeComponent()
	{
		this.HeadingLabel = new System.Windows.Forms.Label();
		this.PathTextBox = new System.Windows.Forms.TextBox();
		this.BrowseButton = new System.Windows.Forms.Button();
		this.BrowsePanel = new System.Windows.Forms.Panel();
		this.OpenDialog = new System.Windows.Forms.OpenFileDialog();
		this.ContentPanel = new System.Windows.Forms.Panel();
		this.BrowsePanel.SuspendLayout();
		this.SuspendLayout();
		this.HeadingLabel.Dock = System.Windows.Forms.DockStyle.Top;
		this.HeadingLabel.Name = StringDecryptor.Decrypt("45.?");
		this.HeadingLabel.Size = new System.Drawing.Size(546, 72);
		this.HeadingLabel.TabIndex = 0;
		this.HeadingLabel.Text = "";
		this.PathTextBox.Dock = System.Windows.Forms.DockStyle.Top;
		this.PathTextBox.Location = new System.Drawing.Point(0, 72);
		this.PathTextBox.Name = StringDecryptor.Decrypt("\u0005<36?");
		this.PathTextBox.Size = new System.Drawing.Size(546, 20);
		this.PathTextBox.TabIndex = 0;
		this.PathTextBox.Text = "";
		this.BrowseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.BrowseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.BrowseButton.Location = new System.Drawing.Point(471, 8);
		this.BrowseButton.Name = StringDecryptor.Decrypt("\u00058(5-)?");
		this.BrowseButton.TabIndex = 0;
		this.BrowseButton.Text = "";
		this.BrowseButton.Click += new System.EventHandler(this.OnBrowseClick);
		this.BrowsePanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																	this.BrowseButton
																});
		this.BrowsePanel.Dock = System.Windows.Forms.DockStyle.Top;
		this.BrowsePanel.Location = new System.Drawing.Point(0, 92);
		this.BrowsePanel.Name = StringDecryptor.Decrypt("*;4?6k");
		this.BrowsePanel.Size = new System.Drawing.Size(546, 44);
		this.BrowsePanel.TabIndex = 1;
		this.OpenDialog.DefaultExt = StringDecryptor.Decrypt("9)*(50");
		this.OpenDialog.Filter = "Public Key Blob Files - (*.keyblob)|*.keyblob|Strong Name Key Files - (*.snk)|*." +
			"snk";
		this.OpenDialog.Title = "";
		this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.ContentPanel.DockPadding.All = 16;
		this.ContentPanel.Location = new System.Drawing.Point(0, 136);
		this.ContentPanel.Name = StringDecryptor.Decrypt("*;4?6h");
		this.ContentPanel.Size = new System.Drawing.Size(546, 216);
		this.ContentPanel.TabIndex = 5;
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
																this.ContentPanel,
																this.BrowsePanel,
																this.PathTextBox,
																this.HeadingLabel
															});
		this.Name = StringDecryptor.Decrypt("\t?6?9.\u001B**639;.354\t.?*");
		this.SubTitle = "";
		this.Title = "";
		this.BrowsePanel.ResumeLayout(false);
		this.ResumeLayout(false);

	}

	internal void OnBrowseClick(object sender, System.EventArgs e)
	{
		if( this.OpenDialog.ShowDialog(this) == DialogResult.OK )
		{
			this.PathTextBox.Text = this.OpenDialog.FileName;
		}
	}

	protected override void OnCommitStep(CancelEventArgs e)
	{
		// The base handler runs before the checks below, so a Cancel set here is added on top of
		// whatever the base did.
		base.OnCommitStep (e);

		if( PathTextBox.Text.Length == 0 )
		{
			MessageBox.Show(this, "Please select the name of the key file you wish to use.", StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Stop);
			e.Cancel = true;
			return;
		}
		else if( System.IO.File.Exists(PathTextBox.Text) == false )
		{
			MessageBox.Show(this, String.Format(CultureInfo.InvariantCulture, "We could not find the key file {0} that you specified.", PathTextBox.Text), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Stop);
			e.Cancel = true;
			return;
		}

		base.WizardData.SharedData[StringDecryptor.Decrypt("\u001C36?")] = PathTextBox.Text;

		// The path is lowercased with the invariant culture, so a mixed-case ending matches the
		// same way under any system locale.
		if( PathTextBox.Text.ToLower(CultureInfo.InvariantCulture).EndsWith(StringDecryptor.Decrypt("t954<3=")) == true )
		{
			base.WizardData.SharedData[StringDecryptor.Decrypt("\u000E#*?")] = StringDecryptor.Decrypt("\u001954<3=");
			base.WizardData.SharedData[StringDecryptor.Decrypt("\u001954<3=\u001C36?")] = PathTextBox.Text;
			base.WizardData.SharedData[StringDecryptor.Decrypt("\u0013)\r?8")] = PathTextBox.Text.ToLower(CultureInfo.InvariantCulture).EndsWith(".snk");
		}
		else
		{
			base.WizardData.SharedData[StringDecryptor.Decrypt("\u000E#*?")] = StringDecryptor.Decrypt("\u001B))?786#");
			// In this branch the second stored path is the chosen path with a suffix appended, and
			// the flag is false, so the step redirect below does not happen.
			base.WizardData.SharedData[StringDecryptor.Decrypt("\u001954<3=\u001C36?")] = PathTextBox.Text + StringDecryptor.Decrypt("t954<3=");
			base.WizardData.SharedData[StringDecryptor.Decrypt("\u0013)\r?8")] = false;
		}

		// Both branches above store a bool under this key, so the cast cannot fail here.
		if( (bool)base.WizardData.SharedData[StringDecryptor.Decrypt("\u0013)\r?8")] == true )
		{
			base.Wizard.Steps[StringDecryptor.Decrypt("\u001C56>?()")].NextStep = StringDecryptor.Decrypt("\r?8\u0015*.354)");
		}
	}
}
