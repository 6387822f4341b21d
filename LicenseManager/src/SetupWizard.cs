using System;
using System.Globalization;
using System.Windows.Forms;

using Elrora.Windows.Forms.Wizard;

/// <summary>
/// The setup wizard (MainForm2.ShowSetupWizard): asks for the key file (LicenseFileStep), shows
/// the setting that will be written (SourceStep) and on Finish writes it to the program's .config file.
/// </summary>
public class SetupWizard : WizardForm
{
	internal LicenseFileStep KeyFileStep;
	internal SourceStep SettingStep;
	internal ConfigValueTask KeyFileTask;

	public SetupWizard()
	{
		this.KeyFileStep = new LicenseFileStep();
		this.SettingStep = new SourceStep();
		this.SettingStep.VisibleChanged += new EventHandler(this.OnSettingStepVisibleChanged);
		this.KeyFileTask = new ConfigValueTask(AppPaths.Config, StringDecryptor.Decrypt("\u001954<3=\u001C36?"), null);
		this.Text = "Setup Wizard";
		this.Steps.Add(this.KeyFileStep);
		this.Steps.Add(this.SettingStep);
		this.Tasks.Add(new DescriptionTask());
		this.Tasks.Add(this.KeyFileTask);
	}

	/// <summary>
	/// Takes the key file that LicenseFileStep stored into the task and shows the setting.
	/// </summary>
	internal void OnSettingStepVisibleChanged(object sender, EventArgs e)
	{
		if( this.SettingStep.Visible == false )
		{
			return;
		}

		this.KeyFileTask.SettingValue = base.WizardData.SharedData[StringDecryptor.Decrypt("\u001954<3=\u001C36?")] as string;
		this.SettingStep.SourceBox.Text = String.Format(CultureInfo.InvariantCulture, "<add key=\"{0}\" value=\"{1}\" />", this.KeyFileTask.SettingKey, this.KeyFileTask.SettingValue);
	}
}
