/*
 * Modal dialog for choosing or typing a key. OnLoad fills a sorted combo box from the
 * comma-separated list returned by AppPaths.SavedKeys. The OK click checks the text, adds a new
 * key to the front of the stored list, and then closes with OK. Callers read the chosen key with
 * GetEnteredText after ShowDialog.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
public class EntryDialog : System.Windows.Forms.Form {
internal System.Windows.Forms.Label IntroLabel;
internal System.Windows.Forms.Label DescriptionLabel;
internal System.Windows.Forms.PictureBox IconBox;
internal System.Windows.Forms.Label HeadingLabel;
internal System.Windows.Forms.HelpProvider Help;
internal new System.Windows.Forms.Button CancelButton;
internal System.Windows.Forms.Button OkButton;
internal System.Windows.Forms.ComboBox ValueCombo;
internal Elrora.Windows.Forms.Line Divider;
internal System.ComponentModel.Container components = null;
	public EntryDialog() { InitializeComponent(); }
	protected override void Dispose(bool disposing) { if (disposing && components!=null) components.Dispose(); base.Dispose (disposing);
}
	internal void InitializeComponent() { System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EntryDialog));
this.IntroLabel = new System.Windows.Forms.Label();
this.DescriptionLabel = new System.Windows.Forms.Label();
this.IconBox = new System.Windows.Forms.PictureBox();
this.HeadingLabel = new System.Windows.Forms.Label();
this.Help = new System.Windows.Forms.HelpProvider();
this.ValueCombo = new System.Windows.Forms.ComboBox();
this.CancelButton = new System.Windows.Forms.Button();
this.OkButton = new System.Windows.Forms.Button();
this.Divider = new Elrora.Windows.Forms.Line();
this.SuspendLayout();
this.IntroLabel.Location = new System.Drawing.Point(136, 48);
this.IntroLabel.Name = "label1";
this.IntroLabel.Size = new System.Drawing.Size(336, 56);
this.IntroLabel.TabIndex = 0;
this.IntroLabel.Text = "Select a key from the list below or enter a new one. This key is used to encrypt your license file when you save it. It is also required to decrypt your license file when you load it.";
this.DescriptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
this.DescriptionLabel.Location = new System.Drawing.Point(136, 96);
this.DescriptionLabel.Name = "label2";
this.DescriptionLabel.Size = new System.Drawing.Size(336, 56);
this.DescriptionLabel.TabIndex = 1;
this.DescriptionLabel.Text = "Regardless of the option you select, you will be able to add, edit and remove license keys (stored in the Rallador registry key) through the  \'Manage\' button in your project explorer.";
this.IconBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
this.IconBox.Location = new System.Drawing.Point(16, 24);
this.IconBox.Name = StringDecryptor.Decrypt("*39./(?\u00185\"k");
this.IconBox.Size = new System.Drawing.Size(112, 88);
this.IconBox.TabIndex = 2;
this.IconBox.TabStop = false;
this.HeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
this.HeadingLabel.Location = new System.Drawing.Point(136, 16);
this.HeadingLabel.Name = "label3";
this.HeadingLabel.Size = new System.Drawing.Size(200, 23);
this.HeadingLabel.TabIndex = 8;
this.HeadingLabel.Text = "Licensing Options";
this.Help.SetHelpString(this.ValueCombo, "");
this.ValueCombo.Location = new System.Drawing.Point(136, 152);
this.ValueCombo.Name = StringDecryptor.Decrypt("\u00054;7?");
this.Help.SetShowHelp(this.ValueCombo, true);
this.ValueCombo.Size = new System.Drawing.Size(336, 21);
this.ValueCombo.Sorted = true;
this.ValueCombo.TabIndex = 0;
this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
this.CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
this.CancelButton.Location = new System.Drawing.Point(384, 208);
this.CancelButton.Name = StringDecryptor.Decrypt("\u00059;49?6");
this.CancelButton.Size = new System.Drawing.Size(88, 23);
this.CancelButton.TabIndex = 2;
this.CancelButton.Text = StringDecryptor.Decrypt("|\u0019;49?6");
this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
this.OkButton.Location = new System.Drawing.Point(288, 208);
this.OkButton.Name = StringDecryptor.Decrypt("\u000551");
this.OkButton.Size = new System.Drawing.Size(88, 23);
this.OkButton.TabIndex = 1;
this.OkButton.Text = StringDecryptor.Decrypt("\u0015|\u0011");
this.OkButton.Click += new System.EventHandler(this.OnOkClick);
this.Divider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
| System.Windows.Forms.AnchorStyles.Right));
this.Divider.Beveled = true;
this.Divider.Highlight = System.Drawing.SystemColors.ControlLight;
this.Divider.Location = new System.Drawing.Point(0, 192);
this.Divider.Name = StringDecryptor.Decrypt("\u0005634?");
this.Divider.Orientation = System.Windows.Forms.Orientation.Horizontal;
this.Divider.Shadow = System.Drawing.SystemColors.ControlDark;
this.Divider.Size = new System.Drawing.Size(488, 2);
this.Divider.TabIndex = 9;
this.Divider.Text = StringDecryptor.Decrypt("\u0005634?");
this.AcceptButton = this.OkButton;
this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
base.CancelButton = this.CancelButton;
this.ClientSize = new System.Drawing.Size(488, 248);
this.Controls.Add(this.Divider);
this.Controls.Add(this.ValueCombo);
this.Controls.Add(this.CancelButton);
this.Controls.Add(this.HeadingLabel);
this.Controls.Add(this.IconBox);
this.Controls.Add(this.DescriptionLabel);
this.Controls.Add(this.IntroLabel);
this.Controls.Add(this.OkButton);
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
this.HelpButton = true;
this.MaximizeBox = false;
this.MinimizeBox = false;
this.Name = StringDecryptor.Decrypt("\u001B>>\u001957*54?4.\u001C5(7");
this.ShowInTaskbar = false;
this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
this.Text = "";
this.ResumeLayout(false);
}
	/// <summary>
	/// Accepts exactly 32 hex digits, so a 31-digit entry fails; on failure the dialog stays open
	/// and focus returns to the combo box.
	/// </summary>
	internal void OnOkClick(object sender, System.EventArgs e) { if (!Regex.IsMatch(ValueCombo.Text, @"^[0-9abcdefABCDEF]{32}$", RegexOptions.Compiled)) { MessageBox.Show(this, string.Format(CultureInfo.InvariantCulture, "'{0}' is not a valid key. Keys must be 32-characters, where only the digits 0-9 and letters a-f are allowed.", ValueCombo.Text), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error); ValueCombo.Focus(); return; }
  // Existing items are copied from index 1 so that slot 0 holds the new key, e.g. three saved keys
  // give a four-entry array.
  if (!ValueCombo.Items.Contains(ValueCombo.Text)) { string[] keys = new string[ValueCombo.Items.Count+1]; ValueCombo.Items.CopyTo(keys, 1); keys[0] = ValueCombo.Text; AppPaths.SavedKeys(string.Join(StringDecryptor.Decrypt("v"), keys)); }
  this.DialogResult = DialogResult.OK; }
	public string GetEnteredText() { return ValueCombo.Text; }
	protected override void OnLoad(EventArgs e) { base.OnLoad (e);
    string keys = AppPaths.SavedKeys();
    // A null or empty store leaves the list empty.
    if (!string.IsNullOrEmpty(keys)) {
      string[] allKeys = keys.Split(',');
      foreach (string key in allKeys) ValueCombo.Items.Add(key);
    }
    ValueCombo.Focus(); }
} // class EntryDialog
