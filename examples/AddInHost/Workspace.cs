// Plays Visual Studio's side of the add-in: a solution with one project on disk, the add-in's registry key, and the
// calls Visual Studio makes on the add-in (OnConnection, QueryStatus, Exec).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using Extensibility;
using LicenseDesignTools;

namespace AddInHost
{
	/// <summary>
	/// The in-memory Visual Studio with one project, and the add-in loaded in it.
	/// </summary>
	public class Workspace
	{
		public const string ProgID = "LicenseDesignTools.Connect";
		public readonly Studio Studio = new Studio();
		public readonly HostProject Project;
		public readonly Connect AddIn = new Connect();

		/// <summary>
		/// The message boxes the add-in showed, as "caption: text".
		/// </summary>
		public readonly List<string> Messages = new List<string>();

		/// <summary>
		/// The folder the host and the add-in's files are built in, ending with a separator.
		/// </summary>
		public static string BuildFolder
		{
			get { return Path.GetDirectoryName(new Uri(typeof(Workspace).Assembly.CodeBase).LocalPath) + Path.DirectorySeparatorChar; }
		}

		/// <summary>
		/// Creates the project file in the folder and sets the add-in's install path.
		/// </summary>
		public Workspace(string folder, string installPath)
		{
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
			Directory.CreateDirectory(folder);
			Project = new HostProject(Path.Combine(folder, Path.GetFileName(folder) + ".csproj"));
			Project.Save(Project.FileName);
			// The key Visual Studio keeps for a registered add-in; the path ends with a separator.
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\VisualStudio\7.0\AddIns\" + ProgID))
			{
				key.SetValue("SatelliteDLLPath", installPath);
			}
		}

		/// <summary>
		/// Adds a file to the project, open in the editor with the caret before the first occurrence of caretBefore.
		/// </summary>
		public ProjectFile AddFile(string name, string text, string caretBefore)
		{
			string fileName = Path.Combine(Path.GetDirectoryName(Project.FileName), name);
			File.WriteAllText(fileName, text);
			SourceDocument document = new SourceDocument(fileName, text);
			document.Caret = Math.Max(0, text.IndexOf(caretBefore));
			Studio.Documents.Add(document);
			ProjectFile item = new ProjectFile(Project, fileName, document);
			Project.Items.Add(item);
			Project.IsDirty = true;
			return item;
		}

		/// <summary>
		/// Loads the add-in: for UI setup (once after it is installed) or as a later load.
		/// </summary>
		public void Connect(ext_ConnectMode mode)
		{
			Array custom = new object[0];
			AddIn.OnConnection(Studio.Com, mode, new AddInEntry(ProgID).Com, ref custom);
		}

		/// <summary>
		/// Asks the add-in for a command's state.
		/// </summary>
		public vsCommandStatus Status(string command)
		{
			vsCommandStatus status = vsCommandStatus.vsCommandStatusUnsupported;
			object text = null;
			AddIn.QueryStatus(ProgID + "." + command, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref text);
			return status;
		}

		/// <summary>
		/// What happened to the License Managers the commands started.
		/// </summary>
		public readonly List<string> LicenseManagerRuns = new List<string>();

		/// <summary>
		/// Runs a command, dismissing any message box it shows; a License Manager it starts is closed at its licence message.
		/// </summary>
		public bool Exec(string command)
		{
			object varIn = null, varOut = null;
			bool handled = false;
			LicenseManagerWatch watch = command == "ProtectClass" ? null : new LicenseManagerWatch();
			try
			{
				using (Timer dismiss = new Timer())
				{
					dismiss.Interval = 50;
					dismiss.Tick += delegate { DismissMessageBoxes(); };
					dismiss.Start();
					AddIn.Exec(ProgID + "." + command, vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
				}
			}
			catch
			{
				if (watch != null) watch.Stop();
				throw;
			}
			if (watch != null)
			{
				watch.Wait();
				LicenseManagerRuns.AddRange(watch.Runs);
			}
			return handled;
		}

		private void DismissMessageBoxes()
		{
			foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
			{
				// Mono's message box keeps its text in a private field.
				FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				if (text == null) continue;
				Messages.Add(form.Text + ": " + text.GetValue(form));
				form.Close();
			}
		}
	}
}
