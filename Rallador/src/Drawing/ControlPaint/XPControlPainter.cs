/*
 * Draws the themed look for ControlPainterBase from two private helpers: Fill paints a
 * top-to-bottom gradient and Outline a one-pixel rectangle kept inside the bounds. Faces, tabs and
 * caption bars are gradients. Check and radio marks are drawn by hand with GDI+ shapes rather than
 * ControlPaint.
 */
using Rallador.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Rallador.Drawing.ControlPaint
{
	/// <summary>
	/// Draws controls in the themed look: gradient faces, blue edges and orange highlights.
	/// </summary>
	public class XPControlPainter : ControlPainterBase
	{
		private static readonly Color Edge = Color.FromArgb(0, 60, 116);
		private static readonly Color FrameEdge = Color.FromArgb(208, 208, 191);
		private static readonly Color Highlight = Color.FromArgb(255, 200, 60);

		protected override void DrawFace(Graphics g, Rectangle r, Color backcolor, ButtonState state)
		{
			bool pushed = (state & (ButtonState.Pushed | ButtonState.Checked)) != 0;

			// Unpressed faces run from white at the top to backcolor at the bottom; pushed or
			// checked ones reverse the gradient.
			Fill(g, r, pushed ? backcolor : Color.White, pushed ? Color.White : backcolor);
			Outline(g, r, (state & ButtonState.Inactive) != 0 ? FrameEdge : Edge);
		}

		protected override void DrawMark(Graphics g, Rectangle r, ButtonState state, bool radio)
		{
			Color edge = (state & ButtonState.Inactive) != 0 ? FrameEdge : Color.FromArgb(28, 81, 128);
			Color mark = (state & ButtonState.Inactive) != 0 ? SystemColors.GrayText : Color.FromArgb(33, 161, 33);

			using (LinearGradientBrush brush = new LinearGradientBrush(r, Color.FromArgb(220, 220, 215), Color.White, LinearGradientMode.ForwardDiagonal))
			using (Pen pen = new Pen(edge))
			using (Brush dot = new SolidBrush(mark))
			{
				// The box is one pixel narrower and shorter because a pen outline covers width + 1
				// pixels; a 13×13 r gives a 12×12 box whose outline fills the 13×13 area.
				Rectangle box = new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1);

				if (radio)
				{
					g.FillEllipse(brush, box);
					g.DrawEllipse(pen, box);
					if ((state & ButtonState.Checked) != 0)
					{
						// Inset by 3 on each side: a 12×12 box gives a 6×6 dot.
						g.FillEllipse(dot, Rectangle.Inflate(box, -3, -3));
					}
				}
				else
				{
					g.FillRectangle(brush, box);
					g.DrawRectangle(pen, box);
					if ((state & ButtonState.Checked) != 0)
					{
						using (Pen check = new Pen(mark, 2))
						{
							g.DrawLines(check, new Point[] { new Point(box.X + 3, box.Y + 6), new Point(box.X + 5, box.Y + 9), new Point(box.X + 10, box.Y + 3) });
						}
					}
				}
			}
		}

		protected override void DrawFrame(Graphics g, Rectangle r, Color backcolor)
		{
			Outline(g, r, FrameEdge);
		}

		protected override void DrawTab(Graphics g, Rectangle r, Color backcolor, TabItemStates state)
		{
			Fill(g, r, Color.White, state == TabItemStates.Selected ? Color.White : backcolor);
			Outline(g, r, Color.FromArgb(145, 155, 156));
			if (state == TabItemStates.Selected || state == TabItemStates.Hot)
			{
				using (Brush brush = new SolidBrush(Highlight))
				{
					// A 3-pixel strip along the top, inset by one pixel from each side, marks the
					// selected or hovered tab.
					g.FillRectangle(brush, r.X + 1, r.Y, r.Width - 2, 3);
				}
			}
		}

		protected override void DrawBar(Graphics g, Rectangle r, Color backcolor, bool active)
		{
			Fill(g, r, active ? Color.FromArgb(0, 84, 227) : Color.FromArgb(122, 150, 223), active ? Color.FromArgb(61, 149, 255) : Color.FromArgb(157, 185, 235));
		}

		private static void Fill(Graphics g, Rectangle r, Color top, Color bottom)
		{
			// LinearGradientBrush cannot be built from an empty rectangle, so zero-size areas are
			// skipped.
			if (r.Width <= 0 || r.Height <= 0)
			{
				return;
			}
			using (LinearGradientBrush brush = new LinearGradientBrush(r, top, bottom, LinearGradientMode.Vertical))
			{
				g.FillRectangle(brush, r);
			}
		}

		private static void Outline(Graphics g, Rectangle r, Color color)
		{
			using (Pen pen = new Pen(color))
			{
				// Width and height minus one keep the outline inside r.
				g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
			}
		}
	}
}
