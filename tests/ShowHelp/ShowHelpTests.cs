using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests.ShowHelp
{
	public class ShowHelpTests
	{
		[Fact]
		public void MainStartsTheHelpViewerWithTheHelpCollection()
		{
			// Run ShowHelp.exe as the README's command does: from the repository's root, where the
			// help viewer's stand-in is built, and read what the stand-in prints.
			string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ShowHelpTests).Assembly.Location), "../../../.."));
			string exe = typeof(global::ShowHelp.Form1).Assembly.Location;
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"");
			info.WorkingDirectory = root;
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process process = Process.Start(info))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
				Assert.Contains("dexplore: /helpcol ms-help://XDOC", output);
			}
		}
	}
}
