using Rallador.Windows.Forms;
using System.Drawing;
using System.Windows.Forms;

namespace Rallador.Drawing.ControlPaint
{
	/// <summary>
	/// What ControlPainter.DrawCaption draws: a caption bar with its text in Bounds.
	/// </summary>
	public class CaptionControlPaintArgs
	{
		public Graphics Graphics;
		public Rectangle Bounds;
		public string Text = "";
		public Font Font = Control.DefaultFont;
		public Color ForeColor = SystemColors.ActiveCaptionText;
		public Color BackColor = SystemColors.ActiveCaption;
		public bool Active = true;
		public ControlStyle Style = ControlStyle.Standard;
		public bool Themed;
	}
}
