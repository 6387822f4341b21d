/*
 * Drives the key manager (MainForm) and MainForm2's key manager entry point against a sandboxed
 * key folder. Each test opens a Sandbox first, so AppPaths.KeyFolder points into a fresh temporary
 * folder. It then shows the window, writes real signing keys with SaveKey, calls RefreshFileList
 * where the list must show them, and selects rows by name with Select. A Dialogs object wraps only
 * the call that opens windows, and its answers are used in order. Left and Unexpected then show
 * whether every expected prompt came and no other did. All test classes share the "LicenseManager"
 * collection, so xUnit runs them one at a time, which the static AppPaths settings and the
 * process-wide open forms need.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elrora.Licensing;
using Xunit;

namespace Tests.LicenseManager
{
	/// <summary>
	/// The key manager (MainForm) on a temporary key folder, through its own methods.
	/// </summary>
	[Collection("LicenseManager")]
	public class KeyManagerTests
	{
		public KeyManagerTests()
		{
		}

		[Fact]
		public void ShowKeyManagerListsTheKeyFiles()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				// Alpha is a current key and Beta an old one, so the list shows them below as
				// "Alpha 2.0" and "Beta 1.0".
				SaveKey("Alpha", false);
				SaveKey("Beta", true);
				// This file lacks the key extension, so it must not be listed: the expected array
				// has three names only.
				File.WriteAllText(Path.Combine(AppPaths.KeyFolder, "notes.txt"), "not a key");
				// --A key file that is no XML is listed without a version.
				File.WriteAllText(Path.Combine(AppPaths.KeyFolder, "Broken" + KeyExtension), "not a key");
				string[] listed = null;
				// ShowKeyManager opens MainForm modally and blocks. The one answer reads the list
				// into listed through the closure and clicks Close, which lets ShowKeyManager
				// return.
				using (Dialogs dialogs = new Dialogs(Dialogs.Window<MainForm>(form =>
				{
					// --The list is filled when the dialog is activated. Xvfb runs no window manager, so
					// nothing activates windows there: the test does what the window manager would.
					typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
					// Each row becomes its text and its subitems joined by spaces, so a key named
					// Alpha at version 2.0 reads "Alpha 2.0".
					listed = form.FileListView.Items.Cast<ListViewItem>().Select(item => string.Join(" ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text))).ToArray();
					form.CloseButton.PerformClick();
				})))
				{
					main.ShowKeyManager();
					Assert.Empty(dialogs.Unexpected);
				}
				// Sorted because the order of the rows is not what is being tested.
				Assert.Equal(new[] { "Alpha 2.0", "Beta 1.0", "Broken" }, listed.OrderBy(name => name));
			}
		}

		[Fact]
		public void ExportFilesCopiesEveryKeyToTheChosenFolder()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm form = OpenKeyManager())
			{
				string alpha = SaveKey("Alpha", false);
				string beta = SaveKey("Beta", false);
				string target = Directory.CreateDirectory(box.Combine("Export")).FullName;
				// Answers are used in order: the folder dialog gets target, then the message box
				// that follows the export gets OK.
				using (Dialogs dialogs = new Dialogs(Dialogs.Folder(target), Dialogs.Message(DialogResult.OK)))
				{
					MainForm.ExportFiles(form);
					Assert.Empty(dialogs.Unexpected);
				}
				Assert.True(File.Exists(Path.Combine(target, Path.GetFileName(alpha))));
				Assert.True(File.Exists(Path.Combine(target, Path.GetFileName(beta))));
				// Compared through Assert.True, so a failure does not print the key's contents.
				Assert.True(File.ReadAllText(alpha) == File.ReadAllText(Path.Combine(target, Path.GetFileName(alpha))));
			}
		}

		[Fact]
		public void OnImportClickCopiesAChosenKeyInAndAsksBeforeOverwriting()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm form = OpenKeyManager())
			{
				string existing = SaveKey("Alpha", false);
				string before = File.ReadAllText(existing);
				// The outside key has the same file name as Alpha, so importing it runs into the
				// existing key.
				string outside = Path.Combine(Directory.CreateDirectory(box.Combine("Outside")).FullName, Path.GetFileName(existing));
				new LicenseSigningKey().Save(outside);

				// --Refusing the overwrite keeps the key; accepting it copies the chosen file in.
				using (Dialogs dialogs = new Dialogs(Dialogs.File(outside), Dialogs.Message(DialogResult.No)))
				{
					form.OnImportClick(null, EventArgs.Empty);
					// Left at 0 shows that the overwrite question was asked: its message answer
					// was used.
					Assert.Equal(0, dialogs.Left);
				}
				Assert.True(before == File.ReadAllText(existing));

				using (Dialogs dialogs = new Dialogs(Dialogs.File(outside), Dialogs.Message(DialogResult.Yes)))
				{
					form.OnImportClick(null, EventArgs.Empty);
					Assert.Equal(0, dialogs.Left);
				}
				Assert.True(File.ReadAllText(outside) == File.ReadAllText(existing));

				// Gamma clashes with no existing key, so only the file dialog is answered and no
				// question may follow.
				string other = Path.Combine(Path.GetDirectoryName(outside), "Gamma" + KeyExtension);
				new LicenseSigningKey().Save(other);
				using (Dialogs dialogs = new Dialogs(Dialogs.File(other)))
				{
					form.OnImportClick(null, EventArgs.Empty);
					Assert.Empty(dialogs.Unexpected);
				}
				// No RefreshFileList call comes before this, so the import itself must have
				// updated the list.
				Assert.Contains("Gamma", form.FileListView.Items.Cast<ListViewItem>().Select(item => item.Text));
			}
		}

		[Fact]
		public void DeleteSelectedRemovesTheSelectedKeysOnlyAfterConfirming()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm form = OpenKeyManager())
			{
				string alpha = SaveKey("Alpha", false);
				string beta = SaveKey("Beta", false);
				// The keys were written after the window loaded its list, so the list is filled
				// again before selecting.
				form.RefreshFileList();
				Select(form, "Alpha");

				// Cancelling the confirmation must leave the file in place.
				using (Dialogs dialogs = new Dialogs(Dialogs.Message(DialogResult.Cancel)))
					form.DeleteSelected();
				Assert.True(File.Exists(alpha));

				using (Dialogs dialogs = new Dialogs(Dialogs.Message(DialogResult.OK)))
					form.DeleteSelected();
				Assert.False(File.Exists(alpha));
				Assert.True(File.Exists(beta));
				Assert.Equal(new[] { "Beta" }, form.FileListView.Items.Cast<ListViewItem>().Select(item => item.Text));
			}
		}

		[Fact]
		public void DeleteSelectedWithNothingSelectedOnlyTellsTheUser()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm form = OpenKeyManager())
			{
				string alpha = SaveKey("Alpha", false);
				form.RefreshFileList();
				// With no row selected, DeleteSelected shows one message box. Left at 0 and no
				// Unexpected window mean exactly one window came, and no confirmation followed it.
				using (Dialogs dialogs = new Dialogs(Dialogs.Message(DialogResult.OK)))
				{
					form.DeleteSelected();
					Assert.Equal(0, dialogs.Left);
					Assert.Empty(dialogs.Unexpected);
				}
				Assert.True(File.Exists(alpha));
			}
		}

		[Fact]
		public void ExportSelectedKeysWritesAPublicKeyForEachSelectedKey()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm form = OpenKeyManager())
			{
				SaveKey("Alpha", false);
				SaveKey("Beta", false);
				SaveKey("Gamma", false);
				form.RefreshFileList();
				// Beta stays unselected, so exactly two public key files are expected.
				Select(form, "Alpha", "Gamma");
				string target = Directory.CreateDirectory(box.Combine("Public")).FullName;

				using (Dialogs dialogs = new Dialogs(Dialogs.Folder(target)))
				{
					form.ExportSelectedKeys();
					Assert.Empty(dialogs.Unexpected);
				}

				// --(Names built from hidden strings are compared without printing them.)
				string[] written = Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(name => name).ToArray();
				// written is sorted, so written[0] is the Alpha file.
				Assert.True(written.SequenceEqual(new[] { "Alpha" + PublicExtension, "Gamma" + PublicExtension }));
				LicenseSigningKey exported = new LicenseSigningKey();
				// The exported file must read back as a key, and the next line checks that its
				// text holds no <D> element.
				exported.Load(Path.Combine(target, written[0]));
				Assert.DoesNotContain("<D>", File.ReadAllText(Path.Combine(target, written[0])));
			}
		}

		[Fact]
		public void UpgradeSelectedKeysUpgradesOnlyKeysBelowVersionTwo()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm form = OpenKeyManager())
			{
				string old = SaveKey("Old", true);
				string current = SaveKey("Current", false);
				form.RefreshFileList();
				Select(form, "Old", "Current");

				// A single message box is expected for the whole upgrade, whichever keys it
				// changes.
				using (Dialogs dialogs = new Dialogs(Dialogs.Message(DialogResult.OK)))
				{
					form.UpgradeSelectedKeys();
					Assert.Equal(0, dialogs.Left);
				}

				// GetSigningKey looks the key up by name in the current key folder.
				Assert.Equal(new Version(2, 0), LicenseSigningKey.GetSigningKey("Old").Version);
				form.RefreshFileList();
				// SubItems[1] is the version column, and after refreshing it reads 2.0 for both
				// keys.
				Assert.Equal(new[] { "2.0", "2.0" }, form.FileListView.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text));
				// Only the key that was below 2.0 gets a second file beside it under the other
				// extension; Current stays untouched.
				Assert.True(File.Exists(Path.ChangeExtension(old, StringDecryptor.Decrypt("t8;1"))));
				Assert.False(File.Exists(Path.ChangeExtension(current, StringDecryptor.Decrypt("t8;1"))));
			}
		}

		[Fact]
		public void OnBrowseFolderClickChangesTheKeyFolder()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm form = OpenKeyManager())
			{
				string folder = Directory.CreateDirectory(box.Combine("OtherKeys")).FullName;
				using (Dialogs dialogs = new Dialogs(Dialogs.Folder(folder)))
				{
					form.OnBrowseFolderClick(null, EventArgs.Empty);
					Assert.Empty(dialogs.Unexpected);
				}
				// The choice reaches both the text box and the stored setting. Sandbox.Dispose
				// sets KeyFolder back to null afterwards.
				Assert.Equal(folder, form.FolderTextBox.Text);
				Assert.Equal(folder, AppPaths.KeyFolder);
			}
		}

		[Fact]
		public void TheInfoToolShowsTheSelectedKeysDetails()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm form = OpenKeyManager())
			{
				// An old key, so the details must show version 1.0.
				string alpha = SaveKey("Alpha", true);
				form.RefreshFileList();
				Select(form, "Alpha");
				string details = null;
				using (Dialogs dialogs = new Dialogs(Dialogs.Window<KeyGeneratorForm>(info =>
				{
					details = info.DetailsLabel.Text;
					info.CloseButton.PerformClick();
				})))
				{
					form.ShowInfoDialog();
				}
				Assert.Contains("Alpha", details);
				Assert.Contains("1.0", details);
				// The details show the key's full file path, checked through Assert.True so that a
				// failure does not print it.
				Assert.True(details.Contains(alpha));
			}
		}

		internal static string KeyExtension
		{
			get { return StringDecryptor.Decrypt("t6)1"); }
		}

		internal static string PublicExtension
		{
			get { return StringDecryptor.Decrypt("t*6)1"); }
		}

		private static MainForm OpenKeyManager()
		{
			// The window is shown non-modally and the message queue pumped once, so its load-time
			// work is done before the test acts on it.
			MainForm form = new MainForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>Saves a new key in the key folder; an old one has version 1.0 and an older date.</summary>
		private static string SaveKey(string name, bool old)
		{
			// The file lands in whatever AppPaths.KeyFolder is now, so a Sandbox must already be
			// open.
			string file = Path.Combine(AppPaths.KeyFolder, name + KeyExtension);
			LicenseSigningKey key = new LicenseSigningKey();
			// An old key is set to version 1.0 through UpgradeVersion before it is saved.
			if (old)
				key.UpgradeVersion(new Version(1, 0));
			key.Save(file);
			if (old)
				File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddHours(-1));
			return file;
		}

		private static void Select(MainForm form, params string[] names)
		{
			// Every row is set, so rows not named are deselected; names with no row are ignored.
			foreach (ListViewItem item in form.FileListView.Items)
				item.Selected = names.Contains(item.Text);
		}
	}
}
