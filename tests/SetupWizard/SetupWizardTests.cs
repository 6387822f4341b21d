/*
 * Drives the setup wizard and the Create Keys flow through real forms, using a small C# project
 * file and temporary Keys and Templates folders set on AppPaths. Each test instance writes
 * Demo/Demo.csproj into a fresh folder. Dispose clears the AppPaths overrides and deletes that
 * folder. CreateKeys opens the main window with a command line and answers FindForm through
 * Dialogs. Other tests drive FindForm or SetupWizard directly through WizardUser, which clicks
 * named buttons and keeps the texts of the message boxes it closes. The Collection attribute keeps
 * these tests from running in parallel with other tests in the "LicenseManager" collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrora.Licensing;
using Elrora.Licensing.Configuration;
using Tests.LicenseManager;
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
		/// <summary>
		/// Every test starts from this project. The rollback test compares the file's text with it
		/// exactly, so any change here must still be a project the key task can read.
		/// </summary>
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
			"        <File RelPath=\"Class2.cs\" SubType=\"Code\" BuildAction=\"Compile\" />\r\n" +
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
			// KeyFolder and TemplateFolder are static overrides that point the program's key and
			// template files into the test folder.
			AppPaths.KeyFolder = Path.Combine(folder, "Keys");
			AppPaths.TemplateFolder = Path.Combine(folder, "Templates");
		}

		public void Dispose()
		{
			AppPaths.KeyFolder = null;
			AppPaths.TemplateFolder = null;
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// Makes ConfigValueTask's Execute and RollBack callable from the test through this
		/// subclass.
		/// </summary>
		private sealed class RunConfigTask : ConfigValueTask
		{
			public RunConfigTask(ConfigReadWriter config, string setting, string value) : base(config, setting, value) { }
			public bool Run() { return Execute(); }
			public bool Undo() { return RollBack(); }
		}

		/// <summary>
		/// Starts the main window with the command line /createkeys (what the add-in's Create Keys
		/// runs): its OnLoad shows FindForm on the project, and the user clicks Finish there (and
		/// closes the wizard, should its tasks have been rolled back).
		/// </summary>
		private static void CreateKeys(string project)
		{
			// Dialogs answers FindForm when it appears by clicking Finish. If the wizard did not
			// end with OK, the dialog result is set to Cancel so the modal form closes and the
			// main window can be disposed.
			using (Dialogs dialogs = new Dialogs(Dialogs.Window<FindForm>(form =>
			{
				((Button)form.Controls.Find("FinishButton", true)[0]).PerformClick();
				if (form.DialogResult != DialogResult.OK)
					form.DialogResult = DialogResult.Cancel;
			})))
			using (MainForm2 main = Sandbox.OpenMainWindow("/" + StringDecryptor.Decrypt("9(?;.?1?#)"), project))
			{
				// No window outside the expected ones may have appeared, and Dialogs.Left must be
				// 0.
				Assert.Empty(dialogs.Unexpected);
				Assert.Equal(0, dialogs.Left);
			}
		}

		[Fact]
		public void CreateKeys_MakesTheKeyThePublicKeyTheProjectEntriesAndTheTemplates()
		{
			using (Sandbox box = new Sandbox())
			{
				// Create Keys runs twice. The Single and count checks below show that the second
				// run adds no second public key, project entry or template.
				CreateKeys(projectFile);
				CreateKeys(projectFile);

				Assert.NotNull(LicenseSigningKey.GetSigningKey("Demo"));
				// Exactly one .plsk file must sit beside the project, and loading it shows it is a
				// readable key file.
				string publicKey = Directory.GetFiles(Path.GetDirectoryName(projectFile), "*.plsk").Single();
				new LicenseSigningKey().Load(publicKey);
				// --The project's File and Reference nodes, under the names the key task itself uses.
				System.Xml.XmlDocument document = new System.Xml.XmlDocument();
				document.Load(projectFile);
				System.Xml.XmlNode project = document.DocumentElement.FirstChild;
				System.Xml.XmlElement[] files = project.SelectSingleNode(StringDecryptor.Decrypt("\u001C36?)u\u0013496/>?")).SelectNodes(StringDecryptor.Decrypt("\u001C36?")).Cast<System.Xml.XmlElement>().ToArray();
				// The two source files plus the public key file make 3 File nodes. References go
				// from 1 to 2, and the added one carries the attribute checked last.
				Assert.Equal(3, files.Length);
				Assert.Single(files, file => file.GetAttribute(StringDecryptor.Decrypt("\u0008?6\n;.2")) == Path.GetFileName(publicKey));
				System.Xml.XmlElement[] references = project.SelectSingleNode(StringDecryptor.Decrypt("\u0018/36>u\u0008?<?(?49?)")).SelectNodes(StringDecryptor.Decrypt("\u0008?<?(?49?")).Cast<System.Xml.XmlElement>().ToArray();
				Assert.Equal(2, references.Length);
				Assert.Single(references, reference => reference.GetAttribute("Name") == "System");
				Assert.Single(references, reference => reference.HasAttribute(StringDecryptor.Decrypt("\u001234.\n;.2")));

				using (MainForm2 main = Sandbox.OpenMainWindow())
				{
					// Each of the 4 templates is picked in turn in the selection dialog. Every new
					// document's license must name the project's assembly, Demo.
					for (int i = 0; i < 4; i++)
					{
						using (Dialogs dialogs = new Dialogs(Dialogs.Window<LicenseSelectionForm>(form =>
						{
							Assert.Equal(4, form.TemplateList.Items.Count);
							form.TemplateList.SelectedIndex = i;
							form.OkButton.PerformClick();
						})))
						{
							Assert.NotNull(main.OpenNewDocument());
							Assert.Empty(dialogs.Unexpected);
						}
					}
					Assert.Equal(4, main.MdiChildren.Length);
					Assert.All(main.MdiChildren.Cast<LicenseEditorForm>(), document => Assert.Equal("Demo", document.GetSelectedLicense().AssemblyName));
				}
			}
		}

		[Fact]
		public void CreateKeys_RefusesAProjectFileThatDoesNotExist()
		{
			// FindForm is driven directly, without the main window. A missing project file must
			// produce one message beginning with the asserted text and leave the project file step
			// showing.
			FindForm form = new FindForm();
			form.SetSearchText(Path.Combine(folder, "Missing.csproj"));
			using (WizardUser user = new WizardUser(form))
			{
				user.Click("FinishButton");

				Assert.StartsWith("We could not read the project file", user.Messages.Single());
				Assert.True(form.ProjectFileStep.Visible);
			}
		}

		/// <summary>
		/// /createkeys with "overwrite" on an assembly that has a key, with a template folder that
		/// cannot be made: the template task stops, and the wizard puts the old key and the project
		/// back as they were.
		/// </summary>
		[Fact]
		public void CreateKeys_PutsTheKeyAndProjectBackWhenATaskStops()
		{
			// The key file name is the assembly name plus the suffix the program uses. Saving a
			// key there first makes this run an overwrite.
			string keyFile = Path.Combine(AppPaths.KeyFolder, "Demo" + StringDecryptor.Decrypt("t6)1"));
			new LicenseSigningKey().Save(keyFile);
			byte[] oldKey = File.ReadAllBytes(keyFile);
			// Creating a directory fails where a file already has the same path, and that failure
			// is what stops the task here.
			string notAFolder = Path.Combine(folder, "NotAFolder");
			File.WriteAllText(notAFolder, "a file where the template folder should be");
			AppPaths.TemplateFolder = notAFolder;

			FindForm form = new FindForm();
			form.SetSearchText(projectFile);
			using (WizardUser user = new WizardUser(form))
			{
				form.ProjectFileStep.OverwriteCheckBox.Checked = true;
				user.Click("FinishButton");

				// The stopped task shows no message box. The wizard stays open without an OK
				// result, and Cancel is still enabled.
				Assert.Empty(user.Messages);
				Assert.NotEqual(DialogResult.OK, form.DialogResult);
				Assert.True(user.Find("CancelWizardButton").Enabled);
			}
			// After the rollback, the key folder holds only the old key with its original bytes,
			// and the project folder holds only the project file with its original text, so no
			// public key is left behind.
			Assert.Equal(new[] { keyFile }, Directory.GetFiles(AppPaths.KeyFolder));
			Assert.Equal(oldKey, File.ReadAllBytes(keyFile));
			Assert.Equal(new[] { projectFile }, Directory.GetFiles(Path.GetDirectoryName(projectFile)));
			Assert.Equal(Project, File.ReadAllText(projectFile));
		}

		[Fact]
		public void ConfigValueTask_SetsTheValueAndRollBackRestoresTheFile()
		{
			string config = Path.Combine(folder, "App.config");
			// The file starts with one other setting, so the check after Run shows that setting is
			// kept. Undo must then restore exactly this text.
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
			// global:: is needed because, inside the namespace Tests.SetupWizard, the bare name
			// SetupWizard would resolve to that namespace instead of the form type.
			global::SetupWizard wizard = new global::SetupWizard();
			using (WizardUser user = new WizardUser(wizard))
			{
				// Next with an empty path must show one message, stay on the key file step and put
				// nothing into the wizard's shared data.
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
			// A small file is written so that the path given to the key file step points at a file
			// that exists.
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
				// An empty path reads the application's own config. The stored value must start
				// with the key file path and match what the wizard put into its shared data.
				string value = ConfigSettings.GetSetting(setting, (string)null, "");
				Assert.StartsWith(keyFile, value);
				Assert.Equal(wizard.WizardData.SharedData[setting], value);
			}
			finally
			{
				// The setting lands in the real application config, so the finally block removes
				// it even when an assertion fails.
				AppPaths.Config.RemoveValue(setting);
			}
		}
	}
}
