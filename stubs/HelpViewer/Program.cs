// Stand-in for the help viewer (Document Explorer, dexplore.exe) that ShowHelp starts.
// These machines have no help viewer: this one prints the arguments it was given and exits 0.
using System;

namespace HelpViewer
{
	public class Program
	{
		static int Main(string[] args)
		{
			Console.WriteLine("dexplore: " + string.Join(" ", args));
			return 0;
		}
	}
}
