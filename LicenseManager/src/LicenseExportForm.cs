/*
 * Dialog that collects a name, description and assembly for a license template and writes them to
 * a file the user picks. The constructor fills the assembly box from the given license and, when a
 * creation template exists for it, prefills the name, the description and the save dialog's file
 * name. Clicking Save checks the name and opens the save dialog in the template folder. On OK it
 * builds a LicenseTemplate from the license, copies the three text boxes into it, saves it and
 * closes the form with an OK result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Discovery;
using System.Web.Services.Protocols;

using Elrora.Licensing;

/// <summary>
/// Allows the user to save a license template for the provided
/// license file.
/// </summary>
public class LicenseExportForm : System.Windows.Forms.Form
{
	internal System.Windows.Forms.PictureBox LogoPictureBox;
	internal System.Windows.Forms.Label IntroLabel;
	internal System.Windows.Forms.Label NameLabel;
	internal System.Windows.Forms.Label DescriptionLabel;
	internal System.Windows.Forms.Label AssemblyLabel;
	internal new System.Windows.Forms.Button CancelButton;
	internal System.Windows.Forms.Label TitleLabel;
	internal System.ComponentModel.Container Components = null;
	internal Elrora.Licensing.ExtendedLicense License = null;
	/// <summary>Initialize the form's state</summary>
	public LicenseExportForm(ExtendedLicense license)
	{
		// InitializeComponent must run first: it creates the text boxes and SaveDialog that the
		// lines below write to.
		InitializeComponent();

		License = license;
		this.AssemblyTextBox.Text = license.AssemblyName;

		LicenseTemplate t = LicenseTemplate.GetCreationTemplate(license);
		// Without a creation template, the name and description boxes start empty.
		if( t != null )
		{
			this.NameTextBox.Text = t.Name;
			this.DescriptionTextBox.Text = t.Description;
			this.SaveDialog.FileName = t.Location;
		}
	}
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if ( Components != null )
			{
				Components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
	internal System.Windows.Forms.TextBox NameTextBox;
	internal System.Windows.Forms.TextBox DescriptionTextBox;
	internal System.Windows.Forms.TextBox AssemblyTextBox;
	#region Windows Form Designer generated code

	internal Elrora.Windows.Forms.Line Separator;
	internal void InitializeComponent()
	{
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LicenseExportForm));
		this.LogoPictureBox = new System.Windows.Forms.PictureBox();
		this.IntroLabel = new System.Windows.Forms.Label();
		this.CancelButton = new System.Windows.Forms.Button();
		this.NameTextBox = new System.Windows.Forms.TextBox();
		this.DescriptionTextBox = new System.Windows.Forms.TextBox();
		this.AssemblyTextBox = new System.Windows.Forms.TextBox();
		this.NameLabel = new System.Windows.Forms.Label();
		this.DescriptionLabel = new System.Windows.Forms.Label();
		this.AssemblyLabel = new System.Windows.Forms.Label();
		this.TitleLabel = new System.Windows.Forms.Label();
		this.SaveButton = new System.Windows.Forms.Button();
		this.Separator = new Elrora.Windows.Forms.Line();
		this.SaveDialog = new System.Windows.Forms.SaveFileDialog();
		this.SuspendLayout();
		this.LogoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
		this.LogoPictureBox.Location = new System.Drawing.Point(32, 24);
		this.LogoPictureBox.Name = StringDecryptor.Decrypt("*39./(?\u00185\"k");
		this.LogoPictureBox.Size = new System.Drawing.Size(80, 80);
		this.LogoPictureBox.TabIndex = 0;
		this.LogoPictureBox.TabStop = false;
		this.IntroLabel.Location = new System.Drawing.Point(104, 56);
		this.IntroLabel.Name = "flatLabel1";
		this.IntroLabel.Size = new System.Drawing.Size(328, 64);
		this.IntroLabel.TabIndex = 1;
		this.IntroLabel.Text = "This form allow you to create a template you can use to generate license files. The values you specify will be saved in a template you can use with the License Manager later.";
		this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.CancelButton.Location = new System.Drawing.Point(344, 304);
		this.CancelButton.Name = StringDecryptor.Decrypt("\u00059;49?6");
		this.CancelButton.Size = new System.Drawing.Size(96, 23);
		this.CancelButton.TabIndex = 7;
		this.CancelButton.Text = StringDecryptor.Decrypt("|\u0019;49?6");
		this.NameTextBox.Location = new System.Drawing.Point(104, 128);
		this.NameTextBox.Name = StringDecryptor.Decrypt("\u00054;7?");
		this.NameTextBox.Size = new System.Drawing.Size(336, 20);
		this.NameTextBox.TabIndex = 1;
		this.NameTextBox.Text = "";
		this.DescriptionTextBox.Location = new System.Drawing.Point(104, 152);
		this.DescriptionTextBox.Multiline = true;
		this.DescriptionTextBox.Name = StringDecryptor.Decrypt("\u0005>?)9(3*.354");
		this.DescriptionTextBox.Size = new System.Drawing.Size(336, 80);
		this.DescriptionTextBox.TabIndex = 3;
		this.DescriptionTextBox.Text = "";
		this.AssemblyTextBox.Location = new System.Drawing.Point(104, 237);
		this.AssemblyTextBox.Name = StringDecryptor.Decrypt("\u0005;))?786#");
		this.AssemblyTextBox.Size = new System.Drawing.Size(336, 20);
		this.AssemblyTextBox.TabIndex = 5;
		this.AssemblyTextBox.Text = "";
		this.NameLabel.Location = new System.Drawing.Point(32, 128);
		this.NameLabel.Name = "NameLabel";
		this.NameLabel.TabIndex = 0;
		this.NameLabel.Text = StringDecryptor.Decrypt("|\u0014;7?`");
		this.NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.DescriptionLabel.Location = new System.Drawing.Point(32, 152);
		this.DescriptionLabel.Name = "DescriptionLabel";
		this.DescriptionLabel.TabIndex = 2;
		this.DescriptionLabel.Text = StringDecryptor.Decrypt("|\u001E?)9(3*.354`");
		this.DescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.AssemblyLabel.Location = new System.Drawing.Point(32, 237);
		this.AssemblyLabel.Name = "AssemblyLabel";
		this.AssemblyLabel.TabIndex = 4;
		this.AssemblyLabel.Text = StringDecryptor.Decrypt("|\u001B))?786#`");
		this.AssemblyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.TitleLabel.Location = new System.Drawing.Point(104, 24);
		this.TitleLabel.Name = "TitleLabel";
		this.TitleLabel.Size = new System.Drawing.Size(200, 23);
		this.TitleLabel.TabIndex = 9;
		this.TitleLabel.Text = StringDecryptor.Decrypt("\t;,?z\u001B)z\u000E?7*6;.?");
		this.SaveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.SaveButton.Location = new System.Drawing.Point(240, 304);
		this.SaveButton.Name = StringDecryptor.Decrypt("\u000551");
		this.SaveButton.Size = new System.Drawing.Size(96, 23);
		this.SaveButton.TabIndex = 6;
		this.SaveButton.Text = StringDecryptor.Decrypt("\u0015|\u0011");
		this.SaveButton.Click += new System.EventHandler(this.OnSaveClick);
		this.Separator.Beveled = true;
		this.Separator.Highlight = System.Drawing.SystemColors.ControlLight;
		this.Separator.Location = new System.Drawing.Point(0, 288);
		this.Separator.Name = StringDecryptor.Decrypt("\u0005634?");
		this.Separator.Orientation = System.Windows.Forms.Orientation.Horizontal;
		this.Separator.Shadow = System.Drawing.SystemColors.ControlDark;
		this.Separator.Size = new System.Drawing.Size(456, 2);
		this.Separator.TabIndex = 0;
		this.SaveDialog.DefaultExt = StringDecryptor.Decrypt("63.");
		this.SaveDialog.FileName = "";
		this.SaveDialog.Filter = "";
		this.SaveDialog.Title = StringDecryptor.Decrypt("\t;,?z\u001B)z\u000E?7*6;.?");
		this.AcceptButton = this.SaveButton;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		base.CancelButton = this.CancelButton;
		this.ClientSize = new System.Drawing.Size(456, 344);
		this.Controls.Add(
			this.Separator
			);
		this.Controls.Add(
			this.TitleLabel
			);
		this.Controls.Add(
			this.NameTextBox
			);
		this.Controls.Add(
			this.DescriptionTextBox
			);
		this.Controls.Add(
			this.AssemblyTextBox
			);
		this.Controls.Add(
			this.CancelButton
			);
		this.Controls.Add(
			this.IntroLabel
			);
		this.Controls.Add(
			this.LogoPictureBox
			);
		this.Controls.Add(
			this.NameLabel
			);
		this.Controls.Add(
			this.DescriptionLabel
			);
		this.Controls.Add(
			this.AssemblyLabel
			);
		this.Controls.Add(
			this.SaveButton
			);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = StringDecryptor.Decrypt("\t;,?\u001B)\u000E?7*6;.?\u001C5(7");
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = StringDecryptor.Decrypt("\t;,?z\u001B)z\u000E?7*6;.?");
		this.ResumeLayout(false);
	}
	#endregion

	internal System.Windows.Forms.Button SaveButton;
	internal void OnSaveClick(object sender, System.EventArgs e)
	{
		// Only an empty name is rejected; a name made only of spaces passes.
		if( this.NameTextBox.Text == null || this.NameTextBox.Text.Length == 0 )
		{
			MessageBox.Show(this, "You must specify a template name.", StringDecryptor.Decrypt("\r;(434="), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}

		SaveDialog.InitialDirectory = AppPaths.TemplateFolder;
		// The typed name plus an extension replaces the file name prefilled in the constructor
		// before the dialog opens.
		SaveDialog.FileName = this.NameTextBox.Text + StringDecryptor.Decrypt("t63.");
		if( SaveDialog.ShowDialog(this) == DialogResult.OK )
		{
			LicenseTemplate t = new LicenseTemplate(License);
			t.Name = this.NameTextBox.Text;
			t.Description = this.DescriptionTextBox.Text;
			t.Assembly = this.AssemblyTextBox.Text;
			t.Save(SaveDialog.FileName);
			// Setting DialogResult closes a form shown modally; cancelling the save dialog leaves
			// this form open and saves nothing.
			DialogResult = DialogResult.OK;
		}
	}

	internal System.Windows.Forms.SaveFileDialog SaveDialog;
}
