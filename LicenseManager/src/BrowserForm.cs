/*
 * Hosts an embedded web browser in an MDI child window, with a toolbar of navigation, print and
 * address tools. Toolbar clicks are routed by tool key to methods on the browser host, and browser
 * events flow back to update the address box, caption, tool enabled states and cached progress and
 * busy values. Those cached values are pushed to the MDI parent's progress and wait indicators
 * only while this form is the active child, and are restored when it is activated again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

public class BrowserForm : System.Windows.Forms.Form {
	internal WebBrowserHost Browser;
	internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager;
	internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea DockLeft;
	internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea DockRight;
	internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea DockTop;
	internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea DockBottom;
	internal System.ComponentModel.IContainer Components;

	/// <summary>
	/// Null when the form has no MDI parent or the parent is not a MainForm2, so every use below
	/// checks for null first.
	/// </summary>
	internal MainForm2 ParentWindow {
		get {
			return base.MdiParent as MainForm2;
		}
	}
	
	/// <summary>
	/// Last busy and progress values reported by the browser, kept even while inactive so
	/// OnActivated can restore the parent's indicators.
	/// </summary>
	internal bool IsBusy = false;
	
	/// <summary>
	/// Navigated to once, on first activation, then cleared.
	/// </summary>
	internal string InitialUrl = StringDecryptor.Decrypt(";85/.`86;41");
	
	internal int ProgressValue = 0;
	internal int ProgressMax = 0;

	public BrowserForm() {
		InitializeComponent();
	}

	public BrowserForm(string url) {
		InitializeComponent();
		// A null url here means no navigation happens on activation.
		InitialUrl = url;
	}

	protected override void Dispose(bool disposing) {
		if (disposing) {
			if (Components != null) {
				Components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Each tool exists twice under the same key: one instance is placed on the toolbar and the
	/// other is registered with the manager, carrying the shared caption, image and width. The
	/// browser's events are wired to the Handle methods here.
	/// </summary>
	internal void InitializeComponent() {
		Components = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources;
		resources = new System.Resources.ResourceManager(typeof(BrowserForm));
		Infragistics.Win.UltraWinToolbars.UltraToolbar toolBarManagerTop;
		toolBarManagerTop = new Infragistics.Win.UltraWinToolbars.UltraToolbar(StringDecryptor.Decrypt("\u0018(5-)?("));
		Infragistics.Win.UltraWinToolbars.ButtonTool BackButton;
		BackButton = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0018;91"));
		Infragistics.Win.UltraWinToolbars.ButtonTool ForwardButton;
		ForwardButton = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001C5(-;(>"));
		Infragistics.Win.UltraWinToolbars.ButtonTool StopButton;
		StopButton = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t.5*"));
		Infragistics.Win.UltraWinToolbars.ButtonTool RefreshButton;
		RefreshButton = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0008?<(?)2"));
		Infragistics.Win.UltraWinToolbars.ButtonTool PrintButton;
		PrintButton = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\n(34."));
		Infragistics.Win.UltraWinToolbars.TextBoxTool AddressBox;
		AddressBox = new Infragistics.Win.UltraWinToolbars.TextBoxTool(StringDecryptor.Decrypt("\u001B>>(?))"));
		Infragistics.Win.UltraWinToolbars.ButtonTool ToolBarManagerTop_BackButton;
		ToolBarManagerTop_BackButton = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0018;91"));
		Infragistics.Win.Appearance appearance40;
		appearance40 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinToolbars.ButtonTool ToolBarManagerTop_ForwardButton;
		ToolBarManagerTop_ForwardButton = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001C5(-;(>"));
		Infragistics.Win.Appearance appearance41;
		appearance41 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinToolbars.ButtonTool ToolBarManagerTop_StopButton;
		ToolBarManagerTop_StopButton = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t.5*"));
		Infragistics.Win.Appearance appearance42;
		appearance42 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinToolbars.ButtonTool ToolBarManagerTop_RefreshButton;
		ToolBarManagerTop_RefreshButton = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0008?<(?)2"));
		Infragistics.Win.Appearance appearance43;
		appearance43 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinToolbars.ButtonTool ToolBarManagerTop_PrintButton;
		ToolBarManagerTop_PrintButton = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\n(34."));
		Infragistics.Win.Appearance appearance44;
		appearance44 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinToolbars.TextBoxTool ToolBarManagerTop_AddressBox;
		ToolBarManagerTop_AddressBox = new Infragistics.Win.UltraWinToolbars.TextBoxTool(StringDecryptor.Decrypt("\u001B>>(?))"));
		Browser = new WebBrowserHost();
		ToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(Components);
		DockLeft = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		DockRight = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		DockTop = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		DockBottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		((System.ComponentModel.ISupportInitialize)(Browser)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(ToolbarsManager)).BeginInit();
		this.SuspendLayout();
		this.Browser.Dock = System.Windows.Forms.DockStyle.Fill;
		this.Browser.Enabled = true;
		this.Browser.Location = new System.Drawing.Point(0, 27);
		this.Browser.Name = StringDecryptor.Decrypt("\u00058(5-)?(");
		this.Browser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("")));
		this.Browser.Size = new System.Drawing.Size(592, 386);
		this.Browser.TabIndex = 6;
		this.Browser.AddSecureLockIconHandler(new WebBrowserHost.SecureLockIconHandler(this.HandleBusyChanged));
		this.Browser.AddCommandStateHandler(new WebBrowserHost.CommandStateHandler(this.HandleCommandStatusChanged));
		this.Browser.AddTitleHandler(new WebBrowserHost.TitleHandler(this.HandleTitleChanged));
		this.Browser.AddNavigateCompleteHandler(new WebBrowserHost.NavigateCompleteHandler(this.HandleAddressChanged));
		this.Browser.AddProgressHandler(new WebBrowserHost.ProgressHandler(this.HandleProgressChanged));
		this.ToolbarsManager.DockWithinContainer = this;
		this.ToolbarsManager.ShowFullMenusDelay = 500;
		this.ToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
		toolBarManagerTop.DockedColumn = 0;
		toolBarManagerTop.DockedRow = 0;
		toolBarManagerTop.Text = StringDecryptor.Decrypt("\u0018(5-)?(");
		PrintButton.InstanceProps.IsFirstInGroup = true;
		AddressBox.InstanceProps.IsFirstInGroup = true;
		toolBarManagerTop.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            BackButton,
            ForwardButton,
            StopButton,
            RefreshButton,
            PrintButton,
            AddressBox});
		this.ToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            toolBarManagerTop});
		appearance40.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?kt\u00137;=?"));
		ToolBarManagerTop_BackButton.SharedProps.AppearancesSmall.Appearance = appearance40;
		ToolBarManagerTop_BackButton.SharedProps.Caption = StringDecryptor.Decrypt("|\u0018;91");
		appearance41.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?ht\u00137;=?"));
		ToolBarManagerTop_ForwardButton.SharedProps.AppearancesSmall.Appearance = appearance41;
		ToolBarManagerTop_ForwardButton.SharedProps.Caption = StringDecryptor.Decrypt("\u001C5(-;(>");
		appearance42.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?it\u00137;=?"));
		ToolBarManagerTop_StopButton.SharedProps.AppearancesSmall.Appearance = appearance42;
		ToolBarManagerTop_StopButton.SharedProps.Caption = StringDecryptor.Decrypt("\t.5*");
		appearance43.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?nt\u00137;=?"));
		ToolBarManagerTop_RefreshButton.SharedProps.AppearancesSmall.Appearance = appearance43;
		ToolBarManagerTop_RefreshButton.SharedProps.Caption = StringDecryptor.Decrypt("\u0008?<(?)2");
		appearance44.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?ot\u00137;=?"));
		ToolBarManagerTop_PrintButton.SharedProps.AppearancesSmall.Appearance = appearance44;
		ToolBarManagerTop_PrintButton.SharedProps.Caption = StringDecryptor.Decrypt("\n(34.");
		ToolBarManagerTop_AddressBox.SharedProps.Caption = StringDecryptor.Decrypt("\u001B>>(?))");
		ToolBarManagerTop_AddressBox.SharedProps.MinWidth = 300;
		ToolBarManagerTop_AddressBox.SharedProps.Spring = true;
		ToolBarManagerTop_AddressBox.SharedProps.Width = 300;
		this.ToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ToolBarManagerTop_BackButton,
            ToolBarManagerTop_ForwardButton,
            ToolBarManagerTop_StopButton,
            ToolBarManagerTop_RefreshButton,
            ToolBarManagerTop_PrintButton,
            ToolBarManagerTop_AddressBox});
		this.ToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.HandleToolClick);
		this.DockLeft.BackColor = System.Drawing.Color.FromArgb((byte)215, (byte)215, (byte)229);
		this.DockLeft.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
		this.DockLeft.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DockLeft.Location = new System.Drawing.Point(0, 27);
		this.DockLeft.Name = "";
		this.DockLeft.Size = new System.Drawing.Size(0, 386);
		this.DockLeft.ToolbarsManager = this.ToolbarsManager;
		this.DockRight.BackColor = System.Drawing.Color.FromArgb((byte)215, (byte)215, (byte)229);
		this.DockRight.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
		this.DockRight.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DockRight.Location = new System.Drawing.Point(592, 27);
		this.DockRight.Name = StringDecryptor.Decrypt("\u0005\u0018(5-)?(\u001E59/7?4.\u0005\u000E5568;()\u0005\u001E591\u0005\u001B(?;\u0005\u00083=2.");
		this.DockRight.Size = new System.Drawing.Size(0, 386);
		this.DockRight.ToolbarsManager = this.ToolbarsManager;
		this.DockTop.BackColor = System.Drawing.Color.FromArgb((byte)215, (byte)215, (byte)229);
		this.DockTop.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
		this.DockTop.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DockTop.Location = new System.Drawing.Point(0, 0);
		this.DockTop.Name = "";
		this.DockTop.Size = new System.Drawing.Size(592, 27);
		this.DockTop.ToolbarsManager = this.ToolbarsManager;
		this.DockBottom.BackColor = System.Drawing.Color.FromArgb((byte)215, (byte)215, (byte)229);
		this.DockBottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
		this.DockBottom.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DockBottom.Location = new System.Drawing.Point(0, 413);
		this.DockBottom.Name = StringDecryptor.Decrypt("\u0005\u0018(5-)?(\u001E59/7?4.\u0005\u000E5568;()\u0005\u001E591\u0005\u001B(?;\u0005\u00185..57");
		this.DockBottom.Size = new System.Drawing.Size(592, 0);
		this.DockBottom.ToolbarsManager = this.ToolbarsManager;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(592, 413);
		this.Controls.Add(this.Browser);
		this.Controls.Add(this.DockLeft);
		this.Controls.Add(this.DockRight);
		this.Controls.Add(this.DockTop);
		this.Controls.Add(this.DockBottom);
		this.Name = StringDecryptor.Decrypt("\u0018(5-)?(\u001E59/7?4.");
		this.Text = StringDecryptor.Decrypt(";85/.`86;41");
		((System.ComponentModel.ISupportInitialize)(Browser)).EndInit();
		((System.ComponentModel.ISupportInitialize)(ToolbarsManager)).EndInit();
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Reading returns the browser's current location, and assigning starts a navigation.
	/// </summary>
	public string Url {
		get {
			return this.Browser.LocationUrl();
		}
		set {
			this.Navigate(value);
		}
	}

	public void Navigate(string url) {
		this.Browser.NavigateToUrl(url);
	}

	protected override void OnLoad(System.EventArgs e) {
		base.OnLoad(e);
	}

	protected override void OnActivated(System.EventArgs e) {
		base.OnActivated(e);

		// Clearing after the first navigation stops later activations from reloading the start
		// page.
		if (this.InitialUrl != null) {
			this.Navigate(this.InitialUrl);
			this.InitialUrl = null;
		}

		if (this.ParentWindow != null) {
			// Restores this form's cached progress and busy state on the shared parent indicators.
			this.ParentWindow.SetProgress(0, this.ProgressMax, this.ProgressValue);
			this.ParentWindow.ShowWaitImage(this.IsBusy);
		}
	}

	protected override void OnDeactivate(System.EventArgs e) {
		base.OnDeactivate(e);
		if (this.ParentWindow != null) {
			// Resets the parent's indicators so this form's state does not show while another
			// child is active.
			this.ParentWindow.SetProgress(0, 0, 0);
			this.ParentWindow.ShowWaitImage(false);
		}
	}

	protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
		base.OnClosing(e);

		// Only clears when this form is the active child, so closing a background form leaves the
		// visible child's progress alone.
		if (this.ParentWindow != null && this.ParentWindow.ActiveMdiChild == this) {
			this.ParentWindow.SetProgress(0, 0, 0);
		}
	}

        public void GoBack()
        {
            try
            {
                this.Browser.NavigateBack();
            }
            catch
            {
                // If navigation throws, the tool whose key matches the back button is disabled
                // instead of letting the exception escape.
                this.ToolbarsManager.Tools[StringDecryptor.Decrypt("\u0018;91")].SharedProps.Enabled = false;
            }
        }

        public void GoForward()
        {
            try
            {
                this.Browser.NavigateForward();
            }
            catch
            {
                // If navigation throws, the tool whose key matches the forward button is disabled
                // instead.
                this.ToolbarsManager.Tools[StringDecryptor.Decrypt("\u001C5(-;(>")].SharedProps.Enabled = false;
            }
        }

        public void Stop()
        {
            this.Browser.StopNavigation();
            // Processes pending window messages before returning.
            System.Windows.Forms.Application.DoEvents();
        }

        public void Reload()
        {
            object Level = 1;
            this.Browser.RefreshPage(ref Level);
            System.Windows.Forms.Application.DoEvents();
        }

        public void Print()
        {
            object input = null;
            object output = null;
            // Asks the browser to print with the user prompt option; no input or output arguments
            // are passed.
            this.Browser.ExecuteCommand(SHDocVw.OLECMDID.OLECMDID_PRINT, 
                SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_PROMPTUSER, ref input, ref output
           );
        }

        internal void HandleToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            string key = e.Tool.Key;
            // Null keys are ignored, and keys matching no branch, such as the address box, do
            // nothing.
            if (key == null)
            {
                return;
            }

            if (key == StringDecryptor.Decrypt("\u0018;91"))
            {
                this.GoBack();
            }
            else if (key == StringDecryptor.Decrypt("\u001C5(-;(>"))
            {
                this.GoForward();
            }
            else if (key == StringDecryptor.Decrypt("\t.5*"))
            {
                this.Stop();
            }
            else if (key == StringDecryptor.Decrypt("\u0008?<(?)2"))
            {
                this.Reload();
            }
            else if (key == StringDecryptor.Decrypt("\n(34."))
            {
                this.Print();
            }
        }

	internal void HandleProgressChanged(object sender, WebBrowserHost.ProgressArgs e) {
		// Stored before the active-child check so the values survive deactivation.
		this.ProgressValue = e.Progress;
		this.ProgressMax = e.ProgressMax;

		if (this.ParentWindow != null && (this.ParentWindow.ActiveMdiChild == this)) {
			this.ParentWindow.SetProgress(0, e.ProgressMax, e.Progress);
		}
	}

	internal void HandleBusyChanged(object sender, WebBrowserHost.SecureLockIconArgs e) {
		// Any nonzero LockIcon counts as busy, and the parent is updated only when this form is
		// the active child.
		this.IsBusy = e.LockIcon != 0;

		if (this.ParentWindow == null || (this.ParentWindow.ActiveMdiChild != this)) {
			return;
		}

		this.ParentWindow.ShowWaitImage(e.LockIcon != 0);
	}

	internal void HandleTitleChanged(object sender, WebBrowserHost.TitleArgs e) {
		this.Text = e.Text;
	}

	/// <summary>
	/// Once a navigation completes, the address box is refreshed from the browser's current
	/// location.
	/// </summary>
	internal void HandleAddressChanged(object sender, WebBrowserHost.NavigateCompleteArgs e) {
		(this.ToolbarsManager.Tools[StringDecryptor.Decrypt("\u001B>>(?))")] as Infragistics.Win.UltraWinToolbars.TextBoxTool).Text = this.Url;
	}

	internal void HandleCommandStatusChanged(object sender, WebBrowserHost.CommandStateArgs e) {
		// Command 1 sets the forward tool's enabled state and command 2 the back tool's; other
		// values are ignored.
		switch (e.Command) {
			case 1:
				this.ToolbarsManager.Tools[StringDecryptor.Decrypt("\u001C5(-;(>")].SharedProps.Enabled = e.Enabled;
				break;
			case 2:
				this.ToolbarsManager.Tools[StringDecryptor.Decrypt("\u0018;91")].SharedProps.Enabled = e.Enabled;
				break;
		}
	}
}
