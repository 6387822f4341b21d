/*
 * Exercises the add-in through the in-memory AddInHost. Open gives each test its own Workspace
 * folder under the temp path's AddInTests and connects it as after startup. Tests add files and
 * set the selection, run commands through Exec or Status, then inspect the results. Those results
 * are the project's source text, references, items and save count, the undo log, reported
 * messages, and recorded License Manager runs.
 */
using System.IO;
using System.Linq;
using AddInHost;
using EnvDTE;
using Extensibility;
using Microsoft.Office.Core;
using Xunit;

namespace Tests.AddIn
{
	/// <summary>
	/// The add-in's commands, called through Connect as Visual Studio calls them, in the example's in-memory host.
	/// </summary>
	public class ConnectTests
	{
		/// <summary>
		/// The status expected when a command applies to the selection. When it does not apply,
		/// Status returns vsCommandStatusSupported alone.
		/// </summary>
		private const vsCommandStatus Enabled = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
		/// <summary>
		/// A C# class with two constructors and Dispose, written with CRLF endings. The two
		/// constructors are why the C# test expects exactly two Validate calls.
		/// </summary>
		private const string Widget = "using System;\r\n\r\nnamespace Sample\r\n{\r\n\tpublic class Widget : IDisposable\r\n\t{\r\n\t\tpublic Widget()\r\n\t\t{\r\n\t\t}\r\n\r\n\t\tpublic Widget(int size)\r\n\t\t{\r\n\t\t}\r\n\r\n\t\tpublic void Dispose()\r\n\t\t{\r\n\t\t}\r\n\t}\r\n}\r\n";

		/// <summary>
		/// A distinct name per test keeps the workspaces' folders apart. ext_cm_AfterStartup
		/// connects before any command is run.
		/// </summary>
		private static Workspace Open(string name)
		{
			Workspace vs = new Workspace(Path.Combine(Path.GetTempPath(), "AddInTests", name), Workspace.BuildFolder);
			vs.Connect(ext_ConnectMode.ext_cm_AfterStartup);
			return vs;
		}

		/// <summary>
		/// caretBefore is the text the caret is placed before. Exec is asserted true even in the
		/// tests where the command only reports an error.
		/// </summary>
		private static ProjectFile Protect(Workspace vs, string name, string text, string caretBefore)
		{
			ProjectFile file = vs.AddFile(name, text, caretBefore);
			vs.Studio.Select(file, null);
			Assert.True(vs.Exec("ProtectClass"));
			return file;
		}

		[Fact]
		public void UISetupAddsTheToolbarTheMenuAndThreeIconCommands()
		{
			Workspace vs = Open("Setup");
			// A second Connect, in UISetup mode, adds the bars and commands. The command list
			// order (LicenseManager, CreateKeys, ProtectClass) is the reverse of the toolbar's
			// button order.
			vs.Connect(ext_ConnectMode.ext_cm_UISetup);

			Bar toolbar = vs.Studio.Bars.List.Single(b => b.Name == "Licensing Tools");
			Bar menu = vs.Studio.Bars.List.Single(b => b.Name == "Elrora.Licensing");
			// The Elrora.Licensing menu must be the only control on the Tools bar.
			Assert.Same(menu, vs.Studio.Bars.List.Single(b => b.Name == "Tools").Controls.Single());
			Assert.Equal(new[] { "Protect Class", "Create Keys", "License Manager" }, toolbar.Controls.Cast<BarButton>().Select(c => c.Command.ButtonText));
			Assert.All(toolbar.Controls.Cast<BarButton>(), c => Assert.Equal(MsoButtonStyle.msoButtonIcon, c.Style));
			Assert.Equal(3, menu.Controls.Count);
			Assert.Equal(new[] { "LicenseDesignTools.Connect.LicenseManager", "LicenseDesignTools.Connect.CreateKeys", "LicenseDesignTools.Connect.ProtectClass" }, vs.Studio.CommandList.Select(c => c.Name));
		}

		[Fact]
		public void LicenseManagerStartsTheProgram()
		{
			Workspace vs = Open("Manager");

			Assert.True(vs.Exec("LicenseManager"));
			// Each run is recorded with how it ended. This run waited at its licence message and
			// was closed.
			Assert.EndsWith("License Manager.exe: waited at its licence message; closed", vs.LicenseManagerRuns.Single());
		}

		[Fact]
		public void CreateKeysSavesRunsTheLicenseManagerAndAddsTheKeysAndTheReference()
		{
			Workspace vs = Open("Keys");
			vs.Studio.Select(vs.AddFile("Widget.cs", Widget, ""), null);
			// The unlicensed License Manager writes no keys: this file stands for keys written beside the project.
			string keys = Path.ChangeExtension(vs.Project.FileName, ".plsk");
			File.WriteAllText(keys, "keys");

			Assert.True(vs.Exec("CreateKeys"));
			// CreateKeys must save the project twice, pass the project's path after /createkeys,
			// then add the .plsk file as the last item and Elrora.Licensing as the only reference.
			Assert.Equal(2, vs.Project.SaveCount);
			Assert.EndsWith("License Manager.exe /createkeys " + vs.Project.FileName + ": waited at its licence message; closed", vs.LicenseManagerRuns.Single());
			Assert.Equal(keys, vs.Project.Items.Last().FileName);
			Assert.Equal("Elrora.Licensing", vs.Project.ReferenceList.Single().Name);
		}

		[Fact]
		public void QueryStatusEnablesProtectClassForCodeAndCreateKeysForProjects()
		{
			Workspace vs = Open("Status");
			ProjectFile code = vs.AddFile("Widget.cs", Widget, "");
			ProjectFile text = vs.AddFile("Notes.txt", "Notes", "");

			// With a code file selected, both commands are enabled. A text file or the project
			// alone disables ProtectClass. An empty selection disables CreateKeys. LicenseManager
			// stays enabled regardless of the selection.
			vs.Studio.Select(code, null);
			Assert.Equal(Enabled, vs.Status("ProtectClass"));
			Assert.Equal(Enabled, vs.Status("CreateKeys"));
			vs.Studio.Select(text, null);
			Assert.Equal(vsCommandStatus.vsCommandStatusSupported, vs.Status("ProtectClass"));
			vs.Studio.Select(null, vs.Project);
			Assert.Equal(vsCommandStatus.vsCommandStatusSupported, vs.Status("ProtectClass"));
			Assert.Equal(Enabled, vs.Status("CreateKeys"));
			vs.Studio.Selection.Clear();
			Assert.Equal(vsCommandStatus.vsCommandStatusSupported, vs.Status("CreateKeys"));
			Assert.Equal(Enabled, vs.Status("LicenseManager"));
		}

		[Fact]
		public void ProtectClassInsertsTheLicenseIntoACSharpClass()
		{
			Workspace vs = Open("CSharp");
			// The caret inside the first constructor places the selection within class Widget.
			string text = Protect(vs, "Widget.cs", Widget, "public Widget()").Source.Text;

			Assert.Contains("\t[System.ComponentModel.LicenseProvider( typeof( Elrora.Licensing.ExtendedLicenseProvider ) )]\r\n\tpublic class Widget", text);
			Assert.Contains("\t{\r\n\t\tprivate System.ComponentModel.License _license;\r\n", text);
			// Each constructor validates, inside its body.
			Assert.Equal(2, text.Split(new[] { "_license = System.ComponentModel.LicenseManager.Validate( typeof( Widget ), this );\r\n\t\t}" }, System.StringSplitOptions.None).Length - 1);
			Assert.Contains("public void Dispose()\r\n\t\t{\r\n\t\t\tif( _license != null ) { _license.Dispose(); _license = null; }\r\n\t\t}", text);
			Assert.DoesNotContain("#warning", text);
			Assert.Equal("Elrora.Licensing", vs.Project.ReferenceList.Single().Name);
			// An opened and a closed undo context mean the whole insertion forms one undo unit,
			// and no message was shown.
			Assert.Equal(new[] { "opened Protect Class", "closed" }, vs.Studio.Undo.Log);
			Assert.Empty(vs.Messages);
		}

		[Fact]
		public void ProtectClassInsertsTheLicenseIntoAVBClass()
		{
			Workspace vs = Open("VB");
			string source = "Public Class Gadget\r\n\tImplements IDisposable\r\n\r\n\tPublic Sub New()\r\n\t\tSize = 1\r\n\tEnd Sub\r\n\r\n\tPublic Sub Dispose() Implements IDisposable.Dispose\r\n\tEnd Sub\r\nEnd Class\r\n";
			// The caret on "Size" lies inside Sub New.
			string text = Protect(vs, "Gadget.vb", source, "Size").Source.Text;

			// The VB attribute ends in a line continuation before Public Class, and the field
			// follows the Implements line.
			Assert.StartsWith("<System.ComponentModel.LicenseProvider( GetType( Elrora.Licensing.ExtendedLicenseProvider ) )> _\r\n\tPublic Class Gadget\r\n\tImplements IDisposable\r\n\tPrivate _license As System.ComponentModel.License\r\n", text);
			Assert.Contains("\t\tSize = 1\r\n\t\t\t' Request a license from the LicenseManager. An exception is raised if no license is available\r\n\t\t\t_license = System.ComponentModel.LicenseManager.Validate( GetType( Gadget ), Me )\r\n", text);
			Assert.Contains("Implements IDisposable.Dispose\r\n\t\tIf Not _license Is Nothing Then \r\n\t\t _license.Dispose()\r\n\t\t _license = Nothing\r\n\t\tEnd If\r\n", text);
			Assert.DoesNotContain("#warning", text);
		}

		[Fact]
		public void ProtectClassWarnsWhenTheClassHasNoConstructorAndNoDispose()
		{
			Workspace vs = Open("Warnings");
			// Plain has no constructor and no Dispose. Warnings and a commented Validate template
			// are inserted, and the _license field is still added.
			string text = Protect(vs, "Plain.cs", "namespace Sample\r\n{\r\n\tpublic class Plain\r\n\t{\r\n\t\tpublic int Size;\r\n\t}\r\n}\r\n", "Size").Source.Text;

			Assert.Contains("\t#warning No class constructors found. You must call LicenseManager.Validate in your constructor to protect your Type.\r\n\t// Use the following code", text);
			Assert.Contains("\t// _license = System.ComponentModel.LicenseManager.Validate( typeof( Plain ), this );\r\n\t#warning \"This class does not implement a Dispose method. You must dispose the license when the class is disposed.\"\r\n\t[System.ComponentModel.LicenseProvider", text);
			Assert.Contains("private System.ComponentModel.License _license;", text);
		}

		[Fact]
		public void ProtectClassOutsideAClassReportsIt()
		{
			Workspace vs = Open("Outside");
			// The caret in the using directive lies outside any class. The text stays unchanged,
			// one error is reported, and no undo context is opened.
			ProjectFile file = Protect(vs, "Widget.cs", Widget, "using System");

			Assert.Equal(Widget, file.Source.Text);
			Assert.Equal("Error: Could not determine class. Please navigate to the constructor for the class you want to protect.", vs.Messages.Single());
			Assert.Empty(vs.Studio.Undo.Log);
		}

		[Fact]
		public void ProtectClassAbortsTheUndoContextWhenAnInsertionFails()
		{
			Workspace vs = Open("Abort");
			// The class already has a _license member, so adding the field fails after the attribute went in.
			string source = Widget.Replace("\t{\r\n\t\tpublic Widget()", "\t{\r\n\t\tprivate object _license;\r\n\r\n\t\tpublic Widget()");
			ProjectFile file = Protect(vs, "Widget.cs", source, "public Widget()");

			// The text must equal the source again: the attribute already inserted is removed when
			// the undo context is aborted. The message names the variable that could not be added.
			Assert.Equal(source, file.Source.Text);
			Assert.Equal(new[] { "opened Protect Class", "aborted" }, vs.Studio.Undo.Log);
			Assert.Equal("Error: Could not add protection to class: Could not add variable '_license'.", vs.Messages.Single());
		}
	}
}
