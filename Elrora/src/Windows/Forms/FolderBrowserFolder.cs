using System;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Folder a <see cref="BrowseForFolderPrompt"/> starts from; the values are those of
	/// <see cref="Environment.SpecialFolder"/>.
	/// </summary>
	public enum FolderBrowserFolder
	{
		Desktop = Environment.SpecialFolder.Desktop,
		MyComputer = Environment.SpecialFolder.MyComputer
	}
}
