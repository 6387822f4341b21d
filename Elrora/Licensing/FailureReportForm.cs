/*
 * Builds a plain-text report of a licensing failure and shows it in a fixed-size modal dialog from
 * which the user can copy it. Each public Show overload writes its own header lines into a
 * StringBuilder, then passes it to ShowReport. ShowReport appends the runtime, system and time
 * lines, shows the dialog and disposes it once it closes.
 */
namespace Elrora.Licensing
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.Reflection;
	using System.Text;
	using System.Windows.Forms;

	/// <summary>
	/// Shows a report of a licensing failure that the user can copy and send.
	/// </summary>
	public class FailureReportForm : Form
	{
		/// <summary>
		/// OnCopyClick reads this box, so the copied text is the report as shown.
		/// </summary>
		internal TextBox ReportBox;
		internal Button CopyButton;
		internal Button CloseButton;

		internal FailureReportForm(string report)
		{
			Label introLabel = new Label();
			introLabel.Bounds = new Rectangle(12, 12, 456, 32);
			introLabel.Text = "The license check failed unexpectedly. You can copy this report and send it to the vendor.";
			ReportBox = new TextBox();
			ReportBox.Bounds = new Rectangle(12, 48, 456, 200);
			ReportBox.Multiline = true;
			ReportBox.ReadOnly = true;
			ReportBox.ScrollBars = ScrollBars.Both;
			ReportBox.Text = report;
			CopyButton = new Button();
			CopyButton.Bounds = new Rectangle(312, 260, 75, 23);
			CopyButton.Text = "&Copy";
			CopyButton.Click += new EventHandler(OnCopyClick);
			CloseButton = new Button();
			CloseButton.Bounds = new Rectangle(393, 260, 75, 23);
			CloseButton.Text = "Close";
			// This DialogResult closes the modal dialog with no click handler; as both
			// AcceptButton and CancelButton, the button also answers Enter and Escape.
			CloseButton.DialogResult = DialogResult.OK;
			Controls.AddRange(new Control[] { introLabel, ReportBox, CopyButton, CloseButton });
			AcceptButton = CloseButton;
			CancelButton = CloseButton;
			ClientSize = new Size(480, 295);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "License Failure Report";
		}

		internal void OnCopyClick(object sender, EventArgs e)
		{
			// Passing true keeps the text on the clipboard after the program exits.
			Clipboard.SetDataObject(ReportBox.Text, true);
		}

		/// <summary>
		/// Reports a failure with its message, exception (may be null) and the assembly involved.
		/// </summary>
		public static void Show(string message, Exception exception, Assembly assembly)
		{
			StringBuilder report = new StringBuilder();
			report.AppendFormat(CultureInfo.InvariantCulture, "Message: {0}\r\n", message);
			// Each null argument just leaves its line out of the report.
			if(assembly != null)
				report.AppendFormat(CultureInfo.InvariantCulture, "Assembly: {0}\r\nLocation: {1}\r\n", assembly.FullName, assembly.Location);
			if(exception != null)
				report.AppendFormat(CultureInfo.InvariantCulture, "Exception: {0}\r\n", exception);
			ShowReport(report);
		}

		/// <summary>
		/// Reports a failure of the license check of a type (instance may be null).
		/// </summary>
		public static void Show(LicenseContext context, Type type, object instance, string message)
		{
			StringBuilder report = new StringBuilder();
			report.AppendFormat(CultureInfo.InvariantCulture, "Message: {0}\r\n", message);
			if(type != null)
				report.AppendFormat(CultureInfo.InvariantCulture, "Type: {0}\r\nLocation: {1}\r\n", type.AssemblyQualifiedName, type.Assembly.Location);
			if(instance != null)
				report.AppendFormat(CultureInfo.InvariantCulture, "Instance: {0}\r\n", instance.GetType().FullName);
			if(context != null)
				report.AppendFormat(CultureInfo.InvariantCulture, "Usage: {0}\r\n", context.UsageMode);
			ShowReport(report);
		}

		static void ShowReport(StringBuilder report)
		{
			// The "u" format writes the time as a sortable date and time, independent of the
			// user's culture.
			report.AppendFormat(CultureInfo.InvariantCulture, "Runtime: {0}\r\nSystem: {1}\r\nTime: {2:u}\r\n", Environment.Version, Environment.OSVersion, DateTime.Now);
			// A form shown with ShowDialog isn't disposed on close, so the using block frees it
			// and its controls.
			using(FailureReportForm form = new FailureReportForm(report.ToString()))
				form.ShowDialog();
		}
	}
}
