// Stands for Internet Explorer's WebBrowser ActiveX object (SHDocVw.WebBrowser): navigates about:,
// file: and http: addresses, shows the page's text, keeps back/forward history and raises
// DWebBrowserEvents2 to the sinks connected through AxHost.ConnectionPointCookie.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace SHDocVw
{
	/// <summary>
	/// The browser object. about: and file: pages load at once; http: pages load through
	/// WebRequest on a worker thread when a synchronization context exists, and Stop drops them.
	/// </summary>
	public class WebBrowserClass : IWebBrowser2
	{
		/// <summary>
		/// The page shows as plain text in a TextBox, unlike Internet Explorer, which renders the
		/// HTML.
		/// </summary>
		internal readonly TextBox View = new TextBox();
		internal readonly List<DWebBrowserEvents2> Sinks = new List<DWebBrowserEvents2>();

		private readonly List<string> _history = new List<string>();
		private int _position = -1;
		private string _location = "";
		private mshtml.HTMLDocumentClass _document;
		private object _documentObject;
		private WebRequest _pending;
		private bool _showing;

		public WebBrowserClass()
		{
			View.Multiline = true;
			View.ReadOnly = true;
			View.ScrollBars = ScrollBars.Vertical;
			View.BackColor = SystemColors.Window;
			View.KeyDown += new KeyEventHandler(View_KeyDown);
			View.KeyPress += new KeyPressEventHandler(View_KeyPress);
			View.TextChanged += new EventHandler(View_TextChanged);
		}

		public string LocationURL
		{
			get { return _location; }
		}

		/// <summary>
		/// The loaded HTML document, answering casts the way a COM object does.
		/// </summary>
		public object Document
		{
			get { return _documentObject; }
		}

		/// <summary>
		/// Here and in Navigate2, Flags, TargetFrameName, PostData and Headers are ignored;
		/// Internet Explorer uses them, for instance to post data or to target a frame.
		/// </summary>
		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			Load(URL, true);
		}

		public void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			Load(Convert.ToString(URL), true);
		}

		public void GoBack()
		{
			if (_position <= 0)
				throw new COMException("Unspecified error", unchecked((int) 0x80004005));
			_position--;
			Load(_history[_position], false);
		}

		public void GoForward()
		{
			if (_position >= _history.Count - 1)
				throw new COMException("Unspecified error", unchecked((int) 0x80004005));
			_position++;
			Load(_history[_position], false);
		}

		public void Stop()
		{
			if (_pending != null)
			{
				_pending.Abort();
				_pending = null;
				Fire(s => s.ProgressChange(0, 0));
			}
		}

		/// <summary>
		/// Level is ignored, so the page always reloads from its address.
		/// </summary>
		public void Refresh2(ref object Level)
		{
			if (_position >= 0)
				Load(_history[_position], false);
		}

		/// <summary>
		/// Print: shows the print dialog and prints the page's text.
		/// </summary>
		public void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut)
		{
			// cmdID and cmdexecopt are ignored: every call shows the print dialog and prints the
			// page's text, whereas Internet Explorer runs the command that cmdID names.
			string rest = View.Text;
			using (PrintDocument printDocument = new PrintDocument())
			using (PrintDialog dialog = new PrintDialog())
			{
				printDocument.DocumentName = _location;
				printDocument.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					int chars, lines;
					e.Graphics.MeasureString(rest, View.Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out chars, out lines);
					e.Graphics.DrawString(rest.Substring(0, chars), View.Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
					rest = rest.Substring(chars);
					e.HasMorePages = rest.Length > 0;
				};
				dialog.Document = printDocument;
				dialog.UseEXDialog = true;
				if (dialog.ShowDialog() == DialogResult.OK)
					printDocument.Print();
			}
		}

		private void Load(string url, bool addToHistory)
		{
			Stop();
			Fire(s => s.ProgressChange(0, 100));

			Uri uri;
			if (url.StartsWith("about:", StringComparison.OrdinalIgnoreCase))
			{
				Complete(url, url.Equals("about:blank", StringComparison.OrdinalIgnoreCase) ? "" : url.Substring(6), addToHistory);
			}
			else if ( ! Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				Complete(url, ErrorPage(url, "The address is not valid."), addToHistory);
			}
			else if (uri.IsFile)
			{
				string page;
				try
				{
					page = File.ReadAllText(uri.LocalPath);
				}
				catch (Exception e)
				{
					page = ErrorPage(url, e.Message);
				}
				Complete(url, page, addToHistory);
			}
			else
			{
				WebRequest request;
				try
				{
					request = WebRequest.Create(uri);
				}
				catch (Exception e)
				{
					Complete(url, ErrorPage(url, e.Message), addToHistory);
					return;
				}

				SynchronizationContext context = SynchronizationContext.Current;
				if (context == null)
				{
					Complete(url, Fetch(request, url), addToHistory);
					return;
				}

				_pending = request;
				ThreadPool.QueueUserWorkItem(delegate
				{
					string page = Fetch(request, url);
					context.Post(delegate
					{
						if (_pending == request)
						{
							_pending = null;
							Complete(url, page, addToHistory);
						}
					}, null);
				});
			}
		}

		private static string Fetch(WebRequest request, string url)
		{
			try
			{
				using (WebResponse response = request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				{
					return reader.ReadToEnd();
				}
			}
			catch (Exception e)
			{
				return ErrorPage(url, e.Message);
			}
		}

		private static string ErrorPage(string url, string message)
		{
			return "<html><head><title>The page cannot be displayed</title></head><body>" + WebUtility.HtmlEncode(url)
				+ "<br>" + WebUtility.HtmlEncode(message) + "</body></html>";
		}

		private void Complete(string url, string page, bool addToHistory)
		{
			if (addToHistory)
			{
				_history.RemoveRange(_position + 1, _history.Count - _position - 1);
				_history.Add(url);
				_position = _history.Count - 1;
			}
			_location = url;
			_document = new mshtml.HTMLDocumentClass(page, url);
			_document.Changed += new EventHandler(Document_Changed);
			_documentObject = new ComObjectProxy(_document, typeof(mshtml.HTMLDocument)).GetTransparentProxy();
			ShowDocument();

			object location = url;
			foreach (DWebBrowserEvents2 sink in Sinks.ToArray())
				sink.NavigateComplete2(this, ref location);
			Fire(s => s.TitleChange(_document.Title));
			Fire(s => s.CommandStateChange(1, _position < _history.Count - 1));
			Fire(s => s.CommandStateChange(2, _position > 0));
			Fire(s => s.ProgressChange(0, 0));
			foreach (DWebBrowserEvents2 sink in Sinks.ToArray())
				sink.DocumentComplete(this, ref location);
		}

		private void Fire(Action<DWebBrowserEvents2> raise)
		{
			foreach (DWebBrowserEvents2 sink in Sinks.ToArray())
				raise(sink);
		}

		private void ShowDocument()
		{
			_showing = true;
			View.Text = _document.Text;
			View.ReadOnly = ! _document.IsEditable;
			_showing = false;
		}

		private void Document_Changed(object sender, EventArgs e)
		{
			if (sender == _document)
				ShowDocument();
		}

		private void View_KeyDown(object sender, KeyEventArgs e)
		{
			// Only key down and key press reach the edit designers here; Internet Explorer passes
			// its other events to them too.
			if (_document != null && _document.IsEditable && _document.PreHandleEvent(-602))
				e.SuppressKeyPress = e.Handled = true;
		}

		private void View_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (_document != null && _document.IsEditable && _document.PreHandleEvent(-603))
				e.Handled = true;
		}

		private void View_TextChanged(object sender, EventArgs e)
		{
			// Typing replaces the whole body with the encoded text, so its markup is lost;
			// Internet Explorer edits the document in place.
			if ( ! _showing && _document != null && _document.IsEditable)
				_document.SetText(View.Text);
		}
	}
}
