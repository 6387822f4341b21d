/*
 * A modal options dialog that fills its controls from the AppPaths settings when it is shown, lets
 * the user edit them, and writes them back when OK is clicked. The settings are four folder paths,
 * three check boxes and a list of library files. OnLoad reads the settings, while the browse, Add
 * and Remove handlers change only the controls, and OkButtonClick copies the control state back.
 * AddLibrary is used both by OnLoad and by the Add button, and it stores each row's full path in
 * its second column, where OkButtonClick reads it. The one exception is the Add button, which also
 * passes an added file to AppPaths.AddAssembly at once, whether or not OK is clicked later.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Security.Cryptography;

using System.Reflection;
using Elrora.Licensing;
using Rallador;

using System.Web.Services.Protocols;
using System.Security;

public class MainForm3 : System.Windows.Forms.Form
{
	/// <summary>
	/// Declared with new because it hides Form.CancelButton. InitializeComponent sets
	/// base.CancelButton to this button, so pressing Escape closes the dialog with
	/// DialogResult.Cancel.
	/// </summary>
	internal new System.Windows.Forms.Button CancelButton;
	internal Elrora.Windows.Forms.XPTabPage GeneralTab;
	internal System.Windows.Forms.TabControl MainTabControl;
	internal System.Windows.Forms.Button OkButton;
	internal System.Windows.Forms.HelpProvider Help;
	internal System.Windows.Forms.Label DescriptionLabel;
	internal System.Windows.Forms.Label NoteLabel;
	internal System.Windows.Forms.ImageList IconList;
	internal System.Windows.Forms.ColumnHeader NameColumn;
	internal System.Windows.Forms.ColumnHeader PathColumn;
	internal System.ComponentModel.IContainer Components;
	internal System.Windows.Forms.Button RemoveButton;
	internal System.Windows.Forms.ListView FileList;
	internal System.Windows.Forms.Button AddButton;
	internal System.Windows.Forms.OpenFileDialog OpenDialog;
	internal System.Windows.Forms.PictureBox SupportLinkIcon;
	internal System.Windows.Forms.LinkLabel SupportLink;
	internal Elrora.Windows.Forms.XPTabPage FilesTab;
	internal Elrora.Windows.Forms.XPGroupBox InfoGroup;
	internal System.Windows.Forms.Label FirstInfoLabel;
	internal System.Windows.Forms.Label SecondInfoLabel;
	internal System.Windows.Forms.Label ThirdInfoLabel;
	internal Elrora.Windows.Forms.XPTabPage PathsTab;
	internal Elrora.Windows.Forms.XPGroupBox OptionsGroup;
	internal Elrora.Windows.Forms.XPCheckBox ServerExceptionsCheck;
	internal Elrora.Windows.Forms.XPCheckBox ValidateClocksCheck;
	internal Elrora.Windows.Forms.XPGroupBox LinksGroup;
	internal System.Windows.Forms.LinkLabel ProjectLink;
	internal Elrora.Windows.Forms.XPCheckBox ClientExceptionsCheck;
	internal System.Windows.Forms.TextBox ReportFolderBox;
	internal System.Windows.Forms.Button KeyFolderBrowseButton;
	internal System.Windows.Forms.TextBox KeyFolderBox;
	internal System.Windows.Forms.Label KeyFolderLabel;
	internal System.Windows.Forms.TextBox TemplateFolderBox;
	internal System.Windows.Forms.Button TemplateFolderBrowseButton;
	internal System.Windows.Forms.Label TemplateFolderLabel;
	internal System.Windows.Forms.TextBox DataFolderBox;
	internal System.Windows.Forms.Label DataFolderLabel;
	internal System.Windows.Forms.Button DataFolderBrowseButton;
	internal System.Windows.Forms.Label ReportFolderLabel;
	internal System.Windows.Forms.Button ReportFolderBrowseButton;
	internal System.Windows.Forms.PictureBox ProjectLinkIcon;

	public MainForm3()
	{
		//
		// Required for Windows Form Designer support
		//
		this.InitializeComponent();
	}

	/// <summary>
	/// The tabs are added in the order General, Paths, Files, so 0, 1 and 2 select them in that
	/// order. The index can only be set after the parameterless constructor has built the tab
	/// control.
	/// </summary>
	public MainForm3(int tabIndex) : this()
	{
		MainTabControl.SelectedIndex = tabIndex;
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// Components owns IconList, because the image list is created with it as its container, so
		// disposing Components also frees the image list.
		if (disposing && Components != null)
		{
			Components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	internal void InitializeComponent()
	{
		this.Components = new System.ComponentModel.Container();
		this.MainTabControl = new System.Windows.Forms.TabControl();
		this.GeneralTab = new Elrora.Windows.Forms.XPTabPage();
		this.LinksGroup = new Elrora.Windows.Forms.XPGroupBox();
		this.ProjectLinkIcon = new System.Windows.Forms.PictureBox();
		this.ProjectLink = new System.Windows.Forms.LinkLabel();
		this.ClientExceptionsCheck = new Elrora.Windows.Forms.XPCheckBox();
		this.OptionsGroup = new Elrora.Windows.Forms.XPGroupBox();
		this.ServerExceptionsCheck = new Elrora.Windows.Forms.XPCheckBox();
		this.ValidateClocksCheck = new Elrora.Windows.Forms.XPCheckBox();
		this.PathsTab = new Elrora.Windows.Forms.XPTabPage();
		this.ReportFolderBox = new System.Windows.Forms.TextBox();
		this.KeyFolderBrowseButton = new System.Windows.Forms.Button();
		this.KeyFolderBox = new System.Windows.Forms.TextBox();
		this.KeyFolderLabel = new System.Windows.Forms.Label();
		this.TemplateFolderBox = new System.Windows.Forms.TextBox();
		this.TemplateFolderBrowseButton = new System.Windows.Forms.Button();
		this.TemplateFolderLabel = new System.Windows.Forms.Label();
		this.DataFolderBox = new System.Windows.Forms.TextBox();
		this.DataFolderLabel = new System.Windows.Forms.Label();
		this.DataFolderBrowseButton = new System.Windows.Forms.Button();
		this.ReportFolderLabel = new System.Windows.Forms.Label();
		this.ReportFolderBrowseButton = new System.Windows.Forms.Button();
		this.FilesTab = new Elrora.Windows.Forms.XPTabPage();
		this.SupportLinkIcon = new System.Windows.Forms.PictureBox();
		this.SupportLink = new System.Windows.Forms.LinkLabel();
		this.RemoveButton = new System.Windows.Forms.Button();
		this.FileList = new System.Windows.Forms.ListView();
		this.NameColumn = new System.Windows.Forms.ColumnHeader();
		this.PathColumn = new System.Windows.Forms.ColumnHeader();
		this.IconList = new System.Windows.Forms.ImageList(this.Components);
		this.DescriptionLabel = new System.Windows.Forms.Label();
		this.NoteLabel = new System.Windows.Forms.Label();
		this.AddButton = new System.Windows.Forms.Button();
		this.CancelButton = new System.Windows.Forms.Button();
		this.OkButton = new System.Windows.Forms.Button();
		this.Help = new System.Windows.Forms.HelpProvider();
		this.OpenDialog = new System.Windows.Forms.OpenFileDialog();
		this.InfoGroup = new Elrora.Windows.Forms.XPGroupBox();
		this.FirstInfoLabel = new System.Windows.Forms.Label();
		this.SecondInfoLabel = new System.Windows.Forms.Label();
		this.ThirdInfoLabel = new System.Windows.Forms.Label();
		this.MainTabControl.SuspendLayout();
		this.GeneralTab.SuspendLayout();
		this.LinksGroup.SuspendLayout();
		this.OptionsGroup.SuspendLayout();
		this.PathsTab.SuspendLayout();
		this.FilesTab.SuspendLayout();
		this.InfoGroup.SuspendLayout();
		this.SuspendLayout();
		// 
		// MainTabControl
		// 
		this.MainTabControl.Controls.Add(this.GeneralTab);
		this.MainTabControl.Controls.Add(this.PathsTab);
		this.MainTabControl.Controls.Add(this.FilesTab);
		this.MainTabControl.Location = new System.Drawing.Point(8, 8);
		this.MainTabControl.Name = StringDecryptor.Decrypt("\u0005.;8)");
		this.MainTabControl.SelectedIndex = 0;
		this.MainTabControl.Size = new System.Drawing.Size(456, 336);
		this.MainTabControl.TabIndex = 0;
		// 
		// GeneralTab
		// 
		this.GeneralTab.Controls.Add(this.LinksGroup);
		this.GeneralTab.Controls.Add(this.OptionsGroup);
		this.GeneralTab.Location = new System.Drawing.Point(4, 22);
		this.GeneralTab.Name = StringDecryptor.Decrypt("\u0005=?4?(;6\u000E;8");
		this.GeneralTab.Size = new System.Drawing.Size(448, 310);
		this.GeneralTab.TabIndex = 0;
		this.GeneralTab.Text = StringDecryptor.Decrypt("\u001D?4?(;6");
		// 
		// LinksGroup
		// 
		this.LinksGroup.Controls.Add(this.ProjectLinkIcon);
		this.LinksGroup.Controls.Add(this.ProjectLink);
		this.LinksGroup.Controls.Add(this.ClientExceptionsCheck);
		this.LinksGroup.Location = new System.Drawing.Point(16, 136);
		this.LinksGroup.Name = "ly";
		this.LinksGroup.Size = new System.Drawing.Size(416, 112);
		this.LinksGroup.TabIndex = 6;
		this.LinksGroup.TabStop = false;
		this.LinksGroup.Text = StringDecryptor.Decrypt("\u001639?4)?");
		// 
		// ProjectLinkIcon
		// 
		this.ProjectLinkIcon.BackColor = System.Drawing.Color.Transparent;
		this.ProjectLinkIcon.Location = new System.Drawing.Point(32, 48);
		this.ProjectLinkIcon.Name = StringDecryptor.Decrypt("\u00056341\u0013954");
		this.ProjectLinkIcon.Size = new System.Drawing.Size(16, 16);
		this.ProjectLinkIcon.TabIndex = 5;
		this.ProjectLinkIcon.TabStop = false;
		// 
		// ProjectLink
		// 
		this.ProjectLink.BackColor = System.Drawing.Color.Transparent;
		this.ProjectLink.LinkArea = new System.Windows.Forms.LinkArea(40, 6);
		this.ProjectLink.Location = new System.Drawing.Point(48, 48);
		this.ProjectLink.Name = StringDecryptor.Decrypt("\u0005)?(,?()\u0016341");
		this.ProjectLink.Size = new System.Drawing.Size(280, 16);
		this.ProjectLink.TabIndex = 3;
		this.ProjectLink.TabStop = true;
		this.ProjectLink.Text = "Download new licenses and check for updates";
		this.ProjectLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// ClientExceptionsCheck
		// 
		this.ClientExceptionsCheck.Location = new System.Drawing.Point(16, 24);
		this.ClientExceptionsCheck.Name = StringDecryptor.Decrypt("\u0005;/.5\u0008?=3).?(");
		this.ClientExceptionsCheck.Size = new System.Drawing.Size(320, 24);
		this.ClientExceptionsCheck.TabIndex = 2;
		this.ClientExceptionsCheck.Text = "Report exceptions generated by client applications";
		// 
		// OptionsGroup
		// 
		this.OptionsGroup.Controls.Add(this.ServerExceptionsCheck);
		this.OptionsGroup.Controls.Add(this.ValidateClocksCheck);
		this.OptionsGroup.Location = new System.Drawing.Point(16, 16);
		this.OptionsGroup.Name = "lv";
		this.OptionsGroup.Size = new System.Drawing.Size(416, 112);
		this.OptionsGroup.TabIndex = 5;
		this.OptionsGroup.TabStop = false;
		this.OptionsGroup.Text = StringDecryptor.Decrypt("\t.;(./*");
		// 
		// ServerExceptionsCheck
		// 
		this.ServerExceptionsCheck.Location = new System.Drawing.Point(16, 24);
		this.ServerExceptionsCheck.Name = StringDecryptor.Decrypt("\u0005)25-\t*6;)2\t9(??4");
		this.ServerExceptionsCheck.Size = new System.Drawing.Size(384, 24);
		this.ServerExceptionsCheck.TabIndex = 4;
		this.ServerExceptionsCheck.Text = "Report exceptions generated by license server applications";
		// 
		// ValidateClocksCheck
		// 
		this.ValidateClocksCheck.Location = new System.Drawing.Point(16, 48);
		this.ValidateClocksCheck.Name = StringDecryptor.Decrypt("\u000592?91\u0014?-\u000C?()354");
		this.ValidateClocksCheck.Size = new System.Drawing.Size(320, 24);
		this.ValidateClocksCheck.TabIndex = 2;
		this.ValidateClocksCheck.Text = "Validate client system clocks";
		// 
		// PathsTab
		// 
		this.PathsTab.Controls.Add(this.ReportFolderBox);
		this.PathsTab.Controls.Add(this.KeyFolderBrowseButton);
		this.PathsTab.Controls.Add(this.KeyFolderBox);
		this.PathsTab.Controls.Add(this.KeyFolderLabel);
		this.PathsTab.Controls.Add(this.TemplateFolderBox);
		this.PathsTab.Controls.Add(this.TemplateFolderBrowseButton);
		this.PathsTab.Controls.Add(this.TemplateFolderLabel);
		this.PathsTab.Controls.Add(this.DataFolderBox);
		this.PathsTab.Controls.Add(this.DataFolderLabel);
		this.PathsTab.Controls.Add(this.DataFolderBrowseButton);
		this.PathsTab.Controls.Add(this.ReportFolderLabel);
		this.PathsTab.Controls.Add(this.ReportFolderBrowseButton);
		this.PathsTab.Location = new System.Drawing.Point(4, 22);
		this.PathsTab.Name = StringDecryptor.Decrypt("\u0005<56>?()\u000E;8");
		this.PathsTab.Size = new System.Drawing.Size(448, 310);
		this.PathsTab.TabIndex = 2;
		this.PathsTab.Text = StringDecryptor.Decrypt("\u001C56>?()");
		// 
		// ReportFolderBox
		// 
		this.ReportFolderBox.Location = new System.Drawing.Point(80, 120);
		this.ReportFolderBox.Name = StringDecryptor.Decrypt("\u00058;91/*\u001C56>?(");
		this.ReportFolderBox.ReadOnly = true;
		this.ReportFolderBox.Size = new System.Drawing.Size(320, 20);
		this.ReportFolderBox.TabIndex = 17;
		this.ReportFolderBox.Text = "";
		// 
		// KeyFolderBrowseButton
		// 
		this.KeyFolderBrowseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.KeyFolderBrowseButton.Location = new System.Drawing.Point(408, 21);
		this.KeyFolderBrowseButton.Name = StringDecryptor.Decrypt("\u00051?#\u0018(5-)?");
		this.KeyFolderBrowseButton.Size = new System.Drawing.Size(24, 23);
		this.KeyFolderBrowseButton.TabIndex = 11;
		this.KeyFolderBrowseButton.Text = StringDecryptor.Decrypt("ttt");
		this.KeyFolderBrowseButton.Click += new System.EventHandler(this.KeyFolderBrowseButtonClick);
		// 
		// KeyFolderBox
		// 
		this.KeyFolderBox.Location = new System.Drawing.Point(80, 24);
		this.KeyFolderBox.Name = StringDecryptor.Decrypt("\u00051?#\u001C56>?(");
		this.KeyFolderBox.ReadOnly = true;
		this.KeyFolderBox.Size = new System.Drawing.Size(320, 20);
		this.KeyFolderBox.TabIndex = 10;
		this.KeyFolderBox.Text = "";
		// 
		// KeyFolderLabel
		// 
		this.KeyFolderLabel.BackColor = System.Drawing.Color.Transparent;
		this.KeyFolderLabel.Location = new System.Drawing.Point(16, 24);
		this.KeyFolderLabel.Name = "me";
		this.KeyFolderLabel.TabIndex = 9;
		this.KeyFolderLabel.Text = StringDecryptor.Decrypt("|\u0011?#)");
		this.KeyFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// TemplateFolderBox
		// 
		this.TemplateFolderBox.Location = new System.Drawing.Point(80, 56);
		this.TemplateFolderBox.Name = StringDecryptor.Decrypt("\u0005.?7*6;.?\u001C56>?(");
		this.TemplateFolderBox.ReadOnly = true;
		this.TemplateFolderBox.Size = new System.Drawing.Size(320, 20);
		this.TemplateFolderBox.TabIndex = 13;
		this.TemplateFolderBox.Text = "";
		// 
		// TemplateFolderBrowseButton
		// 
		this.TemplateFolderBrowseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.TemplateFolderBrowseButton.Location = new System.Drawing.Point(408, 53);
		this.TemplateFolderBrowseButton.Name = StringDecryptor.Decrypt("\u0005.?7*6;.?\u0018(5-)?");
		this.TemplateFolderBrowseButton.Size = new System.Drawing.Size(24, 23);
		this.TemplateFolderBrowseButton.TabIndex = 14;
		this.TemplateFolderBrowseButton.Text = StringDecryptor.Decrypt("ttt");
		this.TemplateFolderBrowseButton.Click += new System.EventHandler(this.TemplateFolderBrowseButtonClick);
		// 
		// TemplateFolderLabel
		// 
		this.TemplateFolderLabel.BackColor = System.Drawing.Color.Transparent;
		this.TemplateFolderLabel.Location = new System.Drawing.Point(16, 56);
		this.TemplateFolderLabel.Name = "mh";
		this.TemplateFolderLabel.TabIndex = 12;
		this.TemplateFolderLabel.Text = StringDecryptor.Decrypt("|\u000E?7*6;.?)");
		this.TemplateFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// DataFolderBox
		// 
		this.DataFolderBox.Location = new System.Drawing.Point(80, 88);
		this.DataFolderBox.Name = StringDecryptor.Decrypt("\u0005);,?\u000E5\u001C56>?(");
		this.DataFolderBox.ReadOnly = true;
		this.DataFolderBox.Size = new System.Drawing.Size(320, 20);
		this.DataFolderBox.TabIndex = 18;
		this.DataFolderBox.Text = "";
		// 
		// DataFolderLabel
		// 
		this.DataFolderLabel.BackColor = System.Drawing.Color.Transparent;
		this.DataFolderLabel.Location = new System.Drawing.Point(16, 88);
		this.DataFolderLabel.Name = "mj";
		this.DataFolderLabel.TabIndex = 15;
		this.DataFolderLabel.Text = StringDecryptor.Decrypt("|\t;,?z\u000E5");
		this.DataFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// DataFolderBrowseButton
		// 
		this.DataFolderBrowseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.DataFolderBrowseButton.Location = new System.Drawing.Point(408, 85);
		this.DataFolderBrowseButton.Name = StringDecryptor.Decrypt("\u0005);,?\u000E5\u0018(5-)?");
		this.DataFolderBrowseButton.Size = new System.Drawing.Size(24, 23);
		this.DataFolderBrowseButton.TabIndex = 20;
		this.DataFolderBrowseButton.Text = StringDecryptor.Decrypt("ttt");
		this.DataFolderBrowseButton.Click += new System.EventHandler(this.DataFolderBrowseButtonClick);
		// 
		// ReportFolderLabel
		// 
		this.ReportFolderLabel.BackColor = System.Drawing.Color.Transparent;
		this.ReportFolderLabel.Location = new System.Drawing.Point(16, 120);
		this.ReportFolderLabel.Name = "ml";
		this.ReportFolderLabel.TabIndex = 16;
		this.ReportFolderLabel.Text = StringDecryptor.Decrypt("|\u0018;91/*");
		this.ReportFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// ReportFolderBrowseButton
		// 
		this.ReportFolderBrowseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.ReportFolderBrowseButton.Location = new System.Drawing.Point(408, 117);
		this.ReportFolderBrowseButton.Name = StringDecryptor.Decrypt("\u00058(5-)?\u0018;91/*");
		this.ReportFolderBrowseButton.Size = new System.Drawing.Size(24, 23);
		this.ReportFolderBrowseButton.TabIndex = 19;
		this.ReportFolderBrowseButton.Text = StringDecryptor.Decrypt("ttt");
		this.ReportFolderBrowseButton.Click += new System.EventHandler(this.ReportFolderBrowseButtonClick);
		// 
		// FilesTab
		// 
		this.FilesTab.Controls.Add(this.SupportLinkIcon);
		this.FilesTab.Controls.Add(this.SupportLink);
		this.FilesTab.Controls.Add(this.RemoveButton);
		this.FilesTab.Controls.Add(this.FileList);
		this.FilesTab.Controls.Add(this.DescriptionLabel);
		this.FilesTab.Controls.Add(this.NoteLabel);
		this.FilesTab.Controls.Add(this.AddButton);
		this.FilesTab.Location = new System.Drawing.Point(4, 22);
		this.FilesTab.Name = StringDecryptor.Decrypt("\u00056373.\n(5,3>?()\u000E;8");
		this.FilesTab.Size = new System.Drawing.Size(448, 310);
		this.FilesTab.TabIndex = 1;
		this.FilesTab.Text = "";
		// 
		// SupportLinkIcon
		// 
		this.SupportLinkIcon.BackColor = System.Drawing.Color.Transparent;
		this.SupportLinkIcon.Location = new System.Drawing.Point(16, 232);
		this.SupportLinkIcon.Name = StringDecryptor.Decrypt("\u00056341\u0013954h");
		this.SupportLinkIcon.Size = new System.Drawing.Size(16, 16);
		this.SupportLinkIcon.TabIndex = 6;
		this.SupportLinkIcon.TabStop = false;
		// 
		// SupportLink
		// 
		this.SupportLink.BackColor = System.Drawing.Color.Transparent;
		this.SupportLink.LinkArea = new System.Windows.Forms.LinkArea(40, 6);
		this.SupportLink.Location = new System.Drawing.Point(36, 232);
		this.SupportLink.Name = StringDecryptor.Decrypt("\u00056373.)\u0016341");
		this.SupportLink.Size = new System.Drawing.Size(280, 16);
		this.SupportLink.TabIndex = 3;
		this.SupportLink.TabStop = true;
		this.SupportLink.Text = "Continuously check the selected licenses for revocation";
		this.SupportLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.SupportLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SupportLinkClicked);
		// 
		// RemoveButton
		// 
		this.RemoveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.RemoveButton.Location = new System.Drawing.Point(376, 168);
		this.RemoveButton.Name = StringDecryptor.Decrypt("\u0005(?75,?\n(5,3>?(");
		this.RemoveButton.Size = new System.Drawing.Size(56, 23);
		this.RemoveButton.TabIndex = 2;
		this.RemoveButton.Text = StringDecryptor.Decrypt("|\u0008?75,?");
		this.RemoveButton.Click += new System.EventHandler(this.RemoveButtonClick);
		// 
		// FileList
		// 
		this.FileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																			 this.NameColumn,
																			 this.PathColumn});
		this.FileList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.FileList.Location = new System.Drawing.Point(16, 64);
		this.FileList.MultiSelect = false;
		this.FileList.Name = StringDecryptor.Decrypt("\u0005*(5,3>?(\u00163).");
		this.FileList.Size = new System.Drawing.Size(416, 96);
		this.FileList.SmallImageList = this.IconList;
		this.FileList.TabIndex = 0;
		this.FileList.View = System.Windows.Forms.View.Details;
		// 
		// NameColumn
		// 
		this.NameColumn.Text = StringDecryptor.Decrypt("\n(5,3>?(");
		this.NameColumn.Width = 172;
		// 
		// PathColumn
		// 
		this.PathColumn.Text = StringDecryptor.Decrypt("\n;.2");
		this.PathColumn.Width = 240;
		// 
		// IconList
		// 
		this.IconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		this.IconList.ImageSize = new System.Drawing.Size(16, 16);
		this.IconList.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// DescriptionLabel
		// 
		this.DescriptionLabel.BackColor = System.Drawing.Color.Transparent;
		this.DescriptionLabel.Location = new System.Drawing.Point(16, 16);
		this.DescriptionLabel.Name = "ld";
		this.DescriptionLabel.Size = new System.Drawing.Size(416, 48);
		this.DescriptionLabel.TabIndex = 0;
		this.DescriptionLabel.Text = "";
		// 
		// NoteLabel
		// 
		this.NoteLabel.BackColor = System.Drawing.Color.Transparent;
		this.NoteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.NoteLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
		this.NoteLabel.Location = new System.Drawing.Point(16, 248);
		this.NoteLabel.Name = "le";
		this.NoteLabel.Size = new System.Drawing.Size(416, 48);
		this.NoteLabel.TabIndex = 0;
		this.NoteLabel.Text = "";
		this.NoteLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
		// 
		// AddButton
		// 
		this.AddButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.AddButton.Location = new System.Drawing.Point(312, 168);
		this.AddButton.Name = StringDecryptor.Decrypt("\u0005;>>\n(5,3>?(");
		this.AddButton.Size = new System.Drawing.Size(56, 23);
		this.AddButton.TabIndex = 1;
		this.AddButton.Text = StringDecryptor.Decrypt("|\u001B>>");
		this.AddButton.Click += new System.EventHandler(this.AddButtonClick);
		// 
		// CancelButton
		// 
		this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.CancelButton.Location = new System.Drawing.Point(392, 352);
		this.CancelButton.Name = StringDecryptor.Decrypt("\u00059;49?6");
		this.CancelButton.Size = new System.Drawing.Size(72, 23);
		this.CancelButton.TabIndex = 1;
		this.CancelButton.Text = StringDecryptor.Decrypt("|\u0019;49?6");
		// 
		// OkButton
		// 
		this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.OkButton.Location = new System.Drawing.Point(312, 352);
		this.OkButton.Name = StringDecryptor.Decrypt("\u000551");
		this.OkButton.Size = new System.Drawing.Size(72, 23);
		this.OkButton.TabIndex = 0;
		this.OkButton.Text = StringDecryptor.Decrypt("\u0015|\u0011");
		this.OkButton.Click += new System.EventHandler(this.OkButtonClick);
		// 
		// OpenDialog
		// 
		this.OpenDialog.DefaultExt = StringDecryptor.Decrypt(">66");
		this.OpenDialog.Filter = "License Files (*.dll)|*.dll|All Files (*.*)|*.*";
		this.OpenDialog.Title = "Select Product License";
		// 
		// InfoGroup
		// 
		this.InfoGroup.Controls.Add(this.FirstInfoLabel);
		this.InfoGroup.Controls.Add(this.SecondInfoLabel);
		this.InfoGroup.Controls.Add(this.ThirdInfoLabel);
		this.InfoGroup.Location = new System.Drawing.Point(16, 16);
		this.InfoGroup.Name = StringDecryptor.Decrypt("\u0005<56>?()\u001D(5/*");
		this.InfoGroup.Size = new System.Drawing.Size(416, 128);
		this.InfoGroup.TabIndex = 5;
		this.InfoGroup.TabStop = false;
		// 
		// FirstInfoLabel
		// 
		this.FirstInfoLabel.BackColor = System.Drawing.Color.Transparent;
		this.FirstInfoLabel.Location = new System.Drawing.Point(16, 24);
		this.FirstInfoLabel.Name = StringDecryptor.Decrypt("\u00051?#\u0016;8?6");
		this.FirstInfoLabel.TabIndex = 0;
		this.FirstInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// SecondInfoLabel
		// 
		this.SecondInfoLabel.BackColor = System.Drawing.Color.Transparent;
		this.SecondInfoLabel.Location = new System.Drawing.Point(16, 56);
		this.SecondInfoLabel.Name = StringDecryptor.Decrypt("\u0005.?7*6;.?\u0016;8?6");
		this.SecondInfoLabel.TabIndex = 3;
		this.SecondInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// ThirdInfoLabel
		// 
		this.ThirdInfoLabel.BackColor = System.Drawing.Color.Transparent;
		this.ThirdInfoLabel.Location = new System.Drawing.Point(16, 88);
		this.ThirdInfoLabel.Name = "lt";
		this.ThirdInfoLabel.TabIndex = 6;
		this.ThirdInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// MainForm3
		// 
		this.AcceptButton = this.OkButton;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		base.CancelButton = this.CancelButton;
		this.ClientSize = new System.Drawing.Size(472, 384);
		this.Controls.Add(this.CancelButton);
		this.Controls.Add(this.MainTabControl);
		this.Controls.Add(this.OkButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = StringDecryptor.Decrypt("\u0015*.354)\u001C5(7");
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = StringDecryptor.Decrypt("\u0015*.354)");
		this.MainTabControl.ResumeLayout(false);
		this.GeneralTab.ResumeLayout(false);
		this.LinksGroup.ResumeLayout(false);
		this.OptionsGroup.ResumeLayout(false);
		this.PathsTab.ResumeLayout(false);
		this.FilesTab.ResumeLayout(false);
		this.InfoGroup.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	/// <summary>
	/// base.OnLoad runs first, which raises the Load event before the controls are filled.
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		ProjectLinkIcon.Image = ImageStrip.Frame40();
		SupportLinkIcon.Image = ImageStrip.Frame40();
		
		KeyFolderBox.Text = AppPaths.KeyFolder;
		TemplateFolderBox.Text = AppPaths.TemplateFolder;
		DataFolderBox.Text = AppPaths.DataFolder;
		ReportFolderBox.Text = AppPaths.ReportFolder;

		ServerExceptionsCheck.Checked = AppPaths.AllowTrial;
		ClientExceptionsCheck.Checked = AppPaths.ShowReminders;
		ValidateClocksCheck.Checked = AppPaths.AllowOffline;

		// The sheet must be split into 16x16 images before AddLibrary runs, because every row it
		// adds uses image index 47 from this list.
		IconList.Images.AddStrip(ImageStrip.GetSheet());
		foreach(string library in AppPaths.AssemblyList)
			this.AddLibrary(library);
	}

	/// <summary>
	/// Runs before the dialog closes, because the button's DialogResult is OK. A folder is written
	/// only when its text differs, ignoring case. For example, "C:\Keys" and "c:\keys" compare
	/// equal, so that change is not stored. Each flag is written only when it differs from the
	/// stored value.
	/// </summary>
	internal void OkButtonClick(object sender, EventArgs e)
	{
		if(String.Compare(KeyFolderBox.Text, AppPaths.KeyFolder, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
			AppPaths.KeyFolder = KeyFolderBox.Text;

		if(String.Compare(TemplateFolderBox.Text, AppPaths.TemplateFolder, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
			AppPaths.TemplateFolder = TemplateFolderBox.Text;

		if(String.Compare(DataFolderBox.Text, AppPaths.DataFolder, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
			AppPaths.DataFolder = DataFolderBox.Text;

		if(String.Compare(ReportFolderBox.Text, AppPaths.ReportFolder, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
			AppPaths.ReportFolder = ReportFolderBox.Text;


		if(AppPaths.ShowReminders != ClientExceptionsCheck.Checked)
			AppPaths.ShowReminders = ClientExceptionsCheck.Checked;

		if(AppPaths.AllowTrial != ServerExceptionsCheck.Checked)
			AppPaths.AllowTrial = ServerExceptionsCheck.Checked;

		if(AppPaths.AllowOffline != ValidateClocksCheck.Checked)
			AppPaths.AllowOffline = ValidateClocksCheck.Checked;


		// Rebuilds the whole list in row order from column 1, which holds the full path. An empty
		// list stores a zero-length array, which replaces any earlier list.
		string[] libraries = new string[FileList.Items.Count];

		for(int index = 0; index < FileList.Items.Count; index++)
		{
			libraries[index] = FileList.Items[index].SubItems[1].Text;
		}

		AppPaths.AssemblyList = libraries;
	}

	internal void ProjectLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
	{
		System.Diagnostics.Process.Start("http://www.vendor.example/buy_oem.html");
	}

	internal void SupportLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
	{
		System.Diagnostics.Process.Start("http://www.vendor.example/knowledgebase/kb.cfm?Category=3&ID=3");
	}

	/// <summary>
	/// The prompt is rooted at the desktop. A null or empty result, such as when the prompt is
	/// cancelled, leaves the box unchanged. The boxes are read-only, so this prompt is the only way
	/// to change the folder.
	/// </summary>
	internal void KeyFolderBrowseButtonClick(object sender, EventArgs e)
	{
		string folder = Elrora.Windows.Forms.BrowseForFolderPrompt.Show(this, Elrora.Windows.Forms.FolderBrowserFolder.Desktop, "\u0652 e⽁p⼁w₁६ᦉᖩڭ橵㟼ῧ");
		if(folder != null && folder.Length > 0)
		{
			KeyFolderBox.Text = folder;
		}
	}

	/// <summary>
	/// Same pattern as the key folder: only a non-empty result replaces the box text.
	/// </summary>
	internal void TemplateFolderBrowseButtonClick(object sender, EventArgs e)
	{
		string folder = Elrora.Windows.Forms.BrowseForFolderPrompt.Show(this, Elrora.Windows.Forms.FolderBrowserFolder.Desktop, "ʇ W⼁d⽁T」7Ẳᡗᅔڐ橡㟦὘");
		if(folder != null && folder.Length > 0)
		{
			TemplateFolderBox.Text = folder;
		}
	}

	internal void DataFolderBrowseButtonClick(object sender, EventArgs e)
	{
		string folder = Elrora.Windows.Forms.BrowseForFolderPrompt.Show(this, Elrora.Windows.Forms.FolderBrowserFolder.Desktop, "\u0652 e⼮a⼁b₁▣จ२᩠ن橨㟼῭");
		if(folder != null && folder.Length > 0)
		{
			DataFolderBox.Text = folder;
		}
	}

	/// <summary>
	/// Same pattern again, for the report folder box.
	/// </summary>
	internal void ReportFolderBrowseButtonClick(object sender, EventArgs e)
	{
		string folder = Elrora.Windows.Forms.BrowseForFolderPrompt.Show(this, Elrora.Windows.Forms.FolderBrowserFolder.Desktop, "\u0652 e⽀b₁捑⅔f‴∾╉");
		if(folder != null && folder.Length > 0)
		{
			ReportFolderBox.Text = folder;
		}
	}

	/// <summary>
	/// Returns true only when a row was added. It shows an error and returns false in three cases:
	/// a row already holds the same path (compared exactly and case-sensitively), the assembly has
	/// no concrete type assignable to Limit, or an exception is thrown.
	/// </summary>
	internal bool AddLibrary(string path)
	{
		System.Reflection.Assembly assembly;
		
		try
		{
			foreach(ListViewItem existing in FileList.Items)
			{
				if(existing.SubItems[1].Text == path)
				{
					MessageBox.Show(this, String.Format(System.Globalization.CultureInfo.InvariantCulture, StringDecryptor.Decrypt("!j'z2;)z;6(?;>#z8??4z(?=3).?(?>z;)z;z*(5,3>?(t"), new object[] {path}), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}

			// LoadFrom loads the file into the current process. It stays loaded even if the type
			// check below rejects it. A missing file or a file that is not a valid assembly
			// throws, and the catch below handles it.
			assembly = Assembly.LoadFrom(path);
			bool hasLimit = false;
			// GetTypes can throw if some types fail to load. That exception is also reported
			// through the catch, so the file is then rejected.
			foreach(Type type in assembly.GetTypes())
			{
				if(typeof(Limit).IsAssignableFrom(type) && !type.IsAbstract)
				{
					hasLimit = true;
					break;
				}
			}

			if(!hasLimit)
			{
				MessageBox.Show(this, String.Format(System.Globalization.CultureInfo.InvariantCulture, "The assembly '{0}' doesn't contain any activatable licenses and can not be loaded.", new object[] {assembly.GetName().Name}), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// The first column shows the assembly's simple name with image 47. The path subitem
			// becomes SubItems[1], the column that the duplicate check and OkButtonClick read.
			ListViewItem item = new ListViewItem(assembly.GetName().Name, 47);
			item.SubItems.Add(path);
			FileList.Items.Add(item);
			return true;
		}
		catch(Exception ex)
		{
			MessageBox.Show(this, String.Format(System.Globalization.CultureInfo.InvariantCulture, "There was an exception while trying to load the specified library:\r\n\n{0}", new object[] {ex.Message}), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		
		return false;
	}

	internal void AddButtonClick(object sender, EventArgs e)
	{
		// Because of short-circuiting, AddLibrary runs only after the file dialog returns OK.
		// AddAssembly runs only when a row was actually added.
		if(OpenDialog.ShowDialog(this) == DialogResult.OK && AddLibrary(OpenDialog.FileName))
			AppPaths.AddAssembly(OpenDialog.FileName);
	}

	/// <summary>
	/// The removal changes only the list. It reaches the settings only when OK rebuilds
	/// AssemblyList. MultiSelect is off, so at most one row is selected and index 0 is that row.
	/// </summary>
	internal void RemoveButtonClick(object sender, EventArgs e)
	{
		if(FileList.SelectedItems.Count == 0)
			return;

		if(MessageBox.Show(this, "Do you really want to remove this item from the manager?", StringDecryptor.Decrypt("\u001954<3(7"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			FileList.Items.Remove(FileList.SelectedItems[0]);
	}
}
