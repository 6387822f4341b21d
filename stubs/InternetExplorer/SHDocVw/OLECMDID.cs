// Stands for SHDocVw.OLECMDID, the command ids of IWebBrowser2.ExecWB (Internet Explorer).
namespace SHDocVw
{
	public enum OLECMDID
	{
		OLECMDID_PRINT = 6
	}
}
