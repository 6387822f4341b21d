// Stands for SHDocVw.IWebBrowser2, Internet Explorer's browser interface.
namespace SHDocVw
{
	/// <summary>
	/// Declares far fewer members than Internet Explorer's IWebBrowser2.
	/// </summary>
	public interface IWebBrowser2
	{
		string LocationURL { get; }

		object Document { get; }

		void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);

		void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);

		void GoBack();

		void GoForward();

		void Stop();

		void Refresh2(ref object Level);

		void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut);
	}
}
