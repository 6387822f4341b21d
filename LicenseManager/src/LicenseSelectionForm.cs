/*
 * Shows a dialog listing licence templates, with an optional blank one first, and turns the
 * selected template into a new licence. The constructor fills the list once InitializeComponent
 * has built the controls. Each selection change rewrites the description label, and OK or a
 * double-click close the dialog with DialogResult.OK only while an item is selected.
 * GetChosenLicense then reads the current selection and asks that template to create the licence.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using Elrora.Licensing;

/// <summary>
/// Lists the templates of the template folder; the chosen one makes the new licence.
/// </summary>
public class LicenseSelectionForm : System.Windows.Forms.Form
{
	internal System.Windows.Forms.Label HeadingLabel;
	internal System.Windows.Forms.ListBox TemplateList;
	internal System.Windows.Forms.Label DescriptionLabel;
	internal System.Windows.Forms.Button OkButton;
	/// <summary>
	/// Hides Form.CancelButton; InitializeComponent sets base.CancelButton to this button so Escape
	/// still cancels.
	/// </summary>
	internal new System.Windows.Forms.Button CancelButton;
	internal bool ShowAssembly;

	/// <summary>
	/// includeBlank also offers an empty licence; showAssembly adds the template's
	/// assembly to its description.
	/// </summary>
	public LicenseSelectionForm(bool includeBlank, bool showAssembly)
	{
		InitializeComponent();

		ShowAssembly = showAssembly;
		if(includeBlank)
		{
			LicenseTemplate blank = new LicenseTemplate();
			blank.Name = "(Blank license)";
			TemplateList.Items.Add(blank);
		}
		TemplateList.Items.AddRange(LicenseTemplate.GetTemplates());
		if(TemplateList.Items.Count > 0)
		{
			// Raises SelectedIndexChanged, so the first item's description shows at once.
			TemplateList.SelectedIndex = 0;
		}
		// With an empty list OK stays disabled.
		OkButton.Enabled = TemplateList.Items.Count > 0;
	}

	internal void InitializeComponent()
	{
		this.HeadingLabel = new System.Windows.Forms.Label();
		this.TemplateList = new System.Windows.Forms.ListBox();
		this.DescriptionLabel = new System.Windows.Forms.Label();
		this.OkButton = new System.Windows.Forms.Button();
		this.CancelButton = new System.Windows.Forms.Button();
		this.SuspendLayout();
		this.HeadingLabel.Location = new System.Drawing.Point(12, 12);
		this.HeadingLabel.Size = new System.Drawing.Size(376, 20);
		this.HeadingLabel.Text = "Choose the template of the new license:";
		this.TemplateList.IntegralHeight = false;
		this.TemplateList.Location = new System.Drawing.Point(12, 36);
		this.TemplateList.Size = new System.Drawing.Size(376, 140);
		this.TemplateList.SelectedIndexChanged += new System.EventHandler(this.OnSelectionChanged);
		this.TemplateList.DoubleClick += new System.EventHandler(this.OnOkClick);
		this.DescriptionLabel.Location = new System.Drawing.Point(12, 184);
		this.DescriptionLabel.Size = new System.Drawing.Size(376, 40);
		this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.OkButton.Location = new System.Drawing.Point(236, 236);
		this.OkButton.Size = new System.Drawing.Size(72, 23);
		this.OkButton.Text = "OK";
		this.OkButton.Click += new System.EventHandler(this.OnOkClick);
		this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.CancelButton.Location = new System.Drawing.Point(316, 236);
		this.CancelButton.Size = new System.Drawing.Size(72, 23);
		this.CancelButton.Text = "Cancel";
		this.AcceptButton = this.OkButton;
		base.CancelButton = this.CancelButton;
		this.ClientSize = new System.Drawing.Size(400, 271);
		this.Controls.Add(this.HeadingLabel);
		this.Controls.Add(this.TemplateList);
		this.Controls.Add(this.DescriptionLabel);
		this.Controls.Add(this.OkButton);
		this.Controls.Add(this.CancelButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "New License";
		this.ResumeLayout(false);
	}

	/// <summary>Makes a new licence from the chosen template, or null when none is chosen.</summary>
	public ExtendedLicense GetChosenLicense()
	{
		LicenseTemplate template = TemplateList.SelectedItem as LicenseTemplate;
		return template == null ? null : template.CreateLicense();
	}

	internal void OnSelectionChanged(object sender, EventArgs e)
	{
		LicenseTemplate template = TemplateList.SelectedItem as LicenseTemplate;
		if(template == null)
		{
			DescriptionLabel.Text = "";
		}
		else if(ShowAssembly)
		{
			DescriptionLabel.Text = String.Format(CultureInfo.InvariantCulture, "{0}\r\n({1})", template.Description, template.Assembly);
		}
		else
		{
			DescriptionLabel.Text = template.Description;
		}
	}

	internal void OnOkClick(object sender, EventArgs e)
	{
		if(TemplateList.SelectedItem != null)
		{
			this.DialogResult = DialogResult.OK;
		}
	}
}
