// Stands for mshtml.HTMLDocument, Internet Explorer's HTML document (the members HtmlTextBox uses).
namespace mshtml
{
	public interface HTMLDocument
	{
		IHTMLElement body { get; }

		/// <summary>"On" makes the document editable.</summary>
		string designMode { get; set; }
	}
}
