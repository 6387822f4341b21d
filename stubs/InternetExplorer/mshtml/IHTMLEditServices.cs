// Stands for mshtml.IHTMLEditServices (Internet Explorer's editing services).
using System.Runtime.InteropServices;

namespace mshtml
{
	[Guid("3050f663-98b5-11cf-bb82-00aa00bdce0b")]
	public interface IHTMLEditServices
	{
		void AddDesigner(IHTMLEditDesigner pIDesigner);
	}
}
