// Stands for AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent (Internet Explorer's ActiveX wrapper).
namespace AxSHDocVw
{
	public class DWebBrowserEvents2_DocumentCompleteEvent
	{
		public object pDisp;

		public object uRL;

		public DWebBrowserEvents2_DocumentCompleteEvent(object pDisp, object uRL)
		{
			this.pDisp = pDisp;
			this.uRL = uRL;
		}
	}
}
