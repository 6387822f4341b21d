using System;
using System.Drawing;
using System.Windows.Forms;
using Elrora.Win32;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Reads visual style (uxtheme) values. Where uxtheme is missing, as under Mono, no theme is
	/// available.
	/// </summary>
	public sealed class ThemeHelper
	{
		private ThemeHelper()
		{
		}

		/// <summary>
		/// Gets a value indicating whether a visual style is active.
		/// </summary>
		public static bool ThemesAvailable
		{
			get
			{
				try
				{
					return Api.IsThemeActive();
				}
				catch (DllNotFoundException)
				{
					return false;
				}
				catch (EntryPointNotFoundException)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Gets a color property (e.g. 3801, the border color) of a part and state of a theme
		/// class, for the control's window; Empty when the theme has none.
		/// </summary>
		public static Color GetThemeColor(Control control, Graphics g, string themeClass, int part, int state, int property)
		{
			IntPtr theme = Api.OpenThemeData(control.Handle, themeClass);
			if (theme == IntPtr.Zero)
				return Color.Empty;
			try
			{
				int color;
				if (Api.GetThemeColor(theme, part, state, property, out color) != 0)
					return Color.Empty;
				return ColorTranslator.FromWin32(color);
			}
			finally
			{
				Api.CloseThemeData(theme);
			}
		}
	}
}
