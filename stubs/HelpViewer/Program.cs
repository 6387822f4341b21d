// Stand-in for the programs that the product starts and these machines lack: the help viewer
// (Document Explorer, dexplore.exe) that ShowHelp starts, and Internet Explorer (iexplore.exe) that the
// License Manager's Help > Contents starts. It prints its own name and what it was asked to open, and exits 0.
using System;
using System.IO;

namespace HelpViewer
{
	public class Program
	{
		static int Main(string[] args)
		{
			Console.WriteLine(Path.GetFileNameWithoutExtension(typeof(Program).Assembly.Location) + ": " + string.Join(" ", args));
			return 0;
		}
	}
}
