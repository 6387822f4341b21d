/*
 * Dispatches control drawing to one of three shared painter objects chosen by control style and
 * theming. GetPainter maps the style and themed flag to a key, then looks up a painter built once
 * in a Hashtable. Each public method assigns the shared static Panel to the painter's Control
 * property and forwards its arguments. Overloads without text, font or colours take them from that
 * Panel. All callers share the same painter instances and the same Panel.
 */
using Rallador.Misc;
using Rallador.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Rallador.Drawing.ControlPaint
{
	/// -----------------------------------------------------------------------------
	/// <summary>
	///     ControlPainter class, which provides methods to draw controls.
	/// </summary>
	/// -----------------------------------------------------------------------------
	public class ControlPainter
	{
		#region "Private"

		private static Control _Control = new Panel();
		/// <summary>
		/// Built once at type initialisation. Each key holds a single painter instance that every
		/// later call reuses.
		/// </summary>
		private static Hashtable _PainterLookUp = GetPainters();

		private static Hashtable GetPainters()
		{
			Hashtable lookup = new Hashtable();
			lookup["xp"] = new XPControlPainter();
			lookup["standard"] = new StandardControlPainter();
			lookup["thin"] = new StandardThinControlPainter();
			return lookup;
		}

		private static ControlPainterBase GetPainter(string Name)
		{
			// A key not in the table yields null from the Hashtable indexer, and the cast passes
			// that null through.
			return (ControlPainterBase)_PainterLookUp[Name];
		}

		#endregion

		#region "Shared"

		public static void DrawButton(ButtonControlPaintArgs e)
		{
			ControlPainterBase painter = null;

			painter = GetPainter(e.Style, e.Themed);
			// The painter is shared, so Control is reassigned on every call before drawing rather
			// than relying on a value left by an earlier call.
			painter.Control = _Control;
			painter.DrawButton(e);
		}

		public static void DrawCheckBox(CheckBoxControlPaintArgs e)
		{
			ControlPainterBase painter = null;

			painter = GetPainter(e.Style, e.Themed);
			painter.Control = _Control;
			painter.DrawCheckBox(e);
		}

		public static void DrawRadioButton(Graphics g, Rectangle rect, RadioButtonStates state, ControlStyle style, bool themed, bool focus)
		{
			// Text, font and both colours come from the shared Panel's current properties, then
			// the full overload does the drawing.
			DrawRadioButton(g, rect, _Control.Text, _Control.Font, _Control.ForeColor, _Control.BackColor, state, style, themed, focus);
		}

		public static void DrawRadioButton(Graphics g, Rectangle rect, string text, Font font, Color textcolor, Color backcolor, RadioButtonStates state, ControlStyle style, bool themed, bool focus)
		{
			ControlPainterBase painter = null;

			painter = GetPainter(style, themed);
			painter.Control = _Control;
			painter.DrawRadioButton(g, rect, text, font, textcolor, backcolor, state, focus);
		}

		public static void DrawGroupBox(Graphics g, Rectangle rect, GroupBoxStates state, ControlStyle style, bool themed, bool focus)
		{
			// Same defaulting as the radio button overload: the shared Panel supplies text, font
			// and colours.
			DrawGroupBox(g, rect, _Control.Text, _Control.Font, _Control.ForeColor, _Control.BackColor, state, style, themed, focus);
		}

		public static void DrawGroupBox(Graphics g, Rectangle rect, string text, Font font, Color textcolor, Color backcolor, GroupBoxStates state, ControlStyle style, bool themed, bool focus)
		{
			ControlPainterBase painter = null;

			painter = GetPainter(style, themed);
			painter.Control = _Control;
			painter.DrawGroupBox(g, rect, text, font, textcolor, backcolor, state, focus);
		}

		public static void DrawTabControl(Graphics g, Rectangle rect, TabItemStates state, ControlStyle style, bool themed, bool focus)
		{
			// Same defaulting as the radio button overload: the shared Panel supplies text, font
			// and colours.
			DrawTabControl(g, rect, _Control.Text, _Control.Font, _Control.ForeColor, _Control.BackColor, state, style, themed, focus);
		}

		public static void DrawTabControl(Graphics g, Rectangle rect, string text, Font font, Color textcolor, Color backcolor, TabItemStates state, ControlStyle style, bool themed, bool focus)
		{
			ControlPainterBase painter = null;

			painter = GetPainter(style, themed);
			painter.Control = _Control;
			painter.DrawTabControl(g, rect, text, font, textcolor, backcolor, state, focus);
		}

		public static void DrawTabPage(Graphics g, Rectangle rect, TabItemStates state, ControlStyle style, bool themed, bool focus)
		{
			// Same defaulting as the radio button overload: the shared Panel supplies text, font
			// and colours.
			DrawTabPage(g, rect, _Control.Text, _Control.Font, _Control.ForeColor, _Control.BackColor, state, style, themed, focus);
		}

		public static void DrawTabPage(Graphics g, Rectangle rect, string text, Font font, Color textcolor, Color backcolor, TabItemStates state, ControlStyle style, bool themed, bool focus)
		{
			ControlPainterBase painter = null;

			painter = GetPainter(style, themed);
			painter.Control = _Control;
			painter.DrawTabPage(g, rect, text, font, textcolor, backcolor, state, focus);
		}

		/// <summary>
		/// This is an instance method, unlike the static members, so callers need a ControlPainter
		/// object. It returns whatever Rectangle the selected painter's DrawTabStrip produces.
		/// </summary>
		public Rectangle DrawTabStrip(Graphics g, Rectangle rect, Rectangle maxrect, Font font, Color textcolor, Color backcolor, TabItemStates state, ControlStyle style, TabButtonCollection buttons, int selectedindex, int hoveredindex, bool multiline, Point padding, bool themed, bool focus)
		{
			ControlPainterBase painter = null;

			painter = GetPainter(style, themed);
			painter.Control = _Control;

			return painter.DrawTabStrip(g, rect, maxrect, font, textcolor, backcolor, state, buttons, selectedindex, hoveredindex, multiline, padding, focus);
		}

		/// <summary>
		/// Takes only layout inputs, no colours, state or focus, and returns the painter's
		/// CalcPageRect result for the same buttons, multiline setting and padding.
		/// </summary>
		internal Rectangle GetTabPageRect(Graphics g, Rectangle maxrect, Font font, ControlStyle style, TabButtonCollection buttons, bool multiline, Point padding, bool themed)
		{
			ControlPainterBase painter = null;

			painter = GetPainter(style, themed);
			painter.Control = _Control;

			return painter.CalcPageRect(g, maxrect, font, buttons, multiline, padding);
		}

		public static void DrawDropDownButton(DropDownButtonControlPaintArgs e)
		{
			ControlPainterBase painter = null;

			painter = GetPainter(e.Style, e.Themed);
			painter.Control = _Control;
			painter.DrawDropDownButton(e);
		}

		/// <summary>
		/// Theming wins over style: when themes are enabled and themed is true, the style is
		/// ignored.
		/// </summary>
		private static ControlPainterBase GetPainter(ControlStyle s, bool Themed)
		{
			ControlPainterBase painter = null;

			// For example, ThemeEnabled true with Themed true and style Flat gives "xp". With
			// ThemeEnabled false, Flat falls through to "thin".
			if ((Themes.ThemeEnabled) && (Themed != false))
			{
				painter = GetPainter("xp");
			}
			else if (s == ControlStyle.Flat)
			{
				painter = GetPainter("thin");
			}
			else if (s == ControlStyle.OfficeXP)
			{
				painter = GetPainter("thin");
			}
			else if (s == ControlStyle.PopUp)
			{
				painter = GetPainter("thin");
			}
			else if (s == ControlStyle.Standard)
			{
				painter = GetPainter("standard");
			}
			else if (s == ControlStyle.StandardThin)
			{
				// Flat, OfficeXP, PopUp and StandardThin all share the "thin" painter. Only
				// Standard gets "standard".
				painter = GetPainter("thin");
			}

			// A style matching none of the branches leaves painter null, and the caller then
			// dereferences it.
			return painter;
		}

		public static void DrawCaption(CaptionControlPaintArgs e)
		{
			ControlPainterBase painter = null;

			painter = GetPainter(e.Style, e.Themed);
			painter.Control = _Control;
			painter.DrawCaption(e);
		}

		public static void DrawHeader(HeaderControlPaintArgs e)
		{
			ControlPainterBase painter = null;

			painter = GetPainter(e.Style, e.Themed);
			painter.Control = _Control;
			painter.DrawHeader(e);
		}

		#endregion
	}
}
