/*
 * Mirrors the native LOGFONT for interop: sequential layout with Unicode strings keeps the fields
 * in native order and marshals lfFaceName inline as a fixed 32-character buffer, so reordering or
 * resizing a field would shift everything after it.
 */
using System.Runtime.InteropServices;

namespace Rallador.Win32
{
	/// <summary>
	/// The system's LOGFONT structure, describing a font.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public class LogFont
	{
		public int lfHeight;
		public int lfWidth;
		public int lfEscapement;
		public int lfOrientation;
		public int lfWeight;
		public byte lfItalic;
		public byte lfUnderline;
		public byte lfStrikeOut;
		public byte lfCharSet;
		public byte lfOutPrecision;
		public byte lfClipPrecision;
		public byte lfQuality;
		public byte lfPitchAndFamily;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string lfFaceName = "";
	}
}
