/*
 * Draws a separator line across the whole control. It is either beveled, as a shadow strip beside
 * a highlight strip, or flat in the highlight colour alone. The thickness is the control's height
 * when horizontal and its width when vertical.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elrora.Windows.Forms
{
	public class Line : System.Windows.Forms.Control
	{
		private Color _highlight = SystemColors.ControlLightLight;
		private Color _shadow = SystemColors.ControlDark;
		private Orientation _orientation = Orientation.Horizontal;
		private bool _beveled = true;

		public Line()
		{
			// Opaque skips the default background erase, so OnPaint paints the background itself,
			// and ResizeRedraw repaints the line after each resize. The default 100 by 2 size
			// gives a one-pixel shadow over a one-pixel highlight.
			this.ResizeRedraw = true;
			this.Width = 100;
			this.Height = 2;

			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque, true);
		}

		[Category("Appearance"), Description("Indicates if the line should be drawn with a "
			 + " beveled look. If false, only the Highlight color is used.")]
		public bool Beveled
		{
			get { return _beveled; }
			set 
			{
				_beveled = value;
				Invalidate();
			}
		}

		[Category("Appearance"), Description("The highlight color")]
		public Color Highlight
		{
			get
			{
				return _highlight;
			}
			set
			{
				_highlight = value;
				Invalidate();
			}
		}

		[Category("Appearance"), Description("The shadow color")]
		public Color Shadow
		{
			get
			{
				return _shadow;
			}
			set
			{
				_shadow = value;
				Invalidate();
			}
		}

		[Category("Appearance"), Description("The orientation of the line.")]
		public Orientation Orientation
		{
			get
			{
				return _orientation;
			}
			set
			{
				_orientation = value;
				Invalidate();
			}
		}		

		[Browsable(false), 
		Description("The width of the line."),
		Category("Appearance")]
		public int LineWidth
		{
			// Thickness is measured across the line, so a vertical line reports its Width.
			get
			{
				if (this.Orientation != Orientation.Horizontal)
					return this.Width;
				return this.Height;
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// Needed because the Opaque style stops the background from being painted for us.
			base.OnPaintBackground (pe);

			Graphics g = pe.Graphics;
			Brush hb = null;
			Brush sb = null;

			if (this.Beveled)
			{
				hb = new SolidBrush(this.Highlight);
				sb = new SolidBrush(this.Shadow);

				if (this.Orientation == Orientation.Horizontal)
				{
					// With Height 4 the shadow fills rows 0 and 1, and the highlight starts at row
					// 2 with height 4 - 2 = 2. With an odd Height such as 3, row 1 keeps the
					// background colour.
					g.FillRectangle(sb, 0, 0, Width, this.LineWidth / 2);
					g.FillRectangle(hb, 0, Height - this.LineWidth / 2, Width, Height - this.LineWidth / 2);
				}
				else
				{
					// Vertical bevel: shadow on the left and highlight on the right, each
					// LineWidth / 2 pixels wide.
					g.FillRectangle(sb, 0, 0, this.LineWidth / 2, this.Height);
					g.FillRectangle(hb, Width - this.LineWidth / 2, 0, this.LineWidth / 2, Height);
				}
			}
			else
			{
				hb = new SolidBrush(this.Highlight);
								
				// Unbeveled lines fill their full thickness with the highlight colour, and Shadow
				// is ignored.
				if (this.Orientation == Orientation.Horizontal)
				{
					g.FillRectangle(hb, 0, 0, Width, this.LineWidth);
				}
				else
				{
					g.FillRectangle(hb, 0, 0, this.LineWidth, Height);
				}
			}

			// Brushes are created on each paint and released here.
			if (hb != null)
				hb.Dispose();
			if (sb != null)
				sb.Dispose();
		}
	}
}
