/*
 * Tests the main window's jobs: the licence check in Main, document creation, editing, saving and
 * opening, templates, recent files, layout saving and exception logging. Windows come from
 * Sandbox.OpenMainWindow, and every modal prompt is answered through Dialogs. Documents are
 * LicenseEditorForm MDI children. Their state, read with GetIsDirty, GetSelectedLicense and
 * GetLicensePack, is checked against the property grid, the window titles and toolbar tools, which
 * Tool looks up by a key decrypted at run time. SavedPack writes licence files into the sandbox.
 * EditInGrid changes a property through the grid's own SetValue, so the change handling runs as it
 * does when a user types.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elrora.Licensing;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Tests.LicenseManager
{
	/// <summary>
	/// The jobs of the main window, each through MainForm2's own methods on a window
	/// created directly, behind the program's licence check.
	/// </summary>
	[Collection("LicenseManager")]
	public class MainWindowTests
	{
		[Fact]
		public void MainWithoutALicenceEndsAtTheLicenceCheck()
		{
			// --No licence for the License Manager exists: Main reports the LicenseException and returns.
			using (Dialogs dialogs = new Dialogs(Dialogs.Message(DialogResult.OK)))
			{
				// Main reports the failed licence check in one message box, which is answered OK,
				// and then returns.
				MainForm2.Main();
				Assert.Empty(dialogs.Unexpected);
				Assert.Equal(0, dialogs.Left);
				// Messages[0] holds the text of that message box, which names the missing
				// LicenseSigningKey licence.
				Assert.Contains("LicenseSigningKey", dialogs.Messages[0]);
			}
			Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is MainForm2);
			// Closed here so that it does not stay in Application.OpenForms, which every later
			// Dialogs timer scans.
			MainForm2.StartupForm.Close();
			// --Main's processors stay registered for the process: take them out again, under the same hidden names.
			Elrora.ExceptionManager.RegisterProcessor(StringDecryptor.Decrypt("\u001E?<;/6."), null);
			Elrora.ExceptionManager.RegisterProcessor(StringDecryptor.Decrypt("\u00165="), null);
		}

		[Fact]
		public void CreateChildWindowMakesALicenceDocumentEditedInThePropertyGrid()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				// A new document window opens with one licence and already counts as dirty.
				LicenseEditorForm document = main.CreateChildWindow(false);
				Application.DoEvents();

				Assert.Equal(new Form[] { document }, main.MdiChildren);
				Assert.Equal(1, document.GetLicensePack().Count);
				Assert.Same(document.GetSelectedLicense(), main.PropertyGrid.SelectedObject);
				Assert.True(document.GetIsDirty());
				// This tool is enabled while the active document is dirty; the next test shows it
				// disabled for a clean one.
				Assert.True(Tool(main, "\t;,?").SharedProps.Enabled);
			}
		}

		[Fact]
		public void EditingAPropertyInTheGridMarksTheDocumentDirty()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				string file = SavedPack(box, 7);
				Assert.True(main.OpenDocument(file));
				LicenseEditorForm document = main.ActiveChild;
				// A document just opened from a file is clean.
				Assert.False(document.GetIsDirty());
				Assert.False(Tool(main, "\t;,?").SharedProps.Enabled);

				// The text "4242" goes through the grid's conversion, which stores the integer
				// 4242.
				EditInGrid(main, "SerialNumber", "4242");

				Assert.Equal(4242, document.GetSelectedLicense().SerialNumber);
				Assert.True(document.GetIsDirty());
				// A dirty document's title ends with " *", and the main window's title begins with
				// the document's title.
				Assert.EndsWith(" *", document.Text);
				Assert.StartsWith(document.Text, main.Text);
				Assert.True(Tool(main, "\t;,?").SharedProps.Enabled);
			}
		}

		[Fact]
		public void SavingAsksForAFileWritesItAndOpenDocumentReopensTheEditedValue()
		{
			using (Sandbox box = new Sandbox())
			{
				string file = box.Combine("saved.lic");
				using (MainForm2 main = Sandbox.OpenMainWindow())
				{
					LicenseEditorForm document = main.CreateChildWindow(false);
					document.GetSelectedLicense().AssemblyName = "Sample.Product";
					// A new document has no file, so saving asks for one. A single answer is given
					// and must be used.
					using (Dialogs dialogs = new Dialogs(Dialogs.File(file)))
					{
						main.SaveActiveDocument();
						Assert.Empty(dialogs.Unexpected);
						Assert.Equal(0, dialogs.Left);
					}
					Assert.True(File.Exists(file));
					Assert.False(document.GetIsDirty());
					// The title becomes the file name without its folder.
					Assert.Equal("saved.lic", document.Text);

					// --Save As asks again, even though the document has a file.
					string copy = box.Combine("copy.lic");
					using (Dialogs dialogs = new Dialogs(Dialogs.File(copy)))
					{
						main.SaveActiveDocumentAs();
						Assert.Equal(0, dialogs.Left);
					}
					Assert.True(File.Exists(copy));
				}

				// A second main window reopens the file, so the edited AssemblyName must have gone
				// through the file.
				using (MainForm2 main = Sandbox.OpenMainWindow())
				{
					Assert.True(main.OpenDocument(file));
					Assert.Equal("Sample.Product", main.ActiveChild.GetSelectedLicense().AssemblyName);
				}
			}
		}

		[Fact]
		public void OnLoadOpensTheFilesOnTheCommandLineAndReportsMissingOnes()
		{
			using (Sandbox box = new Sandbox())
			{
				string file = SavedPack(box, 11);
				// Both answers exist before the window does, because OnLoad runs during the Show
				// inside OpenMainWindow. The two missing files give two messages in command-line
				// order, and the real file between them opens.
				using (Dialogs dialogs = new Dialogs(Dialogs.Message(DialogResult.OK), Dialogs.Message(DialogResult.OK)))
				using (MainForm2 main = Sandbox.OpenMainWindow("/no/such/file.lic", file, "no-such-file.lic"))
				{
					Assert.Equal(0, dialogs.Left);
					Assert.StartsWith("Unable to open /no/such/file.lic.", dialogs.Messages[0]);
					Assert.StartsWith("Unable to open no-such-file.lic.", dialogs.Messages[1]);
					Assert.Equal(11, main.ActiveChild.GetSelectedLicense().SerialNumber);
					// Only the existing file opened a window.
					Assert.Single(main.MdiChildren);
				}
			}
		}

		[Fact]
		public void OpenDocumentRefusesAFileThatHoldsNoLicences()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				string file = box.Combine("broken.lic");
				File.WriteAllText(file, "not a licence file");
				using (Dialogs dialogs = new Dialogs(Dialogs.Message(DialogResult.OK)))
				{
					// A failed open returns false, names the file in its message, opens no window
					// and leaves the recent list unchanged.
					Assert.False(main.OpenDocument(file));
					Assert.Contains("broken.lic", dialogs.Messages[0]);
				}
				Assert.Empty(main.MdiChildren);
				Assert.DoesNotContain(file, AppPaths.RecentItems);
			}
		}

		[Fact]
		public void TheRecentFilesListShowsAnOpenedFileAndReopensIt()
		{
			using (Sandbox box = new Sandbox())
			{
				string file = SavedPack(box, 11);
				using (MainForm2 main = Sandbox.OpenMainWindow())
				{
					// Opening a file records it in AppPaths.RecentItems, which the next window
					// shows in its recent-files tool.
					Assert.True(main.OpenDocument(file));
				}
				using (MainForm2 main = Sandbox.OpenMainWindow())
				{
					ListTool recent = (ListTool)Tool(main, "");
					// The most recent file is the first item, shown by its full path.
					Assert.Equal(file, recent.ListToolItems[0].Text);
					Assert.True(main.OpenDocument(recent.ListToolItems[0].Text));
					Assert.Equal(11, main.ActiveChild.GetSelectedLicense().SerialNumber);
				}
			}
		}

		[Fact]
		public void SaveModifiedDocumentsSavesEachDirtyDocumentAndCloseAllChildrenClosesThem()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				string first = SavedPack(box, 1);
				string second = box.Combine("second.lic");
				Assert.True(main.OpenDocument(first));
				// The pack now holds two licences and is dirty. A second, new document follows
				// with no file at all.
				main.ActiveChild.AddLicense(new ExtendedLicense());
				main.CreateChildWindow(false);

				// The opened document goes back to its own file without a dialog. Only the new
				// document asks for one, so a single answer is given.
				using (Dialogs dialogs = new Dialogs(Dialogs.File(second)))
				{
					main.SaveModifiedDocuments();
					Assert.Equal(0, dialogs.Left);
				}
				// The first file now holds its original licence plus the added one, so its count
				// is 2.
				Assert.Equal(2, ExtendedLicensePack.Load(first).Count);
				Assert.Equal(1, ExtendedLicensePack.Load(second).Count);
				Assert.All(main.MdiChildren, child => Assert.False(((LicenseEditorForm)child).GetIsDirty()));

				main.CloseAllChildren();
				// Message pumping lets the children finish closing before MdiChildren is checked.
				Application.DoEvents();
				Assert.Empty(main.MdiChildren);
			}
		}

		[Fact]
		public void OpenNewDocumentMakesALicenceFromATemplateSavedByLicenseExportForm()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				LicenseEditorForm document = main.CreateChildWindow(false);
				ExtendedLicense license = document.GetSelectedLicense();
				license.AssemblyName = "Sample.Product";
				// The limit must reach the new document, which shows that the template carries the
				// licence's limits.
				license.Limits.Add(new LicenseServerLimit("server", 5));

				// --The licence document saves its selected licence as a template.
				using (Dialogs dialogs = new Dialogs(
					Dialogs.Window<LicenseExportForm>(form => { form.NameTextBox.Text = "Five seats"; form.SaveButton.PerformClick(); }),
					Dialogs.File(Path.Combine(AppPaths.TemplateFolder, "FiveSeats.tpl"))))
				{
					document.SaveSelectedAsTemplate();
					Assert.Empty(dialogs.Unexpected);
					Assert.Equal(0, dialogs.Left);
				}

				using (Dialogs dialogs = new Dialogs(Dialogs.Window<LicenseSelectionForm>(form =>
				{
					// The template is picked by the name typed into the export form above.
					form.TemplateList.SelectedItem = form.TemplateList.Items.Cast<LicenseTemplate>().First(t => t.Name == "Five seats");
					form.OkButton.PerformClick();
				})))
				{
					LicenseEditorForm created = main.OpenNewDocument();
					Assert.Empty(dialogs.Unexpected);
					Assert.NotNull(created);
					ExtendedLicense made = created.GetSelectedLicense();
					Assert.Equal("Sample.Product", made.AssemblyName);
					Assert.IsType<LicenseServerLimit>(made.Limits[0]);
					// The copy from the template must get its own serial number.
					Assert.NotEqual(license.SerialNumber, made.SerialNumber);
					Assert.Equal(2, main.MdiChildren.Length);
				}
			}
		}

		[Fact]
		public void RemoveSelectedLicenseTakesTheSelectedLicenceOutOfTheActiveDocument()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				LicenseEditorForm document = main.CreateChildWindow(false);
				ExtendedLicense kept = document.GetSelectedLicense();
				ExtendedLicense removed = new ExtendedLicense();
				document.AddLicense(removed);
				// Marked clean so that the final assertion shows the removal made it dirty.
				document.SetIsDirty(false);

				// AddLicense left the added licence selected, so this removes removed and keeps
				// kept, as the assertions check.
				main.RemoveSelectedLicense();

				Assert.Equal(new object[] { kept }, document.GetLicensePack().Cast<object>());
				Assert.Same(kept, main.PropertyGrid.SelectedObject);
				Assert.True(document.GetIsDirty());
			}
		}

		[Fact]
		public void ClosingSavesTheToolbarAndDockLayoutAndTheNextStartRestoresIt()
		{
			using (Sandbox box = new Sandbox())
			{
				using (MainForm2 main = Sandbox.OpenMainWindow())
				{
					main.MainToolbarsManager.Toolbars[0].Visible = false;
					// Closing the window writes the toolbar and dock layouts.
					main.Close();
				}
				// Sandbox set both layouts to "", so any other value means closing saved them.
				Assert.NotEqual("", AppPaths.ToolbarLayout());
				Assert.NotEqual("", AppPaths.DockLayout());

				using (MainForm2 main = Sandbox.OpenMainWindow())
				{
					Assert.False(main.MainToolbarsManager.Toolbars[0].Visible);
				}
			}
		}

		[Fact]
		public void AnUnhandledExceptionIsLogged()
		{
			string folder = Environment.CurrentDirectory;
			using (Sandbox box = new Sandbox())
			{
				// The log is written to the current directory. The test moves it into the sandbox
				// and restores it in finally, before the sandbox folder is deleted.
				Environment.CurrentDirectory = box.Folder;
				try
				{
					using (Dialogs dialogs = new Dialogs(Dialogs.Message(DialogResult.OK)))
					{
						// The message box it shows is answered OK, then the log file is read.
						MainForm2.OnUnhandledException(this, new UnhandledExceptionEventArgs(new InvalidOperationException("lost licence"), false));
					}
					Assert.Contains("lost licence", File.ReadAllText(box.Combine("unhandledexceptions.log")));
				}
				finally
				{
					Environment.CurrentDirectory = folder;
				}
			}
		}

		internal static ToolBase Tool(MainForm2 main, string encryptedKey)
		{
			// The tools collection is indexed by the decrypted key.
			return main.MainToolbarsManager.Tools[StringDecryptor.Decrypt(encryptedKey)];
		}

		/// <summary>A licence file holding one licence of the given serial number.</summary>
		internal static string SavedPack(Sandbox box, int serial)
		{
			ExtendedLicensePack pack = new ExtendedLicensePack();
			ExtendedLicense license = new ExtendedLicense();
			license.SerialNumber = serial;
			pack.Add(license);
			// The name carries the serial, so serial 7 gives "pack7.lic" in the sandbox folder.
			string file = box.Combine("pack" + serial + ".lic");
			pack.Save(file);
			return file;
		}

		/// <summary>Types a value into a row of the property grid, as a user does.</summary>
		internal static void EditInGrid(MainForm2 main, string property, string text)
		{
			GridItem item = main.PropertyGrid.SelectedGridItem;
			// Climbs from the selected row to the root, so a property anywhere in the grid can be
			// found.
			while (item.Parent != null)
				item = item.Parent;
			// Find searches depth first and returns the first row whose property has the given
			// name.
			item = Find(item, property);
			// The second slot receives the method's out value, which the assertion prints as its
			// message when SetValue returns false.
			object[] args = new object[] { text, null };
			bool done = (bool)item.GetType().GetMethod("SetValue", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(item, args);
			Assert.True(done, (string)args[1]);
		}

		private static GridItem Find(GridItem item, string property)
		{
			if (item.PropertyDescriptor != null && item.PropertyDescriptor.Name == property)
				return item;
			foreach (GridItem child in item.GridItems)
			{
				GridItem found = Find(child, property);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
