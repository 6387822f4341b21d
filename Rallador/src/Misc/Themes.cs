using System.Windows.Forms;

namespace Rallador.Misc
{
	/// <summary>
	/// Tells whether controls are drawn with the system's theme.
	/// </summary>
	public class Themes
	{
		private static bool? _ThemeEnabled;

		/// <summary>
		/// Whether themed drawing is on: the system's visual-style setting, unless a program sets it.
		/// </summary>
		public static bool ThemeEnabled
		{
			get
			{
				return _ThemeEnabled ?? Application.RenderWithVisualStyles;
			}
			set
			{
				_ThemeEnabled = value;
			}
		}
	}
}
