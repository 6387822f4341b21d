/*
 * A one-step wizard. The project step checks that the chosen file parses as XML and yields an
 * assembly name. It then stores the file path, that name, the project node and the overwrite
 * choice in WizardData.SharedData. The three tasks, added after the step, read those values when
 * Finish runs.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Elrora.Windows.Forms.Wizard;

/// <summary>
/// Creates the signing key and the license templates for a Visual Studio project (the add-in's
/// Create Keys, command line /createkeys): one step names the project file, Finish runs the tasks.
/// </summary>
public class FindForm : WizardForm
{
	internal ProjectStep ProjectFileStep;

	/// <summary>
	/// The tasks are added in this order: DescriptionTask, then LicenseKeyTask, then
	/// LicenseTemplateTask.
	/// </summary>
	public FindForm()
	{
		this.ProjectFileStep = new ProjectStep();
		this.Text = "Create Keys";
		this.Steps.Add(this.ProjectFileStep);
		this.Tasks.Add(new DescriptionTask());
		this.Tasks.Add(new LicenseKeyTask());
		this.Tasks.Add(new LicenseTemplateTask());
	}

	/// <summary>
	/// Sets the project file the keys are made for.
	/// </summary>
	public void SetSearchText(string text)
	{
		// A null text becomes an empty path, which the commit check below then rejects.
		this.ProjectFileStep.PathTextBox.Text = text == null ? "" : text;
	}

	/// <summary>
	/// Names the project file; on Next/Finish reads it and puts into the wizard data what
	/// LicenseKeyTask and LicenseTemplateTask read: the file, its assembly name, its project
	/// node and whether existing keys are overwritten.
	/// </summary>
	internal class ProjectStep : StandardStep
	{
		internal System.Windows.Forms.Label HeadingLabel;
		internal System.Windows.Forms.TextBox PathTextBox;
		internal System.Windows.Forms.Button BrowseButton;
		internal System.Windows.Forms.CheckBox OverwriteCheckBox;
		internal System.Windows.Forms.OpenFileDialog OpenDialog;

		public ProjectStep()
		{
			this.HeadingLabel = new System.Windows.Forms.Label();
			this.PathTextBox = new System.Windows.Forms.TextBox();
			this.BrowseButton = new System.Windows.Forms.Button();
			this.OverwriteCheckBox = new System.Windows.Forms.CheckBox();
			this.OpenDialog = new System.Windows.Forms.OpenFileDialog();
			this.HeadingLabel.Location = new System.Drawing.Point(16, 16);
			this.HeadingLabel.Size = new System.Drawing.Size(514, 32);
			this.HeadingLabel.Text = "The signing key and the license templates will be created for this project:";
			this.PathTextBox.Location = new System.Drawing.Point(16, 52);
			this.PathTextBox.Size = new System.Drawing.Size(434, 20);
			this.BrowseButton.Location = new System.Drawing.Point(456, 50);
			this.BrowseButton.Text = "Browse...";
			this.BrowseButton.Click += new System.EventHandler(this.OnBrowseClick);
			this.OverwriteCheckBox.Location = new System.Drawing.Point(16, 84);
			this.OverwriteCheckBox.Size = new System.Drawing.Size(514, 20);
			this.OverwriteCheckBox.Text = "Overwrite the existing key (a backup copy is kept)";
			// "All Files" lets any file be picked; the commit check still requires a project file
			// it can read.
			this.OpenDialog.Filter = "Project Files|*.csproj;*.vbproj|All Files|*.*";
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	this.HeadingLabel,
																	this.PathTextBox,
																	this.BrowseButton,
																	this.OverwriteCheckBox
																});
			this.Title = "Create Keys";
			this.SubTitle = "Creates a license signing key and license templates for a project.";
		}

		internal void OnBrowseClick(object sender, System.EventArgs e)
		{
			if( this.OpenDialog.ShowDialog(this) == DialogResult.OK )
			{
				this.PathTextBox.Text = this.OpenDialog.FileName;
			}
		}

		/// <summary>
		/// If any lookup fails, assemblyName stays null and the commit is cancelled below. A
		/// missing file, malformed XML, a missing settings node and a missing attribute all end the
		/// same way.
		/// </summary>
		protected override void OnCommitStep(CancelEventArgs e)
		{
			base.OnCommitStep(e);

			XmlNode projectNode = null;
			XmlAttribute assemblyName = null;
			// A path that doesn't exist skips parsing altogether.
			if( File.Exists(PathTextBox.Text) )
			{
				XmlDocument document = new XmlDocument();
				// Only XmlException is caught: malformed XML leaves projectNode null, while other
				// load errors are not handled here.
				try
				{
					document.Load(PathTextBox.Text);
					// "*" selects the first child element of the root, whichever it is; later
					// lookups start from that node.
					projectNode = document.DocumentElement.SelectSingleNode("*");
				}
				catch( XmlException )
				{
				}

				// The settings node is searched only under that first child element, by the name
				// StringDecryptor.Decrypt returns.
				XmlNode settingsNode = projectNode == null ? null : projectNode.SelectSingleNode(StringDecryptor.Decrypt("\u0018/36>u\t?..34=)"));
				if( settingsNode != null )
				{
					assemblyName = settingsNode.Attributes[StringDecryptor.Decrypt("\u001B))?786#\u0014;7?")];
				}
			}

			// Setting Cancel on the CancelEventArgs refuses the commit, and nothing is written to
			// the shared data.
			if( assemblyName == null )
			{
				MessageBox.Show(this, String.Format(CultureInfo.InvariantCulture, "We could not read the project file {0}.", PathTextBox.Text), this.Title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				e.Cancel = true;
				return;
			}

			// GetFullPath resolves a relative path against the current directory now, so the tasks
			// get an absolute path.
			base.WizardData.SharedData[StringDecryptor.Decrypt("\n(50?9.\u001C36?")] = Path.GetFullPath(PathTextBox.Text);
			base.WizardData.SharedData[StringDecryptor.Decrypt("\u001B))?786#\u0014;7?")] = assemblyName.Value;
			base.WizardData.SharedData[StringDecryptor.Decrypt("\n(50?9.\u00145>?")] = projectNode;
			// The check box state is stored as a boxed bool.
			base.WizardData.SharedData[StringDecryptor.Decrypt("\u0015,?(-(3.?\u0011?#)")] = OverwriteCheckBox.Checked;
		}
	}
}
