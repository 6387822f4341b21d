using System;
using System.Collections;
using System.Drawing;
using Rallador.Win32;

namespace Rallador.Drawing.GDI
{
	/// -----------------------------------------------------------------------------
	/// <summary>
	///     Fontenum declares a class, which enumerates the system's TrueType fonts.
	/// </summary>
	/// <remarks>
	///     The names of the true type fonts are put into a Hashtable, 
	///     which lets you quickly access the various Fontnames.
	/// </remarks>
	/// -----------------------------------------------------------------------------
	public class FontEnum
	{
		private Hashtable Fonts;
		private const int TRUETYPE_FONTTYPE = 4;

		public FontEnum()
		{
		}

		/// <summary>
		///		Enumerates all true type fonts.
		/// </summary>
		/// <returns>
		///		ICollection of Keys with names of true type fonts.
		/// </returns>
		public ICollection EnumFonts()
		{
			// The bitmap only serves to obtain a device context for the enumeration; its size does
			// not matter.
			Bitmap bmp = new System.Drawing.Bitmap(10, 10);
			Graphics g = System.Drawing.Graphics.FromImage(bmp);

			IntPtr hDC = g.GetHdc();

			// A new table per call, so a second call does not return names from the first.
			Fonts = new Hashtable();
			LogFont lf = new LogFont();
			lf.lfCharSet = 1;
			FONTENUMPROC pProc = new FONTENUMPROC(CallbackFunc);
			// Each face found is passed to CallbackFunc, which fills the table before this call
			// returns.
			NativeMethods.EnumFontFamiliesEx(hDC, lf, pProc, 0, 0);
			// The device context must be released before the Graphics object is disposed.
			g.ReleaseHdc(hDC);
			g.Dispose();
			g = null;
			bmp.Dispose();
			bmp = null;

			return Fonts.Keys;
		}

		private int CallbackFunc(ENUMLOGFONTEX lpelfe, int lpntme, int nFontType, int lParam)
		{
			// Only the key is used; setting by index keeps one entry per face name when a face is
			// reported several times.
			if ((nFontType & TRUETYPE_FONTTYPE) != 0)
				Fonts[lpelfe.elfLogFont.lfFaceName] = "abc";
			// Returning nonzero tells the enumeration to continue with the next font.
			return 1;
		}
	}
}
