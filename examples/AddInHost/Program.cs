// Plays Visual Studio for the License Design Tools add-in: loads it, asks the state of its commands and runs them
// on a small project, printing what changed.
using System;
using System.IO;
using EnvDTE;

namespace AddInHost
{
	internal static class Program
	{
		/// <summary>
		/// Sample with a class that has both a constructor and Dispose; it is used for Widget.cs
		/// and again for Outside.cs.
		/// </summary>
		private const string CSharp = "using System;\r\n\r\nnamespace Sample\r\n{\r\n\tpublic class Widget : IDisposable\r\n\t{\r\n\t\tpublic Widget()\r\n\t\t{\r\n\t\t\tConsole.WriteLine(\"made\");\r\n\t\t}\r\n\r\n\t\tpublic void Dispose()\r\n\t\t{\r\n\t\t}\r\n\t}\r\n}\r\n";
		/// <summary>
		/// The VB sample; its Implements line under the Class line is skipped when the class's
		/// member area is found.
		/// </summary>
		private const string VisualBasic = "Imports System\r\n\r\nPublic Class Gadget\r\n\tImplements IDisposable\r\n\r\n\tPublic Sub New()\r\n\t\tConsole.WriteLine(\"made\")\r\n\tEnd Sub\r\n\r\n\tPublic Sub Dispose() Implements IDisposable.Dispose\r\n\tEnd Sub\r\nEnd Class\r\n";
		/// <summary>
		/// A class with neither a constructor nor Dispose, only a field.
		/// </summary>
		private const string Plain = "namespace Sample\r\n{\r\n\tpublic class Plain\r\n\t{\r\n\t\tpublic int Size;\r\n\t}\r\n}\r\n";
		/// <summary>
		/// Command names whose status PrintStatus prints for each selection.
		/// </summary>
		private static readonly string[] Commands = { "LicenseManager", "CreateKeys", "ProtectClass" };

		[STAThread]
		private static int Main(string[] args)
		{
			// The add-in's files (License Manager.exe, Elrora.Licensing.dll) are built beside this program.
			Workspace vs = new Workspace(Path.Combine(Path.GetTempPath(), "AddInHost", "Sample"), Workspace.BuildFolder);
			// The third argument picks text in the file; for Outside.cs it is the using line,
			// which Protect labels as the caret outside any class.
			ProjectFile widget = vs.AddFile("Widget.cs", CSharp, "public Widget()");
			ProjectFile gadget = vs.AddFile("Gadget.vb", VisualBasic, "Public Sub New");
			// A text file gets no code model, so its QueryStatus result shows the commands on a
			// non-code selection.
			ProjectFile notes = vs.AddFile("Notes.txt", "Notes", "");
			ProjectFile plain = vs.AddFile("Plain.cs", Plain, "public int Size");
			ProjectFile outside = vs.AddFile("Outside.cs", CSharp, "using System");

			Console.WriteLine("== UI setup");
			// UI setup lets the add-in add its bars and named commands, which the loops below
			// print; a bar's controls print through their ToString, a button as its text and
			// style.
			vs.Connect(Extensibility.ext_ConnectMode.ext_cm_UISetup);
			foreach (Bar bar in vs.Studio.Bars.List)
			{
				Console.WriteLine("bar {0} ({1}): {2}", bar.Name, bar.Type, string.Join(", ", bar.Controls));
			}
			foreach (StudioCommand command in vs.Studio.CommandList)
			{
				Console.WriteLine("command {0} \"{1}\": {2}", command.Name, command.ButtonText, command.Tooltip);
			}

			Console.WriteLine("== QueryStatus");
			vs.Studio.Select(widget, null);
			PrintStatus(vs, "Widget.cs selected");
			vs.Studio.Select(notes, null);
			PrintStatus(vs, "Notes.txt selected");
			vs.Studio.Select(null, vs.Project);
			PrintStatus(vs, "project selected");

			Console.WriteLine("== License Manager");
			Run(vs, "LicenseManager");

			Console.WriteLine("== Create Keys");
			// Without a licence the License Manager writes no keys: this key file stands for one written earlier.
			File.WriteAllText(Path.ChangeExtension(vs.Project.FileName, ".plsk"), "keys");
			Console.WriteLine("project dirty: {0}", vs.Project.IsDirty);
			// SaveCount is taken before the command so the comparison below shows whether Create
			// Keys saved the project.
			int saves = vs.Project.SaveCount;
			Run(vs, "CreateKeys");
			Console.WriteLine("project saved by Create Keys: {0}", vs.Project.SaveCount > saves);
			Console.WriteLine("items: {0}", string.Join(", ", vs.Project.Items.ConvertAll(i => i.Name)));
			Console.WriteLine("references: {0}", string.Join(", ", vs.Project.ReferenceList.ConvertAll(r => r.Name + " (" + r.Path + ")")));
			// Saving here writes the items and references Create Keys added into the project file
			// printed next.
			vs.Project.Save(vs.Project.FileName);
			Console.WriteLine(File.ReadAllText(vs.Project.FileName));

			Protect(vs, widget, "C# class with a constructor and Dispose");
			Protect(vs, gadget, "VB class");
			Protect(vs, plain, "C# class with neither");
			Protect(vs, outside, "caret outside any class");
			return 0;
		}

		/// <summary>
		/// Prints each command's status for the current selection; a status without the enabled
		/// flag is printed as its flag names.
		/// </summary>
		private static void PrintStatus(Workspace vs, string selection)
		{
			Console.WriteLine(selection + ":");
			foreach (string command in Commands)
			{
				vsCommandStatus status = vs.Status(command);
				Console.WriteLine("  {0}: {1}", command, (status & vsCommandStatus.vsCommandStatusEnabled) != 0 ? "supported, enabled" : status.ToString());
			}
		}

		private static void Run(Workspace vs, string command)
		{
			// Both lists are cleared first so that only what this command caused is printed.
			vs.Messages.Clear();
			vs.LicenseManagerRuns.Clear();
			// An exception from the command is printed rather than thrown, so the later steps
			// still run.
			try
			{
				Console.WriteLine("handled: {0}", vs.Exec(command));
			}
			catch (Exception e)
			{
				Console.WriteLine("failed: {0}: {1}", e.GetType().Name, e.Message);
			}
			foreach (string message in vs.Messages) Console.WriteLine("message box: " + message);
			foreach (string run in vs.LicenseManagerRuns) Console.WriteLine(run);
		}

		private static void Protect(Workspace vs, ProjectFile file, string what)
		{
			Console.WriteLine("== Protect Class: " + what);
			vs.Studio.Select(file, null);
			// Cleared so the line printed after the run shows only the contexts this run opened,
			// aborted or closed.
			vs.Studio.Undo.Log.Clear();
			Run(vs, "ProtectClass");
			Console.WriteLine("undo context: " + string.Join(", ", vs.Studio.Undo.Log));
			// The text after the run: an aborted undo context restores what it held when opened.
			Console.WriteLine(file.Source.Text);
		}
	}
}
