using Rallador.Windows.Forms;
using System.Drawing;
using System.Windows.Forms;

namespace Rallador.Drawing.ControlPaint
{
	/// <summary>
	/// What ControlPainter.DrawButton draws: a push button in Bounds; State Pushed, Checked, Inactive or Flat.
	/// </summary>
	public class ButtonControlPaintArgs
	{
		public Graphics Graphics;
		public Rectangle Bounds;
		public string Text = "";
		public Font Font = Control.DefaultFont;
		public Color ForeColor = SystemColors.ControlText;
		public Color BackColor = SystemColors.Control;
		public ButtonState State = ButtonState.Normal;
		public bool Focused;
		public ControlStyle Style = ControlStyle.Standard;
		public bool Themed;
	}
}
