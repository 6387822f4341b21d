using System.Runtime.InteropServices;

namespace Rallador.Win32
{
	/// <summary>
	/// The system's ENUMLOGFONTEX structure, describing a font found by the font enumeration.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public class ENUMLOGFONTEX
	{
		public LogFont elfLogFont = new LogFont();
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string elfFullName = "";
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string elfStyle = "";
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string elfScript = "";
	}
}
