using Rallador.Windows.Forms;
using System.Drawing;
using System.Windows.Forms;

namespace Rallador.Drawing.ControlPaint
{
	/// <summary>
	/// What ControlPainter.DrawHeader draws: a column header with its text in Bounds; State Pushed or Inactive.
	/// </summary>
	public class HeaderControlPaintArgs
	{
		public Graphics Graphics;
		public Rectangle Bounds;
		public string Text = "";
		public Font Font = Control.DefaultFont;
		public Color ForeColor = SystemColors.ControlText;
		public Color BackColor = SystemColors.Control;
		public ButtonState State = ButtonState.Normal;
		public ControlStyle Style = ControlStyle.Standard;
		public bool Themed;
	}
}
