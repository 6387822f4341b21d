using Rallador.Windows.Forms;
using System.Drawing;
using System.Windows.Forms;

namespace Rallador.Drawing.ControlPaint
{
	/// <summary>
	/// What ControlPainter.DrawCheckBox draws: a check box with its text in Bounds; State Checked, Pushed or Inactive.
	/// </summary>
	public class CheckBoxControlPaintArgs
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
