using System;
using System.Windows.Forms;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Asks the user for a folder. Each call returns the chosen path, or null when cancelled.
	/// </summary>
	public sealed class BrowseForFolderPrompt
	{
		private BrowseForFolderPrompt()
		{
		}

		/// <summary>
		/// Shows the folder dialog over owner, rooted at folder, with text above the tree.
		/// </summary>
		public static string Show(IWin32Window owner, FolderBrowserFolder folder, string text)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.RootFolder = (Environment.SpecialFolder)folder;
				dialog.Description = text;
				if (dialog.ShowDialog(owner) != DialogResult.OK)
					return null;
				return dialog.SelectedPath;
			}
		}

		public static string Show(FolderBrowserFolder folder, string text)
		{
			return Show(null, folder, text);
		}

		public static string Prompt(FolderBrowserFolder folder, string text)
		{
			return Show(null, folder, text);
		}
	}
}
