// Stands for mshtml.IHTMLEventObj, the event passed to edit designers (Internet Explorer).
namespace mshtml
{
	public interface IHTMLEventObj
	{
	}
}
