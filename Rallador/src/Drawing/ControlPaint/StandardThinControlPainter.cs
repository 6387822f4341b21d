/*
 * Supplies ControlPainterBase's drawing steps in a flat look: solid one-pixel borders in system
 * colours instead of 3D edges, and the Flat variants of the standard check and radio marks.
 */
using Rallador.Windows.Forms;
using System.Drawing;
using System.Windows.Forms;
using SWFControlPaint = System.Windows.Forms.ControlPaint;

namespace Rallador.Drawing.ControlPaint
{
	/// <summary>
	/// Draws controls in the thin look (the flat, pop-up and Office XP styles): single-line edges.
	/// </summary>
	public class StandardThinControlPainter : ControlPainterBase
	{
		protected override void DrawFace(Graphics g, Rectangle r, Color backcolor, ButtonState state)
		{
			bool pushed = (state & (ButtonState.Pushed | ButtonState.Checked)) != 0;

			// A pushed or checked face is filled with ControlLight and outlined in the darker
			// ControlDarkDark, so it stands out from a normal one.
			using (Brush brush = new SolidBrush(pushed ? SystemColors.ControlLight : backcolor))
			{
				g.FillRectangle(brush, r);
			}
			SWFControlPaint.DrawBorder(g, r, pushed ? SystemColors.ControlDarkDark : SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}

		protected override void DrawMark(Graphics g, Rectangle r, ButtonState state, bool radio)
		{
			if (radio)
			{
				// Adding Flat makes ControlPaint draw the flat variant of the mark, whatever the
				// state.
				SWFControlPaint.DrawRadioButton(g, r, state | ButtonState.Flat);
			}
			else
			{
				SWFControlPaint.DrawCheckBox(g, r, state | ButtonState.Flat);
			}
		}

		protected override void DrawFrame(Graphics g, Rectangle r, Color backcolor)
		{
			SWFControlPaint.DrawBorder(g, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}

		protected override void DrawTab(Graphics g, Rectangle r, Color backcolor, TabItemStates state)
		{
			// Only the selected tab takes backcolor; the others are shaded ControlLight.
			using (Brush brush = new SolidBrush(state == TabItemStates.Selected ? backcolor : SystemColors.ControlLight))
			{
				g.FillRectangle(brush, r);
			}
			// All four sides are bordered, unlike the open-bottomed 3D tab.
			SWFControlPaint.DrawBorder(g, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}

		protected override void DrawBar(Graphics g, Rectangle r, Color backcolor, bool active)
		{
			using (Brush brush = new SolidBrush(active ? backcolor : SystemColors.InactiveCaption))
			{
				g.FillRectangle(brush, r);
			}
			SWFControlPaint.DrawBorder(g, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}
	}
}
