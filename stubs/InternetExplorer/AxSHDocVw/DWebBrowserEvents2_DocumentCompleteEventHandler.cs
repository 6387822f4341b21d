// Stands for AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler (Internet Explorer's ActiveX wrapper).
namespace AxSHDocVw
{
	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);
}
