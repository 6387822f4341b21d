using System;
using System.Windows.Forms;

public partial class MainForm2 : Form {
  internal Infragistics.Win.UltraWinDock.UltraDockManager DockManager;
  internal Infragistics.Win.UltraWinDock.UnpinnedTabArea LeftUnpinnedTabArea;
  internal Infragistics.Win.UltraWinDock.UnpinnedTabArea RightUnpinnedTabArea;
  internal Infragistics.Win.UltraWinDock.UnpinnedTabArea TopUnpinnedTabArea;
  internal Infragistics.Win.UltraWinDock.UnpinnedTabArea BottomUnpinnedTabArea;
  internal Infragistics.Win.UltraWinDock.AutoHideControl AutoHideControl;
  internal Panel DocumentPanel;
  internal Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager TabbedMdiManager;
  internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager MainToolbarsManager;
  internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea LeftToolbarDockArea;
  internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea RightToolbarDockArea;
  internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea TopToolbarDockArea;
  internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea BottomToolbarDockArea;
  internal Infragistics.Win.UltraWinStatusBar.UltraStatusBar StatusBar;
  internal PropertyGrid PropertyGrid;
  internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager SecondaryToolbarsManager;
  internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea SecondaryLeftDockArea;
  internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea SecondaryRightDockArea;
  internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea SecondaryTopDockArea;
  internal Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea SecondaryBottomDockArea;
  internal Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ExplorerBar;
  internal Infragistics.Win.UltraWinDock.DockableWindow PropertyGridPane;
  internal Infragistics.Win.UltraWinDock.DockableWindow ExplorerPane;
  internal Infragistics.Win.UltraWinDock.DockableWindow DocumentPane;
  internal Infragistics.Win.UltraWinDock.WindowDockingArea LeftDockingArea;
  internal Infragistics.Win.UltraWinDock.WindowDockingArea PropertyGridDockArea;
  internal Infragistics.Win.UltraWinDock.WindowDockingArea RightDockingArea;
  internal Infragistics.Win.UltraWinDock.WindowDockingArea TopDockingArea;
  internal OpenFileDialog OpenFileDialog;
  internal SaveFileDialog SaveFileDialog;
  internal System.Windows.Forms.Timer RefreshTimer;
  internal Infragistics.Win.UltraWinDock.WindowDockingArea DocumentDockArea;
  internal Infragistics.Win.UltraWinDock.WindowDockingArea ExplorerDockArea;
  internal WebBrowserHost ComObjectHost;
  internal System.ComponentModel.IContainer Components;

  #region Windows Form Designer generated code

  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  internal void InitializeComponents() {
    this.Components = new System.ComponentModel.Container();
    Infragistics.Win.Appearance explorerBarAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup explorerGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem explorerItem1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
    Infragistics.Win.Appearance explorerItemAppearance1 = new Infragistics.Win.Appearance();
    System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm2));
    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem explorerItem2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
    Infragistics.Win.Appearance explorerItemAppearance2 = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem explorerItem3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
    Infragistics.Win.Appearance explorerItemAppearance3 = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem explorerItem4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
    Infragistics.Win.Appearance explorerItemAppearance4 = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem explorerItem5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
    Infragistics.Win.Appearance explorerItemAppearance5 = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup explorerGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem explorerItem6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
    Infragistics.Win.Appearance explorerItemAppearance6 = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup explorerGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem explorerItem7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
    Infragistics.Win.Appearance explorerItemAppearance7 = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem explorerItem8 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
    Infragistics.Win.Appearance explorerItemAppearance8 = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.UltraToolbar browserToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar(StringDecryptor.Decrypt("\t.;4>;(>"));
    Infragistics.Win.UltraWinToolbars.ButtonTool backTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0018;91"));
    Infragistics.Win.UltraWinToolbars.ButtonTool forwardTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001C5(-;(>"));
    Infragistics.Win.UltraWinToolbars.ButtonTool stopTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t.5*"));
    Infragistics.Win.UltraWinToolbars.ButtonTool refreshTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0008?<(?)2"));
    Infragistics.Win.UltraWinToolbars.ButtonTool printTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\n(34."));
    Infragistics.Win.UltraWinToolbars.ButtonTool popOutTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool backRootTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0018;91"));
    Infragistics.Win.Appearance backAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool forwardRootTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001C5(-;(>"));
    Infragistics.Win.Appearance forwardAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool stopRootTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t.5*"));
    Infragistics.Win.Appearance stopAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool refreshRootTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0008?<(?)2"));
    Infragistics.Win.Appearance refreshAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool printRootTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\n(34."));
    Infragistics.Win.Appearance printAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool popOutRootTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.Appearance popOutAppearance = new Infragistics.Win.Appearance();
    // An empty pane id pads to 32 zeros, which reads as Guid.Empty.
    Infragistics.Win.UltraWinDock.DockAreaPane explorerDockAreaPane = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid(StringDecryptor.Decrypt("").PadLeft(32, '0')));
    Infragistics.Win.UltraWinDock.DockableControlPane explorerControlPane = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid(StringDecryptor.Decrypt("").PadLeft(32, '0')), new System.Guid(StringDecryptor.Decrypt("?hiil8?<wmlbcwnjbmw8>cjw89nn9mohnkli")), -1, new System.Guid(StringDecryptor.Decrypt("").PadLeft(32, '0')), 0);
    Infragistics.Win.UltraWinDock.DockAreaPane documentDockAreaPane = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid(StringDecryptor.Decrypt("").PadLeft(32, '0')));
    Infragistics.Win.UltraWinDock.DockableControlPane documentControlPane = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid(StringDecryptor.Decrypt("").PadLeft(32, '0')), new System.Guid(StringDecryptor.Decrypt("").PadLeft(32, '0')), -1, new System.Guid(StringDecryptor.Decrypt("").PadLeft(32, '0')), 0);
    Infragistics.Win.UltraWinDock.DockAreaPane floatingDockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.Floating, new System.Guid(StringDecryptor.Decrypt("").PadLeft(32, '0')));
    Infragistics.Win.UltraWinDock.DockAreaPane floatingDockAreaPane2 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.Floating, new System.Guid(StringDecryptor.Decrypt("hcikcihbw>b>hwn;<<w;h9hwil?bb9j>>jci")));
    Infragistics.Win.UltraWinDock.DockAreaPane propertyGridDockAreaPane = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedBottom, new System.Guid(StringDecryptor.Decrypt("kb?mlo9iwkbkhwn>n?wci<8womobbhn<mcm9")));
    Infragistics.Win.UltraWinDock.DockableControlPane propertyGridControlPane = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid(StringDecryptor.Decrypt("").PadLeft(32, '0')), new System.Guid(StringDecryptor.Decrypt("hcikcihbw>b>hwn;<<w;h9hwil?bb9j>>jci")), -1, new System.Guid(StringDecryptor.Decrypt("kb?mlo9iwkbkhwn>n?wci<8womobbhn<mcm9")), 0);
    Infragistics.Win.UltraWinDock.DockAreaPane floatingDockAreaPane3 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.Floating, new System.Guid(StringDecryptor.Decrypt("?hiil8?<wmlbcwnjbmw8>cjw89nn9mohnkli")));
    Infragistics.Win.UltraWinStatusBar.UltraStatusPanel statusTextPanel = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
    Infragistics.Win.UltraWinStatusBar.UltraStatusPanel progressPanel = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
    Infragistics.Win.UltraWinStatusBar.UltraStatusPanel imagePanel = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
    Infragistics.Win.Appearance imagePanelAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.UltraToolbar mainMenuBar = new Infragistics.Win.UltraWinToolbars.UltraToolbar(StringDecryptor.Decrypt("\u0017;34\u0017?4/"));
    Infragistics.Win.UltraWinToolbars.PopupMenuTool mainMenuFile = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(StringDecryptor.Decrypt("\u001C36?"));
    Infragistics.Win.UltraWinToolbars.PopupMenuTool mainMenuView = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(StringDecryptor.Decrypt("\u000C3?-"));
    Infragistics.Win.UltraWinToolbars.PopupMenuTool mainMenuTools = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(StringDecryptor.Decrypt("\u000E556)"));
    Infragistics.Win.UltraWinToolbars.PopupMenuTool mainMenuWindows = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(StringDecryptor.Decrypt("\r34>5-)"));
    Infragistics.Win.UltraWinToolbars.PopupMenuTool mainMenuHelp = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(StringDecryptor.Decrypt("\u0012?6*"));
    Infragistics.Win.UltraWinToolbars.UltraToolbar standardToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar(StringDecryptor.Decrypt("\t.;4>;(>"));
    Infragistics.Win.UltraWinToolbars.ButtonTool standardNew = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0014?-"));
    Infragistics.Win.UltraWinToolbars.ButtonTool standardItem2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool standardOpen = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0015*?4"));
    Infragistics.Win.UltraWinToolbars.ButtonTool standardSave = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t;,?"));
    Infragistics.Win.UltraWinToolbars.ButtonTool standardSaveAll = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t;,?z\u001B66"));
    Infragistics.Win.UltraWinToolbars.UltraToolbar helpToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar(StringDecryptor.Decrypt("\u0012?6*"));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpBarLaunch = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001954.?4.)"));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpBarItem2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpBarBuyNow = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0018/#z\u00145-"));
    Infragistics.Win.UltraWinToolbars.PopupMenuTool fileMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(StringDecryptor.Decrypt("\u001C36?"));
    Infragistics.Win.UltraWinToolbars.ButtonTool fileMenuNew = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0014?-"));
    Infragistics.Win.UltraWinToolbars.ButtonTool fileMenuItem2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool fileMenuOpen = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0015*?4"));
    Infragistics.Win.UltraWinToolbars.ButtonTool fileMenuSave = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t;,?"));
    Infragistics.Win.UltraWinToolbars.ButtonTool fileMenuItem5 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool fileMenuSaveAll = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t;,?z\u001B66"));
    Infragistics.Win.UltraWinToolbars.ButtonTool fileMenuClose = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001965)?"));
    Infragistics.Win.UltraWinToolbars.ButtonTool fileMenuCloseAll = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001965)?z\u001B66"));
    Infragistics.Win.UltraWinToolbars.ListTool fileMenuRecent = new Infragistics.Win.UltraWinToolbars.ListTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool fileMenuExit = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001F\"3."));
    Infragistics.Win.UltraWinToolbars.ButtonTool exitTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001F\"3."));
    Infragistics.Win.UltraWinToolbars.PopupMenuTool toolsMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(StringDecryptor.Decrypt("\u000E556)"));
    Infragistics.Win.UltraWinToolbars.ButtonTool toolsMenuItem1 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool toolsMenuWizard = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t?./*z\r3 ;(>"));
    Infragistics.Win.UltraWinToolbars.ButtonTool toolsMenuItem3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool toolsMenuKeyManager = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0011?#z\u0017;4;=?("));
    Infragistics.Win.UltraWinToolbars.ButtonTool toolsMenuOptions = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0015*.354)"));
    Infragistics.Win.UltraWinToolbars.PopupMenuTool windowsMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(StringDecryptor.Decrypt("\r34>5-)"));
    Infragistics.Win.UltraWinToolbars.MdiWindowListTool windowsMenuList = new Infragistics.Win.UltraWinToolbars.MdiWindowListTool(StringDecryptor.Decrypt("\r34>5-\u00163)."));
    Infragistics.Win.UltraWinToolbars.PopupMenuTool helpMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(StringDecryptor.Decrypt("\u0012?6*"));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpMenuLaunch = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001954.?4.)"));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpMenuDocumentPane = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001954.?\".z\u0012?6*"));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpMenuHomePage = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t/**5(.z\u00154634?"));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpMenuItem4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpMenuItem5 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpMenuItem6 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpMenuBuyNow = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0018/#z\u00145-"));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpMenuItem8 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpMenuItem9 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool homePageTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t/**5(.z\u00154634?"));
    Infragistics.Win.UltraWinToolbars.ButtonTool launchTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001954.?4.)"));
    Infragistics.Win.Appearance launchAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool helpTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.Appearance helpTool1Appearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool helpTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.MdiWindowListTool windowListTool = new Infragistics.Win.UltraWinToolbars.MdiWindowListTool(StringDecryptor.Decrypt("\r34>5-\u00163)."));
    Infragistics.Win.UltraWinToolbars.ButtonTool toolsTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.Appearance toolsTool1Appearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool wizardTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t?./*z\r3 ;(>"));
    Infragistics.Win.Appearance wizardAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool keyManagerTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0011?#z\u0017;4;=?("));
    Infragistics.Win.Appearance keyManagerAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool newTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0014?-"));
    Infragistics.Win.Appearance newLargeAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.Appearance newSmallAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool fileTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.Appearance fileTool1Appearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool openTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0015*?4"));
    Infragistics.Win.Appearance openAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ListTool recentFilesTool = new Infragistics.Win.UltraWinToolbars.ListTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool saveTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t;,?"));
    Infragistics.Win.Appearance saveAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool fileTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool closeTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001965)?"));
    Infragistics.Win.UltraWinToolbars.ButtonTool closeAllTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001965)?z\u001B66"));
    Infragistics.Win.UltraWinToolbars.ButtonTool saveAllTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\t;,?z\u001B66"));
    Infragistics.Win.Appearance saveAllAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool optionsTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0015*.354)"));
    Infragistics.Win.Appearance optionsAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.PopupMenuTool viewMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(StringDecryptor.Decrypt("\u000C3?-"));
    Infragistics.Win.UltraWinToolbars.ButtonTool viewMenuExplorer = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001957754z\u000E;)1)"));
    Infragistics.Win.UltraWinToolbars.ButtonTool viewMenuDocument = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001954.?\".z\u0012?6*"));
    Infragistics.Win.UltraWinToolbars.ButtonTool viewMenuProperties = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\n(5*?(.3?)"));
    Infragistics.Win.UltraWinToolbars.ButtonTool explorerPaneTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001957754z\u000E;)1)"));
    Infragistics.Win.UltraWinToolbars.ButtonTool documentPaneTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u001954.?\".z\u0012?6*"));
    Infragistics.Win.Appearance documentPaneAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool propertiesPaneTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\n(5*?(.3?)"));
    Infragistics.Win.Appearance propertiesPaneAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool viewTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.Appearance helpTool3Appearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool buyNowTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt("\u0018/#z\u00145-"));
    Infragistics.Win.Appearance buyNowAppearance = new Infragistics.Win.Appearance();
    Infragistics.Win.UltraWinToolbars.ButtonTool toolsTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    Infragistics.Win.UltraWinToolbars.ButtonTool helpTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool(StringDecryptor.Decrypt(""));
    this.ExplorerBar = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
    this.DocumentPanel = new System.Windows.Forms.Panel();
    this.ComObjectHost = new WebBrowserHost();
    this.SecondaryLeftDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    this.SecondaryToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.Components);
    this.SecondaryRightDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    this.SecondaryTopDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    this.SecondaryBottomDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    this.PropertyGrid = new System.Windows.Forms.PropertyGrid();
    this.DockManager = new Infragistics.Win.UltraWinDock.UltraDockManager(this.Components);
    this.LeftUnpinnedTabArea = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
    this.RightUnpinnedTabArea = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
    this.TopUnpinnedTabArea = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
    this.BottomUnpinnedTabArea = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
    this.AutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
    this.StatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
    this.TabbedMdiManager = new Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager();
    this.MainToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.Components);
    this.LeftToolbarDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    this.RightToolbarDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    this.TopToolbarDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    this.BottomToolbarDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
    this.PropertyGridPane = new Infragistics.Win.UltraWinDock.DockableWindow();
    this.DocumentPane = new Infragistics.Win.UltraWinDock.DockableWindow();
    this.ExplorerPane = new Infragistics.Win.UltraWinDock.DockableWindow();
    this.LeftDockingArea = new Infragistics.Win.UltraWinDock.WindowDockingArea();
    this.PropertyGridDockArea = new Infragistics.Win.UltraWinDock.WindowDockingArea();
    this.RightDockingArea = new Infragistics.Win.UltraWinDock.WindowDockingArea();
    this.TopDockingArea = new Infragistics.Win.UltraWinDock.WindowDockingArea();
    this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
    this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
    this.RefreshTimer = new System.Windows.Forms.Timer(this.Components);
    this.DocumentDockArea = new Infragistics.Win.UltraWinDock.WindowDockingArea();
    this.ExplorerDockArea = new Infragistics.Win.UltraWinDock.WindowDockingArea();
    ((System.ComponentModel.ISupportInitialize)(this.ExplorerBar)).BeginInit();
    this.DocumentPanel.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(this.ComObjectHost)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.SecondaryToolbarsManager)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.DockManager)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.TabbedMdiManager)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.MainToolbarsManager)).BeginInit();
    this.PropertyGridPane.SuspendLayout();
    this.DocumentPane.SuspendLayout();
    this.ExplorerPane.SuspendLayout();
    this.PropertyGridDockArea.SuspendLayout();
    this.DocumentDockArea.SuspendLayout();
    this.ExplorerDockArea.SuspendLayout();
    this.SuspendLayout();
    // 
    // ExplorerBar
    // 
    this.ExplorerBar.AnimationSpeed = Infragistics.Win.UltraWinExplorerBar.AnimationSpeed.Faster;
    explorerBarAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
    this.ExplorerBar.Appearance = explorerBarAppearance;
    explorerItem1.Key = StringDecryptor.Decrypt("\u0014?-");
    explorerItemAppearance1.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?ht\u00137;=?"));
    explorerItem1.Settings.AppearancesSmall.Appearance = explorerItemAppearance1;
    explorerItem1.Settings.UseDefaultImage = Infragistics.Win.DefaultableBoolean.False;
    explorerItem1.Text = StringDecryptor.Decrypt("");
    explorerItem2.Key = StringDecryptor.Decrypt("");
    explorerItemAppearance2.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?it\u00137;=?"));
    explorerItem2.Settings.AppearancesSmall.Appearance = explorerItemAppearance2;
    explorerItem2.Text = StringDecryptor.Decrypt("");
    explorerItem3.Key = StringDecryptor.Decrypt("\u0015*?4");
    explorerItemAppearance3.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?nt\u00137;=?"));
    explorerItem3.Settings.AppearancesSmall.Appearance = explorerItemAppearance3;
    explorerItem3.Text = StringDecryptor.Decrypt("");
    explorerItem4.Key = StringDecryptor.Decrypt("\u001B9.3,;.?");
    explorerItemAppearance4.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?ot\u00137;=?"));
    explorerItem4.Settings.AppearancesSmall.Appearance = explorerItemAppearance4;
    explorerItem4.Text = StringDecryptor.Decrypt("");
    explorerItem5.Key = StringDecryptor.Decrypt("\u001D?4?(;.?");
    explorerItemAppearance5.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?lt\u00137;=?"));
    explorerItem5.Settings.AppearancesSmall.Appearance = explorerItemAppearance5;
    explorerItem5.Text = StringDecryptor.Decrypt("");
    explorerGroup1.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
          explorerItem1,
          explorerItem2,
          explorerItem3,
          explorerItem4,
          explorerItem5});
    explorerGroup1.Key = StringDecryptor.Decrypt("\u001639?4)?)");
    explorerGroup1.Text = StringDecryptor.Decrypt("");
    explorerItem6.Key = StringDecryptor.Decrypt("");
    explorerItemAppearance6.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?mt\u00137;=?"));
    explorerItem6.Settings.AppearancesSmall.Appearance = explorerItemAppearance6;
    explorerItem6.Text = StringDecryptor.Decrypt("");
    explorerGroup2.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
          explorerItem6});
    explorerGroup2.Key = StringDecryptor.Decrypt("\n(50?9.)");
    explorerGroup2.Settings.ShowToolTips = Infragistics.Win.DefaultableBoolean.False;
    explorerGroup2.Text = StringDecryptor.Decrypt("");
    explorerItem7.Key = StringDecryptor.Decrypt("\t?./*z\r3 ;(>");
    explorerItemAppearance7.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?bt\u00137;=?"));
    explorerItem7.Settings.AppearancesSmall.Appearance = explorerItemAppearance7;
    explorerItem7.Text = StringDecryptor.Decrypt("");
    explorerItem8.Key = StringDecryptor.Decrypt("\t?./*z\r3 ;(>");
    explorerItemAppearance8.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?ct\u00137;=?"));
    explorerItem8.Settings.AppearancesSmall.Appearance = explorerItemAppearance8;
    explorerItem8.Text = StringDecryptor.Decrypt("");
    explorerGroup3.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
          explorerItem7,
          explorerItem8});
    explorerGroup3.Key = StringDecryptor.Decrypt("\t?(,?(");
    explorerGroup3.Text = StringDecryptor.Decrypt("\t?(,?(z\u000E;)1)");
    this.ExplorerBar.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
          explorerGroup1,
          explorerGroup2,
          explorerGroup3});
    this.ExplorerBar.GroupSettings.MaxLines = 2;
    this.ExplorerBar.ItemSettings.MaxLines = 5;
    this.ExplorerBar.ItemSettings.UseDefaultImage = Infragistics.Win.DefaultableBoolean.False;
    this.ExplorerBar.Location = new System.Drawing.Point(0, 18);
    this.ExplorerBar.Name = StringDecryptor.Decrypt("\u0005.;)1)");
    this.ExplorerBar.ShowDefaultContextMenu = false;
    this.ExplorerBar.Size = new System.Drawing.Size(221, 561);
    this.ExplorerBar.SupportThemes = false;
    this.ExplorerBar.TabIndex = 33;
    this.ExplorerBar.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.OnExplorerItemClick);
    // 
    // DocumentPanel
    // 
    this.DocumentPanel.Controls.Add(this.ComObjectHost);
    this.DocumentPanel.Controls.Add(this.SecondaryLeftDockArea);
    this.DocumentPanel.Controls.Add(this.SecondaryRightDockArea);
    this.DocumentPanel.Controls.Add(this.SecondaryTopDockArea);
    this.DocumentPanel.Controls.Add(this.SecondaryBottomDockArea);
    this.DocumentPanel.Location = new System.Drawing.Point(0, 18);
    this.DocumentPanel.Name = StringDecryptor.Decrypt("\u00052?6*\n;4?6");
    this.DocumentPanel.Size = new System.Drawing.Size(367, 563);
    this.DocumentPanel.TabIndex = 6;
    // 
    // ComObjectHost
    // 
    this.ComObjectHost.ContainingControl = this;
    this.ComObjectHost.Dock = System.Windows.Forms.DockStyle.Fill;
    this.ComObjectHost.Enabled = true;
    this.ComObjectHost.Location = new System.Drawing.Point(0, 24);
    this.ComObjectHost.Name = StringDecryptor.Decrypt("\u00052?6*\u0018(5-)?(");
    this.ComObjectHost.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_ScriptBox.OcxState")));
    this.ComObjectHost.Size = new System.Drawing.Size(367, 539);
    this.ComObjectHost.TabIndex = 7;
    this.ComObjectHost.AddCommandStateHandler(new WebBrowserHost.CommandStateHandler(this.OnComObjectCommand));
    // 
    // SecondaryLeftDockArea
    // 
    this.SecondaryLeftDockArea.BackColor = System.Drawing.SystemColors.Control;
    this.SecondaryLeftDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
    this.SecondaryLeftDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
    this.SecondaryLeftDockArea.Location = new System.Drawing.Point(0, 24);
    this.SecondaryLeftDockArea.Name = "_topDockArea";
    this.SecondaryLeftDockArea.Size = new System.Drawing.Size(0, 539);
    this.SecondaryLeftDockArea.ToolbarsManager = this.SecondaryToolbarsManager;
    // 
    // SecondaryToolbarsManager
    // 
    this.SecondaryToolbarsManager.DockWithinContainer = this.DocumentPanel;
    this.SecondaryToolbarsManager.LockToolbars = true;
    this.SecondaryToolbarsManager.MdiMergeable = false;
    this.SecondaryToolbarsManager.ShowFullMenusDelay = 500;
    this.SecondaryToolbarsManager.ShowQuickCustomizeButton = false;
    browserToolbar.DockedColumn = 0;
    browserToolbar.DockedRow = 0;
    browserToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
    browserToolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
    browserToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
    browserToolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
    browserToolbar.Text = StringDecryptor.Decrypt("\t.;4>;(>");
    printTool.InstanceProps.IsFirstInGroup = true;
    popOutTool.InstanceProps.IsFirstInGroup = true;
    browserToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
          backTool,
          forwardTool,
          stopTool,
          refreshTool,
          printTool,
          popOutTool});
    this.SecondaryToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
          browserToolbar});
    backAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?kjt\u00137;=?"));
    backRootTool.SharedProps.AppearancesSmall.Appearance = backAppearance;
    backRootTool.SharedProps.Caption = StringDecryptor.Decrypt("|\u0018;91");
    forwardAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?kkt\u00137;=?"));
    forwardRootTool.SharedProps.AppearancesSmall.Appearance = forwardAppearance;
    forwardRootTool.SharedProps.Caption = StringDecryptor.Decrypt("|\u001C5(-;(>");
    stopAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?kht\u00137;=?"));
    stopRootTool.SharedProps.AppearancesSmall.Appearance = stopAppearance;
    stopRootTool.SharedProps.Caption = StringDecryptor.Decrypt("|\t.5*");
    refreshAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?kit\u00137;=?"));
    refreshRootTool.SharedProps.AppearancesSmall.Appearance = refreshAppearance;
    refreshRootTool.SharedProps.Caption = StringDecryptor.Decrypt("|\u0008?<(?)2");
    printAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?knt\u00137;=?"));
    printRootTool.SharedProps.AppearancesSmall.Appearance = printAppearance;
    printRootTool.SharedProps.Caption = StringDecryptor.Decrypt("|\n(34.");
    popOutAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?kot\u00137;=?"));
    popOutRootTool.SharedProps.AppearancesSmall.Appearance = popOutAppearance;
    popOutRootTool.SharedProps.Caption = StringDecryptor.Decrypt("");
    this.SecondaryToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
          backRootTool,
          forwardRootTool,
          stopRootTool,
          refreshRootTool,
          printRootTool,
          popOutRootTool});
    this.SecondaryToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.OnSecondaryToolClick);
    // 
    // SecondaryRightDockArea
    // 
    this.SecondaryRightDockArea.BackColor = System.Drawing.SystemColors.Control;
    this.SecondaryRightDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
    this.SecondaryRightDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
    this.SecondaryRightDockArea.Location = new System.Drawing.Point(367, 24);
    this.SecondaryRightDockArea.Name = "_rightDockArea";
    this.SecondaryRightDockArea.Size = new System.Drawing.Size(0, 539);
    this.SecondaryRightDockArea.ToolbarsManager = this.SecondaryToolbarsManager;
    // 
    // SecondaryTopDockArea
    // 
    this.SecondaryTopDockArea.BackColor = System.Drawing.SystemColors.Control;
    this.SecondaryTopDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
    this.SecondaryTopDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
    this.SecondaryTopDockArea.Location = new System.Drawing.Point(0, 0);
    this.SecondaryTopDockArea.Name = "_bottomDockArea";
    this.SecondaryTopDockArea.Size = new System.Drawing.Size(367, 24);
    this.SecondaryTopDockArea.ToolbarsManager = this.SecondaryToolbarsManager;
    // 
    // SecondaryBottomDockArea
    // 
    this.SecondaryBottomDockArea.BackColor = System.Drawing.SystemColors.Control;
    this.SecondaryBottomDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
    this.SecondaryBottomDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
    this.SecondaryBottomDockArea.Location = new System.Drawing.Point(0, 563);
    this.SecondaryBottomDockArea.Name = StringDecryptor.Decrypt("\u0005\u00052?6*\n;4?6\u0005\u000E5568;()\u0005\u001E591\u0005\u001B(?;\u0005\u00185..57");
    this.SecondaryBottomDockArea.Size = new System.Drawing.Size(367, 0);
    this.SecondaryBottomDockArea.ToolbarsManager = this.SecondaryToolbarsManager;
    // 
    // PropertyGrid
    // 
    this.PropertyGrid.CommandsVisibleIfAvailable = true;
    this.PropertyGrid.LargeButtons = false;
    this.PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
    this.PropertyGrid.Location = new System.Drawing.Point(0, 18);
    this.PropertyGrid.Name = StringDecryptor.Decrypt("\u0005*(5*?(.3?)");
    this.PropertyGrid.Size = new System.Drawing.Size(340, 256);
    this.PropertyGrid.TabIndex = 13;
    this.PropertyGrid.Text = StringDecryptor.Decrypt("*(5*?(.#\u001D(3>k");
    this.PropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
    this.PropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
    this.PropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.OnPropertyChanged);
    // 
    // DockManager
    // 
    this.DockManager.AnimationSpeed = Infragistics.Win.UltraWinDock.AnimationSpeed.Fastest;
    this.DockManager.CaptionButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXPCommandButton;
    explorerDockAreaPane.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
    explorerDockAreaPane.FloatingLocation = new System.Drawing.Point(752, 452);
    explorerControlPane.Control = this.ExplorerBar;
    explorerControlPane.Key = StringDecryptor.Decrypt("\u000E;)1)");
    explorerControlPane.OriginalControlBounds = new System.Drawing.Rectangle(160, 88, 280, 230);
    explorerControlPane.Size = new System.Drawing.Size(221, 581);
    explorerControlPane.Text = StringDecryptor.Decrypt("\u001957754z\u000E;)1)");
    explorerDockAreaPane.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
          explorerControlPane});
    explorerDockAreaPane.Size = new System.Drawing.Size(221, 581);
    documentControlPane.Control = this.DocumentPanel;
    documentControlPane.Key = StringDecryptor.Decrypt("\u001954.?\".");
    documentControlPane.OriginalControlBounds = new System.Drawing.Rectangle(200, 184, 200, 100);
    documentControlPane.Size = new System.Drawing.Size(288, 256);
    documentControlPane.Text = StringDecryptor.Decrypt("\u001954.?\".z\u0012?6*");
    documentDockAreaPane.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
          documentControlPane});
    documentDockAreaPane.Size = new System.Drawing.Size(367, 581);
    floatingDockAreaPane1.FloatingLocation = new System.Drawing.Point(487, 192);
    floatingDockAreaPane1.Size = new System.Drawing.Size(808, 224);
    floatingDockAreaPane2.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
    floatingDockAreaPane2.FloatingLocation = new System.Drawing.Point(608, 425);
    floatingDockAreaPane2.Size = new System.Drawing.Size(326, 268);
    propertyGridControlPane.Control = this.PropertyGrid;
    propertyGridControlPane.Key = StringDecryptor.Decrypt("\n(5*?(.3?)");
    propertyGridControlPane.OriginalControlBounds = new System.Drawing.Rectangle(48, 160, 130, 130);
    propertyGridControlPane.Size = new System.Drawing.Size(326, 248);
    propertyGridControlPane.Text = StringDecryptor.Decrypt("\n(5*?(.3?)");
    propertyGridDockAreaPane.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
          propertyGridControlPane});
    propertyGridDockAreaPane.Size = new System.Drawing.Size(340, 274);
    floatingDockAreaPane3.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
    floatingDockAreaPane3.FloatingLocation = new System.Drawing.Point(752, 452);
    floatingDockAreaPane3.Size = new System.Drawing.Size(206, 585);
    this.DockManager.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
          explorerDockAreaPane,
          documentDockAreaPane,
          floatingDockAreaPane1,
          floatingDockAreaPane2,
          propertyGridDockAreaPane,
          floatingDockAreaPane3});
    this.DockManager.DragWindowStyle = Infragistics.Win.UltraWinDock.DragWindowStyle.Layered;
    this.DockManager.HostControl = this;
    this.DockManager.SupportThemes = false;
    // 
    // LeftUnpinnedTabArea
    // 
    this.LeftUnpinnedTabArea.Dock = System.Windows.Forms.DockStyle.Left;
    this.LeftUnpinnedTabArea.Font = new System.Drawing.Font(StringDecryptor.Decrypt(""), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.LeftUnpinnedTabArea.Location = new System.Drawing.Point(0, 52);
    this.LeftUnpinnedTabArea.Name = StringDecryptor.Decrypt("");
    this.LeftUnpinnedTabArea.Owner = this.DockManager;
    this.LeftUnpinnedTabArea.Size = new System.Drawing.Size(0, 581);
    this.LeftUnpinnedTabArea.TabIndex = 1;
    // 
    // RightUnpinnedTabArea
    // 
    this.RightUnpinnedTabArea.Dock = System.Windows.Forms.DockStyle.Right;
    this.RightUnpinnedTabArea.Font = new System.Drawing.Font(StringDecryptor.Decrypt(""), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.RightUnpinnedTabArea.Location = new System.Drawing.Point(938, 52);
    this.RightUnpinnedTabArea.Name = StringDecryptor.Decrypt("");
    this.RightUnpinnedTabArea.Owner = this.DockManager;
    this.RightUnpinnedTabArea.Size = new System.Drawing.Size(0, 581);
    this.RightUnpinnedTabArea.TabIndex = 2;
    // 
    // TopUnpinnedTabArea
    // 
    this.TopUnpinnedTabArea.Dock = System.Windows.Forms.DockStyle.Top;
    this.TopUnpinnedTabArea.Font = new System.Drawing.Font(StringDecryptor.Decrypt(""), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.TopUnpinnedTabArea.Location = new System.Drawing.Point(0, 52);
    this.TopUnpinnedTabArea.Name = StringDecryptor.Decrypt("");
    this.TopUnpinnedTabArea.Owner = this.DockManager;
    this.TopUnpinnedTabArea.Size = new System.Drawing.Size(938, 0);
    this.TopUnpinnedTabArea.TabIndex = 3;
    // 
    // BottomUnpinnedTabArea
    // 
    this.BottomUnpinnedTabArea.Dock = System.Windows.Forms.DockStyle.Bottom;
    this.BottomUnpinnedTabArea.Font = new System.Drawing.Font(StringDecryptor.Decrypt(""), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.BottomUnpinnedTabArea.Location = new System.Drawing.Point(0, 633);
    this.BottomUnpinnedTabArea.Name = StringDecryptor.Decrypt("");
    this.BottomUnpinnedTabArea.Owner = this.DockManager;
    this.BottomUnpinnedTabArea.Size = new System.Drawing.Size(938, 0);
    this.BottomUnpinnedTabArea.TabIndex = 4;
    // 
    // AutoHideControl
    // 
    this.AutoHideControl.Font = new System.Drawing.Font(StringDecryptor.Decrypt(""), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.AutoHideControl.Location = new System.Drawing.Point(0, 0);
    this.AutoHideControl.Name = StringDecryptor.Decrypt("");
    this.AutoHideControl.Owner = this.DockManager;
    this.AutoHideControl.TabIndex = 5;
    // 
    // StatusBar
    // 
    this.StatusBar.Location = new System.Drawing.Point(0, 633);
    this.StatusBar.Name = StringDecryptor.Decrypt("\u0005).;./)\u0018;(");
    statusTextPanel.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
    statusTextPanel.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.AutoStatusText;
    progressPanel.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Progress;
    progressPanel.Width = 200;
    imagePanelAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?klt\u00137;=?"));
    imagePanel.Appearance = imagePanelAppearance;
    imagePanel.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Adjustable;
    this.StatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
          statusTextPanel,
          progressPanel,
          imagePanel});
    this.StatusBar.Size = new System.Drawing.Size(938, 23);
    this.StatusBar.TabIndex = 9;
    // 
    // TabbedMdiManager
    // 
    this.TabbedMdiManager.MdiParent = this;
    // 
    // MainToolbarsManager
    // 
    this.MainToolbarsManager.DockWithinContainer = this;
    this.MainToolbarsManager.ShowFullMenusDelay = 500;
    this.MainToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
    mainMenuBar.DockedColumn = 0;
    mainMenuBar.DockedRow = 0;
    mainMenuBar.IsMainMenuBar = true;
    mainMenuBar.Text = StringDecryptor.Decrypt("\u0017;34z\u0017?4/");
    mainMenuBar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
          mainMenuFile,
          mainMenuView,
          mainMenuTools,
          mainMenuWindows,
          mainMenuHelp});
    standardToolbar.DockedColumn = 0;
    standardToolbar.DockedRow = 1;
    standardToolbar.Text = StringDecryptor.Decrypt("\t.;4>;(>");
    standardToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
          standardNew,
          standardItem2,
          standardOpen,
          standardSave,
          standardSaveAll});
    helpToolbar.DockedColumn = 1;
    helpToolbar.DockedRow = 1;
    helpToolbar.Text = StringDecryptor.Decrypt("\u0012?6*");
    helpBarLaunch.InstanceProps.IsFirstInGroup = true;
    helpBarBuyNow.InstanceProps.IsFirstInGroup = true;
    helpToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
          helpBarLaunch,
          helpBarItem2,
          helpBarBuyNow});
    this.MainToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
          mainMenuBar,
          standardToolbar,
          helpToolbar});
    fileMenu.SharedProps.Caption = StringDecryptor.Decrypt("|\u001C36?");
    fileMenu.SharedProps.Category = StringDecryptor.Decrypt("\u001C36?");
    fileMenuSave.InstanceProps.IsFirstInGroup = true;
    fileMenuClose.InstanceProps.IsFirstInGroup = true;
    fileMenuRecent.InstanceProps.IsFirstInGroup = true;
    fileMenuExit.InstanceProps.IsFirstInGroup = true;
    fileMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
          fileMenuNew,
          fileMenuItem2,
          fileMenuOpen,
          fileMenuSave,
          fileMenuItem5,
          fileMenuSaveAll,
          fileMenuClose,
          fileMenuCloseAll,
          fileMenuRecent,
          fileMenuExit});
    exitTool.SharedProps.Caption = StringDecryptor.Decrypt("\u001F|\"3.");
    exitTool.SharedProps.Category = StringDecryptor.Decrypt("\u001C36?");
    exitTool.SharedProps.MergeOrder = 40;
    toolsMenu.SharedProps.Caption = StringDecryptor.Decrypt("|\u000E556)");
    toolsMenu.SharedProps.Category = StringDecryptor.Decrypt("\u000E556)");
    toolsMenu.SharedProps.MergeOrder = 6;
    toolsMenuKeyManager.InstanceProps.IsFirstInGroup = true;
    toolsMenuOptions.InstanceProps.IsFirstInGroup = true;
    toolsMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
          toolsMenuItem1,
          toolsMenuWizard,
          toolsMenuItem3,
          toolsMenuKeyManager,
          toolsMenuOptions});
    windowsMenu.SharedProps.Caption = StringDecryptor.Decrypt("|\r34>5-)");
    windowsMenu.SharedProps.Category = StringDecryptor.Decrypt("\r34>5-)");
    windowsMenu.SharedProps.MergeOrder = 10;
    windowsMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
          windowsMenuList});
    helpMenu.SharedProps.Caption = StringDecryptor.Decrypt("|\u0012?6*");
    helpMenu.SharedProps.Category = StringDecryptor.Decrypt("\u0012?6*");
    helpMenu.SharedProps.MergeOrder = 20;
    helpMenuLaunch.InstanceProps.IsFirstInGroup = true;
    helpMenuHomePage.InstanceProps.IsFirstInGroup = true;
    helpMenuItem5.InstanceProps.IsFirstInGroup = true;
    helpMenuBuyNow.InstanceProps.IsFirstInGroup = true;
    helpMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
          helpMenuLaunch,
          helpMenuDocumentPane,
          helpMenuHomePage,
          helpMenuItem4,
          helpMenuItem5,
          helpMenuItem6,
          helpMenuBuyNow,
          helpMenuItem8,
          helpMenuItem9});
    homePageTool.SharedProps.Caption = StringDecryptor.Decrypt("|\t/**5(.z\u00154634?");
    homePageTool.SharedProps.Category = StringDecryptor.Decrypt("\u0012?6*");
    launchAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?kmt\u00137;=?"));
    launchTool.SharedProps.AppearancesSmall.Appearance = launchAppearance;
    launchTool.SharedProps.Caption = StringDecryptor.Decrypt("|\u001954.?4.)");
    launchTool.SharedProps.Category = StringDecryptor.Decrypt("\u0012?6*");
    launchTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F1;
    helpTool1Appearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?kbt\u00137;=?"));
    helpTool1.SharedProps.AppearancesSmall.Appearance = helpTool1Appearance;
    helpTool1.SharedProps.Caption = StringDecryptor.Decrypt("");
    helpTool1.SharedProps.Category = StringDecryptor.Decrypt("\u0012?6*");
    helpTool2.SharedProps.Caption = StringDecryptor.Decrypt("");
    helpTool2.SharedProps.Category = StringDecryptor.Decrypt("\u0012?6*");
    windowListTool.DisplayArrangeIconsCommand = Infragistics.Win.UltraWinToolbars.MdiWindowListCommandDisplayStyle.DisplayOnMenu;
    windowListTool.DisplayCascadeCommand = Infragistics.Win.UltraWinToolbars.MdiWindowListCommandDisplayStyle.DisplayOnMenu;
    windowListTool.DisplayMinimizeCommand = Infragistics.Win.UltraWinToolbars.MdiWindowListCommandDisplayStyle.Hide;
    windowListTool.DisplayTileHorizontalCommand = Infragistics.Win.UltraWinToolbars.MdiWindowListCommandDisplayStyle.DisplayOnMenu;
    windowListTool.DisplayTileVerticalCommand = Infragistics.Win.UltraWinToolbars.MdiWindowListCommandDisplayStyle.DisplayOnMenu;
    windowListTool.SharedProps.Caption = StringDecryptor.Decrypt("\r34>5-\u00163).");
    windowListTool.SharedProps.Category = StringDecryptor.Decrypt("\r34>5-)");
    toolsTool1Appearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?kct\u00137;=?"));
    toolsTool1.SharedProps.AppearancesSmall.Appearance = toolsTool1Appearance;
    toolsTool1.SharedProps.Caption = StringDecryptor.Decrypt("");
    toolsTool1.SharedProps.Category = StringDecryptor.Decrypt("\u000E556)");
    wizardAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?hjt\u00137;=?"));
    wizardTool.SharedProps.AppearancesSmall.Appearance = wizardAppearance;
    wizardTool.SharedProps.Caption = StringDecryptor.Decrypt("");
    wizardTool.SharedProps.Category = StringDecryptor.Decrypt("\u000E556)");
    keyManagerAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?hkt\u00137;=?"));
    keyManagerTool.SharedProps.AppearancesSmall.Appearance = keyManagerAppearance;
    keyManagerTool.SharedProps.Caption = StringDecryptor.Decrypt("|\u0011?#z\u0017;4;=?(");
    keyManagerTool.SharedProps.Category = StringDecryptor.Decrypt("\u000E556)");
    newLargeAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?hht\u00137;=?"));
    newTool.SharedProps.AppearancesLarge.Appearance = newLargeAppearance;
    newSmallAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?hit\u00137;=?"));
    newTool.SharedProps.AppearancesSmall.Appearance = newSmallAppearance;
    newTool.SharedProps.Caption = StringDecryptor.Decrypt("|\u0014?-");
    newTool.SharedProps.Category = StringDecryptor.Decrypt("\u001C36?");
    newTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
    fileTool1Appearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?hnt\u00137;=?"));
    fileTool1.SharedProps.AppearancesSmall.Appearance = fileTool1Appearance;
    fileTool1.SharedProps.Caption = StringDecryptor.Decrypt("");
    fileTool1.SharedProps.Category = StringDecryptor.Decrypt("\u001C36?");
    openAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?hot\u00137;=?"));
    openTool.SharedProps.AppearancesSmall.Appearance = openAppearance;
    openTool.SharedProps.Caption = StringDecryptor.Decrypt("|\u0015*?4");
    openTool.SharedProps.Category = StringDecryptor.Decrypt("\u001C36?");
    openTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
    recentFilesTool.DisplayCheckmark = false;
    recentFilesTool.SharedProps.Caption = StringDecryptor.Decrypt("");
    recentFilesTool.SharedProps.Category = StringDecryptor.Decrypt("\u001C36?");
    recentFilesTool.SharedProps.MergeOrder = 30;
    saveAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?hlt\u00137;=?"));
    saveTool.SharedProps.AppearancesSmall.Appearance = saveAppearance;
    saveTool.SharedProps.Caption = StringDecryptor.Decrypt("|\t;,?");
    saveTool.SharedProps.Category = StringDecryptor.Decrypt("\u001C36?");
    saveTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
    fileTool2.SharedProps.Caption = StringDecryptor.Decrypt("");
    fileTool2.SharedProps.Category = StringDecryptor.Decrypt("\u001C36?");
    closeTool.SharedProps.Caption = StringDecryptor.Decrypt("|\u001965)?");
    closeTool.SharedProps.Category = StringDecryptor.Decrypt("\u001C36?");
    closeTool.SharedProps.MergeOrder = 20;
    closeTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlF4;
    closeAllTool.SharedProps.Caption = StringDecryptor.Decrypt("\u001965)?z|\u001B66");
    closeAllTool.SharedProps.Category = StringDecryptor.Decrypt("\u001C36?");
    closeAllTool.SharedProps.MergeOrder = 20;
    closeAllTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF4;
    saveAllAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?hmt\u00137;=?"));
    saveAllTool.SharedProps.AppearancesSmall.Appearance = saveAllAppearance;
    saveAllTool.SharedProps.Caption = StringDecryptor.Decrypt("\t;,|?z\u001B66");
    saveAllTool.SharedProps.Category = StringDecryptor.Decrypt("\u001C36?");
    saveAllTool.SharedProps.MergeOrder = 10;
    saveAllTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
    optionsAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?hbt\u00137;=?"));
    optionsTool.SharedProps.AppearancesSmall.Appearance = optionsAppearance;
    optionsTool.SharedProps.Caption = StringDecryptor.Decrypt("|\u0015*.354)ttt");
    optionsTool.SharedProps.Category = StringDecryptor.Decrypt("\u000E556)");
    viewMenu.SharedProps.Caption = StringDecryptor.Decrypt("|\u000C3?-");
    viewMenu.SharedProps.Category = StringDecryptor.Decrypt("\u000C3?-");
    viewMenu.SharedProps.MergeOrder = 5;
    viewMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
          viewMenuExplorer,
          viewMenuDocument,
          viewMenuProperties});
    explorerPaneTool.SharedProps.Caption = StringDecryptor.Decrypt("\u001957754z|\u000E;)1)");
    explorerPaneTool.SharedProps.Category = StringDecryptor.Decrypt("\u000C3?-");
    documentPaneAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?hct\u00137;=?"));
    documentPaneTool.SharedProps.AppearancesSmall.Appearance = documentPaneAppearance;
    documentPaneTool.SharedProps.Caption = StringDecryptor.Decrypt("\u001954.?\".z|\u0012?6*");
    documentPaneTool.SharedProps.Category = StringDecryptor.Decrypt("\u000C3?-");
    documentPaneTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlF1;
    propertiesPaneAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?ijt\u00137;=?"));
    propertiesPaneTool.SharedProps.AppearancesSmall.Appearance = propertiesPaneAppearance;
    propertiesPaneTool.SharedProps.Caption = StringDecryptor.Decrypt("|\n(5*?(.3?)");
    propertiesPaneTool.SharedProps.Category = StringDecryptor.Decrypt("\u000C3?-");
    propertiesPaneTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F4;
    viewTool1.SharedProps.Caption = StringDecryptor.Decrypt("");
    viewTool1.SharedProps.Category = StringDecryptor.Decrypt("\u000C3?-");
    helpTool3Appearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?ikt\u00137;=?"));
    helpTool3.SharedProps.AppearancesSmall.Appearance = helpTool3Appearance;
    helpTool3.SharedProps.Caption = StringDecryptor.Decrypt("");
    helpTool3.SharedProps.Category = StringDecryptor.Decrypt("\u0012?6*");
    buyNowAppearance.Image = resources.GetObject(StringDecryptor.Decrypt(";**?;(;49?iht\u00137;=?"));
    buyNowTool.SharedProps.AppearancesSmall.Appearance = buyNowAppearance;
    buyNowTool.SharedProps.Caption = StringDecryptor.Decrypt("|\u0018/#z\u00145-");
    buyNowTool.SharedProps.Category = StringDecryptor.Decrypt("\u0012?6*");
    buyNowTool.SharedProps.Visible = false;
    toolsTool2.SharedProps.Caption = StringDecryptor.Decrypt("");
    toolsTool2.SharedProps.Category = StringDecryptor.Decrypt("\u000E556)");
    helpTool4.SharedProps.Caption = StringDecryptor.Decrypt("");
    helpTool4.SharedProps.Category = StringDecryptor.Decrypt("\u0012?6*");
    helpTool4.SharedProps.Visible = false;
    helpTool5.SharedProps.Caption = StringDecryptor.Decrypt("");
    helpTool5.SharedProps.Category = StringDecryptor.Decrypt("\u0012?6*");
    helpTool5.SharedProps.Visible = false;
    this.MainToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
          fileMenu,
          exitTool,
          toolsMenu,
          windowsMenu,
          helpMenu,
          homePageTool,
          launchTool,
          helpTool1,
          helpTool2,
          windowListTool,
          toolsTool1,
          wizardTool,
          keyManagerTool,
          newTool,
          fileTool1,
          openTool,
          recentFilesTool,
          saveTool,
          fileTool2,
          closeTool,
          closeAllTool,
          saveAllTool,
          optionsTool,
          viewMenu,
          explorerPaneTool,
          documentPaneTool,
          propertiesPaneTool,
          viewTool1,
          helpTool3,
          buyNowTool,
          toolsTool2,
          helpTool4,
          helpTool5});
    this.MainToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.OnToolClick);
    // 
    // LeftToolbarDockArea
    // 
    this.LeftToolbarDockArea.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
    this.LeftToolbarDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
    this.LeftToolbarDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
    this.LeftToolbarDockArea.Location = new System.Drawing.Point(0, 52);
    this.LeftToolbarDockArea.Name = StringDecryptor.Decrypt("");
    this.LeftToolbarDockArea.Size = new System.Drawing.Size(0, 581);
    this.LeftToolbarDockArea.ToolbarsManager = this.MainToolbarsManager;
    // 
    // RightToolbarDockArea
    // 
    this.RightToolbarDockArea.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
    this.RightToolbarDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
    this.RightToolbarDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
    this.RightToolbarDockArea.Location = new System.Drawing.Point(938, 52);
    this.RightToolbarDockArea.Name = StringDecryptor.Decrypt("");
    this.RightToolbarDockArea.Size = new System.Drawing.Size(0, 581);
    this.RightToolbarDockArea.ToolbarsManager = this.MainToolbarsManager;
    // 
    // TopToolbarDockArea
    // 
    this.TopToolbarDockArea.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
    this.TopToolbarDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
    this.TopToolbarDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
    this.TopToolbarDockArea.Location = new System.Drawing.Point(0, 0);
    this.TopToolbarDockArea.Name = StringDecryptor.Decrypt("");
    this.TopToolbarDockArea.Size = new System.Drawing.Size(938, 52);
    this.TopToolbarDockArea.ToolbarsManager = this.MainToolbarsManager;
    // 
    // BottomToolbarDockArea
    // 
    this.BottomToolbarDockArea.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
    this.BottomToolbarDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
    this.BottomToolbarDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
    this.BottomToolbarDockArea.Location = new System.Drawing.Point(0, 633);
    this.BottomToolbarDockArea.Name = StringDecryptor.Decrypt("");
    this.BottomToolbarDockArea.Size = new System.Drawing.Size(938, 0);
    this.BottomToolbarDockArea.ToolbarsManager = this.MainToolbarsManager;
    // 
    // PropertyGridPane
    // 
    this.PropertyGridPane.Controls.Add(this.PropertyGrid);
    this.PropertyGridPane.Location = new System.Drawing.Point(0, 5);
    this.PropertyGridPane.Name = "_propertyGridWindow";
    this.PropertyGridPane.Owner = this.DockManager;
    this.PropertyGridPane.Size = new System.Drawing.Size(340, 274);
    this.PropertyGridPane.TabIndex = 0;
    // 
    // DocumentPane
    // 
    this.DocumentPane.Controls.Add(this.DocumentPanel);
    this.DocumentPane.Location = new System.Drawing.Point(5, 0);
    this.DocumentPane.Name = StringDecryptor.Decrypt("");
    this.DocumentPane.Owner = this.DockManager;
    this.DocumentPane.Size = new System.Drawing.Size(367, 581);
    this.DocumentPane.TabIndex = 0;
    // 
    // ExplorerPane
    // 
    this.ExplorerPane.Controls.Add(this.ExplorerBar);
    this.ExplorerPane.Location = new System.Drawing.Point(0, 0);
    this.ExplorerPane.Name = StringDecryptor.Decrypt("");
    this.ExplorerPane.Owner = this.DockManager;
    this.ExplorerPane.Size = new System.Drawing.Size(221, 581);
    this.ExplorerPane.TabIndex = 0;
    // 
    // LeftDockingArea
    // 
    this.LeftDockingArea.Dock = System.Windows.Forms.DockStyle.Fill;
    this.LeftDockingArea.Font = new System.Drawing.Font(StringDecryptor.Decrypt(""), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.LeftDockingArea.Location = new System.Drawing.Point(211, 341);
    this.LeftDockingArea.Name = StringDecryptor.Decrypt("");
    this.LeftDockingArea.Owner = this.DockManager;
    this.LeftDockingArea.Size = new System.Drawing.Size(206, 585);
    this.LeftDockingArea.TabIndex = 49;
    // 
    // PropertyGridDockArea
    // 
    this.PropertyGridDockArea.Controls.Add(this.PropertyGridPane);
    this.PropertyGridDockArea.Dock = System.Windows.Forms.DockStyle.Bottom;
    this.PropertyGridDockArea.Font = new System.Drawing.Font(StringDecryptor.Decrypt(""), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.PropertyGridDockArea.Location = new System.Drawing.Point(226, 354);
    this.PropertyGridDockArea.Name = StringDecryptor.Decrypt("");
    this.PropertyGridDockArea.Owner = this.DockManager;
    this.PropertyGridDockArea.Size = new System.Drawing.Size(340, 279);
    this.PropertyGridDockArea.TabIndex = 0;
    // 
    // RightDockingArea
    // 
    this.RightDockingArea.Dock = System.Windows.Forms.DockStyle.Fill;
    this.RightDockingArea.Font = new System.Drawing.Font(StringDecryptor.Decrypt(""), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.RightDockingArea.Location = new System.Drawing.Point(642, 54);
    this.RightDockingArea.Name = StringDecryptor.Decrypt("");
    this.RightDockingArea.Owner = this.DockManager;
    this.RightDockingArea.Size = new System.Drawing.Size(326, 268);
    this.RightDockingArea.TabIndex = 0;
    // 
    // TopDockingArea
    // 
    this.TopDockingArea.Dock = System.Windows.Forms.DockStyle.Fill;
    this.TopDockingArea.Font = new System.Drawing.Font(StringDecryptor.Decrypt(""), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.TopDockingArea.Location = new System.Drawing.Point(588, 48);
    this.TopDockingArea.Name = StringDecryptor.Decrypt("");
    this.TopDockingArea.Owner = this.DockManager;
    this.TopDockingArea.Size = new System.Drawing.Size(808, 224);
    this.TopDockingArea.TabIndex = 0;
    // 
    // OpenFileDialog
    // 
    this.OpenFileDialog.DefaultExt = StringDecryptor.Decrypt("639");
    this.OpenFileDialog.Filter = "All files (*.*)|*.*";
    this.OpenFileDialog.Title = "Open a File";
    // 
    // SaveFileDialog
    // 
    this.SaveFileDialog.DefaultExt = StringDecryptor.Decrypt("639");
    this.SaveFileDialog.Filter = "All files (*.*)|*.*";
    this.SaveFileDialog.Title = StringDecryptor.Decrypt("\t;,?z\u001639?4)?");
    // 
    // RefreshTimer
    // 
    this.RefreshTimer.Enabled = true;
    this.RefreshTimer.Tick += new System.EventHandler(this.OnStartupTimer);
    // 
    // DocumentDockArea
    // 
    this.DocumentDockArea.Controls.Add(this.DocumentPane);
    this.DocumentDockArea.Dock = System.Windows.Forms.DockStyle.Right;
    this.DocumentDockArea.Font = new System.Drawing.Font(StringDecryptor.Decrypt(""), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.DocumentDockArea.Location = new System.Drawing.Point(566, 52);
    this.DocumentDockArea.Name = StringDecryptor.Decrypt("");
    this.DocumentDockArea.Owner = this.DockManager;
    this.DocumentDockArea.Size = new System.Drawing.Size(372, 581);
    this.DocumentDockArea.TabIndex = 0;
    // 
    // ExplorerDockArea
    // 
    this.ExplorerDockArea.Controls.Add(this.ExplorerPane);
    this.ExplorerDockArea.Dock = System.Windows.Forms.DockStyle.Left;
    this.ExplorerDockArea.Font = new System.Drawing.Font(StringDecryptor.Decrypt(""), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.ExplorerDockArea.Location = new System.Drawing.Point(0, 52);
    this.ExplorerDockArea.Name = StringDecryptor.Decrypt("");
    this.ExplorerDockArea.Owner = this.DockManager;
    this.ExplorerDockArea.Size = new System.Drawing.Size(226, 581);
    this.ExplorerDockArea.TabIndex = 73;
    // 
    // MainForm2
    // 
    this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
    this.ClientSize = new System.Drawing.Size(938, 656);
    this.Controls.Add(this.AutoHideControl);
    this.Controls.Add(this.PropertyGridDockArea);
    this.Controls.Add(this.DocumentDockArea);
    this.Controls.Add(this.ExplorerDockArea);
    this.Controls.Add(this.TopUnpinnedTabArea);
    this.Controls.Add(this.BottomUnpinnedTabArea);
    this.Controls.Add(this.LeftUnpinnedTabArea);
    this.Controls.Add(this.RightUnpinnedTabArea);
    this.Controls.Add(this.LeftToolbarDockArea);
    this.Controls.Add(this.RightToolbarDockArea);
    this.Controls.Add(this.TopToolbarDockArea);
    this.Controls.Add(this.BottomToolbarDockArea);
    this.Controls.Add(this.StatusBar);
    this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringDecryptor.Decrypt("~.23)t\u0013954"))));
    this.IsMdiContainer = true;
    this.Name = StringDecryptor.Decrypt("\u0017;34\u001C5(7hjji");
    this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultBounds;
    this.Text = "";
    this.MdiChildActivate += new System.EventHandler(this.OnMdiChildActivate);
    ((System.ComponentModel.ISupportInitialize)(this.ExplorerBar)).EndInit();
    this.DocumentPanel.ResumeLayout(false);
    ((System.ComponentModel.ISupportInitialize)(this.ComObjectHost)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.SecondaryToolbarsManager)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.DockManager)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.TabbedMdiManager)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.MainToolbarsManager)).EndInit();
    this.PropertyGridPane.ResumeLayout(false);
    this.DocumentPane.ResumeLayout(false);
    this.ExplorerPane.ResumeLayout(false);
    this.PropertyGridDockArea.ResumeLayout(false);
    this.DocumentDockArea.ResumeLayout(false);
    this.ExplorerDockArea.ResumeLayout(false);
    this.ResumeLayout(false);

  }
  #endregion
}
