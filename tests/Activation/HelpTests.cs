using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Elrora.Licensing;
using Tests.LicenseManager;
using Xunit;

namespace Tests.Activation
{
	/// <summary>
	/// Help: the external browser (the iexplore.exe stand-in) and the support page in a BrowserForm.
	/// </summary>
	[Collection("LicenseManager")]
	public class HelpTests
	{
		[Fact]
		public void LaunchExternalProcessStartsTheBrowser()
		{
			// --Under Mono ProgramFiles is empty: the browser's path is relative to the working
			// directory, the repository's root, where stubs/Browser builds it (MONO_IOMAP=all, as .ci/run sets).
			string saved = Environment.CurrentDirectory;
			Environment.CurrentDirectory = StandIn.RepoRoot;
			try
			{
				using (Sandbox box = new Sandbox())
				using (MainForm2 main = Sandbox.OpenMainWindow())
				{
					main.LaunchExternalProcess(null);
					Assert.True(main.ExternalProcess.WaitForExit(20000));
					Assert.Equal(0, main.ExternalProcess.ExitCode);
				}
			}
			finally
			{
				Environment.CurrentDirectory = saved;
			}
		}

		[Fact]
		public void OpenSupportPageShowsThePageInABrowserFormWithBackAndForward()
		{
			using (StandIn server = new StandIn("UpdateServer", ""))
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				IWebProxy saved = WebRequest.DefaultWebProxy;
				WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Port + "/", true);
				try
				{
					main.OpenSupportPage();
					BrowserForm browser = main.MdiChildren.OfType<BrowserForm>().Single();
					string support = "http://www.licensing.example/documentation/licensemanager/index.html";
					WaitFor(() => browser.Text == "Stand-in page");
					Assert.StartsWith("http://", support);

					browser.Navigate("about:second");
					WaitFor(() => browser.Url == "about:second");
					browser.GoBack();
					WaitFor(() => browser.Url == support);
					browser.GoForward();
					WaitFor(() => browser.Url == "about:second");
				}
				finally
				{
					WebRequest.DefaultWebProxy = saved;
				}
			}
		}

		[Fact]
		public void UpdateHelpContextMakesTheHelpPaneFollowTheSelection()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				// --The help pages' base address is a hidden (empty) string: the pane goes to the page's own name.
				main.SelectObjects(new TrialLimit());
				Assert.Equal(typeof(TrialLimit).FullName + StringDecryptor.Decrypt("t2.76"), main.ComObjectHost.LocationUrl());
			}
		}

		private static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 200 && !condition(); i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			Assert.True(condition());
		}
	}
}
