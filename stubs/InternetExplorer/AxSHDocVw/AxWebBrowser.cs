// Stands for AxSHDocVw.AxWebBrowser, the Windows Forms wrapper of Internet Explorer's WebBrowser
// control (the members HtmlTextBox uses).
using System;

namespace AxSHDocVw
{
	/// <summary>
	/// Hosts the browser through AxHost and raises DocumentComplete from its DWebBrowserEvents2.
	/// </summary>
	public class AxWebBrowser : AxHost
	{
		private SHDocVw.IWebBrowser2 _ocx;
		private AxHost.ConnectionPointCookie _cookie;

		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

		public AxWebBrowser() : base("8856f961-340a-11d0-a96b-00c04fd705a2")
		{
		}

		public object Document
		{
			get
			{
				if (_ocx == null)
					throw new AxHost.InvalidActiveXStateException("Document", AxHost.ActiveXInvokeKind.PropertyGet);
				return _ocx.Document;
			}
		}

		/// <summary>
		/// Navigates to the address, creating the browser first if the handle does not exist yet.
		/// </summary>
		public void BrowseTo(string url)
		{
			CreateOcx();
			object address = url;
			object missing = null;
			_ocx.Navigate2(ref address, ref missing, ref missing, ref missing, ref missing);
		}

		protected override void AttachInterfaces()
		{
			_ocx = (SHDocVw.IWebBrowser2) GetOcx();
		}

		protected override void CreateSink()
		{
			_cookie = new AxHost.ConnectionPointCookie(_ocx, new EventSink(this), typeof(SHDocVw.DWebBrowserEvents2));
		}

		protected override void DetachSink()
		{
			_cookie.Disconnect();
		}

		private class EventSink : SHDocVw.DWebBrowserEvents2
		{
			private readonly AxWebBrowser _owner;

			internal EventSink(AxWebBrowser owner)
			{
				_owner = owner;
			}

			public void DocumentComplete(object pDisp, ref object URL)
			{
				if (_owner.DocumentComplete != null)
					_owner.DocumentComplete(_owner, new DWebBrowserEvents2_DocumentCompleteEvent(pDisp, URL));
			}

			public void CommandStateChange(int command, bool enable)
			{
			}

			public void ProgressChange(int progress, int progressMax)
			{
			}

			public void TitleChange(string Text)
			{
			}

			public void NavigateComplete2(object pDisp, ref object URL)
			{
			}
		}
	}
}
