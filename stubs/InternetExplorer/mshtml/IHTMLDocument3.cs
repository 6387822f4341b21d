// Stands for mshtml.IHTMLDocument3 (Internet Explorer's HTML document).
namespace mshtml
{
	public interface IHTMLDocument3
	{
		IHTMLElement documentElement { get; }
	}
}
