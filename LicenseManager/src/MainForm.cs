/*
 * A Windows Forms dialog that manages the key files kept in AppPaths.KeyFolder: it lists them,
 * imports, exports, deletes and upgrades them, and can switch the folder. Each activation makes
 * sure the folder exists and then calls RefreshFileList. That method rebuilds the list view from
 * the folder's matching files, reads a version attribute from each file's XML root, and ends by
 * calling UpdateToolState. Toolbar clicks reach OnToolClick, which dispatches on the tool key to
 * the handlers. The import and delete handlers call RefreshFileList again. AppPaths.KeyFolder is
 * the shared state that every file operation reads and that the browse button replaces.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Elrora;
using Elrora.Licensing;
using Elrora.Windows.Forms;

public class MainForm : System.Windows.Forms.Form {
	#region FORM DESIGNER
	//
	//	Required for Windows Form Designer support
	//
	public MainForm() {
		//
		//	The InitializeComponent() call is required for Windows Forms designer support.
		//
		InitializeComponent();

		// The text box only mirrors the folder from here on; OnBrowseFolderClick is what keeps it
		// and AppPaths.KeyFolder in step.
		FolderTextBox.Text = AppPaths.KeyFolder;
	}

	//
	//	Clean up any resources being used.
	//
	protected override void Dispose( bool disposing ) {
		// The component container, which owns IconList and ToolbarsManager, is released only on an
		// explicit dispose; the base class is always told.
		if ( disposing ) {
			if ( Components != null ) {
				Components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
	
	//
	//	Required method for Designer support - do not modify
	//	the contents of this method with the code editor.
	//
	internal void InitializeComponent() {
		this.Components = new System.ComponentModel.Container();
		Infragistics.Win.UltraWinToolbars.UltraToolbar mainToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar(StringDecryptor.Decrypt("\u0011?#)"));
		Infragistics.Win.UltraWinToolbars.ButtonTool infoTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
		Infragistics.Win.UltraWinToolbars.ButtonTool deleteTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001E?6?.?z\u0011?#)"));
		Infragistics.Win.UltraWinToolbars.ButtonTool exportTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001F\"*5(.z\n/8639z\u0011?#"));
		Infragistics.Win.UltraWinToolbars.ButtonTool upgradeTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
		Infragistics.Win.UltraWinToolbars.ButtonTool infoRootTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
		Infragistics.Win.Appearance infoAppearance = new Infragistics.Win.Appearance();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
		Infragistics.Win.UltraWinToolbars.ButtonTool deleteRootTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001E?6?.?z\u0011?#)"));
		Infragistics.Win.Appearance deleteAppearance = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinToolbars.ButtonTool exportRootTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001F\"*5(.z\n/8639z\u0011?#"));
		Infragistics.Win.Appearance exportAppearance = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinToolbars.ButtonTool upgradeRootTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
		Infragistics.Win.Appearance upgradeAppearance = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinTabControl.UltraTab filesTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
		Infragistics.Win.UltraWinTabControl.UltraTab settingsTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
		this.FilesTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
		this.ContentPanel = new System.Windows.Forms.Panel();
		this.FileListView = new System.Windows.Forms.ListView();
		this.NameColumn = new System.Windows.Forms.ColumnHeader();
		this.VersionColumn = new System.Windows.Forms.ColumnHeader();
		this.IconList = new System.Windows.Forms.ImageList(this.Components);
		this.LeftDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.ToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.Components);
		this.RightDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.TopDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.BottomDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.SettingsTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
		this.TitleLabel = new System.Windows.Forms.Label();
		this.FolderGroup = new Elrora.Windows.Forms.XPGroupBox();
		this.BrowseFolderButton = new Infragistics.Win.Misc.UltraButton();
		this.FolderTextBox = new System.Windows.Forms.TextBox();
		this.ExportButton = new System.Windows.Forms.Button();
		this.SubtitleLabel = new System.Windows.Forms.Label();
		this.ImportButton = new System.Windows.Forms.Button();
		this.ImportFileDialog = new System.Windows.Forms.OpenFileDialog();
		this.CloseButton = new System.Windows.Forms.Button();
		this.TabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
		this.SharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
		this.FilesTabPage.SuspendLayout();
		this.ContentPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).BeginInit();
		this.SettingsTabPage.SuspendLayout();
		this.FolderGroup.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
		this.TabControl.SuspendLayout();
		this.SuspendLayout();
		// 
		// FilesTabPage
		// 
		this.FilesTabPage.Controls.Add(this.ContentPanel);
		this.FilesTabPage.DockPadding.All = 8;
		this.FilesTabPage.Location = new System.Drawing.Point(1, 23);
		this.FilesTabPage.Name = StringDecryptor.Decrypt("");
		this.FilesTabPage.Size = new System.Drawing.Size(396, 190);
		// 
		// ContentPanel
		// 
		this.ContentPanel.Controls.Add(this.FileListView);
		this.ContentPanel.Controls.Add(this.LeftDockArea);
		this.ContentPanel.Controls.Add(this.RightDockArea);
		this.ContentPanel.Controls.Add(this.TopDockArea);
		this.ContentPanel.Controls.Add(this.BottomDockArea);
		this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.ContentPanel.Location = new System.Drawing.Point(8, 8);
		this.ContentPanel.Name = StringDecryptor.Decrypt("\u00051?#)\n;4?6");
		this.ContentPanel.Size = new System.Drawing.Size(380, 174);
		this.ContentPanel.TabIndex = 1;
		// 
		// FileListView
		// 
		this.FileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																			  this.NameColumn,
																			  this.VersionColumn});
		this.FileListView.Dock = System.Windows.Forms.DockStyle.Fill;
		this.FileListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.FileListView.Location = new System.Drawing.Point(0, 27);
		this.FileListView.Name = StringDecryptor.Decrypt("\u00051?#\u00163).");
		this.FileListView.Size = new System.Drawing.Size(380, 147);
		this.FileListView.SmallImageList = this.IconList;
		this.FileListView.TabIndex = 0;
		this.FileListView.View = System.Windows.Forms.View.Details;
		this.FileListView.SelectedIndexChanged += new System.EventHandler(this.OnSelectionChanged);
		// 
		// NameColumn
		// 
		this.NameColumn.Text = StringDecryptor.Decrypt("\u001B))?786#");
		this.NameColumn.Width = 280;
		// 
		// VersionColumn
		// 
		this.VersionColumn.Text = StringDecryptor.Decrypt("\u000C?()354");
		// 
		// IconList
		// 
		this.IconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		this.IconList.ImageSize = new System.Drawing.Size(16, 16);
		this.IconList.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// LeftDockArea
		// 
		this.LeftDockArea.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
		this.LeftDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
		this.LeftDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		this.LeftDockArea.Location = new System.Drawing.Point(0, 27);
		this.LeftDockArea.Name = StringDecryptor.Decrypt("");
		this.LeftDockArea.Size = new System.Drawing.Size(0, 147);
		this.LeftDockArea.ToolbarsManager = this.ToolbarsManager;
		// 
		// ToolbarsManager
		// 
		this.ToolbarsManager.DockWithinContainer = this.ContentPanel;
		this.ToolbarsManager.ShowFullMenusDelay = 500;
		this.ToolbarsManager.ShowQuickCustomizeButton = false;
		this.ToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
		mainToolbar.DockedColumn = 0;
		mainToolbar.DockedRow = 0;
		mainToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
		mainToolbar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
		mainToolbar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
		mainToolbar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
		mainToolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
		mainToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
		mainToolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
		mainToolbar.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
		mainToolbar.ShowInToolbarList = false;
		mainToolbar.Text = StringDecryptor.Decrypt("\u0011?#)");
		upgradeTool.InstanceProps.IsFirstInGroup = true;
		mainToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																			   infoTool,
																			   deleteTool,
																			   exportTool,
																			   upgradeTool});
		this.ToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
																						   mainToolbar});
		infoAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?kt\u00137;=?"));
		infoRootTool.SharedProps.AppearancesSmall.Appearance = infoAppearance;
		infoRootTool.SharedProps.Caption = StringDecryptor.Decrypt("");
		deleteAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?ht\u00137;=?"));
		deleteRootTool.SharedProps.AppearancesSmall.Appearance = deleteAppearance;
		deleteRootTool.SharedProps.Caption = StringDecryptor.Decrypt("\u001E?6?.?z\u0011?#)");
		exportAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?it\u00137;=?"));
		exportRootTool.SharedProps.AppearancesSmall.Appearance = exportAppearance;
		exportRootTool.SharedProps.Caption = StringDecryptor.Decrypt("\u001F\"*5(.z\n/8639z\u0011?#");
		upgradeAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?nt\u00137;=?"));
		upgradeRootTool.SharedProps.AppearancesSmall.Appearance = upgradeAppearance;
		upgradeRootTool.SharedProps.Caption = StringDecryptor.Decrypt("");
		this.ToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																					 infoRootTool,
																					 deleteRootTool,
																					 exportRootTool,
																					 upgradeRootTool});
		this.ToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.OnToolClick);
		// 
		// RightDockArea
		// 
		this.RightDockArea.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
		this.RightDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
		this.RightDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		this.RightDockArea.Location = new System.Drawing.Point(380, 27);
		this.RightDockArea.Name = StringDecryptor.Decrypt("");
		this.RightDockArea.Size = new System.Drawing.Size(0, 147);
		this.RightDockArea.ToolbarsManager = this.ToolbarsManager;
		// 
		// TopDockArea
		// 
		this.TopDockArea.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
		this.TopDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
		this.TopDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		this.TopDockArea.Location = new System.Drawing.Point(0, 0);
		this.TopDockArea.Name = StringDecryptor.Decrypt("");
		this.TopDockArea.Size = new System.Drawing.Size(380, 27);
		this.TopDockArea.ToolbarsManager = this.ToolbarsManager;
		// 
		// BottomDockArea
		// 
		this.BottomDockArea.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
		this.BottomDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
		this.BottomDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		this.BottomDockArea.Location = new System.Drawing.Point(0, 174);
		this.BottomDockArea.Name = StringDecryptor.Decrypt("\u0005\u00051?#)\n;4?6\u0005\u000E5568;()\u0005\u001E591\u0005\u001B(?;\u0005\u00185..57");
		this.BottomDockArea.Size = new System.Drawing.Size(380, 0);
		this.BottomDockArea.ToolbarsManager = this.ToolbarsManager;
		// 
		// SettingsTabPage
		// 
		this.SettingsTabPage.Controls.Add(this.TitleLabel);
		this.SettingsTabPage.Controls.Add(this.FolderGroup);
		this.SettingsTabPage.Controls.Add(this.ExportButton);
		this.SettingsTabPage.Controls.Add(this.SubtitleLabel);
		this.SettingsTabPage.Controls.Add(this.ImportButton);
		this.SettingsTabPage.Location = new System.Drawing.Point(-10000, -10000);
		this.SettingsTabPage.Name = StringDecryptor.Decrypt("");
		this.SettingsTabPage.Size = new System.Drawing.Size(396, 190);
		// 
		// TitleLabel
		// 
		this.TitleLabel.BackColor = System.Drawing.Color.Transparent;
		this.TitleLabel.Location = new System.Drawing.Point(104, 24);
		this.TitleLabel.Name = StringDecryptor.Decrypt("");
		this.TitleLabel.Size = new System.Drawing.Size(272, 40);
		this.TitleLabel.TabIndex = 7;
		this.TitleLabel.Text = StringDecryptor.Decrypt("");
		// 
		// FolderGroup
		// 
		this.FolderGroup.BackColor = System.Drawing.Color.Transparent;
		this.FolderGroup.Controls.Add(this.BrowseFolderButton);
		this.FolderGroup.Controls.Add(this.FolderTextBox);
		this.FolderGroup.Location = new System.Drawing.Point(16, 120);
		this.FolderGroup.Name = StringDecryptor.Decrypt("\u00051?#)\u001C56>?(\u001D(5/*");
		this.FolderGroup.Size = new System.Drawing.Size(360, 56);
		this.FolderGroup.TabIndex = 8;
		this.FolderGroup.TabStop = false;
		this.FolderGroup.Text = StringDecryptor.Decrypt("\u001C56>?(");
		// 
		// BrowseFolderButton
		// 
		this.BrowseFolderButton.Location = new System.Drawing.Point(328, 24);
		this.BrowseFolderButton.Name = StringDecryptor.Decrypt("\u00058(5-)?\u001C56>?(");
		this.BrowseFolderButton.Size = new System.Drawing.Size(24, 20);
		this.BrowseFolderButton.TabIndex = 1;
		this.BrowseFolderButton.Text = StringDecryptor.Decrypt("ttt");
		this.BrowseFolderButton.Click += new System.EventHandler(this.OnBrowseFolderClick);
		// 
		// FolderTextBox
		// 
		this.FolderTextBox.Location = new System.Drawing.Point(12, 24);
		this.FolderTextBox.Name = StringDecryptor.Decrypt("\u0005<56>?(");
		this.FolderTextBox.Size = new System.Drawing.Size(312, 20);
		this.FolderTextBox.TabIndex = 0;
		this.FolderTextBox.Text = StringDecryptor.Decrypt("");
		// 
		// ExportButton
		// 
		this.ExportButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.ExportButton.Location = new System.Drawing.Point(16, 24);
		this.ExportButton.Name = StringDecryptor.Decrypt("\u00058;91/*\u0011?#)");
		this.ExportButton.Size = new System.Drawing.Size(80, 23);
		this.ExportButton.TabIndex = 0;
		this.ExportButton.Text = StringDecryptor.Decrypt("|\u0018;91/*z\u0011?#)");
		this.ExportButton.Click += new System.EventHandler(this.OnExportClick);
		// 
		// SubtitleLabel
		// 
		this.SubtitleLabel.BackColor = System.Drawing.Color.Transparent;
		this.SubtitleLabel.Location = new System.Drawing.Point(104, 72);
		this.SubtitleLabel.Name = StringDecryptor.Decrypt("");
		this.SubtitleLabel.Size = new System.Drawing.Size(272, 40);
		this.SubtitleLabel.TabIndex = 6;
		this.SubtitleLabel.Text = StringDecryptor.Decrypt("");
		// 
		// ImportButton
		// 
		this.ImportButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.ImportButton.Location = new System.Drawing.Point(16, 72);
		this.ImportButton.Name = StringDecryptor.Decrypt("\u000537*5(.\u0011?#)");
		this.ImportButton.Size = new System.Drawing.Size(80, 23);
		this.ImportButton.TabIndex = 1;
		this.ImportButton.Text = StringDecryptor.Decrypt("|\u00137*5(.z\u0011?#)");
		this.ImportButton.Click += new System.EventHandler(this.OnImportClick);
		// 
		// ImportFileDialog
		// 
		this.ImportFileDialog.DefaultExt = StringDecryptor.Decrypt("6)1");
		this.ImportFileDialog.Filter = StringDecryptor.Decrypt("");
		this.ImportFileDialog.Multiselect = true;
		this.ImportFileDialog.Title = StringDecryptor.Decrypt("\u00137*5(.z\u0011?#)");
		// 
		// CloseButton
		// 
		this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
		this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.CloseButton.Location = new System.Drawing.Point(328, 232);
		this.CloseButton.Name = StringDecryptor.Decrypt("\u0005965)?");
		this.CloseButton.Size = new System.Drawing.Size(72, 23);
		this.CloseButton.TabIndex = 1;
		this.CloseButton.Text = StringDecryptor.Decrypt("|\u001965)?");
		// 
		// TabControl
		// 
		this.TabControl.Controls.Add(this.SharedControlsPage);
		this.TabControl.Controls.Add(this.FilesTabPage);
		this.TabControl.Controls.Add(this.SettingsTabPage);
		this.TabControl.Location = new System.Drawing.Point(8, 8);
		this.TabControl.Name = StringDecryptor.Decrypt("");
		this.TabControl.SharedControlsPage = this.SharedControlsPage;
		this.TabControl.Size = new System.Drawing.Size(400, 216);
		this.TabControl.TabIndex = 2;
		filesTab.TabPage = this.FilesTabPage;
		filesTab.Text = StringDecryptor.Decrypt("|\u0011?#)");
		settingsTab.TabPage = this.SettingsTabPage;
		settingsTab.Text = StringDecryptor.Decrypt("|\u0017;34.;34?49?");
		this.TabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																					  filesTab,
																					  settingsTab});
		// 
		// SharedControlsPage
		// 
		this.SharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
		this.SharedControlsPage.Name = StringDecryptor.Decrypt("");
		this.SharedControlsPage.Size = new System.Drawing.Size(396, 190);
		// 
		// MainForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(410, 264);
		this.Controls.Add(this.TabControl);
		this.Controls.Add(this.CloseButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = StringDecryptor.Decrypt("\u0011?#\u0017;4;=?(\u001C5(7");
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = StringDecryptor.Decrypt("\u0011?#z\u0017;4;=?(");
		this.FilesTabPage.ResumeLayout(false);
		this.ContentPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).EndInit();
		this.SettingsTabPage.ResumeLayout(false);
		this.FolderGroup.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
		this.TabControl.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	#region CLASS DATA
	internal Panel ContentPanel;
	internal Label TitleLabel;
	internal Button ExportButton;
	internal Button ImportButton;
	internal Label SubtitleLabel;
	internal OpenFileDialog ImportFileDialog;
	internal ImageList IconList;
	internal ListView FileListView;
	internal Button CloseButton;
	internal XPGroupBox FolderGroup;
	internal TextBox FolderTextBox;
	internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager;
	internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea LeftDockArea;
	internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea RightDockArea;
	internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea TopDockArea;
	internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea BottomDockArea;
	internal ColumnHeader NameColumn;
	internal ColumnHeader VersionColumn;
	internal Infragistics.Win.UltraWinTabControl.UltraTabControl TabControl;
	internal Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage SharedControlsPage;
	internal Infragistics.Win.UltraWinTabControl.UltraTabPageControl FilesTabPage;
	internal Infragistics.Win.UltraWinTabControl.UltraTabPageControl SettingsTabPage;
	internal Infragistics.Win.Misc.UltraButton BrowseFolderButton;
	/// <summary>
	/// The container created first in InitializeComponent; components built with it are disposed
	/// together in Dispose.
	/// </summary>
	internal System.ComponentModel.IContainer Components;
	#endregion

	#region UI LOGIC
	protected override void OnLoad(EventArgs e) {
		base.OnLoad( e );
		// AddStrip cuts the strip into separate images of IconList.ImageSize (16x16). The image
		// index passed to Items.Add in RefreshFileList points into this list.
		IconList.Images.AddStrip( ImageStrip.GetSheet() );
	}

	/// <summary>
	/// Activation happens again whenever the form regains focus, for example after the modal
	/// KeyGeneratorForm closes, so the listing is reread each time.
	/// </summary>
	protected override void OnActivated(EventArgs e) {
		base.OnActivated( e );

		//  Make sure the keys directory exists:
		if ( !Directory.Exists(AppPaths.KeyFolder) ) {
			// Directory.GetFiles throws DirectoryNotFoundException for a missing folder, so the
			// folder is created before the refresh enumerates it.
			Directory.CreateDirectory(AppPaths.KeyFolder);
		}

		RefreshFileList();
	}
	
	//
	//  <RefreshFileList()>
	//  This method is used to refresh the items in the list view.
	//  </RefreshFileList()>
	//
	internal void RefreshFileList() {
		//  Clear the listview before we begin:
		FileListView.Items.Clear();

		//  Re-populate the listview:
		foreach (string s in Directory.GetFiles(AppPaths.KeyFolder, StringDecryptor.Decrypt("pt6)1"))) {

			//  Add the new item to the list with the default icon:
			ListViewItem item = FileListView.Items.Add(Path.GetFileNameWithoutExtension(s), 46);

			//  Load the XML file and display the version in the Version column:
			XmlDocument doc = new XmlDocument();
			// With no resolver, loading never fetches external DTDs or entities that a key file
			// might reference.
			doc.XmlResolver = null;
			// The item has already been added, so a file that fails to parse still appears in the
			// list, only without a version sub-item.
			try {
				doc.Load(s);
			} catch (Exception) {
				//  A key that can't be read stays listed, without a version:
				continue;
			}
			XmlElement root = doc.DocumentElement;

			// A file without a root element or without the attribute leaves the version column
			// blank for that row.
			if ( root != null && root.Attributes[StringDecryptor.Decrypt(",?()354")] != null ) {
				item.SubItems.Add(root.Attributes[StringDecryptor.Decrypt(",?()354")].Value);
			}
		}

		//  Refresh the UI state:
		UpdateToolState();
	}

	internal void OnExportClick(object sender, EventArgs e) {
		ExportFiles(this);
	}

	/// <summary>
	/// Static and owner-based, so it can run without this form. It copies every key in the folder,
	/// not just the selected ones, and overwrites files of the same name in the target.
	/// </summary>
	public static void ExportFiles(IWin32Window owner) {
		//  Prompt the user to select a folder:
		string folder = BrowseForFolderPrompt.Show(owner, FolderBrowserFolder.Desktop, StringDecryptor.Decrypt(""));

		// A null or empty result is treated as a cancelled prompt, and nothing is copied.
		if (folder != null && folder.Length > 0) {
			//  Copy them all to the selected folder:
			try {
				//  Enumerate the files:
				string name;
				// GetFiles returns full paths, so only the file name is kept, and each source path
				// is rebuilt from KeyFolder plus a separator.
				foreach (string file in Directory.GetFiles(AppPaths.KeyFolder, StringDecryptor.Decrypt("pt6)1"))) {
					name = Path.GetFileName(file);

					//  Copy the key, overwriting existing ones:
					File.Copy(AppPaths.KeyFolder + StringDecryptor.Decrypt("\u0006") + name, folder + StringDecryptor.Decrypt("\u0006") + name, true);
				}

				//  Let the user know that their keys were exported:
				MessageBox.Show(owner, StringDecryptor.Decrypt(""), StringDecryptor.Decrypt("\t/99?))"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			} catch (Exception ex) {
				// The first failed copy ends the loop; files copied before it stay in the target
				// folder.
				MessageBox.Show(owner, String.Format(CultureInfo.InvariantCulture, StringDecryptor.Decrypt(""), ex.Message), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}

	internal void OnImportClick(object sender, EventArgs e) {
		//  Only proceed if they select a file:
		if (ImportFileDialog.ShowDialog(this) == DialogResult.OK) {

			//  Copy the selected files to the keys directory, with duplicate checks:
			try {             
				string Name;

				// FileNames can hold several paths because the dialog sets Multiselect.
				foreach (string s in ImportFileDialog.FileNames) {
					Name = Path.GetFileName(s);
					// The user is asked only when a key of that name already exists. Any answer
					// other than Yes skips that one file, and the loop goes on with the rest.
					if (File.Exists(AppPaths.KeyFolder + StringDecryptor.Decrypt("\u0006") + Name)) {
						if (MessageBox.Show(this, String.Format(CultureInfo.InvariantCulture, StringDecryptor.Decrypt(""), s), StringDecryptor.Decrypt(""), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
							continue;
						}
					}
					File.Copy(s, AppPaths.KeyFolder + StringDecryptor.Decrypt("\u0006") + Name, true);
				}
			} catch (Exception ex) {
				// An exception stops the remaining files, and those copied earlier stay in place.
				MessageBox.Show(this, String.Format(CultureInfo.InvariantCulture, StringDecryptor.Decrypt(""), ex.Message), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		// Runs whether or not the dialog was accepted.
		RefreshFileList();
	}

	internal void ShowInfoDialog() {
		// The using block disposes the generator form once its modal session ends.
		using ( KeyGeneratorForm form = new KeyGeneratorForm() ) {
			form.ShowDialog( this );
		}
	}

	internal void DeleteSelected() {
		// With no selection, the user gets a message and no prompt follows.
		if (FileListView.SelectedItems.Count == 0) {
			MessageBox.Show(this, StringDecryptor.Decrypt(""), StringDecryptor.Decrypt(""), MessageBoxButtons.OK, MessageBoxIcon.Information);
			return;
		}

		// The selection is copied to an array first, so the loop works on a fixed set even after
		// the confirmation box and the later RefreshFileList, which clears the view.
		ListViewItem[] selectedKeys = new ListViewItem[FileListView.SelectedItems.Count];
		FileListView.SelectedItems.CopyTo(selectedKeys, 0);

		//  Verify their intent:
		if (MessageBox.Show(this, StringDecryptor.Decrypt(""), StringDecryptor.Decrypt("\u001954<3(7"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel) {
			// OKCancel yields only OK or Cancel, and closing the box counts as Cancel, so only OK
			// reaches the delete loop.
			return;
		}

		//  Delete any selected keys:
		try {
			foreach (ListViewItem li in selectedKeys) {
				// Item text is the file name without its extension, as set by RefreshFileList, so
				// the extension is appended again here. The first failed delete stops the loop,
				// but the listing is still refreshed.
				File.Delete(AppPaths.KeyFolder + StringDecryptor.Decrypt("\u0006") + li.Text + StringDecryptor.Decrypt("t6)1"));
			}
		} catch (Exception ex) {
			MessageBox.Show(this, String.Format(CultureInfo.InvariantCulture, StringDecryptor.Decrypt(""), ex.Message), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		//  Refresh the key listing:
		RefreshFileList();
	}

	internal void ExportSelectedKeys() {
		if (FileListView.SelectedItems.Count == 0) {
			MessageBox.Show(this, StringDecryptor.Decrypt(""), StringDecryptor.Decrypt(""), MessageBoxButtons.OK, MessageBoxIcon.Information);
			return;
		}
		ListViewItem[] selectedKeys = new ListViewItem[FileListView.SelectedItems.Count];
		FileListView.SelectedItems.CopyTo(selectedKeys, 0);

		//  Prompt the user for a path to export to:
		string p = BrowseForFolderPrompt.Show(FolderBrowserFolder.Desktop, StringDecryptor.Decrypt(""));

		if (p != null && p.Length > 0) {
			//  Export the key:
			LicenseSigningKey ls;
			// Each key has its own try block, so one failure is reported and the loop moves on. A
			// LicenseException, however, ends the whole export silently.
			foreach (ListViewItem li in selectedKeys) {
				try {
					// A null result means no key was found for that name; an error is shown and
					// the next key is tried.
					ls = LicenseSigningKey.GetSigningKey(li.Text);
					if (ls == null) {
						MessageBox.Show(this, String.Format(CultureInfo.InvariantCulture, StringDecryptor.Decrypt(""), li.Text), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error);
					} else {
						ls.Export(p + StringDecryptor.Decrypt("\u0006") + li.Text + StringDecryptor.Decrypt("t*6)1"));
					}
				} catch (System.ComponentModel.LicenseException) {
					break;
				} catch (Exception ex) {
					MessageBox.Show(this, String.Format(CultureInfo.InvariantCulture, StringDecryptor.Decrypt(""), li.Text, ex.Message), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
	}

	public void UpgradeSelectedKeys() {
		//  Track the updates:
		bool updated = false;

		//  Updgrade all of the selected keys to the latest version:
		Version lv = new Version(2, 0);
		// A single try covers the whole loop, so the first exception stops the remaining keys and
		// returns before the success message, even if earlier keys were already upgraded.
		try {
			LicenseSigningKey ls;
			string bk;
			foreach (ListViewItem item in FileListView.SelectedItems) {
				ls = LicenseSigningKey.GetSigningKey(item.Text);
				// Only keys older than 2.0 are changed: version 1.5 is upgraded, while 2.0 or
				// later is left as is.
				if (ls.Version < lv) {
					bk = Path.ChangeExtension(ls.Location, StringDecryptor.Decrypt("t8;1"));
					// File.Move throws if the destination exists, so an older backup from a
					// previous upgrade is deleted first.
					if (File.Exists(bk)) {
						File.Delete(bk);
					}
					// After the move the original path is empty; Save writes the upgraded key back
					// to that same path, so the renamed file keeps the pre-upgrade contents.
					File.Move(ls.Location, bk);
					ls.UpgradeVersion(lv);
					ls.Save(ls.Location);

					//  Flag the update:
					updated = true;
				}
			}
		} catch (Exception ex) {
			MessageBox.Show(this, String.Format(CultureInfo.InvariantCulture, StringDecryptor.Decrypt(""), ex.Message), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}

		//  Let the user know that something was updated:
		if (updated) {
			MessageBox.Show(this, StringDecryptor.Decrypt(""), StringDecryptor.Decrypt("\u0019;/.354"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}

	//
	//  <UpdateToolState()>
	//  This method is used to refresh the ui state.
	//  </UpdateToolState()>
	//
	internal void UpdateToolState() {
		//  Update the state of the tools:
		if (FileListView.SelectedItems.Count > 0) {
			// The three tools switched here are enabled exactly when the list has a selection.
			ToolbarsManager.Tools[StringDecryptor.Decrypt("\u001E?6?.?z\u0011?#)")].SharedProps.Enabled = true;
			ToolbarsManager.Tools[StringDecryptor.Decrypt("\u001F\"*5(.z\n/8639z\u0011?#")].SharedProps.Enabled = true;
			ToolbarsManager.Tools[StringDecryptor.Decrypt("")].SharedProps.Enabled = true;
		} else {
			ToolbarsManager.Tools[StringDecryptor.Decrypt("\u001E?6?.?z\u0011?#)")].SharedProps.Enabled = false;
			ToolbarsManager.Tools[StringDecryptor.Decrypt("\u001F\"*5(.z\n/8639z\u0011?#")].SharedProps.Enabled = false;
			ToolbarsManager.Tools[StringDecryptor.Decrypt("")].SharedProps.Enabled = false;
		}
	}

	/// <summary>
	/// Connected to the list view's SelectedIndexChanged in InitializeComponent.
	/// </summary>
	internal void OnSelectionChanged(object sender, EventArgs e) {
		//  Track when the selection changes:
		UpdateToolState();
	}

	internal void OnBrowseFolderClick(object sender, EventArgs e) {
		//  Prompt the user to select a new folder:
		string folder = BrowseForFolderPrompt.Prompt(FolderBrowserFolder.MyComputer, StringDecryptor.Decrypt(""));
		// Only null counts as a cancelled prompt here.
		if (folder != null) {
			FolderTextBox.Text = folder;
			// Changing the shared folder redirects every later list, import, export and delete.
			// The list itself is rebuilt on the next activation.
			AppPaths.KeyFolder = folder;
		}
	}

	/// <summary>
	/// The keys compared below are the ones given to the tools in InitializeComponent. A tool
	/// without a key does nothing.
	/// </summary>
	internal void OnToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e) {
		string k = e.Tool.Key;
		if (k == null) {
			return;
		}
		if (k == StringDecryptor.Decrypt("")) {
			ShowInfoDialog();
		} else if (k == StringDecryptor.Decrypt("\u001E?6?.?z\u0011?#)")) {
			DeleteSelected();
		} else if (k == StringDecryptor.Decrypt("\u001F\"*5(.z\n/8639z\u0011?#")) {
			ExportSelectedKeys();
		} else if (k == StringDecryptor.Decrypt("")) {
			UpgradeSelectedKeys();
		}
	}
	#endregion
}
