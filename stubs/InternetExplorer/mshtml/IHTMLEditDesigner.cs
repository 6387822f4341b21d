// Stands for mshtml.IHTMLEditDesigner (Internet Explorer's editing hooks).
namespace mshtml
{
	/// <summary>
	/// Return 0 (S_OK) to mark an event handled, 1 (S_FALSE) to let the editor go on.
	/// </summary>
	public interface IHTMLEditDesigner
	{
		int PreHandleEvent(int inEvtDispId, IHTMLEventObj pIEventObj);

		int PostHandleEvent(int inEvtDispId, IHTMLEventObj pIEventObj);

		int TranslateAccelerator(int inEvtDispId, IHTMLEventObj pIEventObj);

		int PostEditorEventNotify(int inEvtDispId, IHTMLEventObj pIEventObj);
	}
}
