/*
 * Combo box that paints Label as a small hint over its text area while the box is empty and
 * unfocused, redrawing after each native paint and on every focus change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Elrora.Windows.Forms
{
	public class LabeledComboBox : ComboBox
	{
		private string _label = null;

		public LabeledComboBox()
		{
		}

		[Category("Appearance"), DefaultValue(null),
		Description("Label for the text box.")]
		public string Label
		{
			get { return _label; }
			set 
			{
				// Repaints only when the label really changes.
				if (_label != value)
				{
					_label = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// The hint uses the control's font family at 7 points with the Control system brush and is
		/// laid out in DisplayRectangle; any text or focus hides it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			if ( ! this.ContainsFocus)
			{
				if (base.Text == null || base.Text.Length == 0)
				{
					using(Font f = new Font(this.Font.FontFamily, 7))
					{
					e.Graphics.DrawString(this.Label, f,
						SystemBrushes.Control,
						(RectangleF) this.DisplayRectangle,
						StringFormat.GenericTypographic);
					}
				}
			}
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);

			// WM_PAINT: the native control has drawn itself, and the hint goes on top.
			if (m.Msg == 0x000F)
			{
				// Native combo boxes do not call OnPaint themselves, so it is called here with a
				// Graphics covering the client area.
				using (Graphics g = this.CreateGraphics())
				{
					OnPaint(new PaintEventArgs(g, this.ClientRectangle));
				}
			}
		}

		/// <summary>
		/// Focus changes repaint so that the hint goes away on focus and comes back on leave if the
		/// box is still empty.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			this.Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			this.Invalidate();
		}
	}
}
