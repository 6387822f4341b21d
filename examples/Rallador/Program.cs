// Example of the Rallador library: a window that draws each kind of control in each style (and
// themed) through ControlPainter, and lists the font faces FontEnum finds on this machine.
// With a file name argument it saves the drawing as a PNG and prints the faces instead.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Rallador.Drawing.ControlPaint;
using Rallador.Drawing.GDI;
using Rallador.Misc;
using Rallador.Windows.Forms;

namespace RalladorExample
{
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			// The faces are sorted once, and both the window and the file output use them.
			ArrayList faces = new ArrayList(new FontEnum().EnumFonts());
			faces.Sort();
			if (args.Length > 0)
			{
				// The bitmap is 1000 pixels wide, which matches the canvas: the window's 1180
				// pixels less the list's 180.
				using (Bitmap bitmap = new Bitmap(1000, 560))
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					Draw(g);
					bitmap.Save(args[0]);
				}
				// The cast from ToArray requires every face to be a string.
				Console.WriteLine(faces.Count + " font faces: " + string.Join(", ", (string[])faces.ToArray(typeof(string))));
				return;
			}
			Form form = new Form();
			form.Text = "Rallador ControlPainter and FontEnum";
			form.ClientSize = new Size(1180, 560);
			Panel canvas = new Panel();
			canvas.Dock = DockStyle.Fill;
			// Draw runs on every Paint and redraws the whole grid each time.
			canvas.Paint += delegate(object sender, PaintEventArgs e) { Draw(e.Graphics); };
			ListBox list = new ListBox();
			list.Dock = DockStyle.Right;
			list.Width = 180;
			list.Items.AddRange(faces.ToArray());
			form.Controls.Add(canvas);
			form.Controls.Add(list);
			Application.Run(form);
		}

		/// <summary>
		/// One column per style, and a last one themed; one row per kind of control.
		/// </summary>
		private static void Draw(Graphics g)
		{
			// Columns follow the enum's values in the order GetValues returns them, which is
			// sorted by value.
			ControlStyle[] styles = (ControlStyle[])Enum.GetValues(typeof(ControlStyle));
			Font font = Control.DefaultFont;
			TabButtonCollection tabs = new TabButtonCollection();
			tabs.Add("General");
			tabs.Add("Keys");
			tabs.Add("Help");
			g.Clear(SystemColors.Control);
			// The loop runs one pass past the last style. That extra pass, where i equals
			// styles.Length, draws the themed column using Standard.
			for (int i = 0; i <= styles.Length; i++)
			{
				bool themed = i == styles.Length;
				ControlStyle style = themed ? ControlStyle.Standard : styles[i];
				// Themes.ThemeEnabled is static state set for each column, so after Draw returns
				// it stays true from the themed pass.
				Themes.ThemeEnabled = themed;
				// Columns are 165 pixels apart, so column 2 starts at x = 10 + 2 * 165 = 340. No
				// control is wider than 150 pixels.
				int x = 10 + i * 165;
				g.DrawString(themed ? "Themed" : style.ToString(), font, Brushes.Black, x, 5);
				// Only this first button is drawn focused; the second is drawn pushed.
				ControlPainter.DrawButton(new ButtonControlPaintArgs { Graphics = g, Bounds = new Rectangle(x, 25, 150, 26), Text = "Button", Style = style, Themed = themed, Focused = true });
				ControlPainter.DrawButton(new ButtonControlPaintArgs { Graphics = g, Bounds = new Rectangle(x, 55, 150, 26), Text = "Pushed", State = ButtonState.Pushed, Style = style, Themed = themed });
				ControlPainter.DrawCheckBox(new CheckBoxControlPaintArgs { Graphics = g, Bounds = new Rectangle(x, 85, 150, 20), Text = "Check box", State = ButtonState.Checked, Style = style, Themed = themed });
				ControlPainter.DrawRadioButton(g, new Rectangle(x, 108, 150, 20), "Radio button", font, Color.Black, SystemColors.Control, RadioButtonStates.CheckedNormal, style, themed, false);
				ControlPainter.DrawGroupBox(g, new Rectangle(x, 132, 150, 50), "Group box", font, Color.Black, SystemColors.Control, GroupBoxStates.Normal, style, themed, false);
				ControlPainter.DrawTabControl(g, new Rectangle(x, 188, 150, 60), "Tab control", font, Color.Black, SystemColors.Control, TabItemStates.Selected, style, themed, false);
				ControlPainter.DrawTabPage(g, new Rectangle(x, 254, 150, 30), "Tab page", font, Color.Black, SystemColors.Window, TabItemStates.Normal, style, themed, false);
				// DrawTabStrip is an instance call that returns a rectangle, and the next line
				// draws an empty tab page into that rectangle.
				Rectangle page = new ControlPainter().DrawTabStrip(g, new Rectangle(x, 290, 150, 40), new Rectangle(x, 290, 150, 90), font, Color.Black, SystemColors.Control, TabItemStates.Normal, style, tabs, 0, 1, true, new Point(6, 3), themed, true);
				ControlPainter.DrawTabPage(g, page, "", font, Color.Black, SystemColors.Window, TabItemStates.Normal, style, themed, false);
				ControlPainter.DrawDropDownButton(new DropDownButtonControlPaintArgs { Graphics = g, Bounds = new Rectangle(x, 390, 20, 22), Style = style, Themed = themed });
				ControlPainter.DrawCaption(new CaptionControlPaintArgs { Graphics = g, Bounds = new Rectangle(x, 420, 150, 22), Text = "Caption", Style = style, Themed = themed });
				// Rows sit at fixed offsets, and this last one ends at y = 472, inside the
				// 560-pixel height.
				ControlPainter.DrawHeader(new HeaderControlPaintArgs { Graphics = g, Bounds = new Rectangle(x, 450, 150, 22), Text = "Header", Style = style, Themed = themed });
			}
		}
	}
}
