/*
 * Hosts a browser ActiveX control inside a Windows Forms control and exposes navigation, refresh,
 * history and command calls on its IWebBrowser2 interface. AxHost calls AttachInterfaces to store
 * that interface in Browser, and CreateSink to hook a BrowserEventSink to the control's
 * DWebBrowserEvents2 connection point; DetachSink undoes the hook through the stored cookie. The
 * sink turns six of the control's events into argument objects and hands them to the owner's On
 * methods, which invoke the delegates registered through the synchronized Add and Remove methods.
 * A static constructor settles which assembly supplies the SHDocVw interop types before any
 * instance exists.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// The Clsid attribute gives AxHost the COM class to host; the attributes below it keep the class
/// out of COM exposure and CLS checks.
/// </summary>
[DesignTimeVisible(true)]
[DefaultProperty("Name")]
[CLSCompliant(false)]
[ComVisible(false)]
[AxHost.Clsid("{8856f961-340a-11d0-a96b-00c04fd705a2}")]
internal class WebBrowserHost : AxHost
{
	/// <summary>
	/// Filled by the static constructor and handed back by ResolveInteropAssembly; it stays null if
	/// both ways of finding the assembly fail.
	/// </summary>
	public static System.Reflection.Assembly InteropAssembly;

	/// <summary>
	/// Stays null until AttachInterfaces succeeds, and every wrapper method below checks it before
	/// calling into the control.
	/// </summary>
	internal SHDocVw.IWebBrowser2 Browser;

	internal BrowserEventSink EventSink;

	/// <summary>
	/// Created in CreateSink and used by DetachSink to break the link between the control and
	/// EventSink.
	/// </summary>
	internal AxHost.ConnectionPointCookie ConnectionCookie;

	/// <summary>
	/// This and the five delegate fields after it are multicast lists that are null while nothing
	/// is subscribed, which is why each On method tests for null before invoking.
	/// </summary>
	internal SecureLockIconHandler SecureLockIconSubscribers;

	internal CommandStateHandler CommandStateSubscribers;

	internal ProgressHandler ProgressSubscribers;

	internal StatusTextHandler StatusTextSubscribers;

	internal TitleHandler TitleSubscribers;

	internal NavigateCompleteHandler NavigateCompleteSubscribers;

	#region Constructor
	/// <summary>
	/// The base constructor receives the control's class identifier as a string, produced at run
	/// time by StringDecryptor.Decrypt.
	/// </summary>
	public WebBrowserHost() : base(StringDecryptor.Decrypt("bbol<clkwinj;wkk>jw;cl8wjj9jn<>mjo;h"))
	{
	}
	#endregion
	
	// Shared Constructor.

	static WebBrowserHost()
	{
		InteropAssembly =  null;
		try
		{
			// The type reference sits in a separate method so that a failure to load the interop
			// assembly is thrown inside this try, where the fallback can handle it.
			LoadInteropAssembly();
		}
		catch
		{
			try
			{
				// Fallback: obtain the assembly from the type library, then register a resolve
				// handler so later requests for it are answered with this instance; if this also
				// fails the error is dropped and InteropAssembly stays null.
				InteropAssembly = Elrora.ComUtility.GetAssemblyForTypeLib("");

				AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveInteropAssembly);
			}
			catch
			{
			}
		}
	}
		
	// Shared Methods

	internal static void LoadInteropAssembly()
	{		
		InteropAssembly = typeof(SHDocVw.IWebBrowser2).Assembly;
	}
	
	// Supporting Event Handlers

	internal static System.Reflection.Assembly ResolveInteropAssembly(object sender, ResolveEventArgs args)
	{
		if (args.Name != null && args.Name.StartsWith(""))
		{
			// Names that pass the check get InteropAssembly, which may itself be null.
			return InteropAssembly;
		}

		// Returning null tells the runtime this handler cannot supply the requested assembly.
		return null;
	}
	
	// Methods

	public void NavigateToUrl(string URL)
	{
		// Navigation parameters are ref object, so the string is boxed into a local and the
		// optional arguments are passed as null; the call goes through NavigateToTarget and so
		// shares its null-Browser check.
		object address = URL;
		object flags = null;
		object targetFrameName = null;
		object postData = null;
		object headers = null;
		this.NavigateToTarget(ref address, ref flags, ref targetFrameName, ref postData, ref headers);
	}

	public string LocationUrl()
	{
		if (this.Browser == null)
		{
			// Reading the location before the control interface is attached fails here rather than
			// with a null reference.
			throw new AxHost.InvalidActiveXStateException("Document", AxHost.ActiveXInvokeKind.PropertyGet);
		}
		return this.Browser.LocationURL;
	}

	/// <summary>
	/// Synchronized locks on this instance, so concurrent Add and Remove calls cannot lose an
	/// update in the read, combine and write that += performs; removing a handler that was never
	/// added leaves the list unchanged.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddSecureLockIconHandler(SecureLockIconHandler handler)
	{
		this.SecureLockIconSubscribers += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveSecureLockIconHandler(SecureLockIconHandler handler)
	{
		this.SecureLockIconSubscribers -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCommandStateHandler(CommandStateHandler handler)
	{
		this.CommandStateSubscribers += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCommandStateHandler(CommandStateHandler handler)
	{
		this.CommandStateSubscribers -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddProgressHandler(ProgressHandler handler)
	{
		this.ProgressSubscribers += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveProgressHandler(ProgressHandler handler)
	{
		this.ProgressSubscribers -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddStatusTextHandler(StatusTextHandler handler)
	{
		this.StatusTextSubscribers += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveStatusTextHandler(StatusTextHandler handler)
	{
		this.StatusTextSubscribers -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddTitleHandler(TitleHandler handler)
	{
		this.TitleSubscribers += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveTitleHandler(TitleHandler handler)
	{
		this.TitleSubscribers -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddNavigateCompleteHandler(NavigateCompleteHandler handler)
	{
		this.NavigateCompleteSubscribers += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveNavigateCompleteHandler(NavigateCompleteHandler handler)
	{
		this.NavigateCompleteSubscribers -= handler;
	}

	public void ExecuteCommand(SHDocVw.OLECMDID cmdID, SHDocVw.OLECMDEXECOPT cmdexecopt, [Optional] ref object pvaIn, [Optional] ref object pvaOut)
	{
		if (this.Browser == null)
		{
			// Same guard as in LocationUrl; the member name given to the exception comes from
			// StringDecryptor.Decrypt.
			throw new AxHost.InvalidActiveXStateException(StringDecryptor.Decrypt("\u001F\"?9\r\u0018"), AxHost.ActiveXInvokeKind.MethodInvoke);
		}

		// pvaIn and pvaOut pass by reference, so anything ExecWB writes into pvaOut reaches the
		// caller.
		this.Browser.ExecWB(cmdID, cmdexecopt, ref pvaIn, ref pvaOut);
	}

	public void NavigateToTarget(ref object URL, [Optional] ref object flags, [Optional] ref object targetFrameName, [Optional] ref object postData, [Optional] ref object headers)
	{
		if (this.Browser == null)
		{
			throw new AxHost.InvalidActiveXStateException(StringDecryptor.Decrypt("\u0014;,3=;.?h"), AxHost.ActiveXInvokeKind.MethodInvoke);
		}

		// Navigate2 takes the address as an object, unlike NavigateToAddress, which passes a
		// string to Navigate.
		this.Browser.Navigate2(ref URL, ref flags, ref targetFrameName, ref postData, ref headers);
	}

	public void StopNavigation()
	{
		if (this.Browser == null)
		{
			throw new AxHost.InvalidActiveXStateException(StringDecryptor.Decrypt("\t.5*"), AxHost.ActiveXInvokeKind.MethodInvoke);
		}

		this.Browser.Stop();
	}

	public void RefreshPage([Optional] ref object flags)
	{
		if (this.Browser == null)
		{
			throw new AxHost.InvalidActiveXStateException(StringDecryptor.Decrypt("\u0008?<(?)2h"), AxHost.ActiveXInvokeKind.MethodInvoke);
		}

		// Refresh2 receives the caller's flags unchanged; null means no flags were supplied.
		this.Browser.Refresh2(ref flags);
	}

	public void NavigateToAddress(string URL, [Optional] ref object flags, [Optional] ref object targetFrameName, [Optional] ref object postData, [Optional] ref object headers)
	{
		if (this.Browser == null)
		{
			throw new AxHost.InvalidActiveXStateException(StringDecryptor.Decrypt("\u0014;,3=;.?"), AxHost.ActiveXInvokeKind.MethodInvoke);
		}

		this.Browser.Navigate(URL, ref flags, ref targetFrameName, ref postData, ref headers);
	}

	public void NavigateForward()
	{
		if (this.Browser == null)
		{
			throw new AxHost.InvalidActiveXStateException(StringDecryptor.Decrypt("\u001D5\u001C5(-;(>"), AxHost.ActiveXInvokeKind.MethodInvoke);
		}

		// GoForward and GoBack act on the control's own history; the null check is the only
		// precondition applied here.
		this.Browser.GoForward();
	}

	public void NavigateBack()
	{
		if (this.Browser == null)
		{
			throw new AxHost.InvalidActiveXStateException(StringDecryptor.Decrypt("\u001D5\u0018;91"), AxHost.ActiveXInvokeKind.MethodInvoke);
		}

		this.Browser.GoBack();
	}

	protected override void CreateSink()
	{
		try
		{
			// The sink keeps a reference to this host so that each event it receives can be
			// forwarded to the matching On method.
			EventSink = new BrowserEventSink(this);

			// Connecting needs Browser to be set already; if either step throws, the exception is
			// discarded and the control runs with no events delivered.
			ConnectionCookie = new AxHost.ConnectionPointCookie(Browser, EventSink, typeof(SHDocVw.DWebBrowserEvents2));
		}
		catch (Exception)
		{
		}
	}

	protected override void DetachSink()
	{
		try
		{
			// Disconnect ends the connection so the control stops calling EventSink; any
			// exception, including one from a cookie that was never created, is discarded.
			ConnectionCookie.Disconnect();
		}
		catch (Exception)
		{
		}
	}
	protected override void AttachInterfaces()
	{
		try
		{
			// GetOcx returns the hosted control object and the cast obtains its IWebBrowser2
			// interface; on failure Browser stays null and the wrapper methods throw
			// InvalidActiveXStateException.
			Browser = (SHDocVw.IWebBrowser2)this.GetOcx();
		}
		catch (Exception)
		{
		}
	}

	// Handlers to fire delegates from event method

	internal void OnSecureLockIcon(object sender, SecureLockIconArgs e)
	{
		// Each On method passes the host as sender, so subscribers see this control rather than
		// the sink as the source.
		if (SecureLockIconSubscribers != null)
			SecureLockIconSubscribers(sender, e);
	}

	internal void OnCommandStateChanged(object sender, CommandStateArgs e)
	{
		if (CommandStateSubscribers != null)
			CommandStateSubscribers(sender, e);
	}

	internal void OnProgressChanged(object sender, ProgressArgs e)
	{
		if (ProgressSubscribers != null)
			ProgressSubscribers(sender, e);
	}

	internal void OnStatusTextChanged(object sender, StatusTextArgs e)
	{
		if (StatusTextSubscribers != null)
			StatusTextSubscribers(sender, e);
	}

	internal void OnTitleChanged(object sender, TitleArgs e)
	{
		if (TitleSubscribers != null)
			TitleSubscribers(sender, e);
	}

	internal void OnNavigateComplete(object sender, NavigateCompleteArgs e)
	{
		if (NavigateCompleteSubscribers != null)
			NavigateCompleteSubscribers(sender, e);
	}


	internal delegate void SecureLockIconHandler(object sender, SecureLockIconArgs e);

	internal delegate void CommandStateHandler(object sender, CommandStateArgs e);

	internal delegate void ProgressHandler(object sender, ProgressArgs e);

	internal delegate void StatusTextHandler(object sender, StatusTextArgs e);

	internal delegate void TitleHandler(object sender, TitleArgs e);

	public delegate void NavigateCompleteHandler(object sender, NavigateCompleteArgs e);

	// WEB BROWSER SUPPORT/HELPER CLASSES

	internal class SecureLockIconArgs
	{
		internal int LockIcon;

		internal SecureLockIconArgs(int secureLockIcon)
		{
			this.LockIcon = secureLockIcon;
		}
	}

	internal class CommandStateArgs
	{
		internal int Command;

		internal bool Enabled;

		internal CommandStateArgs(int command, bool enable)
		{
			this.Command = command;
			this.Enabled = enable;
		}
	}

	internal class ProgressArgs
	{
		/// <summary>
		/// Progress is reported against ProgressMax, so 50 out of 200 means a quarter of the load
		/// is done.
		/// </summary>
		internal int Progress;

		internal int ProgressMax;

		internal ProgressArgs(int progress, int progressMax)
		{
			this.Progress = progress;
			this.ProgressMax = progressMax;
		}
	}

	internal class StatusTextArgs
	{
		internal string Text;

		internal StatusTextArgs(string text)
		{
			this.Text = text;
		}
	}

	internal class TitleArgs
	{
		internal string Text;

		internal TitleArgs(string text)
		{
			this.Text = text;
		}
	}

	/// <summary>
	/// The fields are public and writable so a NavigateComplete handler can replace Url before the
	/// sink copies it back.
	/// </summary>
	public class NavigateCompleteArgs
	{
		public object Dispatch;
		public object Url;


		public NavigateCompleteArgs(object pDisp, object URL)
		{
			this.Dispatch = pDisp;
			this.Url = URL;
		}
	}

	/// <summary>
	/// Implementing DWebBrowserEvents2 lets ConnectionPointCookie register this object with the
	/// control; only six of its methods forward anything.
	/// </summary>
	[ComVisible(false)]
	[CLSCompliant(false)]
	internal class BrowserEventSink : SHDocVw.DWebBrowserEvents2
	{

		internal WebBrowserHost Owner;

		internal BrowserEventSink(WebBrowserHost parent)
		{
			this.Owner = parent;
		}

		public void SetSecureLockIcon(int secureLockIcon)
		{
			SecureLockIconArgs e = new SecureLockIconArgs(secureLockIcon);
			this.Owner.OnSecureLockIcon(this.Owner, e);
		}

		public void CommandStateChange(int command, bool enable)
		{
			CommandStateArgs e = new CommandStateArgs(command, enable);
			this.Owner.OnCommandStateChanged(this.Owner, e);
		}

		public void ProgressChange(int progress, int progressMax)
		{
			ProgressArgs e = new ProgressArgs(progress, progressMax);
			this.Owner.OnProgressChanged(this.Owner, e);
		}

		public void StatusTextChange(string Text)
		{
			StatusTextArgs e = new StatusTextArgs(Text);
			this.Owner.OnStatusTextChanged(this.Owner, e);
		}

		public void TitleChange(string Text)
		{
			TitleArgs e = new TitleArgs(Text);
			this.Owner.OnTitleChanged(this.Owner, e);
		}

		public virtual void NavigateComplete2(object pDisp, ref object URL) 
		{
			NavigateCompleteArgs e = new NavigateCompleteArgs(pDisp, URL);
			
			this.Owner.OnNavigateComplete(this.Owner, e);

			// After every handler has run, the possibly replaced Url is written back into the
			// control's ref parameter.
			URL = e.Url;
		}

		/// <summary>
		/// This and the remaining members are empty and exist to satisfy the interface, so those
		/// events are received and dropped.
		/// </summary>
		public void PropertyChange(string szProperty) 
		{ 
		}

        public void UpdatePageStatus(object pDisp, ref object nPage, ref object fDone) 
        {

        }

        public void OnFullScreen(bool FullScreen)
        {

        }

        public void OnStatusBar(bool StatusBar)
        {
        }

        /// <summary>
        /// Both ref values are left as the control passed them.
        /// </summary>
        public void NewWindow2(ref object ppDisp, ref bool Cancel)
        {
        }

        public void WindowSetResizable(bool Resizable)
        {
        }

        public void WindowClosing(bool IsChildWindow, ref bool Cancel)
        {
        }

        public void WindowSetLeft(int Left)
        {
        }

        public void OnQuit()
        {
        }

        public void FileDownload(ref bool Cancel) 
        {
        }
        
        public void OnTheaterMode(bool TheaterMode)
        {
        }

        /// <summary>
        /// Cancel is left as it arrived and no subscriber is told of the navigation before it
        /// starts.
        /// </summary>
        public void BeforeNavigate2(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel) 
        {
        }

        public void WindowSetTop(int Top)
        {
        }

        public void OnVisible(bool Visible)
        {
        }

        public void DownloadBegin() 
        {
        }
        
        public void DownloadComplete()
        {
        }

        /// <summary>
        /// Navigation errors are not passed on; subscribers hear only NavigateComplete2.
        /// </summary>
        public void NavigateError(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel)
        {
        }

        public void OnMenuBar(bool MenuBar)
        {
        }

        public void OnToolBar(bool ToolBar)
        {
        }

        /// <summary>
        /// Document completion is not forwarded, so subscribers wanting page loads rely on
        /// NavigateComplete.
        /// </summary>
        public void DocumentComplete(object pDisp, ref object URL) 
        {
        }

        public void PrintTemplateInstantiation(object pDisp) 
        {
        }

        public void ClientToHostWindow(ref int CX, ref int CY) { }

        public void WindowSetWidth(int Width)
        {
        }

        public void WindowSetHeight(int Height)
        {
        }

        public void PrintTemplateTeardown(object pDisp) { }

        public void PrivacyImpactedStateChange(bool bImpacted) { }
    }
}
