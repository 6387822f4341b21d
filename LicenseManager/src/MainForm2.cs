/*
 * Starts the program and runs its main MDI window. Main installs the exception handlers and an
 * assembly resolver, validates the application's own license and then runs MainForm2. The form
 * opens license editor children, keeps toolbar buttons and the window title in step with the
 * active editor, and maps toolbar and explorer clicks to actions by tool key. A docked browser
 * shows a page chosen from the object selected in the PropertyGrid. Toolbar and dock layouts are
 * saved to AppPaths as Base64 text in OnClosing and read back in OnLoad.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Elrora;
using Elrora.Licensing;
using Infragistics.Win.UltraWinToolbars;

/// <summary>
/// Entry point for the application.  Sets up licensing before opening the main window.
/// </summary>
public partial class MainForm2 : Form {

  /// <summary>
  /// Holds the status bar's third panel image from the first ShowWaitImage call, so the image can
  /// be put back after the panel is cleared.
  /// </summary>
  internal Image CachedImage = null;
  /// <summary>
  /// Numbers editor captions: CreateChildWindow reads it and then increments it, so the first
  /// editor is "Editor - 1". The count never goes down when windows close.
  /// </summary>
  internal int ChildCounter = 1;
  /// <summary>
  /// The last process started by LaunchExternalProcess. It is kept so a later click can tell
  /// whether that process is still running, and it is disposed with the form.
  /// </summary>
  internal Process ExternalProcess = null;
  internal UpdateForm UpdateDialog = null;

  /// <summary>
  /// Created when the class is first initialized, so it exists before Main shows it and is still
  /// there for OnStartupTimer to fade out.
  /// </summary>
  internal static SplashForm StartupForm = new SplashForm();

  [STAThread]
  public static void Main() {
    // Registered before anything else, so failures during the splash, license validation or the
    // message loop still reach the logging handler.
    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);

    ExceptionManager.RegisterProcessor(StringDecryptor.Decrypt("\u001E?<;/6."), new DefaultExceptionProcessor());

    // --Write all exceptions to a log file.
    ExceptionManager.RegisterProcessor(StringDecryptor.Decrypt("\u00165="), new XmlLogExceptionProcessor(StringDecryptor.Decrypt(""), TimeSpan.Zero, null));

    if (AppPaths.ShowSplashScreen()) {
      StartupForm.Show();
    }

    // Hooked before license validation, so any assembly requested during validation can be found
    // through the AppPaths assembly list.
    AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveAssembly);

    try {
      StartupForm.Cursor = Cursors.WaitCursor;

      // --Validate licensing for registered version.
      LicenseSigningKey signingKey = new LicenseSigningKey();
      // Validate throws LicenseException when no valid license is found; both catch blocks below
      // rely on this.
      ExtendedLicense license = System.ComponentModel.LicenseManager.Validate(typeof(LicenseSigningKey), signingKey) as ExtendedLicense;
      // The reminder box appears only for a trial license and only while the reminders setting is
      // on.
      if (license.IsTrial && AppPaths.ShowReminders) {
        MessageBox.Show(null,
          StringDecryptor.Decrypt("\u000E23)z3)z;z.(3;6z,?()354z5<z\u0002\u0012\u001F\u0015&\u001639?4)34=z-2392z2;)z;z<?-z6373.;.354)tz\r2?4z#5/z*/(92;)?z.2?z</66z,?()354z.2?)?z6373.;.354)z-366z45z654=?(z8?z34z?<<?9.tWPWPpz\u001B66z639?4)?)z9(?;.?>z-366z;/.57;.39;66#z?\"*3(?ziz>;#)z<(57z.2?z>;#z.2?#z-?(?z)3=4?>tWPpz\u001B66z1?#)z=?4?(;.?>z8#z.2?z\u001639?4)?z\u0017;4;=?(z;(?z*/86396#z;,;36;86?tz\u00035/z-366z4??>z.5z(?=?4?(;.?z#5/(z1?#)z-2?4z#5/z*/(92;)?z.2?z</66z,?()354tWPpz\u000E(3;6z?\"*3(?)zijz>;#)z;<.?(z#5/z34).;66z3.t"),
          "License Manager Warnings", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      StartupForm.TopMost = true;
    }
    catch (System.ComponentModel.LicenseException ex) {
      // An invalid license ends Main here: the exception goes to the registered processors and the
      // main window never opens.
      ExceptionManager.Process(ex, null);
      return;
    }
    catch (Exception ex) {
      // Any other start-up failure is shown in a report form first, then rethrown unless a
      // processor reports it as handled.
      FailureReportForm.Show(ex.Message, null, typeof(ExtendedLicense).Assembly);

      if (ExceptionManager.Process(ex, null) == false) {
        throw;
      }
      return;
    }

    // Cleared once validation passes, so later reads of this setting see reminders as off.
    AppPaths.ShowReminders = false;

    // Blocks until the main window closes; OnLoad and the startup timer take over from here.
    Application.Run(new MainForm2());
  }

  internal static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e) {
    // The handler is wrapped so that a failure while processing or showing the error cannot stop
    // the log write below.
    try {
      ExceptionManager.Process(e.ExceptionObject as Exception, null);
      MessageBox.Show(null, e.ExceptionObject.ToString(), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
    catch {
    }

    // The path is relative, so the file lands in the current working directory. The true argument
    // appends, giving one timestamp line and one exception text per failure.
    using (StreamWriter fileWriter = new StreamWriter("unhandledexceptions.log", true)) {
      fileWriter.WriteLine(DateTime.Now.ToString());
      fileWriter.WriteLine(e.ExceptionObject.ToString());
    }
  }

  public MainForm2() {
    // Creates every control first; the site and change subscription that follow need PropertyGrid
    // to exist.
    InitializeComponents();

    // --The PropertyGrid assumes that the site is non-null to function properly.
    PropertyGrid.Site = new ComponentSite(PropertyGrid, this.Container);
    ((IComponentChangeService)PropertyGrid.Site).ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
  }

  protected override void Dispose(bool disposing) {
    if (disposing) {
      // Disposing the container also releases the timer and the dock and toolbar managers, because
      // InitializeComponents created them with this container.
      if (Components != null) {
        this.Components.Dispose();
      }

      if (ExternalProcess != null) {
        ExternalProcess.Dispose();
      }

      if (UpdateDialog != null) {
        UpdateDialog.Dispose();
      }
    }
    base.Dispose(disposing);
  }

  public LicenseEditorForm ActiveChild {
    get {
      // Returns null when no child is active, and also when the active child is not a license
      // editor, for example a browser window opened by OpenUrl.
      return this.ActiveMdiChild as LicenseEditorForm;
    }
  }

  public void SetProgress(int minimum, int maximum, int progress) {
    Infragistics.Win.UltraWinStatusBar.ProgressBarInfo progressInfo = StatusBar.Panels[1].ProgressBarInfo;
    // Minimum and value are reset to zero before the new bounds are set, so no single assignment
    // puts value outside the range. For example, going from 50..100 at 80 to 0..10 at 5: first min
    // 0 and value 0, then max 10, value 5, min 0. Without the reset, Maximum 10 would meet a
    // minimum of 50.
    progressInfo.Minimum = 0;
    progressInfo.Value = 0;

    progressInfo.Maximum = maximum;
    progressInfo.Value = progress;
    progressInfo.Minimum = minimum;

    // Lets the bar repaint during long work on the UI thread; this also processes any other queued
    // input.
    Application.DoEvents();
  }

  /// <summary>
  /// Shows or hides the image in the status bar panel, keeping the original image to restore it.
  /// </summary>
  public void ShowWaitImage(bool visible) {
    // The image is captured only while the cache is empty. Hiding sets the panel image to null,
    // and showing again restores the cached picture.
    if (CachedImage == null) {
      lock (this) {
        CachedImage = StatusBar.Panels[2].Appearance.Image as Image;
      }
    }

    if (visible == false) {
      StatusBar.Panels[2].Appearance.Image = null;
    }
    else {
      StatusBar.Panels[2].Appearance.Image = CachedImage;
    }
  }

  internal static Assembly ResolveAssembly(object sender, ResolveEventArgs args) {
    int comma = args.Name.IndexOf(',');
    string name = comma == -1 ? args.Name : args.Name.Substring(0, comma);

    // The first listed path whose file name, without extension, matches case-insensitively is
    // loaded; later matches are ignored.
    foreach (string path in AppPaths.AssemblyList) {
      if (string.Compare(name, Path.GetFileNameWithoutExtension(path), true, CultureInfo.InvariantCulture) == 0) {
        return Assembly.LoadFrom(path);
      }
    }

    if (name == StringDecryptor.Decrypt("")) {
      return typeof(ExtendedLicense).Assembly;
    }

    // Returning null leaves the runtime to raise its normal load failure.
    return null;
  }

  protected override void OnClosing(CancelEventArgs e) {
    // Base handling runs first so other handlers can cancel. A cancelled close saves no layout.
    base.OnClosing(e);
    if (e.Cancel) {
      return;
    }

    // The window is hidden before the layouts are serialized, so it disappears while that work
    // runs.
    this.Hide();

    using (MemoryStream toolbarStream = new MemoryStream()) {
      // The binary layout is Base64-encoded because AppPaths stores it as a string. OnLoad decodes
      // it with Convert.FromBase64String.
      MainToolbarsManager.SaveAsBinary(toolbarStream, true);
      toolbarStream.Flush();
      AppPaths.ToolbarLayout(Convert.ToBase64String(toolbarStream.ToArray()));
    }

    using (MemoryStream dockStream = new MemoryStream()) {
      DockManager.SaveAsBinary(dockStream);
      dockStream.Flush();
      AppPaths.DockLayout(Convert.ToBase64String(dockStream.ToArray()));
    }
  }

  protected override void OnLoad(EventArgs e) {
    base.OnLoad(e);

    // Element 0 is the program path, so the loop starts at 1.
    string[] args = Environment.GetCommandLineArgs();
    bool handledSwitch = false;

    for (int i = 1; i < args.Length; i++) {
      // Arguments beginning with '-' or '/' are treated as switches. Anything else falls through
      // to OpenDocument.
      switch (args[i][0]) {
        case '-':
        case '/':
          // --On Linux a file path starts with '/' too: open it unless it is the program's own switch.
          if (args[i][0] == '/' && args[i].Substring(1) != StringDecryptor.Decrypt("9(?;.?1?#)")) {
            break;
          }
          // The known switch takes the next argument as search text for the find dialog. i is
          // advanced past it so it is not opened as a file. Without a following argument the
          // switch is ignored.
          if (args[i].Substring(1) == StringDecryptor.Decrypt("9(?;.?1?#)") && i + 1 < args.Length) {
            this.ShowFindDialog(args[i + 1]);
            i++;
            handledSwitch = true;
          }
          // This continue applies to the for loop, so a switch never reaches OpenDocument.
          continue;
      }

      this.OpenDocument(args[i]);
    }

    // A run that only handled the switch and opened no document closes the main window right away.
    if (this.MdiChildren.Length == 0 && handledSwitch) {
      this.Close();
      return;
    }

    this.ShowWaitImage(false);

    // A null or empty saved layout keeps the designer layout. Invalid Base64 raises
    // FormatException, which is swallowed with the same result.
    if (AppPaths.ToolbarLayout() != null && AppPaths.ToolbarLayout().Length > 0) {
      try {
        using (MemoryStream toolbarStream = new MemoryStream(Convert.FromBase64String(AppPaths.ToolbarLayout()))) {
          MainToolbarsManager.LoadFromBinary(toolbarStream);
        }
      }
      catch (FormatException) {
      }
    }

    if (AppPaths.DockLayout() != null && AppPaths.DockLayout().Length > 0) {
      try {
        using (MemoryStream dockStream = new MemoryStream(Convert.FromBase64String(AppPaths.DockLayout()))) {
          DockManager.LoadFromBinary(dockStream);
        }
      }
      catch (FormatException) {
      }
    }

    // Called after the layouts load, so the enabled state is applied to the tools as restored.
    this.UpdateToolState();
    RefreshRecentFilesList();
    ComObjectHost.NavigateToUrl(StringDecryptor.Decrypt(""));

    // The automatic update check runs after the window is fully set up.
    if (AppPaths.AutoUpdate) {
      UpdateForm.ShowUpdateDialog(typeof(ExtendedLicense).Assembly);
    }
  }

  public void SelectObjects(params object[] objects) {
    // A null array, an empty array or a null first element clears the grid and resets the help
    // page.
    if (objects == null || objects.Length == 0 || objects[0] == null) {
      PropertyGrid.SelectedObject = null;
      this.UpdateHelpContext(null);
      return;
    }

    // Only the first element's type is checked. Strings and the two collection types are not put
    // in the grid, but they still pick the help page below.
    if (!(objects[0] is StringCollection) && !(objects[0] is string) && !(objects[0] is LimitCollection)) {
      PropertyGrid.SelectedObjects = objects;
    }
    else {
      PropertyGrid.SelectedObject = null;
    }

    this.UpdateHelpContext(objects[0]);
  }

  #region Formatting

  public void UpdateTitle() {
    if (this.ActiveMdiChild == null) {
      this.Text = "";
    }
    else {
      // For example, an active child titled "Editor - 3" gives the main title "Editor - 3 - ".
      this.Text = string.Format(CultureInfo.InvariantCulture, "{0} - ", this.ActiveMdiChild.Text);
    }
  }

  #endregion

  public void UpdateToolState() {
    if (this.ActiveChild != null) {
      // Save is enabled only while the active editor has unsaved changes. The other file tools are
      // enabled whenever any editor is active.
      MainToolbarsManager.Tools[StringDecryptor.Decrypt("\t;,?")].SharedProps.Enabled = this.ActiveChild.GetIsDirty();

      MainToolbarsManager.Tools[StringDecryptor.Decrypt("")].SharedProps.Enabled = true;
      MainToolbarsManager.Tools[StringDecryptor.Decrypt("\t;,?z\u001B66")].SharedProps.Enabled = true;
      MainToolbarsManager.Tools[StringDecryptor.Decrypt("\u001965)?")].SharedProps.Enabled = true;
      MainToolbarsManager.Tools[StringDecryptor.Decrypt("\u001965)?z\u001B66")].SharedProps.Enabled = true;
    }
    else {
      // With no active license editor, which includes a browser child being active, all five file
      // tools are disabled.
      MainToolbarsManager.Tools[StringDecryptor.Decrypt("\t;,?")].SharedProps.Enabled = false;

      MainToolbarsManager.Tools[StringDecryptor.Decrypt("")].SharedProps.Enabled = false;
      MainToolbarsManager.Tools[StringDecryptor.Decrypt("\t;,?z\u001B66")].SharedProps.Enabled = false;
      MainToolbarsManager.Tools[StringDecryptor.Decrypt("\u001965)?")].SharedProps.Enabled = false;
      MainToolbarsManager.Tools[StringDecryptor.Decrypt("\u001965)?z\u001B66")].SharedProps.Enabled = false;
    }
  }

  public LicenseEditorForm CreateChildWindow(bool isRecalled) {

    LicenseEditorForm ctrl = new LicenseEditorForm();
    ctrl.Text = string.Format(CultureInfo.InvariantCulture, "Editor - {0}", ChildCounter++);
    // false attaches the editor, gives it a blank license and shows it at once. true leaves
    // attaching and showing to the caller after it has loaded content.
    if (isRecalled == false) {
      ctrl.MdiParent = this;
      ctrl.AddLicense(new ExtendedLicense());
      ctrl.Show();
    }

    // The handlers are attached before the dirty flag is set, so any change event raised by
    // SetIsDirty reaches this form.
    ctrl.TextChanged += new EventHandler(OnChildTextChanged);
    ctrl.AddIsDirtyChanged(new EventHandler(OnChildStateChanged));
    ctrl.SetIsDirty(true);
    return ctrl;
  }

  public LicenseEditorForm OpenNewDocument() {

    LicenseEditorForm newEditor = null;

    try {
      // The using block disposes the selection dialog on every path, including the early returns.
      using (LicenseSelectionForm selectionForm = new LicenseSelectionForm(false, false)) {

        if (selectionForm.ShowDialog(this) == DialogResult.OK) {
          newEditor = this.CreateChildWindow(true);

          // The editor is attached only if it accepts the chosen license; otherwise it is closed
          // without ever being shown.
          if (newEditor.AddLicense(selectionForm.GetChosenLicense())) {

            newEditor.MdiParent = this;
            newEditor.Show();

            return newEditor;
          }
          else {
            newEditor.Close();
            return null;
          }
        }
      }

      return null;
    }
    catch (Exception ex) {
      // Any failure while choosing or adding is reported, and a partly built editor is closed so
      // no hidden child is left behind.
      MessageBox.Show(this, string.Format(CultureInfo.InvariantCulture, "Unable to create a new file.\r\n\r\nThe operation could not be completed because: {0}", ex.Message), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error);

      if (newEditor != null) {
        newEditor.Close();
      }

      return null;
    }
  }

  public void ExitApplication() {
    this.Close();
  }

  public void CloseActiveChild() {
    if (this.ActiveMdiChild != null) {
      this.ActiveMdiChild.Close();
    }
  }

  public void CloseAllChildren() {
    foreach (Form child in this.MdiChildren) {
      child.Close();
    }
  }

  public bool OpenDocument(string fileName) {
    // A null name prompts for a file. Cancelling the dialog returns false without creating an
    // editor.
    if (fileName == null) {
      if (OpenFileDialog.ShowDialog(this) == DialogResult.OK) {
        fileName = OpenFileDialog.FileName;
      }
      else {
        return false;
      }
    }

    LicenseEditorForm ctrl = this.CreateChildWindow(true);
    // On success the file joins the recent list. On failure it is removed from that list, so
    // entries that no longer open drop out.
    if (ctrl.OpenLicenseFile(fileName)) {
      ctrl.MdiParent = this;
      ctrl.Show();
      this.AddRecentFile(fileName);
      return true;
    }
    else {
      ctrl.Close();
      this.RemoveRecentFile(fileName);
      return false;
    }
  }

  public bool SaveDocument(LicenseEditorForm ctrl, string fileName, bool saveAs) {

    // A null file name leaves the choice of path to SaveLicensePack; saveAs is passed through
    // unchanged.
    return ctrl.SaveLicensePack(fileName, saveAs);
  }

  public void SaveActiveDocument() {
    if (this.ActiveChild != null) {
      this.SaveDocument(this.ActiveMdiChild as LicenseEditorForm, null, false);
    }
  }

  public void SaveModifiedDocuments() {

    foreach (Form child in this.MdiChildren) {
      // Only license editors with unsaved changes are saved; browser children and clean editors
      // are skipped.
      if (child is LicenseEditorForm && ((LicenseEditorForm)child).GetIsDirty()) {
        this.SaveDocument(child as LicenseEditorForm, null, false);
      }
    }
  }

  public void SaveActiveDocumentAs() {
    if (this.ActiveChild != null) {

      this.SaveDocument(this.ActiveMdiChild as LicenseEditorForm, null, true);
    }
  }

  public void AddRecentFile(string fileName) {
    AppPaths.AddRecent(fileName);
    RefreshRecentFilesList();
  }

  internal void RefreshRecentFilesList() {
    // The list is rebuilt from AppPaths each time. Each item has a null key and the path as its
    // text, which OnToolClick passes back to OpenDocument.
    ListTool recentFiles = MainToolbarsManager.Tools[StringDecryptor.Decrypt("")] as ListTool;

    recentFiles.ListToolItems.Clear();

    foreach (string item in AppPaths.RecentItems) {
      recentFiles.ListToolItems.Add(null, item);
    }
  }

  public void RemoveRecentFile(string fileName) {
    AppPaths.RemoveRecent(fileName);
    RefreshRecentFilesList();
  }

  public void RemoveSelectedLicense() {

    if (this.ActiveChild != null) {

      ((LicenseEditorForm)this.ActiveMdiChild).RemoveSelected();
    }
  }

  public void ShowDocumentPane() {
    ShowDockPane(StringDecryptor.Decrypt("\u001954.?\"."));
    // The help page is recomputed after the pane is shown, because UpdateHelpContext does nothing
    // while the pane is closed and the page may be stale.
    if (PropertyGrid.SelectedObjects.Length > 0) {
      this.UpdateHelpContext(PropertyGrid.SelectedObjects[0]);
    }
  }

  public void ShowExplorerPane() {
    ShowDockPane(StringDecryptor.Decrypt("\u000E;)1)"));
  }

  public void ShowPropertyGridPane() {
    ShowDockPane(StringDecryptor.Decrypt("\n(5*?(.3?)"));
  }

  internal void ShowDockPane(string key) {
    // The cast result is used without a null check, so the key must name an existing dockable
    // control pane.
    Infragistics.Win.UltraWinDock.DockableControlPane pane = DockManager.PaneFromKey(key) as Infragistics.Win.UltraWinDock.DockableControlPane;
    pane.Show();
    pane.Activate();
    // An auto-hidden pane stays collapsed after Show and Activate, so it is also slid out.
    if (pane.Pinned == false) {
      pane.Flyout();
    }
  }

  public void ActivateLicense() {
    // With no active editor, the user is asked and then a file is opened. The code relies on the
    // newly opened editor becoming the active child.
    if (this.ActiveChild == null) {

      if (MessageBox.Show(this, "Go to the website to find out if ordering online is available?\r\n\r\nIf ordering using the Web is currently unavailable, select No and use File > Buy New License... to start your registration.", "License Manager", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK && this.OpenDocument(null)) {

        ExtendedLicense requestLicense = null;
        // The first license in the pack that unlocks by serial is chosen; any later ones are
        // ignored.
        foreach (ExtendedLicense existing in this.ActiveChild.GetLicensePack()) {

          if (existing.UnlockBySerial) {
            requestLicense = existing;
            break;
          }
        }

        if (requestLicense == null) {
          MessageBox.Show(this, "Register was selected, but License Manager could not locate a license that is unlocked by serial.", "License Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }

        // The found license is selected before unlocking, so the unlock acts on that license.
        this.ActiveChild.SetSelectedLicense(requestLicense);
        this.ActiveChild.UnlockLicense(null);
      }
    }
    else {

      // With an editor already active, its current selection is unlocked directly.
      this.ActiveChild.UnlockLicense(null);
    }
  }

  public void ShowLicenseInfo(ExtendedLicense license) {
    using (ActivationForm form = new ActivationForm()) {
      form.ShowDialog(this);
    }
  }

  public void ShowOptionsDialog() {

    using (MainForm3 form = new MainForm3()) {
      form.ShowDialog(this);
    }
  }

  public void ShowKeyManager() {

    using (MainForm form = new MainForm()) {
      form.ShowDialog(this);
    }
  }

  public bool ShowFindDialog(string text) {

    using (FindForm form = new FindForm()) {
      // Pre-fills the search text; the command-line switch in OnLoad passes its argument here.
      form.SetSearchText(text);
      return form.ShowDialog(this) == DialogResult.OK;
    }
  }

  public bool ShowSetupWizard(string text) {

    using (SetupWizard form = new SetupWizard()) {
      return form.ShowDialog(this) == DialogResult.OK;
    }
  }

  public void ShowLicenseKeyForm() {

    using (AboutForm form = new AboutForm(typeof(LicenseSigningKey))) {
      form.ShowDialog(this);
    }
  }

  public void LaunchExternalProcess(string argument) {

    // The process is checked again inside the lock, so two calls at once start only one instance.
    // While the instance is running, further calls do nothing.
    if (ExternalProcess == null || ExternalProcess.HasExited) {
      lock (this) {
        if (ExternalProcess == null || ExternalProcess.HasExited) {
          // --Create stored process object.
          if (ExternalProcess != null) {
            // A finished process object is disposed before it is replaced.
            ExternalProcess.Dispose();
          }
          ExternalProcess = new Process();

          // --Configure and start the process.
          ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Internet Explorer\iexplore.exe"), StringDecryptor.Decrypt(""));
          ExternalProcess.StartInfo = startInfo;
          ExternalProcess.Start();
        }
      }
    }
  }

  public void CheckForUpdates(bool interactive) {
    UpdateForm.ShowUpdateDialog(typeof(ExtendedLicense).Assembly, interactive);
  }

  public void OpenHomePage() {

    OpenUrl("http://www.licensing.example/documentation/licensemanager/index.html", false);
  }

  public void OpenSupportPage() {

    OpenUrl("http://www.licensing.example/documentation/licensemanager/index.html", false);
  }

  /// <summary>
  /// Opens the specified document in an external or an embedded browser window.
  /// </summary>
  public void OpenUrl(string url, bool useExternalBrowser) {
    if (useExternalBrowser == true) {
      // Process.Start hands the URL to the shell's default handler.
      System.Diagnostics.Process.Start(url);
    }
    else {
      // The embedded view opens as an MDI child. It is not a license editor, so ActiveChild is
      // null while it is active.
      BrowserForm document = new BrowserForm(url);
      document.MdiParent = this;
      document.Show();
    }
  }

  public void UpdateHelpContext(object selectedObject) {

    // --Make sure the pane still exists before updating.
    if (DockManager.PaneFromKey(StringDecryptor.Decrypt("\u001954.?\".")) == null || DockManager.PaneFromKey(StringDecryptor.Decrypt("\u001954.?\".")).Closed == true) {
      return;
    }

    // This is the page used for a null selection and for any selection whose type test below
    // throws.
    string helpUrl = StringDecryptor.Decrypt("");

    if (selectedObject != null) {

      try {

        // The branch order matters: license types are tested first, then strings, limits, and
        // types from other assemblies. Only what remains from the license assembly gets a page
        // built from its type name.
        if (selectedObject is ExtendedLicense || selectedObject is ExtendedLicensePack) {

          helpUrl = StringDecryptor.Decrypt("");
        }
        else if (selectedObject is StringCollection || selectedObject is string) {

          helpUrl = StringDecryptor.Decrypt("");

        }
        else if (selectedObject is LimitCollection) {

          helpUrl = StringDecryptor.Decrypt("");

        }
        else if (selectedObject.GetType().Assembly != typeof(ExtendedLicense).Assembly) {

          helpUrl = StringDecryptor.Decrypt("");

        }
        else {

          // The full type name, including its namespace, is placed between a fixed prefix and
          // suffix to form the page address.
          string typeName = selectedObject.GetType().ToString();
          helpUrl = StringDecryptor.Decrypt("") + typeName + StringDecryptor.Decrypt("t2.76");
        }
      }
      catch {
      }
    }

    // The browser navigates only when the address changes, so reselecting an object of the same
    // kind does not reload the page.
    if (ComObjectHost.LocationUrl() != helpUrl) {
      ComObjectHost.NavigateToUrl(helpUrl);
    }
  }

  public void ShowBuyNowDialog() {
    LicenseSigningKey signingKey = new LicenseSigningKey();
    // The license is validated again rather than cached, so the check reflects any purchase or
    // registration made earlier in the session.
    ExtendedLicense license = System.ComponentModel.LicenseManager.Validate(typeof(LicenseSigningKey), signingKey) as ExtendedLicense;
    if (license == null) {
      return;
    }

    // Without a trial limit there is nothing to purchase, and the dialog is not shown.
    TrialLimit limitUnit = license.GetTrialLimit();
    if (limitUnit == null) {
      return;
    }

    using (BuyNowForm form = new BuyNowForm(limitUnit.PurchaseUrl, license)) {
      if (form.ShowDialog(this) == DialogResult.OK) {
        // The provider cache for the key type is reset so the next validation reads the new
        // license. The three tools hidden next are the ones OnStartupTimer shows for a trial.
        ExtendedLicenseProvider.ResetCacheForType(typeof(LicenseSigningKey));

        // --Hide the trial unit commands
        MainToolbarsManager.Tools[StringDecryptor.Decrypt("\u0018/#z\u00145-")].SharedProps.Visible = false;
        MainToolbarsManager.Tools[StringDecryptor.Decrypt("")].SharedProps.Visible = false;
        MainToolbarsManager.Tools[StringDecryptor.Decrypt("")].SharedProps.Visible = false;
      }
    }
  }

  public void ShowSelectLicenseDialog() {
    LicenseSigningKey signingKey = new LicenseSigningKey();
    ExtendedLicense license = System.ComponentModel.LicenseManager.Validate(typeof(LicenseSigningKey), signingKey) as ExtendedLicense;
    if (license == null) {
      return;
    }

    TrialLimit limitUnit = license.GetTrialLimit();
    if (limitUnit == null) {
      return;
    }

    using (SelectExistingLicenseForm form = new SelectExistingLicenseForm(license)) {
      if (form.ShowDialog(this) == DialogResult.OK) {
        ExtendedLicenseProvider.ResetCacheForType(typeof(LicenseSigningKey));

        // --Hide the trial unit commands
        MainToolbarsManager.Tools[StringDecryptor.Decrypt("\u0018/#z\u00145-")].SharedProps.Visible = false;
        MainToolbarsManager.Tools[StringDecryptor.Decrypt("")].SharedProps.Visible = false;
        MainToolbarsManager.Tools[StringDecryptor.Decrypt("")].SharedProps.Visible = false;
      }
    }
  }

  public void ShowRegistrationDialog() {
    LicenseSigningKey signingKey = new LicenseSigningKey();
    ExtendedLicense license = System.ComponentModel.LicenseManager.Validate(typeof(LicenseSigningKey), signingKey) as ExtendedLicense;
    if (license == null) {
      return;
    }

    // Registration returns true only on success; only then are the trial commands hidden.
    if (license.ShowRegistrationForm() == true) {
      // --Hide the trial unit commands
      MainToolbarsManager.Tools[StringDecryptor.Decrypt("\u0018/#z\u00145-")].SharedProps.Visible = false;
      MainToolbarsManager.Tools[StringDecryptor.Decrypt("")].SharedProps.Visible = false;
      MainToolbarsManager.Tools[StringDecryptor.Decrypt("")].SharedProps.Visible = false;
    }
  }

  internal void OnToolClick(object sender, ToolClickEventArgs e) {
    string key = e.Tool.Key;
    // A tool without a key is ignored. Otherwise the branches are tested in order and only the
    // first match runs.
    if (key == null) {
      return;
    }

    if (key == StringDecryptor.Decrypt("\u001F\"3.")) {
      this.ExitApplication();
    }
    else if (key == StringDecryptor.Decrypt("\t/**5(.z\u00154634?")) {
      this.OpenHomePage();
    }
    else if (key == StringDecryptor.Decrypt("\u001954.?4.)")) {
      this.LaunchExternalProcess(null);
    }
    else if (key == StringDecryptor.Decrypt("")) {
      this.CheckForUpdates(false);
    }
    else if (key == StringDecryptor.Decrypt("")) {
      this.ShowLicenseKeyForm();
    }
    else if (key == StringDecryptor.Decrypt("")) {
      this.ShowFindDialog(null);
    }
    else if (key == StringDecryptor.Decrypt("\t?./*z\r3 ;(>")) {
      this.ShowSetupWizard(null);
    }
    else if (key == StringDecryptor.Decrypt("")) {
      this.ShowLicenseInfo(null);
    }
    else if (key == StringDecryptor.Decrypt("\u0011?#z\u0017;4;=?(")) {
      this.ShowKeyManager();
    }
    else if (key == StringDecryptor.Decrypt("\u0014?-")) {
      this.CreateChildWindow(false);
    }
    else if (key == StringDecryptor.Decrypt("")) {
      this.OpenNewDocument();
    }
    else if (key == StringDecryptor.Decrypt("\u0015*?4")) {
      this.OpenDocument(null);
    }
    else if (key == StringDecryptor.Decrypt("")) {
      // For the recent-files list, the clicked item's text is the file path.
      this.OpenDocument(e.ListToolItem.Text);
    }
    else if (key == StringDecryptor.Decrypt("\t;,?")) {
      this.SaveActiveDocument();
    }
    else if (key == StringDecryptor.Decrypt("")) {
      this.SaveActiveDocumentAs();
    }
    else if (key == StringDecryptor.Decrypt("\u001965)?")) {
      this.CloseActiveChild();
    }
    else if (key == StringDecryptor.Decrypt("\u001965)?z\u001B66")) {
      this.CloseAllChildren();
    }
    else if (key == StringDecryptor.Decrypt("\t;,?z\u001B66")) {
      this.SaveModifiedDocuments();
    }
    else if (key == StringDecryptor.Decrypt("\u0015*.354)")) {
      this.ShowOptionsDialog();
    }
    else if (key == StringDecryptor.Decrypt("\u001957754z\u000E;)1)")) {
      this.ShowExplorerPane();
    }
    else if (key == StringDecryptor.Decrypt("\u001954.?\".z\u0012?6*")) {
      this.ShowDocumentPane();
    }
    else if (key == StringDecryptor.Decrypt("\n(5*?(.3?)")) {
      this.ShowPropertyGridPane();
    }
    else if (key == StringDecryptor.Decrypt("")) {
      OpenSupportPage();
    }
    else if (key == StringDecryptor.Decrypt("\u001E?6?.?")) {
      this.RemoveSelectedLicense();
    }
    else if (key == StringDecryptor.Decrypt("\u0018/#z\u00145-")) {
      this.ShowBuyNowDialog();
    }
    else if (key == StringDecryptor.Decrypt("")) {
      this.ShowSelectLicenseDialog();
    }
    else if (key == StringDecryptor.Decrypt("")) {
      this.ShowRegistrationDialog();
    }
  }

  internal void OnExplorerItemClick(object sender, Infragistics.Win.UltraWinExplorerBar.ItemEventArgs e) {
    // Explorer items are dispatched by key in the same way as toolbar tools; items with unmatched
    // keys do nothing.
    string key = e.Item.Key;
    if (key == null) {
      return;
    }

    if (key == StringDecryptor.Decrypt("")) {
      this.ShowFindDialog(null);
    }
    else if (key == StringDecryptor.Decrypt("\t?./*z\r3 ;(>")) {
      this.ShowSetupWizard(null);
    }
    else if (key == StringDecryptor.Decrypt("\u001B9.3,;.?")) {
      this.ShowLicenseInfo(null);
    }
    else if (key == StringDecryptor.Decrypt("\u0014?-")) {
      this.CreateChildWindow(false);
    }
    else if (key == StringDecryptor.Decrypt("")) {
      this.OpenNewDocument();
    }
    else if (key == StringDecryptor.Decrypt("\u0015*?4")) {
      this.OpenDocument(null);
    }
    else if (key == StringDecryptor.Decrypt("\u001D?4?(;.?")) {
      this.ActivateLicense();
    }
  }

  internal void OnSecondaryToolClick(object sender, ToolClickEventArgs e) {
    string key = e.Tool.Key;
    if (key == null) {
      return;
    }

    if (key == StringDecryptor.Decrypt("\u0018;91")) {
      try {
        // A failed back navigation disables the back button instead of reporting an error; the
        // forward branch does the same.
        ComObjectHost.NavigateBack();
      }
      catch {
        SecondaryToolbarsManager.Tools[StringDecryptor.Decrypt("\u0018;91")].SharedProps.Enabled = false;
      }
    }
    else if (key == StringDecryptor.Decrypt("\u001C5(-;(>")) {
      try {
        ComObjectHost.NavigateForward();
      }
      catch {
        SecondaryToolbarsManager.Tools[StringDecryptor.Decrypt("\u001C5(-;(>")].SharedProps.Enabled = false;
      }
    }
    else if (key == StringDecryptor.Decrypt("\t.5*")) {
      ComObjectHost.StopNavigation();
    }
    else if (key == StringDecryptor.Decrypt("\u0008?<(?)2")) {
      try {
        // The refresh level is passed boxed by reference. Failures are ignored and the page stays
        // as it was.
        object refreshLevel = 3;
        ComObjectHost.RefreshPage(ref refreshLevel);
      }
      catch {
      }
    }
    else if (key == StringDecryptor.Decrypt("\n(34.")) {
      object input = null;
      object output = null;
      // Asks the browser control to print, prompting the user for print options.
      ComObjectHost.ExecuteCommand(SHDocVw.OLECMDID.OLECMDID_PRINT, SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_PROMPTUSER, ref input, ref output);
    }
    else if (key == StringDecryptor.Decrypt("")) {
      // Opens the page currently shown in the pane as a separate browser child.
      this.OpenUrl(ComObjectHost.LocationUrl(), false);
    }
  }

  internal void OnComponentChanged(object sender, ComponentChangedEventArgs e) {
    // Any change reported through the grid's site marks the active editor as modified. With no
    // active editor the change is not recorded.
    if (this.ActiveChild != null) {
      this.ActiveChild.SetIsDirty(true);
    }
  }

  internal void OnStartupTimer(object sender, EventArgs e) {
    // The timer is disabled first, so this start-up work runs once even if later steps are slow or
    // fail.
    RefreshTimer.Enabled = false;

    try {
      ExtendedLicense license = System.ComponentModel.LicenseManager.Validate(typeof(LicenseSigningKey), new LicenseSigningKey()) as ExtendedLicense;

      // For a trial license, the same three purchase-related tools that the buy, select and
      // register actions hide are made visible.
      if (license.IsTrial == true) {
        MainToolbarsManager.Tools[StringDecryptor.Decrypt("\u0018/#z\u00145-")].SharedProps.Visible = true;
        MainToolbarsManager.Tools[StringDecryptor.Decrypt("")].SharedProps.Visible = true;
        MainToolbarsManager.Tools[StringDecryptor.Decrypt("")].SharedProps.Visible = true;
      }
    }
    catch (System.ComponentModel.LicenseException) {
      // An invalid license at this point ends the application.
      Application.Exit();
    }
    catch (Exception ex) {
      // Other errors are shown in a report form, and then the application exits as well.
      FailureReportForm.Show(System.ComponentModel.LicenseManager.CurrentContext, typeof(ExtendedLicense), null, ex.Message);
      Application.Exit();
    }

    // The splash stays on top and fades out after the license check.
    StartupForm.TopMost = true;
    StartupForm.StartFade();
  }

  internal void OnMdiChildActivate(object sender, EventArgs e) {
    // Title and tool state are refreshed on every activation change, including the last child
    // closing.
    this.UpdateTitle();
    this.UpdateToolState();

    // An active editor pushes its own selection to the grid; otherwise the grid and help page are
    // cleared.
    if (this.ActiveChild != null) {
      this.ActiveChild.SyncSelectionToState();
    }
    else {
      this.SelectObjects(null);
    }
  }

  internal void OnChildTextChanged(object sender, EventArgs e) {
    this.UpdateTitle();
  }

  internal void OnChildStateChanged(object sender, EventArgs e) {
    this.UpdateToolState();
  }

  internal void OnPropertyChanged(object sender, PropertyValueChangedEventArgs e) {

    if (this.ActiveChild != null) {
      this.ActiveChild.OnPropertyValueChanged(e);
    }
  }

  internal void OnComObjectCommand(object sender, WebBrowserHost.CommandStateArgs e) {
    // Command 1 drives the forward button and command 2 the back button. Other command values are
    // ignored.
    switch (e.Command) {
      case 1:
        SecondaryToolbarsManager.Tools[StringDecryptor.Decrypt("\u001C5(-;(>")].SharedProps.Enabled = e.Enabled;
        break;
      case 2:
        SecondaryToolbarsManager.Tools[StringDecryptor.Decrypt("\u0018;91")].SharedProps.Enabled = e.Enabled;
        break;
    }
  }
}
