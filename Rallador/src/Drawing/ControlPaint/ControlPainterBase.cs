using Rallador.Windows.Forms;
using System.Drawing;
using System.Windows.Forms;
using SWFControlPaint = System.Windows.Forms.ControlPaint;

namespace Rallador.Drawing.ControlPaint
{
	/// <summary>
	/// Draws controls into the Graphics it is given. It lays out boxes, tabs and text; the painters
	/// deriving from it draw the faces, marks, frames, tabs and bars in their own look.
	/// </summary>
	public abstract class ControlPainterBase
	{
		/// <summary>
		/// The control the painter draws for.
		/// </summary>
		public Control Control;

		/// <summary>
		/// Draws a button face in r; pushed for the Pushed or Checked state, greyed for Inactive.
		/// </summary>
		protected abstract void DrawFace(Graphics g, Rectangle r, Color backcolor, ButtonState state);

		/// <summary>
		/// Draws the box of a check box, or the circle of a radio button, in r.
		/// </summary>
		protected abstract void DrawMark(Graphics g, Rectangle r, ButtonState state, bool radio);

		/// <summary>
		/// Draws the frame around a group box or a tab page.
		/// </summary>
		protected abstract void DrawFrame(Graphics g, Rectangle r, Color backcolor);

		/// <summary>
		/// Draws one tab, open at its bottom.
		/// </summary>
		protected abstract void DrawTab(Graphics g, Rectangle r, Color backcolor, TabItemStates state);

		/// <summary>
		/// Draws the background of a caption bar.
		/// </summary>
		protected abstract void DrawBar(Graphics g, Rectangle r, Color backcolor, bool active);

		public virtual void DrawButton(ButtonControlPaintArgs e)
		{
			DrawFace(e.Graphics, e.Bounds, e.BackColor, e.State);
			DrawText(e.Graphics, e.Bounds, e.Text, e.Font, e.ForeColor, StringAlignment.Center, (e.State & ButtonState.Inactive) == 0);
			if (e.Focused)
			{
				SWFControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(e.Bounds, -3, -3));
			}
		}

		public virtual void DrawCheckBox(CheckBoxControlPaintArgs e)
		{
			DrawMarked(e.Graphics, e.Bounds, e.Text, e.Font, e.ForeColor, e.BackColor, e.State, false, e.Focused);
		}

		public virtual void DrawRadioButton(Graphics g, Rectangle rect, string text, Font font, Color textcolor, Color backcolor, RadioButtonStates state, bool focus)
		{
			ButtonState s = ButtonState.Normal;

			if (state >= RadioButtonStates.CheckedNormal)
			{
				s |= ButtonState.Checked;
			}
			if (state == RadioButtonStates.UncheckedPressed || state == RadioButtonStates.CheckedPressed)
			{
				s |= ButtonState.Pushed;
			}
			if (state == RadioButtonStates.UncheckedDisabled || state == RadioButtonStates.CheckedDisabled)
			{
				s |= ButtonState.Inactive;
			}
			DrawMarked(g, rect, text, font, textcolor, backcolor, s, true, focus);
		}

		public virtual void DrawGroupBox(Graphics g, Rectangle rect, string text, Font font, Color textcolor, Color backcolor, GroupBoxStates state, bool focus)
		{
			int half = font.Height / 2;
			Size size = Size.Ceiling(g.MeasureString(text, font));

			DrawFrame(g, new Rectangle(rect.X, rect.Y + half, rect.Width, rect.Height - half), backcolor);
			if (text.Length > 0)
			{
				Rectangle label = new Rectangle(rect.X + 8, rect.Y, size.Width, font.Height);

				using (Brush brush = new SolidBrush(backcolor))
				{
					g.FillRectangle(brush, label);
				}
				DrawText(g, label, text, font, textcolor, StringAlignment.Near, state != GroupBoxStates.Disabled);
				if (focus)
				{
					SWFControlPaint.DrawFocusRectangle(g, label);
				}
			}
		}

		/// <summary>
		/// Draws a tab control with a single tab holding text, and its page below.
		/// </summary>
		public virtual void DrawTabControl(Graphics g, Rectangle rect, string text, Font font, Color textcolor, Color backcolor, TabItemStates state, bool focus)
		{
			Rectangle tab = new Rectangle(rect.X, rect.Y, Size.Ceiling(g.MeasureString(text, font)).Width + 12, font.Height + 6);

			DrawTabPage(g, new Rectangle(rect.X, tab.Bottom, rect.Width, rect.Bottom - tab.Bottom), text, font, textcolor, backcolor, state, focus);
			DrawTabButton(g, tab, text, font, textcolor, backcolor, state, focus);
		}

		/// <summary>
		/// Draws the page of a tab control: its background and frame.
		/// </summary>
		public virtual void DrawTabPage(Graphics g, Rectangle rect, string text, Font font, Color textcolor, Color backcolor, TabItemStates state, bool focus)
		{
			using (Brush brush = new SolidBrush(backcolor))
			{
				g.FillRectangle(brush, rect);
			}
			DrawFrame(g, rect, backcolor);
		}

		/// <summary>
		/// The rectangle left for the page below the tabs of buttons laid out in maxrect.
		/// </summary>
		public Rectangle CalcPageRect(Graphics g, Rectangle maxrect, Font font, TabButtonCollection buttons, bool multiline, Point padding)
		{
			int bottom;

			LayoutTabs(g, maxrect, font, buttons, multiline, padding, out bottom);
			return new Rectangle(maxrect.X, bottom, maxrect.Width, maxrect.Bottom - bottom);
		}

		/// <summary>
		/// Draws the tabs of buttons in rect (in rows when multiline) and returns the rectangle left
		/// for the page, below the tabs and down to the bottom of maxrect.
		/// </summary>
		public virtual Rectangle DrawTabStrip(Graphics g, Rectangle rect, Rectangle maxrect, Font font, Color textcolor, Color backcolor, TabItemStates state, TabButtonCollection buttons, int selectedindex, int hoveredindex, bool multiline, Point padding, bool focus)
		{
			int bottom;
			Rectangle[] tabs = LayoutTabs(g, rect, font, buttons, multiline, padding, out bottom);

			for (int i = 0; i < tabs.Length; i++)
			{
				TabItemStates s = state;

				if (i == selectedindex)
				{
					s = TabItemStates.Selected;
				}
				else if (i == hoveredindex && state != TabItemStates.Disabled)
				{
					s = TabItemStates.Hot;
				}
				DrawTabButton(g, tabs[i], buttons[i], font, textcolor, backcolor, s, focus && i == selectedindex);
			}
			return new Rectangle(maxrect.X, bottom, maxrect.Width, maxrect.Bottom - bottom);
		}

		public virtual void DrawDropDownButton(DropDownButtonControlPaintArgs e)
		{
			Rectangle r = e.Bounds;
			int x = r.X + r.Width / 2;
			int y = r.Y + r.Height / 2;
			Point[] arrow = new Point[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) };

			DrawFace(e.Graphics, r, SystemColors.Control, e.State);
			using (Brush brush = new SolidBrush((e.State & ButtonState.Inactive) == 0 ? SystemColors.ControlText : SystemColors.GrayText))
			{
				e.Graphics.FillPolygon(brush, arrow);
			}
		}

		public virtual void DrawCaption(CaptionControlPaintArgs e)
		{
			DrawBar(e.Graphics, e.Bounds, e.BackColor, e.Active);
			DrawText(e.Graphics, Rectangle.Inflate(e.Bounds, -4, 0), e.Text, e.Font, e.ForeColor, StringAlignment.Near, true);
		}

		public virtual void DrawHeader(HeaderControlPaintArgs e)
		{
			DrawFace(e.Graphics, e.Bounds, e.BackColor, e.State);
			DrawText(e.Graphics, Rectangle.Inflate(e.Bounds, -4, 0), e.Text, e.Font, e.ForeColor, StringAlignment.Near, (e.State & ButtonState.Inactive) == 0);
		}

		/// <summary>
		/// Places the tabs from the top left of rect, each as wide as its caption plus padding; with
		/// multiline a tab that passes the right edge starts a new row. bottom is where the rows end.
		/// </summary>
		protected Rectangle[] LayoutTabs(Graphics g, Rectangle rect, Font font, TabButtonCollection buttons, bool multiline, Point padding, out int bottom)
		{
			Rectangle[] tabs = new Rectangle[buttons.Count];
			int height = font.Height + 2 * padding.Y;
			int x = rect.X;
			int y = rect.Y;

			for (int i = 0; i < tabs.Length; i++)
			{
				int width = Size.Ceiling(g.MeasureString(buttons[i], font)).Width + 2 * padding.X;

				if (multiline && x > rect.X && x + width > rect.Right)
				{
					x = rect.X;
					y += height;
				}
				tabs[i] = new Rectangle(x, y, width, height);
				x += width;
			}
			bottom = y + height;
			return tabs;
		}

		private void DrawTabButton(Graphics g, Rectangle tab, string text, Font font, Color textcolor, Color backcolor, TabItemStates state, bool focus)
		{
			DrawTab(g, tab, backcolor, state);
			DrawText(g, tab, text, font, textcolor, StringAlignment.Center, state != TabItemStates.Disabled);
			if (focus)
			{
				SWFControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(tab, -2, -2));
			}
		}

		private void DrawMarked(Graphics g, Rectangle rect, string text, Font font, Color textcolor, Color backcolor, ButtonState state, bool radio, bool focus)
		{
			Rectangle box = new Rectangle(rect.X, rect.Y + (rect.Height - 13) / 2, 13, 13);
			Rectangle label = new Rectangle(box.Right + 4, rect.Y, rect.Right - box.Right - 4, rect.Height);

			DrawMark(g, box, state, radio);
			DrawText(g, label, text, font, textcolor, StringAlignment.Near, (state & ButtonState.Inactive) == 0);
			if (focus)
			{
				SWFControlPaint.DrawFocusRectangle(g, label);
			}
		}

		/// <summary>
		/// Draws text on one line in r, centred vertically; greyed when not enabled.
		/// </summary>
		protected void DrawText(Graphics g, Rectangle r, string text, Font font, Color color, StringAlignment alignment, bool enabled)
		{
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				format.Alignment = alignment;
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisCharacter;
				if (enabled)
				{
					using (Brush brush = new SolidBrush(color))
					{
						g.DrawString(text, font, brush, r, format);
					}
				}
				else
				{
					SWFControlPaint.DrawStringDisabled(g, text, font, SystemColors.Control, r, format);
				}
			}
		}
	}
}
