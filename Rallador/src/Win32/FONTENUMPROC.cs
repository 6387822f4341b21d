namespace Rallador.Win32
{
	/// <summary>
	/// Callback of NativeMethods.EnumFontFamiliesEx, called once for each font found; returning zero
	/// stops the enumeration.
	/// </summary>
	public delegate int FONTENUMPROC(ENUMLOGFONTEX lpelfe, int lpntme, int FontType, int lParam);
}
