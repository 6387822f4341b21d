/*
 * Tests the settings dialog, MainForm3, and AboutForm. The settings dialog is shown either modally
 * from MainForm2.ShowOptionsDialog, answered through Dialogs, or created directly and driven
 * through its own methods. The checks make sure values travel to and from AppPaths. Values
 * flattens a whole dialog state into one string array: four folder boxes, three checkboxes, then
 * each library path. Context is a minimal ITypeDescriptorContext, so BrowserTypeEditor.EditValue
 * can run outside a property grid.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Elrora.Licensing;
using Xunit;

namespace Tests.LicenseManager
{
	/// <summary>
	/// The settings dialog (MainForm3) and the type information dialog (AboutForm),
	/// on a temporary configuration.
	/// </summary>
	[Collection("LicenseManager")]
	public class SettingsDialogTests
	{
		public SettingsDialogTests()
		{
		}

		[Fact]
		public void TheDialogShowsTheStoredSettingsAndOkStoresTheChangesForTheNextOpening()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				// The assembly that defines Limit is a library that AddLibrary accepts.
				string library = typeof(Limit).Assembly.Location;
				AppPaths.DataFolder = box.Combine("Data");
				AppPaths.ReportFolder = box.Combine("Reports");
				AppPaths.AllowOffline = false;
				AppPaths.AllowTrial = true;
				AppPaths.ShowReminders = false;
				AppPaths.AssemblyList = new[] { library };
				// Sandbox.Dispose resets only the key, template and recent settings, so finally
				// resets these here.
				try
				{
					string[] shown = null;
					using (Dialogs dialogs = new Dialogs(Dialogs.Window<MainForm3>(form =>
					{
						shown = Values(form);
						form.DataFolderBox.Text = box.Combine("OtherData");
						form.ValidateClocksCheck.Checked = true;
						form.ClientExceptionsCheck.Checked = true;
						form.FileList.Items.Clear();
						form.OkButton.PerformClick();
					})))
					{
						main.ShowOptionsDialog();
						Assert.Empty(dialogs.Unexpected);
					}
					// By position, AllowOffline false shows on ValidateClocksCheck, AllowTrial
					// true on ServerExceptionsCheck and ShowReminders false on
					// ClientExceptionsCheck, followed by the single library.
					Assert.Equal(new[] { AppPaths.KeyFolder, AppPaths.TemplateFolder, box.Combine("Data"), box.Combine("Reports"), "False", "True", "False", library }, shown);

					Assert.Equal(box.Combine("OtherData"), AppPaths.DataFolder);
					// OK stored the ticked boxes: ValidateClocksCheck into AllowOffline and
					// ClientExceptionsCheck into ShowReminders.
					Assert.True(AppPaths.AllowOffline);
					Assert.True(AppPaths.ShowReminders);
					Assert.Empty(AppPaths.AssemblyList);

					using (Dialogs dialogs = new Dialogs(Dialogs.Window<MainForm3>(form =>
					{
						shown = Values(form);
						form.CancelButton.PerformClick();
					})))
					{
						main.ShowOptionsDialog();
					}
					// The library list was cleared, so only seven entries come back; Cancel
					// changed nothing stored.
					Assert.Equal(new[] { AppPaths.KeyFolder, AppPaths.TemplateFolder, box.Combine("OtherData"), box.Combine("Reports"), "True", "True", "True" }, shown);
				}
				finally
				{
					AppPaths.DataFolder = null;
					AppPaths.ReportFolder = null;
					AppPaths.AssemblyList = null;
				}
			}
		}

		[Fact]
		public void AddLibraryRefusesAnAssemblyWithoutLimitsAndOneAddedTwice()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm3 form = new MainForm3())
			{
				using (Dialogs dialogs = new Dialogs(Dialogs.Message(DialogResult.OK)))
				{
					// The dialog's own assembly is refused, with a message mentioning License
					// Manager.
					Assert.False(form.AddLibrary(typeof(MainForm3).Assembly.Location));
					Assert.Contains("License Manager", dialogs.Messages[0]);
				}
				Assert.Empty(form.FileList.Items);

				string library = typeof(Limit).Assembly.Location;
				// A Dialogs with no answers cancels any window and lists it in Unexpected, so
				// Empty proves that no prompt came.
				using (Dialogs dialogs = new Dialogs())
				{
					Assert.True(form.AddLibrary(library));
					Assert.Empty(dialogs.Unexpected);
				}
				using (Dialogs dialogs = new Dialogs(Dialogs.Message(DialogResult.OK)))
				{
					// Adding the same path again is refused, with a message naming it, and the
					// list keeps one entry.
					Assert.False(form.AddLibrary(library));
					Assert.True(dialogs.Messages[0].Contains(library));
				}
				Assert.Single(form.FileList.Items.Cast<ListViewItem>());
			}
		}

		[Fact]
		public void AddButtonClickRegistersTheChosenLibrary()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm3 form = new MainForm3())
			{
				string library = typeof(Limit).Assembly.Location;
				try
				{
					using (Dialogs dialogs = new Dialogs(Dialogs.File(library)))
					{
						form.AddButtonClick(null, EventArgs.Empty);
						Assert.Empty(dialogs.Unexpected);
					}
					// The library chosen in the file dialog is stored in AppPaths.AssemblyList at
					// once, with no OK click.
					Assert.Equal(new[] { library }, AppPaths.AssemblyList);
				}
				finally
				{
					AppPaths.AssemblyList = null;
				}
			}
		}

		[Theory]
		[InlineData(DialogResult.No, 1)]
		[InlineData(DialogResult.Yes, 0)]
		public void RemoveButtonClickAsksBeforeRemovingALibrary(DialogResult answer, int left)
		{
			using (Sandbox box = new Sandbox())
			using (MainForm3 form = new MainForm3(2))
			{
				// --Opened at its libraries tab, where the user selects one.
				form.Show();
				form.AddLibrary(typeof(Limit).Assembly.Location);
				form.FileList.Items[0].Selected = true;

				using (Dialogs dialogs = new Dialogs(Dialogs.Message(answer)))
				{
					form.RemoveButtonClick(null, EventArgs.Empty);
					Assert.Equal(0, dialogs.Left);
				}
				Assert.Equal(left, form.FileList.Items.Count);
			}
		}

		[Fact]
		public void TheLicenceKeyToolAndTheTypeEditorShowTheTypeInAboutForm()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				string title = null;
				using (Dialogs dialogs = new Dialogs(Dialogs.Window<AboutForm>(form => { title = form.TitleLabel.Text; form.OkButton.PerformClick(); })))
					main.ShowLicenseKeyForm();
				// The licence key tool shows AboutForm titled with the type name.
				Assert.Equal("LicenseSigningKey", title);

				// --A Type-valued property of the grid is edited with BrowserTypeEditor, which keeps the value.
				Assert.IsType<BrowserTypeEditor>(TypeDescriptor.GetEditor(typeof(Type), typeof(System.Drawing.Design.UITypeEditor)));
				using (Dialogs dialogs = new Dialogs(Dialogs.Window<AboutForm>(form => { title = form.TitleLabel.Text; form.OkButton.PerformClick(); })))
				{
					// EditValue shows AboutForm for the edited type and returns
					// typeof(ExtendedLicense) unchanged after OK.
					object value = new BrowserTypeEditor().EditValue(new Context(new ExtendedLicense()), null, typeof(ExtendedLicense));
					Assert.Equal(typeof(ExtendedLicense), value);
				}
				Assert.Equal("ExtendedLicense", title);
			}
		}

		private static string[] Values(MainForm3 form)
		{
			// The order here is the order of the expected arrays in the first test.
			return new[] { form.KeyFolderBox.Text, form.TemplateFolderBox.Text, form.DataFolderBox.Text, form.ReportFolderBox.Text,
				form.ValidateClocksCheck.Checked.ToString(), form.ServerExceptionsCheck.Checked.ToString(), form.ClientExceptionsCheck.Checked.ToString() }
				.Concat(form.FileList.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text)).ToArray();
		}

		/// <summary>The property grid's context for an edited object.</summary>
		private sealed class Context : ITypeDescriptorContext
		{
			/// <summary>
			/// Carries only the edited object. Container, descriptor and services are null, and
			/// OnComponentChanging allows every change.
			/// </summary>
			public Context(object instance)
			{
				Instance = instance;
			}

			public object Instance { get; private set; }

			public IContainer Container
			{
				get { return null; }
			}

			public PropertyDescriptor PropertyDescriptor
			{
				get { return null; }
			}

			public object GetService(Type serviceType)
			{
				return null;
			}

			public void OnComponentChanged()
			{
			}

			public bool OnComponentChanging()
			{
				return true;
			}
		}
	}
}
