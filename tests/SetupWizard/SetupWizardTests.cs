using System;
using System.IO;
using System.Windows.Forms;
using Elrora.Licensing;
using Elrora.Licensing.Configuration;
using Elrora.Windows.Forms.Wizard;
using Xunit;

namespace Tests.SetupWizard
{
	/// <summary>
	/// The setup wizard, Create Keys (/createkeys, FindForm) and the tasks they run, in a temporary
	/// key and template folder. Hidden names are rebuilt from the literals the program uses.
	/// </summary>
	[Collection("LicenseManager")]
	public class SetupWizardTests : IDisposable
	{
		private const string Project =
			"<VisualStudioProject>\r\n" +
			"  <CSHARP ProjectType=\"Local\" ProductVersion=\"7.10.3077\" SchemaVersion=\"2.0\">\r\n" +
			"    <Build>\r\n" +
			"      <Settings AssemblyName=\"Demo\" OutputType=\"Library\" RootNamespace=\"Demo\" />\r\n" +
			"      <References>\r\n" +
			"        <Reference Name=\"System\" AssemblyName=\"System\" />\r\n" +
			"      </References>\r\n" +
			"    </Build>\r\n" +
			"    <Files>\r\n" +
			"      <Include>\r\n" +
			"        <File RelPath=\"Class1.cs\" SubType=\"Code\" BuildAction=\"Compile\" />\r\n" +
			"      </Include>\r\n" +
			"    </Files>\r\n" +
			"  </CSHARP>\r\n" +
			"</VisualStudioProject>\r\n";

		private readonly string folder = Path.Combine(Path.GetTempPath(), "sw-tests-" + Guid.NewGuid().ToString("N"));
		private readonly string projectFile;

		public SetupWizardTests()
		{
			Directory.CreateDirectory(Path.Combine(folder, "Demo"));
			projectFile = Path.Combine(folder, "Demo", "Demo.csproj");
			File.WriteAllText(projectFile, Project);
			AppPaths.KeyFolder = Path.Combine(folder, "Keys");
			AppPaths.TemplateFolder = Path.Combine(folder, "Templates");
		}

		public void Dispose()
		{
			AppPaths.KeyFolder = null;
			AppPaths.TemplateFolder = null;
			Directory.Delete(folder, true);
		}

		private sealed class RunKeyTask : LicenseKeyTask
		{
			public bool Run() { return Execute(); }
			public bool Undo() { return RollBack(); }
		}

		private sealed class RunTemplateTask : LicenseTemplateTask
		{
			public bool Run() { return Execute(); }
		}

		private sealed class RunConfigTask : ConfigValueTask
		{
			public RunConfigTask(ConfigReadWriter config, string setting, string value) : base(config, setting, value) { }
			public bool Run() { return Execute(); }
			public bool Undo() { return RollBack(); }
		}

		private WizardData ProjectData(bool overwrite)
		{
			WizardData data = new WizardData();
			System.Xml.XmlDocument document = new System.Xml.XmlDocument();
			document.Load(projectFile);
			data.SharedData[StringDecryptor.Decrypt("\n(50?9.\u001C36?")] = projectFile;
			data.SharedData[StringDecryptor.Decrypt("\u001B))?786#\u0014;7?")] = "Demo";
			data.SharedData[StringDecryptor.Decrypt("\n(50?9.\u00145>?")] = document.DocumentElement.FirstChild;
			data.SharedData[StringDecryptor.Decrypt("\u0015,?(-(3.?\u0011?#)")] = overwrite;
			return data;
		}

		/// <summary>
		/// /createkeys with "overwrite" on an assembly that has a key: the key task stops at the
		/// .plsk export (its path is an empty hidden string), and the wizard puts the old key and the
		/// project back as they were.
		/// </summary>
		[Fact]
		public void CreateKeys_PutsTheKeyAndProjectBackWhenATaskStops()
		{
			string keyFile = Path.Combine(AppPaths.KeyFolder, "Demo" + StringDecryptor.Decrypt("t6)1"));
			new LicenseSigningKey().Save(keyFile);
			byte[] oldKey = File.ReadAllBytes(keyFile);

			FindForm form = new FindForm();
			form.SetSearchText(projectFile);
			using (WizardUser user = new WizardUser(form))
			{
				form.ProjectFileStep.OverwriteCheckBox.Checked = true;
				user.Click("FinishButton");

				Assert.Empty(user.Messages);
				Assert.NotEqual(DialogResult.OK, form.DialogResult);
				Assert.True(user.Find("CancelWizardButton").Enabled);
			}
			Assert.Equal(new[] { keyFile }, Directory.GetFiles(AppPaths.KeyFolder));
			Assert.Equal(oldKey, File.ReadAllBytes(keyFile));
			Assert.Equal(new[] { projectFile }, Directory.GetFiles(Path.GetDirectoryName(projectFile)));
			Assert.Equal(Project, File.ReadAllText(projectFile));
		}

		[Fact]
		public void LicenseKeyTask_MakesTheKeyAndRollBackRemovesIt()
		{
			RunKeyTask task = new RunKeyTask();
			task.WizardData = ProjectData(false);

			// The key is saved first; the .plsk export after it has an empty hidden path and stops the task.
			Assert.IsType<ArgumentException>(Record.Exception(() => task.Run()));
			Assert.NotNull(LicenseSigningKey.GetSigningKey("Demo"));

			Assert.True(task.Undo());
			Assert.Empty(Directory.GetFiles(AppPaths.KeyFolder));
			Assert.Equal(Project, File.ReadAllText(projectFile));
		}

		[Fact]
		public void LicenseTemplateTask_WritesTheAssemblysTemplate()
		{
			RunTemplateTask task = new RunTemplateTask();
			task.WizardData = ProjectData(false);

			// Only the first template has a file name; the next one's is an empty hidden string.
			Record.Exception(() => task.Run());

			string[] written = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
			Assert.Equal(2, written.Length);
			LicenseTemplate template = LicenseTemplate.Load(Array.Find(written, file => file != projectFile));
			Assert.Equal("Demo", template.Assembly);
			Assert.Equal(StringDecryptor.Decrypt("\u0018;)39"), template.Name);
			Assert.Empty(template.Limits);
		}

		[Fact]
		public void ConfigValueTask_SetsTheValueAndRollBackRestoresTheFile()
		{
			string config = Path.Combine(folder, "App.config");
			File.WriteAllText(config, "<configuration><appSettings><add key=\"Other\" value=\"1\" /></appSettings></configuration>");
			string before = File.ReadAllText(config);
			RunConfigTask task = new RunConfigTask(new ConfigReadWriter(config), "Setting", "Value");

			Assert.True(task.Run());
			Assert.Equal("Value", ConfigSettings.GetSetting("Setting", (string)null, config));
			Assert.Equal("1", ConfigSettings.GetSetting("Other", (string)null, config));

			Assert.True(task.Undo());
			Assert.Equal(before, File.ReadAllText(config));
		}

		[Fact]
		public void LicenseFileStep_RefusesAnEmptyPath()
		{
			global::SetupWizard wizard = new global::SetupWizard();
			using (WizardUser user = new WizardUser(wizard))
			{
				user.Click("NextButton");

				Assert.Single(user.Messages);
				Assert.True(wizard.KeyFileStep.Visible);
				Assert.False(wizard.SettingStep.Visible);
				Assert.False(wizard.WizardData.SharedData.ContainsKey(StringDecryptor.Decrypt("\u001C36?")));
			}
		}

		[Fact]
		public void SetupWizard_WritesTheKeyFileSetting()
		{
			string keyFile = Path.Combine(folder, "Demo.snk");
			File.WriteAllBytes(keyFile, new byte[] { 7, 2, 0, 0 });
			string setting = StringDecryptor.Decrypt("\u001954<3=\u001C36?");
			global::SetupWizard wizard = new global::SetupWizard();
			try
			{
				using (WizardUser user = new WizardUser(wizard))
				{
					wizard.KeyFileStep.PathTextBox.Text = keyFile;
					user.Click("NextButton");
					Assert.True(wizard.SettingStep.Visible);
					user.Click("FinishButton");

					Assert.Empty(user.Messages);
					Assert.Equal(DialogResult.OK, wizard.DialogResult);
				}
				string value = ConfigSettings.GetSetting(setting, (string)null, "");
				Assert.StartsWith(keyFile, value);
				Assert.Equal(wizard.WizardData.SharedData[setting], value);
			}
			finally
			{
				AppPaths.Config.RemoveValue(setting);
			}
		}
	}
}
