using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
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
		public static MainForm2 OpenMainWindow(params string[] args)
		{
			MainForm2 main = new MainForm2();
			main.RefreshTimer.Stop();
			// --OnLoad reads the process's command line: it gets args there in place of the test runner's own.
			string[] runner = Environment.GetCommandLineArgs();
			SetCommandLine(new[] { runner[0] }.Concat(args).ToArray());
			try
			{
				main.Show();
				Application.DoEvents();
			}
			finally
			{
				SetCommandLine(runner);
			}
			return main;
		}

		private static void SetCommandLine(string[] args)
		{
			mono_runtime_set_main_args(args.Length, args);
		}

		[DllImport("__Internal")]
		private static extern int mono_runtime_set_main_args(int argc, string[] argv);
	}
}
