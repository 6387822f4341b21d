// Stands for System.Windows.Forms.AxHost, the ActiveX control host. Mono's AxHost throws
// NotSupportedException when its handle is created, so this one lives in the global namespace,
// where WebBrowserHost's "AxHost" binds before its using System.Windows.Forms. It hosts the only
// ActiveX control this stand-in knows, Internet Explorer's WebBrowser (SHDocVw.WebBrowserClass).
using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Hosts the browser object: creates it at EndInit or when the handle is created, shows its
/// view, then calls AttachInterfaces and CreateSink as the real host does; DetachSink on dispose.
/// </summary>
public abstract class AxHost : Control, ISupportInitialize
{
	private object _instance;

	/// <summary>
	/// The class id names the ActiveX control; this stand-in always creates the browser.
	/// </summary>
	protected AxHost(string clsid)
	{
	}

	public ContainerControl ContainingControl { get; set; }

	public System.Windows.Forms.AxHost.State OcxState { get; set; }

	public void BeginInit()
	{
	}

	public void EndInit()
	{
		if ( ! this.DesignMode)
			CreateOcx();
	}

	public object GetOcx()
	{
		return _instance;
	}

	protected virtual void AttachInterfaces()
	{
	}

	protected virtual void CreateSink()
	{
	}

	protected virtual void DetachSink()
	{
	}

	protected override void OnHandleCreated(EventArgs e)
	{
		base.OnHandleCreated(e);
		CreateOcx();
	}

	internal void CreateOcx()
	{
		if (_instance != null)
			return;

		SHDocVw.WebBrowserClass browser = new SHDocVw.WebBrowserClass();
		_instance = browser;
		browser.View.Dock = DockStyle.Fill;
		this.Controls.Add(browser.View);
		AttachInterfaces();
		CreateSink();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && _instance != null)
		{
			DetachSink();
			_instance = null;
		}
		base.Dispose(disposing);
	}

	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class ClsidAttribute : Attribute
	{
		private readonly string _value;

		public ClsidAttribute(string clsid)
		{
			_value = clsid;
		}

		public string Value
		{
			get { return _value; }
		}
	}

	/// <summary>
	/// Connects an event sink to the browser's event connection point until Disconnect.
	/// </summary>
	public class ConnectionPointCookie
	{
		private SHDocVw.WebBrowserClass _source;
		private SHDocVw.DWebBrowserEvents2 _sink;

		public ConnectionPointCookie(object source, object sink, Type eventInterface)
		{
			_source = (SHDocVw.WebBrowserClass) source;
			_sink = (SHDocVw.DWebBrowserEvents2) sink;
			_source.Sinks.Add(_sink);
		}

		public void Disconnect()
		{
			if (_source != null)
			{
				_source.Sinks.Remove(_sink);
				_source = null;
			}
		}
	}

	public class InvalidActiveXStateException : Exception
	{
		public InvalidActiveXStateException(string name, ActiveXInvokeKind kind)
			: base(kind + " " + name + ": the ActiveX control is not created yet.")
		{
		}
	}

	public enum ActiveXInvokeKind
	{
		MethodInvoke,
		PropertyGet,
		PropertySet
	}
}
