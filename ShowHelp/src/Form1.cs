using System;
using System.Diagnostics;
using System.IO;

namespace ShowHelp
{
    public class Form1
    {
        [STAThread]
        static void Main()
        {
            // Launches the help viewer from the Common Files folder with a /helpcol argument, then
            // returns without waiting for it to exit.
            Process.Start(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"Microsoft Shared\Help\dexplore.exe"), "/helpcol ms-help://XDOC");
        }
    }
}
