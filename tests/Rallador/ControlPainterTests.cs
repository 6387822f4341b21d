/*
 * Draws each control kind into the same 200 by 120 bitmap twice and compares the pixel arrays. One
 * pass goes through ControlPainter's entry points with a style and a themed flag, the other
 * straight through a concrete painter. Kinds pairs each kind's name with those two drawing
 * delegates. Draw turns a delegate into pixels, and AssertDrawnInBounds checks that only pixels
 * inside Bounds changed. The theory maps each style to the painter it must reach. The facts check
 * when the XP painter is used and what page rectangle DrawTabStrip returns.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Rallador.Drawing.ControlPaint;
using Rallador.Misc;
using Rallador.Windows.Forms;
using Xunit;

namespace Tests.Rallador
{
	/// <summary>
	/// ControlPainter's choice of painter, checked by drawing each kind of control into a bitmap through
	/// ControlPainter and through the painter it should pick, and comparing the pixels. The tests share
	/// Themes.ThemeEnabled, so they stay in this one class (xunit runs a class's tests one at a time).
	/// </summary>
	public class ControlPainterTests
	{
		/// <summary>
		/// Bounds leaves a 20-pixel margin on every side of the 200 x 120 bitmap: x runs from 20 to
		/// 179 and y from 20 to 99. Any pixel drawn in the margin is therefore caught.
		/// </summary>
		private static readonly Rectangle Bounds = new Rectangle(20, 20, 160, 80);
		private static readonly Font TestFont = new Font(FontFamily.GenericSansSerif, 8.25f);
		/// <summary>
		/// Magenta is the clear color, and any pixel that is not magenta counts as drawn. A painter
		/// that drew magenta itself would go uncounted.
		/// </summary>
		private static readonly Color Back = Color.Magenta;

		/// <summary>
		/// Each kind of control: drawn through ControlPainter (style, themed) and through a painter.
		/// </summary>
		private static readonly Tuple<string, Action<Graphics, ControlStyle, bool>, Action<ControlPainterBase, Graphics>>[] Kinds =
		{
			Kind("Button", (g, s, t) => ControlPainter.DrawButton(Button(g, s, t)), (p, g) => p.DrawButton(Button(g, ControlStyle.Standard, false))),
			Kind("CheckBox", (g, s, t) => ControlPainter.DrawCheckBox(CheckBox(g, s, t)), (p, g) => p.DrawCheckBox(CheckBox(g, ControlStyle.Standard, false))),
			Kind("RadioButton", (g, s, t) => ControlPainter.DrawRadioButton(g, Bounds, "Radio", TestFont, Color.Black, SystemColors.Control, RadioButtonStates.CheckedNormal, s, t, true), (p, g) => p.DrawRadioButton(g, Bounds, "Radio", TestFont, Color.Black, SystemColors.Control, RadioButtonStates.CheckedNormal, true)),
			Kind("GroupBox", (g, s, t) => ControlPainter.DrawGroupBox(g, Bounds, "Group", TestFont, Color.Black, SystemColors.Control, GroupBoxStates.Normal, s, t, false), (p, g) => p.DrawGroupBox(g, Bounds, "Group", TestFont, Color.Black, SystemColors.Control, GroupBoxStates.Normal, false)),
			Kind("TabControl", (g, s, t) => ControlPainter.DrawTabControl(g, Bounds, "Tab", TestFont, Color.Black, SystemColors.Control, TabItemStates.Selected, s, t, false), (p, g) => p.DrawTabControl(g, Bounds, "Tab", TestFont, Color.Black, SystemColors.Control, TabItemStates.Selected, false)),
			Kind("TabPage", (g, s, t) => ControlPainter.DrawTabPage(g, Bounds, "Page", TestFont, Color.Black, SystemColors.Window, TabItemStates.Normal, s, t, false), (p, g) => p.DrawTabPage(g, Bounds, "Page", TestFont, Color.Black, SystemColors.Window, TabItemStates.Normal, false)),
			Kind("TabStrip", (g, s, t) => new ControlPainter().DrawTabStrip(g, Bounds, Bounds, TestFont, Color.Black, SystemColors.Control, TabItemStates.Normal, s, Tabs(), 0, 1, true, new Point(6, 3), t, true), (p, g) => p.DrawTabStrip(g, Bounds, Bounds, TestFont, Color.Black, SystemColors.Control, TabItemStates.Normal, Tabs(), 0, 1, true, new Point(6, 3), true)),
			Kind("DropDownButton", (g, s, t) => ControlPainter.DrawDropDownButton(new DropDownButtonControlPaintArgs { Graphics = g, Bounds = Bounds, Style = s, Themed = t }), (p, g) => p.DrawDropDownButton(new DropDownButtonControlPaintArgs { Graphics = g, Bounds = Bounds })),
			Kind("Caption", (g, s, t) => ControlPainter.DrawCaption(new CaptionControlPaintArgs { Graphics = g, Bounds = Bounds, Text = "Caption", Font = TestFont, Active = false, Style = s, Themed = t }), (p, g) => p.DrawCaption(new CaptionControlPaintArgs { Graphics = g, Bounds = Bounds, Text = "Caption", Font = TestFont, Active = false })),
			Kind("Header", (g, s, t) => ControlPainter.DrawHeader(new HeaderControlPaintArgs { Graphics = g, Bounds = Bounds, Text = "Header", Font = TestFont, State = ButtonState.Pushed, Style = s, Themed = t }), (p, g) => p.DrawHeader(new HeaderControlPaintArgs { Graphics = g, Bounds = Bounds, Text = "Header", Font = TestFont, State = ButtonState.Pushed })),
		};

		/// <summary>
		/// With themes off, Flat, OfficeXP, PopUp and StandardThin must all reach
		/// StandardThinControlPainter, and only Standard reaches StandardControlPainter.
		/// </summary>
		[Theory]
		[InlineData(ControlStyle.Flat, typeof(StandardThinControlPainter))]
		[InlineData(ControlStyle.OfficeXP, typeof(StandardThinControlPainter))]
		[InlineData(ControlStyle.PopUp, typeof(StandardThinControlPainter))]
		[InlineData(ControlStyle.Standard, typeof(StandardControlPainter))]
		[InlineData(ControlStyle.StandardThin, typeof(StandardThinControlPainter))]
		public void EachDrawReachesTheStylesPainterAndDrawsInItsBounds(ControlStyle style, Type painter)
		{
			// Themes.ThemeEnabled is static and shared by every test in the class. The painter
			// side in Kinds always passes Standard and false, so only the painter type changes
			// between cases.
			Themes.ThemeEnabled = false;
			foreach (var kind in Kinds)
			{
				int[] drawn = Draw(g => kind.Item2(g, style, false));

				AssertDrawnInBounds(kind.Item1, drawn);
				// A new painter is made for each kind through Activator. The two pixel arrays must
				// match exactly.
				Assert.True(drawn.SequenceEqual(Draw(g => kind.Item3((ControlPainterBase)Activator.CreateInstance(painter), g))), kind.Item1 + " did not draw as " + painter.Name);
			}
		}

		[Fact]
		public void ThemedDrawingUsesTheXPPainterOnlyWhenThemesAreEnabled()
		{
			foreach (var kind in Kinds)
			{
				// Checking first that the XP and standard drawings differ for this kind is what
				// lets the later equalities tell the two painters apart.
				int[] xp = Draw(g => kind.Item3(new XPControlPainter(), g));
				int[] standard = Draw(g => kind.Item3(new StandardControlPainter(), g));

				Assert.False(xp.SequenceEqual(standard), kind.Item1 + " looks the same themed and standard");
				// With themes on, a themed call must match the XP pixels and an unthemed call the
				// standard ones. The themed flag therefore matters only while the global switch is
				// on.
				Themes.ThemeEnabled = true;
				AssertDrawnInBounds(kind.Item1, xp);
				Assert.True(Draw(g => kind.Item2(g, ControlStyle.Standard, true)).SequenceEqual(xp), kind.Item1 + " themed did not use the XP painter");
				Assert.True(Draw(g => kind.Item2(g, ControlStyle.Standard, false)).SequenceEqual(standard), kind.Item1 + " unthemed used the XP painter");
				// With themes off, even a themed call must match the standard pixels. The switch
				// is left off for the next kind.
				Themes.ThemeEnabled = false;
				Assert.True(Draw(g => kind.Item2(g, ControlStyle.Standard, true)).SequenceEqual(standard), kind.Item1 + " used the XP painter with themes off");
			}
		}

		[Fact]
		public void TabStripWrapsItsTabsAndReturnsThePageBelowThem()
		{
			Themes.ThemeEnabled = true;
			using (Bitmap bitmap = new Bitmap(200, 120))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				Rectangle strip = new Rectangle(0, 0, 60, 20);
				Rectangle max = new Rectangle(0, 0, 60, 120);
				// Three tabs share a 60-pixel-wide strip. With the multiline flag false they stay
				// on one row, and with it true they wrap to three rows.
				Rectangle single = new ControlPainter().DrawTabStrip(g, strip, max, TestFont, Color.Black, SystemColors.Control, TabItemStates.Normal, ControlStyle.Standard, Tabs(), 0, -1, false, new Point(6, 3), true, false);
				Rectangle multi = new ControlPainter().DrawTabStrip(g, strip, max, TestFont, Color.Black, SystemColors.Control, TabItemStates.Normal, ControlStyle.Standard, Tabs(), 0, -1, true, new Point(6, 3), true, false);
				// A row is the font height plus 6. For example, with a 13-pixel font a row is 19,
				// so the single-row page starts at y 19 with height 101, and the three-row page
				// starts at y 57 with height 63.
				int row = TestFont.Height + 6;

				Assert.Equal(new Rectangle(0, row, 60, 120 - row), single);
				Assert.Equal(new Rectangle(0, 3 * row, 60, 120 - 3 * row), multi);
				// CalcPageRect on the XP painter gives the same three-row rectangle, so the themed
				// DrawTabStrip returns that painter's page rectangle.
				Assert.Equal(multi, new XPControlPainter().CalcPageRect(g, max, TestFont, Tabs(), true, new Point(6, 3)));

				// --The page below the tabs is the same with the painters of themes off.
				Themes.ThemeEnabled = false;
				// GetTabPageRect is private and is reached by reflection. If it is renamed or its
				// parameters change, GetMethod returns null or Invoke throws.
				MethodInfo pageRect = typeof(ControlPainter).GetMethod("GetTabPageRect", BindingFlags.NonPublic | BindingFlags.Instance);
				Assert.Equal(multi, pageRect.Invoke(new ControlPainter(), new object[] { g, max, TestFont, ControlStyle.Standard, Tabs(), true, new Point(6, 3), true }));
			}
		}

		private static Tuple<string, Action<Graphics, ControlStyle, bool>, Action<ControlPainterBase, Graphics>> Kind(string name, Action<Graphics, ControlStyle, bool> shared, Action<ControlPainterBase, Graphics> painter)
		{
			// Tuple.Create infers the three-part type from its arguments, so the Kinds initializer
			// does not have to spell that type out for each entry.
			return Tuple.Create(name, shared, painter);
		}

		private static ButtonControlPaintArgs Button(Graphics g, ControlStyle style, bool themed)
		{
			// Both sides of a kind use this builder. The ControlPainter side passes the style and
			// flag under test, and the painter side passes Standard and false.
			return new ButtonControlPaintArgs { Graphics = g, Bounds = Bounds, Text = "Button", Font = TestFont, Focused = true, Style = style, Themed = themed };
		}

		private static CheckBoxControlPaintArgs CheckBox(Graphics g, ControlStyle style, bool themed)
		{
			return new CheckBoxControlPaintArgs { Graphics = g, Bounds = Bounds, Text = "Check", Font = TestFont, State = ButtonState.Checked, Style = style, Themed = themed };
		}

		private static TabButtonCollection Tabs()
		{
			// A new collection on every call means each draw gets three fresh tabs and shares no
			// collection with an earlier draw.
			TabButtonCollection tabs = new TabButtonCollection();
			tabs.Add("General");
			tabs.Add("Keys");
			tabs.Add("Help");
			return tabs;
		}

		/// <summary>
		/// The pixels of a 200 x 120 bitmap, cleared to Back, after draw.
		/// </summary>
		private static int[] Draw(Action<Graphics> draw)
		{
			// The bitmap and the lock both use Format32bppArgb, so each pixel is one int in the
			// same layout as Color.ToArgb.
			using (Bitmap bitmap = new Bitmap(200, 120, PixelFormat.Format32bppArgb))
			{
				// The Graphics is disposed before LockBits so that all its drawing is in the
				// bitmap when the pixels are read.
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Back);
					draw(g);
				}
				BitmapData data = bitmap.LockBits(new Rectangle(0, 0, 200, 120), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				int[] pixels = new int[200 * 120];
				// Copying 200 * 120 ints from Scan0 relies on a stride of exactly 800 bytes, which
				// 32 bits per pixel gives at width 200.
				Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
				bitmap.UnlockBits(data);
				return pixels;
			}
		}

		private static void AssertDrawnInBounds(string kind, int[] pixels)
		{
			int inside = 0;

			for (int i = 0; i < pixels.Length; i++)
			{
				bool changed = pixels[i] != Back.ToArgb();

				// i % 200 is x and i / 200 is y. For example, i 4020 is (20, 20), the top-left
				// pixel of Bounds, while i 4019 is (19, 20), just outside it.
				if (Bounds.Contains(i % 200, i / 200))
				{
					inside += changed ? 1 : 0;
				}
				else
				{
					Assert.False(changed, kind + " drew outside its bounds at " + (i % 200) + "," + (i / 200));
				}
			}
			// More than 100 of the 12800 pixels inside Bounds must change, so a blank or nearly
			// blank drawing fails.
			Assert.True(inside > 100, kind + " drew too little: " + inside + " pixels");
		}
	}
}
