// Plays the user at the License Manager the add-in starts: without a licence the License Manager ends at its licence
// check, showing the licence message until someone clicks OK. Once it waits there, the host closes it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace AddInHost
{
	/// <summary>
	/// Watches for the License Manager started by this process and closes it once it waits at its licence message.
	/// </summary>
	public class LicenseManagerWatch
	{
		/// <summary>
		/// What happened to each License Manager started, with its arguments.
		/// </summary>
		public readonly List<string> Runs = new List<string>();
		private readonly Thread thread;
		private volatile bool stopped;

		public LicenseManagerWatch()
		{
			thread = new Thread(Watch);
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Waits until the License Manager started has been closed.
		/// </summary>
		public void Wait()
		{
			thread.Join();
		}

		public void Stop()
		{
			stopped = true;
			thread.Join();
		}

		private void Watch()
		{
			int self = System.Diagnostics.Process.GetCurrentProcess().Id;
			for (DateTime end = DateTime.Now.AddSeconds(60); !stopped && DateTime.Now < end; Thread.Sleep(200))
			{
				foreach (string dir in Directory.GetDirectories("/proc"))
				{
					int pid;
					if (!int.TryParse(Path.GetFileName(dir), out pid)) continue;
					string[] stat = Stat(dir);
					if (stat == null || stat[1] != self.ToString()) continue;
					string[] args = File.ReadAllText(dir + "/cmdline").TrimEnd('\0').Split('\0');
					int exe = Array.FindIndex(args, a => a.EndsWith("License Manager.exe"));
					if (exe < 0) continue;
					string run = string.Join(" ", args, exe, args.Length - exe);
					// Busy while it starts; idle once its licence message waits for OK.
					string cpu = null;
					while ((stat = Stat(dir)) != null && stat[11] + stat[12] != cpu)
					{
						cpu = stat[11] + stat[12];
						Thread.Sleep(1000);
					}
					if (stat == null)
					{
						Runs.Add(run + ": exited");
						return;
					}
					System.Diagnostics.Process.GetProcessById(pid).Kill();
					Runs.Add(run + ": waited at its licence message; closed");
					return;
				}
			}
		}

		/// <summary>
		/// A process's status fields after its name: [1] the parent, [11] and [12] its processor time.
		/// </summary>
		private static string[] Stat(string dir)
		{
			try
			{
				string stat = File.ReadAllText(dir + "/stat");
				return stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
			}
			catch (SystemException)
			{
				return null;
			}
		}
	}
}
