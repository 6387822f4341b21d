/*
 * Wraps an embedded web browser as an editable HTML box. The browser is created the first time the
 * control gets a parent outside design mode. Until a document has loaded, Html, CssStyle and the
 * layout properties only store values in _initHtml and _initStyle, and ReInit only sets _reInit.
 * Each DocumentComplete turns editing on unless the control is read-only and registers the control
 * as an edit designer, so key and context-menu events reach PreHandleEvent. It then either
 * navigates to the page from BuildInitHtml, when _reInit is set, or writes _initHtml into the
 * body. A later ReInit saves the current Html and navigates straight to a freshly generated page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using System.Drawing.Text;

using mshtml;
using AxSHDocVw;

using Win32;

using Elrora.Reflection;
using Elrora.Security;
using Elrora.Win32;
using Elrora.Web;

namespace Elrora.Windows.Forms
{
	[CLSCompliant(false)] 
	[DefaultProperty("Html")]
	[Designer(typeof(Design.HtmlTextBoxDesigner))]
	public class HtmlTextBox : UserControl, IHTMLEditDesigner, IThemedControl
	{
		#region Constants for DWebBrowserEvents2
		//
		//  DISPIDs for Document events
		// 
		private const int DISPID_CLICK				= -600;
		private const int DISPID_DBLCLICK			= -601;
		private const int DISPID_KEYDOWN			= -602;
		private const int DISPID_KEYPRESS			= -603;
		private const int DISPID_KEYUP 				= -604;
		private const int DISPID_MOUSEDOWN 			= -605;
		private const int DISPID_MOUSEMOVE 			= -606;
		private const int DISPID_MOUSEUP 			= -607;
		private const int DISPID_ERROREVENT			= -608;
		private const int DISPID_READYSTATECHANGE 	= -609;
		private const int DISPID_CLICK_VALUE		= -610;
		private const int DISPID_RIGHTTOLEFT		= -611;
		private const int DISPID_TOPTOBOTTOM		= -612;
		private const int DISPID_THIS       		= -613;

		private const int DISPID_NORMAL_FIRST = 1000;
		private const int DISPID_ONABORT 				=(DISPID_NORMAL_FIRST + 0);
		private const int DISPID_ONCHANGE 				=(DISPID_NORMAL_FIRST + 1);
		private const int DISPID_ONERROR 				=(DISPID_NORMAL_FIRST + 2);
		private const int DISPID_ONLOAD					=(DISPID_NORMAL_FIRST + 3);
		private const int DISPID_ONSELECT				=(DISPID_NORMAL_FIRST + 6);
		private const int DISPID_ONSUBMIT				=(DISPID_NORMAL_FIRST + 7);
		private const int DISPID_ONUNLOAD				=(DISPID_NORMAL_FIRST + 8);
		private const int DISPID_ONBOUNCE				=(DISPID_NORMAL_FIRST + 9);
		private const int DISPID_ONFINISH				=(DISPID_NORMAL_FIRST + 10);
		private const int DISPID_ONSTART				=(DISPID_NORMAL_FIRST + 11);
		private const int DISPID_ONLAYOUT				=(DISPID_NORMAL_FIRST + 13);
		private const int DISPID_ONSCROLL				=(DISPID_NORMAL_FIRST + 14);
		private const int DISPID_ONRESET				=(DISPID_NORMAL_FIRST + 15);
		private const int DISPID_ONRESIZE				=(DISPID_NORMAL_FIRST + 16);
		private const int DISPID_ONBEFOREUNLOAD			=(DISPID_NORMAL_FIRST + 17);
		private const int DISPID_ONCHANGEFOCUS			=(DISPID_NORMAL_FIRST + 18);
		private const int DISPID_ONCHANGEBLUR			=(DISPID_NORMAL_FIRST + 19);
		private const int DISPID_ONPERSIST				=(DISPID_NORMAL_FIRST + 20);
		private const int DISPID_ONPERSISTSAVE			=(DISPID_NORMAL_FIRST + 21);
		private const int DISPID_ONPERSISTLOAD			=(DISPID_NORMAL_FIRST + 22);
		private const int DISPID_ONCONTEXTMENU			=(DISPID_NORMAL_FIRST + 23);
		private const int DISPID_ONBEFOREPRINT			=(DISPID_NORMAL_FIRST + 24);
		private const int DISPID_ONAFTERPRINT			=(DISPID_NORMAL_FIRST + 25);
		private const int DISPID_ONSTOP					=(DISPID_NORMAL_FIRST + 26);
		private const int DISPID_ONBEFOREEDITFOCUS		=(DISPID_NORMAL_FIRST + 27);
		private const int DISPID_ONMOUSEHOVER			=(DISPID_NORMAL_FIRST + 28);
		private const int DISPID_ONCONTENTREADY			=(DISPID_NORMAL_FIRST + 29);
		private const int DISPID_ONLAYOUTCOMPLETE		=(DISPID_NORMAL_FIRST + 30);
		private const int DISPID_ONPAGE					=(DISPID_NORMAL_FIRST + 31);
		private const int DISPID_ONLINKEDOVERFLOW		=(DISPID_NORMAL_FIRST + 32);
		private const int DISPID_ONMOUSEWHEEL			=(DISPID_NORMAL_FIRST + 33);
		private const int DISPID_ONBEFOREDEACTIVATE		=(DISPID_NORMAL_FIRST + 34);
		private const int DISPID_ONMOVE					=(DISPID_NORMAL_FIRST + 35);
		private const int DISPID_ONCONTROLSELECT		=(DISPID_NORMAL_FIRST + 36);
		private const int DISPID_ONSELECTIONCHANGE		=(DISPID_NORMAL_FIRST + 37);
		private const int DISPID_ONMOVESTART			=(DISPID_NORMAL_FIRST + 38);
		private const int DISPID_ONMOVEEND				=(DISPID_NORMAL_FIRST + 39);
		private const int DISPID_ONRESIZESTART			=(DISPID_NORMAL_FIRST + 40);
		private const int DISPID_ONRESIZEEND			=(DISPID_NORMAL_FIRST + 41);
		private const int DISPID_ONMOUSEENTER			=(DISPID_NORMAL_FIRST + 42);
		private const int DISPID_ONMOUSELEAVE			=(DISPID_NORMAL_FIRST + 43);
		private const int DISPID_ONACTIVATE				=(DISPID_NORMAL_FIRST + 44);
		private const int DISPID_ONDEACTIVATE			=(DISPID_NORMAL_FIRST + 45);
		private const int DISPID_ONMULTILAYOUTCLEANUP	=(DISPID_NORMAL_FIRST + 46);
		private const int DISPID_ONBEFOREACTIVATE		=(DISPID_NORMAL_FIRST + 47);
		private const int DISPID_ONFOCUSIN				=(DISPID_NORMAL_FIRST + 48);
		private const int DISPID_ONFOCUSOUT				=(DISPID_NORMAL_FIRST + 49);
		#endregion

		private const int S_OK = 0;
		private const int S_FALSE = 1;

		#region Events
		public event EventHandler HtmlChanged;
		protected virtual void OnHtmlChanged(EventArgs e)
		{
			if (HtmlChanged != null)
				HtmlChanged(this, e);
		}
		#endregion

		/// <summary>
		/// Null until OnParentChanged creates it; Document dereferences it, so callers must wait
		/// for _initialized.
		/// </summary>
		private AxWebBrowser _browser = null;
		private BorderStyle _borderStyle = BorderStyle.Fixed3D;
		private ScrollBars _scrollBars = ScrollBars.None;
		private Color _backColor = Color.Empty;
		private bool _wordWrap = true;
		/// <summary>
		/// Set by the first DocumentComplete and never cleared; before that, Html reads and writes
		/// go to _initHtml.
		/// </summary>
		private bool _initialized = false;
		/// <summary>
		/// Carries the content across page rebuilds: ReInit saves the current Html here before
		/// navigating, and DocumentComplete writes it back into the new body.
		/// </summary>
		private string _initHtml = null;
		/// <summary>
		/// CSS block placed in the page head; BuildInitHtml fills its #...# placeholders with the
		/// control's font and colours.
		/// </summary>
		private string _initStyle = DEFAULT_CSSSTYLE;
		private const string DEFAULT_CSSSTYLE = @"<style>body{#ambientfont#;#ambientcolor#;#ambientbackcolor#}</style>";
		private bool _readOnly = false;
		/// <summary>
		/// Set when a rebuild is asked for before the browser can do it; the next DocumentComplete
		/// clears it and navigates to the generated page instead of loading _initHtml.
		/// </summary>
		private bool _reInit = false;

		private int _themeGeneration = -1;

		public HtmlTextBox()
		{
		}

		/// <summary>
		/// Read in DocumentComplete, where it keeps designMode from being switched on, and in
		/// PreHandleEvent, where it suppresses HtmlChanged.
		/// </summary>
		[Category("Behavior"), DefaultValue(false)]
		[Description("Indicates if the control is read only.")]
		public bool ReadOnly
		{
			get { return _readOnly; }
			set 
			{ 
				_readOnly = value; 
				ReInit();
			}
		}
		
		/// <summary>
		/// BuildInitHtml tells only None from the rest: None gives scroll=no, while Horizontal,
		/// Vertical and Both all give scroll=auto.
		/// </summary>
		[Category("Appearance"), DefaultValue(ScrollBars.None)]
		[Description("The scrollbars to display.")]
		public ScrollBars ScrollBars
		{
			get { return _scrollBars; }
			set 
			{ 
				_scrollBars = value;
				ReInit();
			}
		}

		[Category("Behavior"), DefaultValue(true)]
		[Description("Indicates if text is wrapped automatically.")]
		public bool WordWrap
		{
			get { return _wordWrap; }
			set
			{
				_wordWrap = value;
				ReInit();
			}
		}

		[Category("Appearance"), DefaultValue(null)]
		[Description("The HTML to edit in the box.")]
		public string Html
		{
			get
			{
				// Before the first load, or inside a designer host, the stored string comes back
				// as is, without the trimming below.
				if ( ! _initialized || this.Site != null && this.Site.DesignMode)
				{
					return _initHtml;
				}
				
				string html = Document.body.innerHTML;

				if (html != null)
				{
					// A body that is a single <P> or <DIV> element loses that wrapper:
					// <P>hello</P> has 12 chars and Substring(3, 12 - 7) gives hello, while
					// <P>a</P><P>b</P> keeps its tags because a second <P is found; DIV uses 5 and
					// 11 the same way.
					if (html.StartsWith("<P>") && html.EndsWith("</P>") && html.IndexOf("<P", 3) == -1)
						html = html.Substring(3, html.Length - 7);
					else if (html.StartsWith("<DIV>") && html.EndsWith("</DIV>") && html.IndexOf("<DIV", 5) == -1)
						html = html.Substring(5, html.Length - 11);

					// BuildInitHtml seeds the body with a lone &nbsp;, so that content reads back
					// as empty.
					if (html == "&nbsp;")
						return "";
				}
			
				return html;
			}
			set
			{
				// Same split as the getter: before load or in a designer the value is stored and
				// ReInit rebuilds or flags a rebuild; afterwards it goes straight into the live
				// body, with null written as an empty string.
				if ( ! _initialized || this.Site != null && this.Site.DesignMode)
				{
					_initHtml = value;
					ReInit();
					return;
				}

				Document.body.innerHTML = value == null ? "" : value;
			}
		}

		[Browsable(false)]
		public string AllHtml
		{
			// Before load this is just the stored Html; afterwards it is the whole page markup,
			// including the head and the generated style.
			get
			{
				if ( ! _initialized)
					return this.Html;
				return ((IHTMLDocument3) Document).documentElement.outerHTML;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			// Text is Html passed through StringUtility.RemoveTags, and the setter strips tags
			// too, so markup given through Text is not kept as markup.
			get
			{
				return StringUtility.RemoveTags(this.Html);
			}
			set
			{
				this.Html = StringUtility.RemoveTags(value);
			}
		}

		/// <summary>
		/// Font, ForeColor and BackColor feed the generated style block, so each setter calls
		/// ReInit to rebuild the page.
		/// </summary>
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				ReInit();
			}
		}

		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				ReInit();
			}
		}

		[AmbientValue(typeof(Color), "Empty")]
		public override Color BackColor
		{
			get 
			{
				// Color.Empty means no colour was set and is shown as SystemColors.Window.
				if (_backColor == Color.Empty)
				{
					return SystemColors.Window;
				}

				return _backColor;
			}
			set
			{
				_backColor = value;
				ReInit();
			}
		}

		/// <summary>
		/// Found by the WinForms ShouldSerialize naming pattern: BackColor is persisted only when
		/// it is set to something other than empty or the window colour.
		/// </summary>
		bool ShouldSerializeBackColor()
		{
			return _backColor != Color.Empty && _backColor != SystemColors.Window;
		}
		
		[Category("Appearance"), DefaultValue(BorderStyle.Fixed3D)]
		[Description("The border style of the control.")]
		public BorderStyle BorderStyle
		{
			get { return _borderStyle; }
			set
			{ 
				_borderStyle = value; 
				ReInit();
			}
		}


		[Category("Appearance"), DefaultValue(DEFAULT_CSSSTYLE)]
		[Description("The CSS Style to apply during editing.")]
		public string CssStyle
		{
			get
			{
				if ( ! _initialized)
					return _initStyle; 
				return _initStyle;
			}
			// Only a designer host rebuilds at once; at run time the new style is used by the next
			// ReInit caused by another property, or by a pending _reInit rebuild.
			set
			{
				_initStyle = value; 
				if (this.Site != null && this.Site.DesignMode)
					ReInit();
			}
		}

		public HTMLDocument Document
		{
			// Gives null if the loaded document is not an HTMLDocument, and throws while _browser
			// is still null.
			get
			{
				return _browser.Document as HTMLDocument;
			}
		}

		/// <summary>
		/// For Arial at 9 points this yields font-family: 'Arial';font-size: 9pt; which replaces
		/// #ambientfont#.
		/// </summary>
		protected string BuildFontCss(Font font)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("font-family: '" + font.FontFamily.Name + "';");
			sb.Append("font-size: " + font.SizeInPoints + "pt;");

			return sb.ToString();
		}
		
		protected string BuildInitHtml(string html, string cssStyle)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<html><head>");

			// Only these three placeholders are filled, so a custom CssStyle without them gets no
			// font or colours from the control.
			string style = cssStyle.Replace("#ambientfont#", BuildFontCss(this.Font));
			style = style.Replace("#ambientcolor#", "color: " + Elrora.Web.WebUtility.MakeWebColor(this.ForeColor));
			style = style.Replace("#ambientbackcolor#", "background-color: " + Elrora.Web.WebUtility.MakeWebColor(this.BackColor));
			
			sb.Append(style);
			sb.Append("</head>");
			sb.Append("<body topmargin=2 leftmargin=2");
			// FixedSingle gives a 1px black border and None gives no border. Fixed3D uses the
			// themed Edit border colour when themes are available, and otherwise the body gets no
			// border style.
			if (this.BorderStyle == BorderStyle.FixedSingle)
				sb.Append(" style=\"border: solid 1px black;\"");
			else if (this.BorderStyle == BorderStyle.None)
				sb.Append(" style=\"border: none;\"");
			else if (ThemeHelper.ThemesAvailable)
			{
				// The Graphics serves only the theme colour lookup and is disposed straight after.
				using (Graphics g = this.CreateGraphics())
				{
					Color c = ThemeHelper.GetThemeColor(this, g, "Edit", 0, 1, 3801);
					sb.AppendFormat(" style=\"border: solid 1px {0}\"", Elrora.Web.WebUtility.MakeWebColor(c));
				}
			}

			switch (this.ScrollBars)
			{
				case ScrollBars.None:
					sb.Append(" scroll=no");
					break;
				default:
					sb.Append(" scroll=auto");
					break;
			}

			if ( ! this.WordWrap)
			{
				sb.Append(" nowrap");
			}
			sb.Append(">");
			// The body starts out holding only this; the content is put in afterwards through the
			// Html setter in DocumentComplete.
			sb.Append("&nbsp;");
			sb.Append("</body></html>");

			return sb.ToString();
		}

		private void ReInit()
		{
			// With a loaded page and a visible control, the page is rebuilt now. The current
			// content is saved first, because the new page starts with a blank body and
			// DocumentComplete restores _initHtml into it. Otherwise the flag defers the rebuild
			// to the next DocumentComplete.
			if ( _initialized && this.Visible )
			{
				_initHtml = this.Html;
				_browser.BrowseTo("about:" + BuildInitHtml(this.Html, this.CssStyle));
			}
			else
			{
				_reInit = true;
			}
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);

			// Runs once: later parent changes find the browser already made, and designer hosts
			// never get one.
			if ( _browser != null )
				return;

			if (this.DesignMode)
				return;

			if ( ! this.IsHandleCreated )
			{
				// Reading Handle creates the window handle, so the control has one before the
				// browser is added as a child.
				IntPtr h = this.Handle;
			}
			
			_browser = new AxWebBrowser();
			_browser.Dock = DockStyle.Fill;
			
			_browser.DocumentComplete += new DWebBrowserEvents2_DocumentCompleteEventHandler(_browser_DocumentComplete);


			this.Controls.Add(_browser);
			// The blank page's DocumentComplete sees this flag and navigates to the generated
			// page; that page's own DocumentComplete then loads _initHtml.
			_reInit = true;
		    _browser.BrowseTo("about:blank");
		}

		private void _browser_DocumentComplete(object sender, DWebBrowserEvents2_DocumentCompleteEvent e)
		{
			_initialized = true;

			// In a designer host only _initialized changes.
			if ((this.Site == null || ! this.Site.DesignMode))
			{
			
				if ( ! _readOnly )
					Document.designMode = "On";

				Win32.IServiceProvider serviceProvider = (Win32.IServiceProvider) Document;

				// Manually initialize as per Q307389
				IHTMLEditServices editServices;
				Guid guidTIEditServices = new Guid("3050f663-98b5-11cf-bb82-00aa00bdce0b");
				Guid guidTopLevelContainer = new Guid("3050f7f9-98b5-11cf-bb82-00aa00bdce0b");
				IntPtr editServicesPointer;

				IHTMLEditDesigner designer = this;
				
				if (serviceProvider != null)
				{
					// Gets the edit services through the top-level container, and AddDesigner
					// makes MSHTML route editing events to this control's IHTMLEditDesigner
					// methods. Marshal.Release drops the raw pointer's reference, because the
					// runtime wrapper holds its own. This runs on every DocumentComplete.
					serviceProvider.QueryService(ref guidTopLevelContainer, ref guidTIEditServices, out editServicesPointer);
					editServices = (IHTMLEditServices) Marshal.GetObjectForIUnknown(editServicesPointer);
					editServices.AddDesigner(designer);
					Marshal.Release(editServicesPointer);
				}

				if ( _reInit )
				{
					_reInit = false;
					_browser.BrowseTo("about:" + BuildInitHtml(_initHtml, _initStyle));
				}
				else
				{
					// _initialized is already true here, so the Html setter writes straight into
					// the body.
					this.Html = _initHtml;
				}
			}
		}

		/// <summary>
		/// Called before the editor handles each event: S_OK marks the event handled, and S_FALSE
		/// lets normal processing go on.
		/// </summary>
		int IHTMLEditDesigner.PreHandleEvent(int inEvtDispId, IHTMLEventObj pIEventObj)
		{
			switch (inEvtDispId)
			{
				case DISPID_KEYDOWN:
				case DISPID_KEYPRESS:

					// Fires before the key reaches the document, so a handler reading Html sees
					// the content without that key; keys that change nothing, such as arrows, fire
					// it too.
					if ( ! this.ReadOnly)
					{
						OnHtmlChanged(EventArgs.Empty);
					}
					break;

				case DISPID_ONCONTEXTMENU:

					// Sends message 0x007B to this control with the browser's handle and -1, and
					// returns S_OK so the editor treats the menu event as handled.
					Win32.Api.SendMessage(this, 0x007B, _browser.Handle.ToInt32(), -1);
					return S_OK;
			}

			return S_FALSE;
		}
 
		/// <summary>
		/// This and the remaining designer callbacks return S_FALSE and leave every event to the
		/// editor.
		/// </summary>
		int IHTMLEditDesigner.TranslateAccelerator(int inEvtDispId, IHTMLEventObj pIEventObj)
		{
			return S_FALSE;
		}

		int IHTMLEditDesigner.PostEditorEventNotify(int inEvtDispId, IHTMLEventObj pIEventObj)
		{
			return S_FALSE;
		}

		int IHTMLEditDesigner.PostHandleEvent(int inEvtDispId, IHTMLEventObj pIEventObj)
		{
			return S_FALSE;
		}

		int IThemedControl.ThemeGeneration
		{
			get
			{
				return _themeGeneration;
			}
			set
			{
				_themeGeneration = value;
			}
		}
	}
}
