using Rallador.Windows.Forms;
using System.Drawing;
using System.Windows.Forms;

namespace Rallador.Drawing.ControlPaint
{
	/// <summary>
	/// What ControlPainter.DrawDropDownButton draws: the arrow button of a drop-down list in Bounds.
	/// </summary>
	public class DropDownButtonControlPaintArgs
	{
		public Graphics Graphics;
		public Rectangle Bounds;
		public ButtonState State = ButtonState.Normal;
		public ControlStyle Style = ControlStyle.Standard;
		public bool Themed;
	}
}
