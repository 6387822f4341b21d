// Stands for SHDocVw.OLECMDEXECOPT, the options of IWebBrowser2.ExecWB (Internet Explorer).
namespace SHDocVw
{
	public enum OLECMDEXECOPT
	{
		OLECMDEXECOPT_PROMPTUSER = 1
	}
}
