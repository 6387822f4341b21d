/*
 * Label that draws its text into a cached bitmap and scrolls it upward on a Windows Forms timer,
 * wrapping so the text comes back in from the bottom. The timer is created in OnCreateControl with
 * the pause interval as its first delay, and SetScrolling starts or stops it. Mouse enter and
 * leave pause and resume scrolling when PauseOnHover is set. Holding a mouse button scrolls five
 * pixels per tick at a tenth of the interval. OnPaint rebuilds the bitmap when its width differs
 * from the control's and draws it shifted up by the current offset.
 */
using System;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

internal class ScrollingLabel : Label
{
	/// <summary>
	/// Milliseconds between normal ticks; a press divides it by 10, so 100 becomes 10 ms.
	/// </summary>
	internal int scrollSpeed = 100;
	/// <summary>
	/// Milliseconds the text rests each time the offset returns to 0; also the first delay after
	/// creation.
	/// </summary>
	internal int pauseInterval = 5000;
	internal bool pauseOnHover = true;
	/// <summary>
	/// Pixels the bitmap is shifted up; a negative value draws it below the top edge.
	/// </summary>
	internal int scrollOffset = 0;
	internal bool isPressed = false;
	internal bool isHovered = false;
	internal Timer scrollTimer = null;
	/// <summary>
	/// Null until the first paint; SetScrolling and the tick treat null as not measured yet.
	/// </summary>
	internal Bitmap textImage = null;
	public ScrollingLabel()
	{
		// With UserPaint and double buffering, OnPaint does all the drawing without flicker, and
		// ResizeRedraw repaints on resize so the width check can rebuild the bitmap.
		this.SetStyle(
			ControlStyles.ResizeRedraw |
			ControlStyles.DoubleBuffer |
			ControlStyles.AllPaintingInWmPaint |
			ControlStyles.SupportsTransparentBackColor |
			ControlStyles.UserPaint,
			true);
	}
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if( scrollTimer != null )
			{
				scrollTimer.Dispose();
			}
			if( textImage != null )
			{
				textImage.Dispose();
				textImage = null;
			}
		}
		base.Dispose( disposing );
	}
	public int Speed
	{
		get {   return this.scrollSpeed; }
		set {   this.scrollSpeed = value; }
	}
	public int PauseInterval
	{
		get {   return this.pauseInterval; }
		set {   this.pauseInterval = value; }
	}
	public bool PauseOnHover
	{
		get {   return this.pauseOnHover; }
		set {   this.pauseOnHover = value; }
	}
	protected override void OnCreateControl()
	{
		base.OnCreateControl();
		// The timer exists only from here on, and SetScrolling uses it, so SetScrolling cannot run
		// before the control is created.
		this.scrollTimer = new Timer();
		this.scrollTimer.Interval = this.pauseInterval;
		this.scrollTimer.Tick += new System.EventHandler(this.OnScrollTick);
		SetScrolling(true);
	}
	internal void SetScrolling(bool enable)
	{
		// Disabling first means each enable restarts the timer's countdown from the full interval.
		this.scrollTimer.Enabled = false;
		if( enable )
		{
			// Text shorter than the control stays at offset 0 with the timer off; before the first
			// paint the bitmap is null, so the timer starts and later ticks decide.
			if((this.textImage != null) && (this.textImage.Height < this.Height))
			{
				this.scrollOffset = 0;
			}
			else
			{
				// In the designer the text never scrolls.
				if((this.Site != null) && (this.Site.DesignMode))
				{
					this.scrollTimer.Enabled = false;
				}
				else
				{
					this.scrollTimer.Enabled = true;
				}
			}
		}
	}
	protected override void OnMouseEnter(EventArgs e)
	{
		base.OnMouseEnter(e);
		this.isHovered = true;
		if(this.pauseOnHover)
		{
			SetScrolling(false);
		}
	}
	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
		this.isHovered = false;
		if(this.pauseOnHover)
		{
			SetScrolling(true);
		}
	}
	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		this.isPressed = true;
		SetScrolling(true);
		this.Capture = true;
		// Calling the tick directly applies the faster interval and the larger step at once,
		// instead of waiting out the current interval, which may be the long pause.
		this.OnScrollTick(this.scrollTimer, EventArgs.Empty);
	}
	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		this.isPressed = false;
		// Releasing over the control with hover pause on stops scrolling again; releasing outside
		// leaves it running at normal speed.
		if(this.pauseOnHover == true && this.isHovered == true)
		{
			SetScrolling(false);
		}
		this.Capture = false;
	}
	internal void OnScrollTick(object sender, EventArgs e)
	{
		this.scrollTimer.Interval = this.scrollSpeed / (this.isPressed ? 10 : 1);
		if(this.textImage != null)
		{
			this.scrollOffset += (this.isPressed ? 5 : 1);
			// Example with height 50 and image height 120: the offset climbs by 1 per tick to 120,
			// jumps to -50 so the text comes in from the bottom, then climbs back to 0 and rests.
			if(this.textImage.Height < this.Height)
			{
				this.scrollOffset = 0;
			}
			else if(this.scrollOffset >= this.textImage.Height)
			{
				this.scrollOffset = -this.Height;
			}
			else if(0 == this.scrollOffset)
			{
				// Only this wait is lengthened; the next tick sets the interval back to the speed
				// value. With steps of 5, an offset that is not a multiple of 5 skips 0 and does
				// not rest.
				this.scrollTimer.Interval = this.pauseInterval;
			}
		}
		this.Invalidate();
	}
	protected override void OnPaint(PaintEventArgs e)
	{
		this.OnPaintBackground(e);
		Graphics graphics = e.Graphics;
		// Only a missing bitmap or a change of width causes the text to be measured and drawn
		// again.
		if((null == this.textImage) || (this.textImage.Width != this.Width))
		{
			StringFormat format = new StringFormat(StringFormat.GenericTypographic);
			format.FormatFlags = StringFormatFlags.NoClip;
			SizeF size = graphics.MeasureString(this.Text, this.Font, this.Width, format);
			if(null != this.textImage)
			{
				this.textImage.Dispose();
			}
			// Bitmap rejects a zero size, so Math.Max keeps the width at least 1 and the +1 keeps
			// the height at least 1 for empty text.
			this.textImage = new Bitmap(Math.Max(1, (int)size.Width), (int)size.Height + 1, graphics);
			using( Graphics imageGraphics = Graphics.FromImage(this.textImage) )
			{
				using( SolidBrush brush = new SolidBrush(this.ForeColor) )
				{
					imageGraphics.DrawString( this.Text, this.Font, brush,
						new RectangleF(0, 0, size.Width, size.Height),
						format );
				}
			}
			format.Dispose();
		}
		// Drawing at minus the offset moves the text up as the offset grows; a negative offset
		// draws it lower.
		graphics.DrawImage( this.textImage, 0, -this.scrollOffset );
	}
}
