using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests.Activation
{
	/// <summary>
	/// Starts a stand-in server of stubs/ (built beside the tests by the solution) as a child process
	/// on a free port of 127.0.0.1, and stops it again.
	/// </summary>
	internal sealed class StandIn : IDisposable
	{
		public readonly int Port;
		private readonly Process process;

		public StandIn(string name, string extraArguments)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(RepoRoot, "stubs", name, "bin", "Debug", "net48", name + ".exe") + "\" " + Port + " " + extraArguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			process = Process.Start(start);
			process.OutputDataReceived += (sender, e) => { };
			process.BeginOutputReadLine();
			for (int i = 0; i < 200; i++)
			{
				try
				{
					using (new TcpClient("127.0.0.1", Port))
						return;
				}
				catch (SocketException)
				{
					Thread.Sleep(50);
				}
			}
			Dispose();
			throw new InvalidOperationException(name + " did not start");
		}

		/// <summary>The repository's root (the folder holding LicenseManager.slnx).</summary>
		public static string RepoRoot
		{
			get
			{
				string folder = Path.GetDirectoryName(typeof(StandIn).Assembly.Location);
				while (!File.Exists(Path.Combine(folder, "LicenseManager.slnx")))
					folder = Path.GetDirectoryName(folder);
				return folder;
			}
		}

		public void Dispose()
		{
			if (!process.HasExited)
				process.Kill();
			process.WaitForExit();
			process.Dispose();
		}
	}
}
