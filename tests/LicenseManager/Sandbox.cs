using System;
using System.IO;
using System.Windows.Forms;

namespace Tests.LicenseManager
{
	/// <summary>
	/// A temporary key folder, template folder and settings for one test; the folders'
	/// settings are removed again afterwards.
	/// </summary>
	internal sealed class Sandbox : IDisposable
	{
		public readonly string Folder;

		public Sandbox()
		{
			Folder = Path.Combine(Path.GetTempPath(), "lm-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
			AppPaths.KeyFolder = Combine("Keys");
			AppPaths.TemplateFolder = Combine("Templates");
			AppPaths.AutoUpdate = false;
			AppPaths.RecentItems = null;
			AppPaths.ToolbarLayout("");
			AppPaths.DockLayout("");
		}

		public string Combine(string name)
		{
			return Path.Combine(Folder, name);
		}

		public void Dispose()
		{
			AppPaths.KeyFolder = null;
			AppPaths.TemplateFolder = null;
			AppPaths.RecentItems = null;
			Directory.Delete(Folder, true);
		}

		/// <summary>
		/// Creates the main window the way Main would after the licence check, and stops its
		/// RefreshTimer (the licence check it runs on start), as shared/GUIDE.md says.
		/// </summary>
		public static MainForm2 OpenMainWindow()
		{
			MainForm2 main = new MainForm2();
			main.RefreshTimer.Stop();
			// --The test runner's own arguments are taken for licence files by OnLoad: dismiss those errors.
			using (new Dialogs())
			{
				main.Show();
				Application.DoEvents();
			}
			return main;
		}
	}
}
