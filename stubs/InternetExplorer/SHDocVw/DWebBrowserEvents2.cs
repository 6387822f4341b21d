// Stands for SHDocVw.DWebBrowserEvents2, Internet Explorer's browser events (the ones this stand-in raises).
namespace SHDocVw
{
	public interface DWebBrowserEvents2
	{
		/// <summary>Command 1 is Forward, 2 is Back.</summary>
		void CommandStateChange(int command, bool enable);

		void ProgressChange(int progress, int progressMax);

		void TitleChange(string Text);

		void NavigateComplete2(object pDisp, ref object URL);

		void DocumentComplete(object pDisp, ref object URL);
	}
}
