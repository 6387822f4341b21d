// Stands for mshtml.IHTMLElement (an element of Internet Explorer's HTML document).
namespace mshtml
{
	public interface IHTMLElement
	{
		string innerHTML { get; set; }

		string outerHTML { get; }
	}
}
