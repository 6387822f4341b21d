/*
 * Supplies the face, mark, frame, tab and caption-bar drawing for ControlPainterBase, using the
 * classic 3D borders of System.Windows.Forms.ControlPaint.
 */
using Rallador.Windows.Forms;
using System.Drawing;
using System.Windows.Forms;
using SWFControlPaint = System.Windows.Forms.ControlPaint;

namespace Rallador.Drawing.ControlPaint
{
	/// <summary>
	/// Draws controls in the standard look: raised and sunken 3D edges.
	/// </summary>
	public class StandardControlPainter : ControlPainterBase
	{
		protected override void DrawFace(Graphics g, Rectangle r, Color backcolor, ButtonState state)
		{
			using (Brush brush = new SolidBrush(backcolor))
			{
				g.FillRectangle(brush, r);
			}
			// Pushed and Checked both sink the face, so a checked toggle looks held down; every
			// other state, Inactive included, is raised.
			SWFControlPaint.DrawBorder3D(g, r, (state & (ButtonState.Pushed | ButtonState.Checked)) != 0 ? Border3DStyle.Sunken : Border3DStyle.Raised);
		}

		protected override void DrawMark(Graphics g, Rectangle r, ButtonState state, bool radio)
		{
			if (radio)
			{
				SWFControlPaint.DrawRadioButton(g, r, state);
			}
			else
			{
				SWFControlPaint.DrawCheckBox(g, r, state);
			}
		}

		protected override void DrawFrame(Graphics g, Rectangle r, Color backcolor)
		{
			// Only an etched line is drawn; the area inside is left as it is.
			SWFControlPaint.DrawBorder3D(g, r, Border3DStyle.Etched);
		}

		protected override void DrawTab(Graphics g, Rectangle r, Color backcolor, TabItemStates state)
		{
			using (Brush brush = new SolidBrush(backcolor))
			{
				g.FillRectangle(brush, r);
			}
			// The bottom edge is left open so the tab joins the page drawn below it.
			SWFControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised, Border3DSide.Left | Border3DSide.Top | Border3DSide.Right);
		}

		protected override void DrawBar(Graphics g, Rectangle r, Color backcolor, bool active)
		{
			// An inactive caption ignores backcolor and takes the system inactive caption colour.
			using (Brush brush = new SolidBrush(active ? backcolor : SystemColors.InactiveCaption))
			{
				g.FillRectangle(brush, r);
			}
			SWFControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner);
		}
	}
}
