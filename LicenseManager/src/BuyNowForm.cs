/*
 * Builds its controls in the constructor, with no separate InitializeComponent. The purchase link
 * hands the stored address to Process.Start. The Register button passes control to the licence's
 * own registration form, and this dialog closes with OK only when that form reports success.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Elrora.Licensing;

/// <summary>
/// The trial's "Buy Now" dialog: shows the trial message, opens the purchase page, and registers
/// the licence with the serial number received after buying (ExtendedLicense.ShowRegistrationForm).
/// </summary>
public class BuyNowForm : System.Windows.Forms.Form
{
	internal string PurchaseUrl;
	internal ExtendedLicense License;
	internal System.Windows.Forms.Label MessageLabel;
	internal System.Windows.Forms.LinkLabel PurchaseLink;
	internal System.Windows.Forms.Button RegisterButton;
	internal System.Windows.Forms.Button CloseButton;

	/// <summary>
	/// The licence must not be null: its trial limit and short assembly name are read here without
	/// a check.
	/// </summary>
	public BuyNowForm(string url, ExtendedLicense license)
	{
		PurchaseUrl = url;
		License = license;
		this.MessageLabel = new System.Windows.Forms.Label();
		this.PurchaseLink = new System.Windows.Forms.LinkLabel();
		this.RegisterButton = new System.Windows.Forms.Button();
		this.CloseButton = new System.Windows.Forms.Button();
		this.MessageLabel.Bounds = new Rectangle(12, 12, 376, 60);
		// GetTrialLimit is called twice, once to test for null and once for the message; a licence
		// without a trial limit shows an empty message.
		this.MessageLabel.Text = license.GetTrialLimit() == null ? "" : license.GetTrialLimit().Message;
		this.PurchaseLink.Bounds = new Rectangle(12, 78, 376, 20);
		// A null address shows an empty link; the click handler below then does nothing.
		this.PurchaseLink.Text = url == null ? "" : url;
		this.PurchaseLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnPurchaseClick);
		this.RegisterButton.Bounds = new Rectangle(232, 110, 75, 23);
		this.RegisterButton.Text = "&Register...";
		this.RegisterButton.Click += new EventHandler(this.OnRegisterClick);
		this.CloseButton.Bounds = new Rectangle(313, 110, 75, 23);
		this.CloseButton.DialogResult = DialogResult.Cancel;
		this.CloseButton.Text = "Close";
		this.Controls.AddRange(new Control[] { this.MessageLabel, this.PurchaseLink, this.RegisterButton, this.CloseButton });
		// There is no AcceptButton, so Enter does not start a purchase or registration; Esc closes
		// with Cancel.
		this.CancelButton = this.CloseButton;
		this.ClientSize = new Size(400, 145);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "Buy " + license.GetShortAssemblyName();
	}

	internal void OnPurchaseClick(object sender, LinkLabelLinkClickedEventArgs e)
	{
		// Both null and empty addresses are skipped, so an unset purchase page never reaches
		// Process.Start.
		if(PurchaseUrl != null && PurchaseUrl.Length > 0)
		{
			Process.Start(PurchaseUrl);
		}
	}

	internal void OnRegisterClick(object sender, EventArgs e)
	{
		// When registration does not succeed, the dialog stays open so the user can buy or try
		// again.
		if(License.ShowRegistrationForm())
		{
			this.DialogResult = DialogResult.OK;
		}
	}
}
