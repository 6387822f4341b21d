/*
 * Checks a remote XML manifest for a newer build of a given assembly, then downloads the installer
 * to the temp folder and starts it. The poll timer's first tick starts a worker thread that loads
 * the manifest. Later ticks animate the progress bar until that thread stops, and then
 * CheckForUpdates compares versions and dates, sets downloadUrl and caches the outcome in
 * updateCheckResult. The update button runs DownloadUpdate on a new worker thread, which sends
 * every UI change back through Invoke. Closing the form sets cancelRequested, which the download
 * loop polls, and waits for the worker.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Net;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

internal partial class UpdateForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	internal System.Windows.Forms.Label messageLabel;
	internal System.Windows.Forms.Button cancelButton;
	internal System.Windows.Forms.Button updateButton;
	/// <summary>
	/// Enabled as soon as the form is built, so its ticks start the manifest load; RunUpdateCheck
	/// turns it off and drives the check itself.
	/// </summary>
	internal System.Windows.Forms.Timer pollTimer;
	internal System.Windows.Forms.PictureBox iconPictureBox;
	internal System.Windows.Forms.ProgressBar progressBar;
	internal System.Windows.Forms.Label statusLabel;
	internal System.ComponentModel.IContainer components;

	// This delegate passes the name of the new file, and later the percent done.
	private delegate void ProgressCallback(string text, int value);
	/// <summary>
	/// Raised from CheckForUpdates on the thread that calls it; RunUpdateCheck subscribes through
	/// these fields directly instead of the Add methods.
	/// </summary>
	internal System.EventHandler UpdatesAvailableHandler;
	internal System.EventHandler NoUpdatesHandler;

	/// <summary>
	/// Synchronized makes add and remove take the lock on this instance, the same lock OnClosing
	/// takes while it prompts.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddUpdatesAvailable(System.EventHandler handler)
	{
		UpdatesAvailableHandler += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveUpdatesAvailable(System.EventHandler handler)
	{
		UpdatesAvailableHandler -= handler;
	}

	/// <summary>
	/// Handlers run synchronously, so a handler that shows a modal dialog keeps CheckForUpdates
	/// waiting until that dialog closes.
	/// </summary>
	protected virtual void OnUpdatesAvailable(EventArgs e)
	{
		if (UpdatesAvailableHandler != null)
		{
			UpdatesAvailableHandler(this, e);
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddNoUpdates(System.EventHandler handler)
	{
		NoUpdatesHandler += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveNoUpdates(System.EventHandler handler)
	{
		NoUpdatesHandler -= handler;
	}

	protected virtual void OnNoUpdates(EventArgs e)
	{
		if (NoUpdatesHandler != null)
		{
			NoUpdatesHandler(this, e);
		}
	}

	/// <summary>
	/// First holds the manifest loader and is later replaced by the download thread; OnPollTick,
	/// CheckForUpdates and OnClosing all decide what to do from its state.
	/// </summary>
	internal Thread workerThread = null;
	/// <summary>
	/// LoadManifest sets this to null when loading fails, so every reader tests it for null first.
	/// </summary>
	internal XmlDocument manifestDocument = new XmlDocument();
	internal Assembly updateAssembly = null;
	/// <summary>
	/// Stays null unless CheckForUpdates finds a qualifying newer build; null is how "no update" is
	/// detected.
	/// </summary>
	internal string downloadUrl = null;
	/// <summary>
	/// Written on the UI thread in OnClosing and polled by CheckForUpdates and by the download loop
	/// on the worker thread.
	/// </summary>
	internal bool cancelRequested = false;
	internal string downloadedFilePath = null;
	/// <summary>
	/// Null until a check finishes, then a boxed bool; later calls to CheckForUpdates return it
	/// without checking again.
	/// </summary>
	internal object updateCheckResult = null;

	public UpdateForm(Assembly updateAssembly)
	{
		//
		// Required for Windows Form Designer support
		//
		this.InitializeComponent();
		// Must be set before the first timer tick, because the check reads its name, version and
		// CodeBase.
		this.updateAssembly = updateAssembly;
	}
	
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null)
				components.Dispose();
			// A worker still referenced when the form is disposed is aborted rather than left
			// running against a disposed form.
			if (this.workerThread != null)
			{
				workerThread.Abort();
				workerThread = null;
			}
		}
		base.Dispose( disposing );
	}
				
	/// <summary>
	/// Fixed-size layout: the update button starts disabled and is the accept button, Escape maps
	/// to cancelButton, and pollTimer starts enabled with its default interval.
	/// </summary>
	internal void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UpdateForm));
		this.progressBar = new System.Windows.Forms.ProgressBar();
		this.messageLabel = new System.Windows.Forms.Label();
		this.cancelButton = new System.Windows.Forms.Button();
		this.updateButton = new System.Windows.Forms.Button();
		this.statusLabel = new System.Windows.Forms.Label();
		this.pollTimer = new System.Windows.Forms.Timer(this.components);
		this.iconPictureBox = new System.Windows.Forms.PictureBox();
		this.SuspendLayout();
		// 
		// progressBar
		// 
		this.progressBar.Location = new System.Drawing.Point(16, 96);
		this.progressBar.Name = StringDecryptor.Decrypt("\u0005*(5=(?))");
		this.progressBar.Size = new System.Drawing.Size(336, 23);
		this.progressBar.TabIndex = 0;
		// 
		// messageLabel
		// 
		this.messageLabel.Location = new System.Drawing.Point(72, 16);
		this.messageLabel.Name = StringDecryptor.Decrypt("\u00056;8?6");
		this.messageLabel.Size = new System.Drawing.Size(280, 40);
		this.messageLabel.TabIndex = 1;
		this.messageLabel.Text = "Checking for updates.  Please wait.";
		// 
		// cancelButton
		// 
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.cancelButton.Location = new System.Drawing.Point(280, 128);
		this.cancelButton.Name = StringDecryptor.Decrypt("\u00059;49?6");
		this.cancelButton.Size = new System.Drawing.Size(72, 23);
		this.cancelButton.TabIndex = 2;
		this.cancelButton.Text = StringDecryptor.Decrypt("|\u0019;49?6");
		this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
		// 
		// updateButton
		// 
		this.updateButton.Enabled = false;
		this.updateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.updateButton.Location = new System.Drawing.Point(200, 128);
		this.updateButton.Name = StringDecryptor.Decrypt("\u0005>5-465;>\u00134).;66");
		this.updateButton.Size = new System.Drawing.Size(72, 23);
		this.updateButton.TabIndex = 2;
		this.updateButton.Text = StringDecryptor.Decrypt("|\u001E5-465;>");
		this.updateButton.Click += new System.EventHandler(this.OnUpdateButtonClick);
		// 
		// statusLabel
		// 
		this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.statusLabel.Location = new System.Drawing.Point(16, 72);
		this.statusLabel.Name = StringDecryptor.Decrypt("\u0005*(5=(?))\u0016;8?6");
		this.statusLabel.Size = new System.Drawing.Size(336, 23);
		this.statusLabel.TabIndex = 1;
		this.statusLabel.Text = "Please wait!";
		//
		// pollTimer
		//
		this.pollTimer.Enabled = true;
		this.pollTimer.Tick += new System.EventHandler(this.OnPollTick);
		// 
		// iconPictureBox
		// 
		this.iconPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
		this.iconPictureBox.Location = new System.Drawing.Point(16, 16);
		this.iconPictureBox.Name = StringDecryptor.Decrypt("*39./(?\u00185\"k");
		this.iconPictureBox.Size = new System.Drawing.Size(48, 48);
		this.iconPictureBox.TabIndex = 3;
		this.iconPictureBox.TabStop = false;
		// 
		// UpdateForm
		// 
		this.AcceptButton = this.updateButton;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(370, 167);
		this.Controls.Add(this.iconPictureBox);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.messageLabel);
		this.Controls.Add(this.progressBar);
		this.Controls.Add(this.updateButton);
		this.Controls.Add(this.statusLabel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.MaximizeBox = false;
		this.Name = StringDecryptor.Decrypt("\u000F*>;.?)\u001C5(7");
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Automatic updates";
		this.ResumeLayout(false);
	}

	internal void OnPollTick(object sender, EventArgs e)
	{
		// On each tick, we increment the progress bar.  If it fills,
		// we're done either checking for versions, or updating.
		this.progressBar.Increment(1);

		// Wraps back to the minimum so the bar keeps cycling as an activity indicator for as long
		// as the load runs.
		if (this.progressBar.Value >= this.progressBar.Maximum)
			this.progressBar.Value = this.progressBar.Minimum;

		// Only the first tick creates the loader; after that the tick just watches its state.
		if (this.workerThread == null)
		{
			this.workerThread = new Thread(new ThreadStart(this.LoadManifest));
			this.workerThread.Start();
		}

		// Once the loader has ended, the timer stops and the result is evaluated; the wait loop in
		// CheckForUpdates then exits at once because the thread is no longer alive.
		if (this.workerThread.ThreadState == System.Threading.ThreadState.Stopped || this.workerThread.ThreadState == System.Threading.ThreadState.Aborted)
		{
			pollTimer.Enabled = false;
			this.progressBar.Value = this.progressBar.Maximum;
			this.CheckForUpdates();
		}
	}

	/// <summary>
	/// Runs on the worker thread; only XML and web errors are caught, and they leave
	/// manifestDocument null.
	/// </summary>
	internal void LoadManifest()
	{
		// Parse the update file
		try
		{
			manifestDocument.Load("http://www.updates.example/verlatest.xml");
		}
		catch (XmlException)
		{
			manifestDocument = null;
		}
		catch (WebException)
		{
			manifestDocument = null;
		}
	}
	
	// Checks for updates.  Returns true if there's an update available.
	internal bool CheckForUpdates()
	{
		// A cached outcome short-circuits the whole check, so repeated calls never reload or
		// re-prompt.
		if (updateCheckResult != null)
			return (bool)updateCheckResult;
		
		try
		{
			// Covers callers that do not go through the timer, such as RunUpdateCheck, by starting
			// the loader here.
			if (this.workerThread == null)
			{
				workerThread = new Thread(new ThreadStart(this.LoadManifest));
				workerThread.Start();
			}

			// Nothing in this method sets this event, so WaitAll simply times out after 100 ms;
			// with the Sleep, each pass pauses about 200 ms and then pumps messages so the UI
			// stays responsive.
			System.Threading.ManualResetEvent waitEvent = new ManualResetEvent(false);

			// While the thread is still alive and the display unsuspended, let the message pump run
			while (this.workerThread != null && this.workerThread.IsAlive)
			{
				ManualResetEvent[] waits = new ManualResetEvent[] {waitEvent};
				WaitHandle.WaitAll(waits, 100, true);
				Thread.Sleep(100);
				Application.DoEvents();
			}

			// A close during the wait aborts the check with false and leaves the cache unset.
			if (cancelRequested)
				return false;

			// DoEvents inside the loop can run other handlers that complete a check, so the cache
			// is read again.
			if (updateCheckResult != null)
				return (bool)updateCheckResult;

			// Looks for the element matching the assembly's simple name under an auu element
			// anywhere in the document; a missing document or root gives null.
			XmlNode node = manifestDocument != null && manifestDocument.DocumentElement != null ? manifestDocument.DocumentElement.SelectSingleNode("//auu/" + updateAssembly.GetName().Name + StringDecryptor.Decrypt("}z\u0007")) : null;
			if (node != null)
			{
				// The path starts with //, so this search covers the whole document again and
				// finds the same element as the line above.
				XmlNode verNode = node.SelectSingleNode("//auu/" + updateAssembly.GetName().Name + StringDecryptor.Decrypt("}z\u0007"));
				if (verNode != null && verNode.Attributes[StringDecryptor.Decrypt(",?()354")] != null)
				{
					// A malformed version attribute makes the Version constructor throw, which the
					// outer catch reports as an error.
					Version availVersion = new Version(verNode.Attributes[StringDecryptor.Decrypt(",?()354")].Value);
					Version v = this.GetCurrentVersion();
					// Only a strictly higher version with the same major number qualifies; for
					// example, 2.1.0 against 2.0.5 qualifies, but 3.0.0 against 2.9 does not.
					if (availVersion.Major == v.Major && availVersion > v)
					{
						node = node.SelectSingleNode(StringDecryptor.Decrypt("\u001C36?)u\u001C36?\u0001z\u001A/*>;.?(g}#?)}z\u0007"));
						DateTime releaseTime = DateTime.Parse(node[StringDecryptor.Decrypt("\u001E;.?")].InnerText, System.Globalization.CultureInfo.InvariantCulture);
						// The release date must also be later than the assembly file's last write
						// time; the download address is the server base with a child element's
						// text appended.
						if (releaseTime > File.GetLastWriteTime(new System.Uri(updateAssembly.CodeBase).LocalPath))
							downloadUrl = "http://www.updates.example" + node[StringDecryptor.Decrypt("\u001659;.354")].InnerText;
					}
				}
			}
			// Reached both when no entry qualifies and when the manifest failed to load.
			if (downloadUrl == null)
			{
				this.statusLabel.Text = "No updates are available.";
				this.cancelButton.Text = StringDecryptor.Decrypt("|\u001965)?");
				updateCheckResult = false;
				OnNoUpdates(EventArgs.Empty);
				return false;
			}

			// The update button is enabled only on this path, so a download is never offered
			// without a downloadUrl.
			this.statusLabel.Text = "Updates are available.  You may download and install them now.";
			this.updateButton.Enabled = true;
			updateCheckResult = true;
			this.BringToFront();
			OnUpdatesAvailable(EventArgs.Empty);
			return true;
		}
		catch (Exception e)
		{
			// After an error updateCheckResult stays null and no event fires, so the background
			// path neither shows nor closes the form.
			System.Windows.Forms.MessageBox.Show(this, 
				string.Format(CultureInfo.InvariantCulture, "An error ocurred while checking to see if new updates were available.  The following message was generated:\n{0}\nYou may be able to update this application later.", e.Message),
				StringDecryptor.Decrypt("\u001F((5("), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
		}
		return false;
	}

	internal System.Version GetCurrentVersion()
	{
		// Fallback text that is used if no source below replaces it.
		string ver = StringDecryptor.Decrypt("jtj");
		try
		{
			FileVersionInfo thisFile = null;

			// The file's version resource is read only for non-dynamic assemblies whose CodeBase
			// starts with a fixed four-character scheme, compared case-insensitively.
			if ((!(updateAssembly is System.Reflection.Emit.AssemblyBuilder))
				&& (String.Compare(StringDecryptor.Decrypt("<36?"), updateAssembly.CodeBase.Substring(0,4), true, CultureInfo.InvariantCulture) == 0))
			{
				thisFile = FileVersionInfo.GetVersionInfo(new System.Uri(updateAssembly.CodeBase).LocalPath);
				if (thisFile != null)
					ver = thisFile.FileVersion;
			}

			// If attributes exist, get version from assembly attributes
			if (thisFile == null)
			{
				// Without a file version resource, the sources are tried in order:
				// AssemblyFileVersion, then AssemblyInformationalVersion, then the assembly name's
				// version.
				Attribute attr = System.Attribute.GetCustomAttribute(updateAssembly, typeof(System.Reflection.AssemblyFileVersionAttribute), true);
				if (attr != null)
					ver = ((System.Reflection.AssemblyFileVersionAttribute)attr).Version;
				else
				{
					attr = System.Attribute.GetCustomAttribute(updateAssembly, typeof(System.Reflection.AssemblyInformationalVersionAttribute), true);
					if (attr != null)
						ver = ((System.Reflection.AssemblyInformationalVersionAttribute)attr).InformationalVersion;
					else
						ver = updateAssembly.GetName().Version.ToString();
				}
			}
		}
		catch
		{
			// Any failure while reading falls back to the assembly name's version.
			ver = updateAssembly.GetName().Version.ToString();
		}

		try
		{
			return new Version(ver);
		}
		catch
		{
			int thisDot = ver.LastIndexOf('.') + 1;
			for (;thisDot < ver.Length; thisDot++)
			{
				if (ver[thisDot] < '0' || ver[thisDot] > '9')
				{
					break;
				}
			}
			return new Version(ver.Substring(0, thisDot));
		}
	}

	/// <summary>
	/// Runs on the worker thread started by the update button; all UI updates go through
	/// SetProgress, ResetAfterCancel and ShowDownloadFinished.
	/// </summary>
	internal void DownloadUpdate()
	{
		// Start the HTTP web request to for the new version
		WebRequest Request = null;
		WebResponse Response = null;
		FileStream localFile = null;
		Stream responseStream = null;
		string fileName = null;
		int bytesSize = 0;
		int downloadedSize = 0;
		// Reads the download in 1 KB chunks.
		const int ChunkSize = 0x400;
		int PercentProgress = 0;
		byte[] downloadBuffer = new byte[ChunkSize];	// Download file buffer
		
		long ticksElapsed = 0;
		long startTicks = 0;

		try
		{
			// Create a web request to download the newer version of the updater
			this.SetProgress("Connecting...", 0);

			Request = System.Net.WebRequest.Create(downloadUrl);
			Response = Request.GetResponse();
			responseStream = Response.GetResponseStream();

			// A close that happened while connecting restores the offer state without creating any
			// file.
			if (cancelRequested)
			{
				this.ResetAfterCancel();
				return;
			}

			//
			// Extract the filename from either the content-disposition
			// header (if any), or the request URI.
			//
			string cdHeader = Response.Headers["Content-Disposition"];
			// For example, attachment; filename="setup.exe" skips nine characters past filename=,
			// steps over the quote and ends at the closing quote, which gives setup.exe.
			if (cdHeader != null && cdHeader.Length > 0)
			{
				int loc = cdHeader.IndexOf("filename=");
				int endLoc = -1;
				if (loc > -1)
				{
					loc += 9;
					if (cdHeader[loc] == '"')
					{
						loc ++;
						endLoc = cdHeader.IndexOf("\"", loc);
					}
					else
						endLoc = cdHeader.IndexOf(";", loc);
					if (endLoc == -1)
						endLoc = cdHeader.Length;
					// GetFileName strips any directory part; an empty name, "." or ".." falls back
					// to the last segment of the URL path.
					fileName = Path.GetFileName(cdHeader.Substring(loc, endLoc - loc));
					if (fileName.Length == 0 || fileName == "." || fileName == "..")
						fileName = null;
				}
			}
			if (fileName == null)
				fileName = Path.GetFileName(new Uri(this.downloadUrl).AbsolutePath);

			//
			// Open local file
			//
			fileName = Path.GetTempPath() + StringDecryptor.Decrypt("\u0006") + fileName;
			// FileMode.Create overwrites an existing file of the same name in the temp folder.
			localFile = new FileStream(fileName, System.IO.FileMode.Create, FileAccess.Write, FileShare.None);

			// Download file in chunks
			startTicks = DateTime.Now.Ticks;
			// The size is shown in whole kB by integer division, so 1536 bytes is shown as 1kB.
			this.SetProgress(string.Format(CultureInfo.InvariantCulture, "Downloading {0}kB", Response.ContentLength / ChunkSize), 0);
			do 
			{
				// Read a chunk of the download
				bytesSize = responseStream.Read(downloadBuffer, 0, ChunkSize);

				// Write what we downloaded to what we have locally
				localFile.Write(downloadBuffer, 0, bytesSize);

				// Up our count of total bytes we've downloaded
				downloadedSize += bytesSize;

				// Calculate PercentProgress
				PercentProgress = (int) Math.Floor((double)downloadedSize / ((double)Response.ContentLength) * 100);

				// Calculate how long we've been downloading
				ticksElapsed = DateTime.Now.Ticks - startTicks;

				// Calculate how many milliseconds it will be until we're done
				int millisecondsRemaining = (int)((double)ticksElapsed / (double)downloadedSize * ((double)Response.ContentLength - (double)downloadedSize) / TimeSpan.TicksPerMillisecond);

				// Set some text
				string s = null;
				// The estimate is elapsed time per byte times bytes left; after 2 s with 100 KB of
				// 1000 KB received, it comes to 18,000 ms, shown as "18 seconds remaining".
				if (millisecondsRemaining == 0)
				{
					s = "Finishing now";
				}
				else if (millisecondsRemaining < 60 * 1000L)
				{
					s = string.Format(CultureInfo.InvariantCulture, "{0} seconds remaining", millisecondsRemaining / 1000);
				}
				else if (millisecondsRemaining < 60 * 60 * 1000L)
				{
					s = string.Format(CultureInfo.InvariantCulture, "{0} minutes remaining", millisecondsRemaining / (60 * 1000L));
				}
				else if (millisecondsRemaining < 24 * 60 * 60 * 1000L)
				{
					// For example, 5,400,000 ms gives 1 hour and 30 minutes.
					s = string.Format(CultureInfo.InvariantCulture, "{0} hours, {1} minutes remaining", millisecondsRemaining/(60 * 60 * 1000L), (millisecondsRemaining % (60 * 60 * 1000L))/(60 * 1000L));
				}
				else
					s = string.Format(CultureInfo.InvariantCulture, StringDecryptor.Decrypt("!j'z(?7;3434=t"), TimeSpan.FromMilliseconds(millisecondsRemaining));			
				this.SetProgress(string.Format(CultureInfo.InvariantCulture, "Downloaded {0}% of {1} kB ({2})", PercentProgress, Response.ContentLength / 1024, s), PercentProgress);

				// Wait
				System.Windows.Forms.Application.DoEvents();
			
			} while (bytesSize > 0 && !this.cancelRequested);

			// The path is recorded before the cancel check, so it is also set for a partial file.
			downloadedFilePath = fileName;
			localFile.Close();

			if (this.cancelRequested)
			{
				this.ResetAfterCancel();
				return;
			}
			else
				this.SetProgress(StringDecryptor.Decrypt("\u001E54?"), 100);
		}
		catch (Exception e)
		{
			// After an error, the form goes back to offering the download.
			System.Windows.Forms.MessageBox.Show(this, 
				string.Format(CultureInfo.InvariantCulture, "An error ocurred while downloading the updated version of this application.  The following message was generated:\n{0}\nYou may be able to update this application later.", e.Message),
				StringDecryptor.Decrypt("\u001F((5("), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			this.ResetAfterCancel();
			return;
		}
		finally
		{
			// Closing an already closed FileStream has no effect, so the second close of localFile
			// does nothing.
			if (responseStream != null)
				responseStream.Close();
			if (Response != null)
				Response.Close();
			if (localFile != null)
				localFile.Close();
		}
		// Only reached after a complete download, because the cancel and error paths return
		// earlier.
		this.ShowDownloadFinished();
	}

	// This function passes the name of the new file, and later the percent done, to the thread that creates the form.
	// This function is called from the thread doing the actual downloading, so we have to Invoke rather than call
	// the form's member functions directly.
	// This is potentially a little bit dangerous, as the form could go away and not like it...
	internal void SetProgress(string text, int value)
	{
		// Invoke blocks the worker until the UI thread has applied the update; any exception from
		// Invoke is swallowed so the download can continue.
		if (this.InvokeRequired)
		{
			try
			{
				Invoke(new ProgressCallback(this.SetProgress), new object[] {text, value});
			}
			catch {}
			return;
		}

		this.statusLabel.Text = text;
		this.progressBar.Value = value;
		System.Windows.Forms.Application.DoEvents();
	}

	// Called by the thread to let us know it's finished.  We have to Invoke it since the function modifies the
	// form context.
	internal void ShowDownloadFinished()
	{
		// Puts the form into install mode; OnUpdateButtonClick tells the modes apart by this
		// button text.
		if (this.InvokeRequired)
		{
			Invoke(new System.Windows.Forms.MethodInvoker(this.ShowDownloadFinished));
			return;
		}

		this.statusLabel.Text = "Update downloaded.  The install will happen when you exit this application, or when you click the install button.";
		this.updateButton.Enabled = true;
		this.progressBar.Value = 0;
		this.updateButton.Text = StringDecryptor.Decrypt("|\u00134).;66");
		this.updateButton.Enabled = true;
	}

	/// <summary>
	/// Restores the state CheckForUpdates leaves after finding updates, so the user can try the
	/// download again.
	/// </summary>
	internal void ResetAfterCancel()
	{
		if (this.InvokeRequired)
		{
			Invoke(new System.Windows.Forms.MethodInvoker(this.ResetAfterCancel));
			return;
		}
		this.statusLabel.Text = "Updates are available.  You may download and install them now.";
		this.updateButton.Enabled = true;
		this.progressBar.Value = 0;
		this.updateButton.Text = StringDecryptor.Decrypt("|\u001E5-465;>");
		this.updateButton.Enabled = true;
		this.updateButton.Focus();
	}

	internal static System.Threading.Thread UpdateThread = null;
	/// <summary>
	/// Set by ShowUpdateDialog just before RunUpdateCheck reads it.
	/// </summary>
	internal static System.Reflection.Assembly EntryAssembly = null;
	internal static UpdateForm Instance = null;
	internal static void RunUpdateCheck()
	{
		UpdateForm f = new UpdateForm(EntryAssembly);
		f.Closed += new System.EventHandler(DisposeOnClosed);
		f.NoUpdatesHandler += new System.EventHandler(CloseForm);
		f.UpdatesAvailableHandler += new System.EventHandler(ShowForm);
		// --CheckForUpdates runs the check here; the timer's tick would run it again (an error twice).
		f.pollTimer.Enabled = false;

		// Blocks while pumping messages until the manifest loads; when updates exist, ShowForm's
		// ShowDialog runs inside the event, so this returns only after the dialog closes.
		f.CheckForUpdates();
	}

	/// <summary>
	/// Closed fires after the close has completed, so disposing the form here is its last step.
	/// </summary>
	internal static void DisposeOnClosed(object sender, System.EventArgs e)
	{
		((UpdateForm)sender).Dispose();
	}
	internal static void CloseForm(object sender, System.EventArgs e)
	{
		((UpdateForm)sender).Close();
	}
	internal static void ShowForm(object sender, System.EventArgs e)
	{
		((UpdateForm)sender).ShowDialog();
	}


	/// <summary>
	/// Defaults to a background check.
	/// </summary>
	public static bool ShowUpdateDialog(Assembly updateAssembly)
	{
		return ShowUpdateDialog(updateAssembly, true);
	}

	/// <summary>
	/// Checks for updates of updateAssembly. The dialog shows the check and offers the download; a
	/// background check opens it only when updates are available. Returns true when the dialog found updates.
	/// </summary>
	public static bool ShowUpdateDialog(Assembly updateAssembly, bool backgroundCheck)
	{
		// The background path always returns false, even when updates were found and shown.
		if (backgroundCheck)
		{
			EntryAssembly = updateAssembly;
			RunUpdateCheck();
			return false;
		}
		using (UpdateForm f = new UpdateForm(updateAssembly))
		{
			f.ShowDialog();
			// A cancelled or failed check leaves the cache null, which counts as no updates.
			return f.updateCheckResult != null && (bool)f.updateCheckResult;
		}
	}

	/// <summary>
	/// The button text tells the modes apart: after a download it launches the file, otherwise it
	/// starts the download.
	/// </summary>
	internal void OnUpdateButtonClick(object sender, System.EventArgs e)
	{
		if (updateButton.Text == StringDecryptor.Decrypt("|\u00134).;66"))
		{
			Process p = new Process();
			p.StartInfo.FileName = downloadedFilePath;
			p.Start();
			Close();
		}
		else
		{
			// Disabling the button stops a second download from starting while this one runs.
			this.updateButton.Enabled = false;
			workerThread = new Thread(new ThreadStart(this.DownloadUpdate));
			workerThread.Start();
		}
	}

	protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
	{
		// A worker that is still running is suspended while the user is asked, and resumed
		// whichever answer is given.
		if (workerThread != null && workerThread.ThreadState != System.Threading.ThreadState.Unstarted && workerThread.ThreadState != System.Threading.ThreadState.Aborted && workerThread.ThreadState != System.Threading.ThreadState.Stopped)
		{
			lock (this)
			{
				workerThread.Suspend();
				if (MessageBox.Show(this, "This will cancel the download.  Do you wish to do so?", StringDecryptor.Decrypt("\u001B85(.z\n(5=(?))e"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
				{
					e.Cancel = true;
					workerThread.Resume();
					return;
				}
				workerThread.Resume();
			}
		}
		// From here the close goes ahead: the flag tells the worker to stop, and the form waits up
		// to 1000 × 100 ms, about 100 seconds, pumping messages, before it aborts the worker.
		this.cancelButton.Enabled = false;
		this.cancelRequested = true;
		if (workerThread != null && workerThread.IsAlive)
		{
			int nTrys = 1000;
			while (workerThread.IsAlive)
			{
				Thread.Sleep(100);
				Application.DoEvents();
				nTrys --;
				if (nTrys <= 0)
					break;
			}
			if (workerThread.IsAlive)
				workerThread.Abort();
		}
	}

	/// <summary>
	/// Close runs OnClosing, so cancelling mid-download still asks for confirmation.
	/// </summary>
	internal void OnCancelClick(object sender, System.EventArgs e)
	{
		this.Close();
	}
}
