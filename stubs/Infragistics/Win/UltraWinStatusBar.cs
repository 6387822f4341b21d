// Stand-in for Infragistics.Win.UltraWinStatusBar: a status bar whose panels show text, an image or
// progress, drawn as a Windows Forms StatusStrip.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// How a panel takes its width.
	/// </summary>
	public enum PanelSizingMode
	{
		Fixed,
		Spring,
		Adjustable
	}

	/// <summary>
	/// What a panel shows.
	/// </summary>
	public enum PanelStyle
	{
		Text,
		AutoStatusText,
		Progress
	}

	/// <summary>
	/// The range and value of a progress panel.
	/// </summary>
	public class ProgressBarInfo
	{
		private int minimum;
		private int maximum = 100;
		private int value;

		internal event EventHandler Changed;

		public int Minimum
		{
			get { return minimum; }
			set { minimum = value; OnChanged(); }
		}

		public int Maximum
		{
			get { return maximum; }
			set { maximum = value; OnChanged(); }
		}

		public int Value
		{
			get { return value; }
			set { this.value = value; OnChanged(); }
		}

		private void OnChanged()
		{
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// One panel of the status bar.
	/// </summary>
	public class UltraStatusPanel
	{
		private Appearance appearance;
		private string text = "";
		private readonly ProgressBarInfo progressBarInfo = new ProgressBarInfo();
		internal ToolStripItem Item;

		public UltraStatusPanel()
		{
			Appearance = new Appearance();
			progressBarInfo.Changed += delegate { Apply(); };
		}

		public PanelSizingMode SizingMode { get; set; }

		public PanelStyle Style { get; set; }

		public int Width { get; set; }

		public string Text
		{
			get { return text; }
			set { text = value ?? ""; Apply(); }
		}

		public Appearance Appearance
		{
			get { return appearance; }
			set
			{
				if (appearance != null)
				{
					appearance.Changed -= OnAppearanceChanged;
				}
				appearance = value ?? new Appearance();
				appearance.Changed += OnAppearanceChanged;
				Apply();
			}
		}

		public ProgressBarInfo ProgressBarInfo
		{
			get { return progressBarInfo; }
		}

		private void OnAppearanceChanged(object sender, EventArgs e)
		{
			Apply();
		}

		internal ToolStripItem CreateItem()
		{
			if (Style == PanelStyle.Progress)
			{
				Item = new ToolStripProgressBar();
			}
			else
			{
				ToolStripStatusLabel label = new ToolStripStatusLabel();
				label.Spring = SizingMode == PanelSizingMode.Spring;
				label.TextAlign = ContentAlignment.MiddleLeft;
				label.BorderSides = ToolStripStatusLabelBorderSides.All;
				Item = label;
			}
			if (Width > 0 && SizingMode != PanelSizingMode.Spring)
			{
				Item.AutoSize = false;
				Item.Width = Width;
			}
			Apply();
			return Item;
		}

		/// <summary>
		/// Shows the panel's text, image and progress on its item (a value out of range shows at the nearest end).
		/// </summary>
		private void Apply()
		{
			ToolStripProgressBar bar = Item as ToolStripProgressBar;
			if (bar != null)
			{
				int max = Math.Max(progressBarInfo.Minimum, progressBarInfo.Maximum);
				bar.Minimum = 0;
				bar.Value = 0;
				bar.Maximum = max;
				bar.Minimum = progressBarInfo.Minimum;
				bar.Value = Math.Min(max, Math.Max(progressBarInfo.Minimum, progressBarInfo.Value));
			}
			else if (Item != null)
			{
				Item.Text = text;
				Item.Image = appearance.Image as Image;
			}
		}
	}

	/// <summary>
	/// A status bar made of panels, docked at the bottom of its form.
	/// </summary>
	public class UltraStatusBar : StatusStrip
	{
		private readonly ItemCollection<UltraStatusPanel> panels = new ItemCollection<UltraStatusPanel>();

		public UltraStatusBar()
		{
			panels.Changed = Rebuild;
		}

		public ItemCollection<UltraStatusPanel> Panels
		{
			get { return panels; }
		}

		private void Rebuild()
		{
			Items.Clear();
			foreach (UltraStatusPanel panel in panels)
			{
				Items.Add(panel.CreateItem());
			}
		}
	}
}
