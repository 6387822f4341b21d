/*
 * Tests UpdateForm against the UpdateServer program. Proxy points WebRequest.DefaultWebProxy at
 * the server's port and returns a Restore that puts the saved proxy back on dispose, so the
 * `using` blocks nest inside the StandIn's lifetime. The tests cover a check that ends in an
 * error, a check during load, an unreachable proxy, version parsing, and downloading.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Elrora.Licensing;
using Tests.LicenseManager;
using Xunit;

namespace Tests.Activation
{
	/// <summary>
	/// The update check (UpdateForm) against the update-server stand-in, reached through the web proxy
	/// setting (WebRequest.DefaultWebProxy, what http_proxy sets for a program), never the code's address.
	/// </summary>
	[Collection("LicenseManager")]
	public class UpdateTests
	{
		/// <summary>
		/// The current proxy is captured before it is replaced, and the returned object's Dispose
		/// restores it. Nested calls therefore unwind in order.
		/// </summary>
		private static IDisposable Proxy(int port)
		{
			IWebProxy saved = WebRequest.DefaultWebProxy;
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port + "/", true);
			return new Restore(() => WebRequest.DefaultWebProxy = saved);
		}

		private sealed class Restore : IDisposable
		{
			private readonly Action action;
			public Restore(Action action) { this.action = action; }
			public void Dispose() { action(); }
		}

		[Theory]
		[InlineData("")]
		[InlineData("--newer")]
		public void TheCheckAgainstTheStandInStopsAtTheHiddenManifestPath(string mode)
		{
			// --The manifest entry's path ends in a hidden string and is no valid XPath: whatever the
			// manifest offers, the check reports an error instead of a result.
			using (StandIn server = new StandIn("UpdateServer", mode))
			using (Proxy(server.Port))
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			using (Dialogs dialogs = new Dialogs(Dialogs.Window<UpdateForm>(form => { }), Dialogs.Message(DialogResult.OK)))
			{
				// CheckForUpdates blocks while its form is open. The Timer's Tick runs on the UI
				// thread meanwhile and is the only thing that closes the form.
				UpdateForm shown = null;
				Timer closer = new Timer();
				closer.Interval = 100;
				closer.Tick += (sender, e) =>
				{
					foreach (Form form in Application.OpenForms)
					{
						// The form is closed only once its pollTimer has stopped and dialogs.Left
						// is 0. The form is recorded first so its button can be checked
						// afterwards.
						if (form is UpdateForm && ((UpdateForm)form).pollTimer.Enabled == false && dialogs.Left == 0)
						{
							shown = (UpdateForm)form;
							closer.Stop();
							form.Close();
							return;
						}
					}
				};
				closer.Start();
				main.CheckForUpdates(false);
				closer.Dispose();
				Assert.Empty(dialogs.Unexpected);
				// The first recorded message is the error box answered by Dialogs.Message(OK).
				// updateButton staying disabled shows that no update was offered.
				Assert.StartsWith("An error ocurred while checking", dialogs.Messages[0]);
				Assert.False(shown.updateButton.Enabled);
			}
		}

		[Fact]
		public void OnLoadWithAutomaticUpdatesOnChecksInTheBackgroundAndReportsTheStopOnce()
		{
			using (StandIn server = new StandIn("UpdateServer", "--newer"))
			using (Proxy(server.Port))
			using (Sandbox box = new Sandbox())
			{
				// AutoUpdate is static, so the finally block resets it; otherwise later tests
				// would also check during load.
				AppPaths.AutoUpdate = true;
				try
				{
					using (Dialogs dialogs = new Dialogs())
					using (MainForm2 main = new MainForm2())
					{
						main.RefreshTimer.Stop();
						main.Show();
						Application.DoEvents();
						Assert.True(main.Visible);
						// Exactly one message may start with the error text, which proves the
						// error is reported once.
						Assert.Single(dialogs.Messages, message => message.StartsWith("An error ocurred while checking"));
					}
				}
				finally
				{
					AppPaths.AutoUpdate = false;
				}
			}
		}

		[Fact]
		public void WithoutAReachableUpdateServerTheCheckFindsNoUpdates()
		{
			// The server is started and disposed immediately, only to obtain a port on which
			// nothing listens any more. The check then reports that no updates are available
			// rather than an error.
			int port;
			using (StandIn server = new StandIn("UpdateServer", ""))
				port = server.Port;
			using (Proxy(port))
			using (UpdateForm form = new UpdateForm(typeof(ExtendedLicense).Assembly))
			{
				form.pollTimer.Enabled = false;
				Assert.False(form.CheckForUpdates());
				Assert.Equal("No updates are available.", form.statusLabel.Text);
			}
		}

		[Fact]
		public void GetCurrentVersionReadsTheNumbersBeforeATextSuffix()
		{
			// Only the file-version attribute is set, to "1.2.3beta". GetCurrentVersion must
			// return 1.2.3, the numbers before the text.
			AssemblyBuilder beta = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Beta"), AssemblyBuilderAccess.Run);
			beta.SetCustomAttribute(new CustomAttributeBuilder(typeof(AssemblyFileVersionAttribute).GetConstructor(new[] { typeof(string) }), new object[] { "1.2.3beta" }));
			using (UpdateForm form = new UpdateForm(beta))
			{
				form.pollTimer.Enabled = false;
				Assert.Equal(new Version(1, 2, 3), form.GetCurrentVersion());
			}
		}

		[Fact]
		public void DownloadFetchesTheUpdateFileWithProgress()
		{
			// --The check can't offer the download (see above): the test sets the address it would have made.
			using (StandIn server = new StandIn("UpdateServer", "--newer"))
			using (Proxy(server.Port))
			using (UpdateForm form = new UpdateForm(typeof(ExtendedLicense).Assembly))
			{
				form.pollTimer.Enabled = false;
				// The host part does not matter because the proxy receives every request. The path
				// ends in neither .xml nor .html, so the server sends its 200 KiB file.
				form.downloadUrl = "http://www.updates.example/download/LicenseManagerUpdate.exe";
				int progressed = 0;
				form.statusLabel.TextChanged += (sender, e) => progressed++;
				form.DownloadUpdate();
				try
				{
					// 200 * 1024 matches UpdateServer's UpdateFileSize. progressed counts
					// status-label changes, and more than 50 of them show progress reported during
					// the download.
					Assert.Equal(200 * 1024, new FileInfo(form.downloadedFilePath).Length);
					Assert.True(progressed > 50);
					Assert.Equal(StringDecryptor.Decrypt("|\u00134).;66"), form.updateButton.Text);

					// --A failed download (the file held open, then no server) is reported and offered again.
					TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
					// Binding to port 0 yields a free port. Stopping the listener leaves that port
					// closed for the second failing download.
					probe.Start();
					int closed = ((IPEndPoint)probe.LocalEndpoint).Port;
					probe.Stop();
					using (Dialogs dialogs = new Dialogs(Dialogs.Message(DialogResult.OK), Dialogs.Message(DialogResult.OK)))
					{
						// FileShare.None keeps the downloaded file locked, so the first retry
						// fails. Each of the two failures uses one of the two OK message handlers.
						using (new FileStream(form.downloadedFilePath, FileMode.Open, FileAccess.Read, FileShare.None))
							form.DownloadUpdate();
						Assert.Equal(StringDecryptor.Decrypt("|\u001E5-465;>"), form.updateButton.Text);
						using (Proxy(closed))
							form.DownloadUpdate();
						Assert.Equal(StringDecryptor.Decrypt("|\u001E5-465;>"), form.updateButton.Text);
						Assert.Equal(2, dialogs.Messages.FindAll(message => message.StartsWith("An error ocurred while downloading")).Count);
					}
				}
				finally
				{
					// Runs even when an assertion fails, so the downloaded file is always removed.
					File.Delete(form.downloadedFilePath);
				}
			}
		}
	}
}
