/*
 * Navigates a WebBrowserHost between two temporary HTML files and back and forth. It records each
 * title event in order and keeps only the latest enabled state per command number, then checks the
 * location and command states after each step. A second test shows that host calls made before the
 * underlying ActiveX control exists throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests.InternetExplorer
{
	public class WebBrowserHostTests
	{
		[Fact]
		public void NavigatesTwoFilesThenBackAndForwardRaisingTitleAndCommandState()
		{
			// A GUID in the directory name keeps each run's files apart.
			string dir = Path.Combine(Path.GetTempPath(), "ie-host-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string first = Path.Combine(dir, "first.html");
			string second = Path.Combine(dir, "second.html");
			File.WriteAllText(first, "<html><head><title>First</title></head><body>One</body></html>");
			File.WriteAllText(second, "<html><head><title>Second</title></head><body>Two</body></html>");
			// The URLs are built with Uri, so they can be compared exactly with what LocationUrl
			// reports.
			string firstUrl = new Uri(first).AbsoluteUri;
			string secondUrl = new Uri(second).AbsoluteUri;

			List<string> titles = new List<string>();
			Dictionary<int, bool> commands = new Dictionary<int, bool>();
			using (Form form = new Form())
			{
				WebBrowserHost host = new WebBrowserHost();
				host.Dock = DockStyle.Fill;
				host.AddTitleHandler(new WebBrowserHost.TitleHandler((s, e) => titles.Add(e.Text)));
				// Later events overwrite earlier ones, so each entry holds the last state reported
				// for that command.
				host.AddCommandStateHandler(new WebBrowserHost.CommandStateHandler((s, e) => commands[e.Command] = e.Enabled));
				form.Controls.Add(host);
				form.Show();

				host.NavigateToUrl(firstUrl);
				host.NavigateToUrl(secondUrl);
				Assert.Equal(secondUrl, host.LocationUrl());
				Assert.True(commands[2]);
				Assert.False(commands[1]);

				host.NavigateBack();
				Assert.Equal(firstUrl, host.LocationUrl());
				// Going back swaps the enabled states of commands 1 and 2.
				Assert.False(commands[2]);
				Assert.True(commands[1]);

				host.NavigateForward();
				Assert.Equal(secondUrl, host.LocationUrl());
				// Each of the four navigations, including back and forward, raises one title
				// event.
				Assert.Equal(new[] { "First", "Second", "First", "Second" }, titles);
			}
			// Deletion comes after the form and browser are disposed.
			Directory.Delete(dir, true);
		}

		[Fact]
		public void CommandsBeforeTheControlIsCreatedThrowInvalidActiveXState()
		{
			using (WebBrowserHost host = new WebBrowserHost())
			{
				// The host is never placed on a form, so its ActiveX control does not exist yet
				// and every call throws.
				Assert.Throws<AxHost.InvalidActiveXStateException>(() => host.NavigateToUrl("about:blank"));
				Assert.Throws<AxHost.InvalidActiveXStateException>(() => host.LocationUrl());
			}
		}
	}
}
