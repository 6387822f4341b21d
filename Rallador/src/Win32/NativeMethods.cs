using System;
using System.Runtime.InteropServices;

namespace Rallador.Win32
{
	/// <summary>
	/// Declarations of the system calls the library makes.
	/// </summary>
	public class NativeMethods
	{
		/// <summary>
		/// gdi32's font enumeration: calls lpEnumFontFamExProc for each face matching lpLogfont
		/// (every face when its lfFaceName is empty). Under Mono, Rallador.dll.config maps gdi32 to
		/// the stand-in built by stubs/Gdi32.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "EnumFontFamiliesExW", CharSet = CharSet.Unicode)]
		public static extern int EnumFontFamiliesEx(IntPtr hdc, [In] LogFont lpLogfont, FONTENUMPROC lpEnumFontFamExProc, int lParam, int dwFlags);
	}
}
