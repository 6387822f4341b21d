// Stands for Internet Explorer's HTML document object (mshtml.HTMLDocumentClass): keeps the body's
// markup, designMode and the edit designers, which it calls for key presses.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace mshtml
{
	/// <summary>
	/// The page is split around the body's content; body.innerHTML replaces that content and
	/// documentElement.outerHTML puts the page back together.
	/// </summary>
	public class HTMLDocumentClass : HTMLDocument, IHTMLDocument3, IHTMLEditServices
	{
		private readonly string _before;
		private readonly string _after;
		private string _inner;
		private string _designMode = "Inherit";
		private readonly List<IHTMLEditDesigner> _designers = new List<IHTMLEditDesigner>();

		internal readonly string Title;

		internal event EventHandler Changed;

		internal HTMLDocumentClass(string page, string url)
		{
			Match body = Regex.Match(page, @"<body\b[^>]*>", RegexOptions.IgnoreCase);
			int end = page.LastIndexOf("</body", StringComparison.OrdinalIgnoreCase);
			if (body.Success && end >= body.Index + body.Length)
			{
				_before = page.Substring(0, body.Index + body.Length);
				_inner = page.Substring(_before.Length, end - _before.Length);
				_after = page.Substring(end);
			}
			else
			{
				_before = "<html><head></head><body>";
				_inner = page;
				_after = "</body></html>";
			}

			Match title = Regex.Match(page, @"<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			Title = title.Success ? WebUtility.HtmlDecode(title.Groups[1].Value).Trim() : url;
		}

		public IHTMLElement body
		{
			get { return new Element(this, false); }
		}

		public IHTMLElement documentElement
		{
			get { return new Element(this, true); }
		}

		public string designMode
		{
			get { return _designMode; }
			set
			{
				_designMode = value;
				OnChanged();
			}
		}

		public void AddDesigner(IHTMLEditDesigner pIDesigner)
		{
			_designers.Add(pIDesigner);
		}

		internal bool IsEditable
		{
			get { return string.Equals(_designMode, "On", StringComparison.OrdinalIgnoreCase); }
		}

		/// <summary>
		/// The page's text: tags dropped, line breaks kept, entities decoded.
		/// </summary>
		internal string Text
		{
			get
			{
				string text = Regex.Replace(_inner, @"\s+", " ");
				text = Regex.Replace(text, @"<(br|/p|/div|/h\d|/li|/tr)\b[^>]*>\s*", "\r\n", RegexOptions.IgnoreCase);
				text = Regex.Replace(text, @"<[^>]*>", "");
				return WebUtility.HtmlDecode(text);
			}
		}

		/// <summary>
		/// Takes the text the user typed as the body's content.
		/// </summary>
		internal void SetText(string text)
		{
			_inner = WebUtility.HtmlEncode(text).Replace("\r\n", "<BR>");
		}

		/// <summary>
		/// Calls the designers' PreHandleEvent; true when one of them handled the event.
		/// </summary>
		internal bool PreHandleEvent(int dispId)
		{
			IHTMLEventObj e = new EventObj();
			foreach (IHTMLEditDesigner designer in _designers.ToArray())
			{
				if (designer.PreHandleEvent(dispId, e) == 0)
					return true;
			}
			return false;
		}

		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		private class EventObj : IHTMLEventObj
		{
		}

		private class Element : IHTMLElement
		{
			private readonly HTMLDocumentClass _document;
			private readonly bool _root;

			internal Element(HTMLDocumentClass document, bool root)
			{
				_document = document;
				_root = root;
			}

			public string innerHTML
			{
				get
				{
					if ( ! _root)
						return _document._inner;
					string outer = this.outerHTML;
					int start = outer.IndexOf('>') + 1;
					int end = outer.LastIndexOf('<');
					return end > start ? outer.Substring(start, end - start) : outer;
				}
				set
				{
					if (_root)
						throw new NotSupportedException("The stand-in sets only the body's innerHTML.");
					_document._inner = value;
					_document.OnChanged();
				}
			}

			public string outerHTML
			{
				get
				{
					if (_root)
						return _document._before + _document._inner + _document._after;
					return Regex.Match(_document._before, @"<body\b[^>]*>$", RegexOptions.IgnoreCase).Value + _document._inner + "</body>";
				}
			}
		}
	}
}
