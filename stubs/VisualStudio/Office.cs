// Stands in for Microsoft Office's command-bar types (Office.dll) that Visual Studio's menus and toolbars use.
namespace Microsoft.Office.Core
{
	/// <summary>
	/// A menu or toolbar.
	/// </summary>
	public interface CommandBar
	{
	}

	/// <summary>
	/// A control on a command bar.
	/// </summary>
	public interface CommandBarControl
	{
	}

	/// <summary>
	/// The host's command bars, by name.
	/// </summary>
	public interface _CommandBars
	{
		CommandBar this[object Index] { get; }
	}

	/// <summary>
	/// How a command-bar button shows.
	/// </summary>
	public enum MsoButtonStyle
	{
		msoButtonAutomatic = 0,
		msoButtonIcon = 1,
		msoButtonCaption = 2,
		msoButtonIconAndCaption = 3
	}
}
