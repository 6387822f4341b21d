/*
 * Shows a borderless white window with a centred title. StartFade runs a 50 ms timer whose ticks
 * lower Opacity by 0.1 each, then stop the timer and close the form once Opacity is 0.1 or less.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The window shown while the program starts; StartFade fades it out and closes it.
/// </summary>
public class SplashForm : System.Windows.Forms.Form
{
	internal System.Windows.Forms.Label TitleLabel;
	internal System.Windows.Forms.Timer FadeTimer;

	public SplashForm()
	{
		InitializeComponent();
	}

	internal void InitializeComponent()
	{
		this.TitleLabel = new System.Windows.Forms.Label();
		this.FadeTimer = new System.Windows.Forms.Timer();
		this.SuspendLayout();
		this.TitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
		this.TitleLabel.Text = "License Manager";
		this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.FadeTimer.Interval = 50;
		this.FadeTimer.Tick += new System.EventHandler(this.OnFadeTick);
		this.BackColor = System.Drawing.Color.White;
		this.ClientSize = new System.Drawing.Size(360, 160);
		this.Controls.Add(this.TitleLabel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.ResumeLayout(false);
	}

	protected override void Dispose(bool disposing)
	{
		if(disposing)
		{
			FadeTimer.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>Starts fading the window out; it closes once it is transparent.</summary>
	public void StartFade()
	{
		FadeTimer.Start();
	}

	internal void OnFadeTick(object sender, EventArgs e)
	{
		if(this.Opacity > 0.1)
		{
			this.Opacity -= 0.1;
			return;
		}
		FadeTimer.Stop();
		this.Close();
	}
}
