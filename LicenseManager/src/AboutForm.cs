using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Shows what is known about a type: its name, its assembly (version, location,
/// description, copyright) and, when one is given, the object being edited.
/// </summary>
public class AboutForm : System.Windows.Forms.Form
{
	internal System.Windows.Forms.Label TitleLabel;
	internal ScrollingLabel DetailsLabel;
	internal System.Windows.Forms.Button OkButton;

	/// <summary>
	/// Passes a null instance, so the details get no "Selected" line.
	/// </summary>
	public AboutForm(Type type) : this(type, null)
	{
	}

	public AboutForm(Type type, object instance)
	{
		InitializeComponent();

		Assembly assembly = type.Assembly;
		StringBuilder details = new StringBuilder();
		details.AppendFormat(CultureInfo.InvariantCulture, "Type: {0}\r\n", type.FullName);
		details.AppendFormat(CultureInfo.InvariantCulture, "Assembly: {0}\r\n", assembly.FullName);
		details.AppendFormat(CultureInfo.InvariantCulture, "Location: {0}\r\n", assembly.Location);
		// Only attributes on the assembly itself are read; an assembly with none adds nothing, and
		// each one found adds its own blank-line-separated paragraph.
		foreach(AssemblyDescriptionAttribute description in assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false))
		{
			details.AppendFormat(CultureInfo.InvariantCulture, "\r\n{0}\r\n", description.Description);
		}
		foreach(AssemblyCopyrightAttribute copyright in assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false))
		{
			details.AppendFormat(CultureInfo.InvariantCulture, "\r\n{0}\r\n", copyright.Copyright);
		}
		if(instance != null)
		{
			details.AppendFormat(CultureInfo.InvariantCulture, "\r\nSelected: {0}\r\n", instance);
		}

		this.TitleLabel.Text = type.Name;
		this.DetailsLabel.Text = details.ToString();
		this.Text = "About " + type.Name;
	}

	/// <summary>
	/// OkButton is both AcceptButton and CancelButton, so Enter and Esc both close the dialog with
	/// DialogResult.OK.
	/// </summary>
	internal void InitializeComponent()
	{
		this.TitleLabel = new System.Windows.Forms.Label();
		this.DetailsLabel = new ScrollingLabel();
		this.OkButton = new System.Windows.Forms.Button();
		this.SuspendLayout();
		this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
		this.TitleLabel.Location = new System.Drawing.Point(12, 12);
		this.TitleLabel.Size = new System.Drawing.Size(376, 24);
		this.DetailsLabel.Location = new System.Drawing.Point(12, 44);
		this.DetailsLabel.Size = new System.Drawing.Size(376, 120);
		this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.OkButton.Location = new System.Drawing.Point(316, 176);
		this.OkButton.Size = new System.Drawing.Size(72, 23);
		this.OkButton.Text = "OK";
		this.AcceptButton = this.OkButton;
		this.CancelButton = this.OkButton;
		this.ClientSize = new System.Drawing.Size(400, 211);
		this.Controls.Add(this.TitleLabel);
		this.Controls.Add(this.DetailsLabel);
		this.Controls.Add(this.OkButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.ResumeLayout(false);
	}
}
