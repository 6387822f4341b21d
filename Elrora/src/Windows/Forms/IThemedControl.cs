namespace Elrora.Windows.Forms
{
	/// <summary>
	/// A control that draws with the current visual style and records which theme it last drew
	/// with.
	/// </summary>
	public interface IThemedControl
	{
		/// <summary>
		/// Gets or sets the theme generation the control last drew with; -1 before the first.
		/// </summary>
		int ThemeGeneration { get; set; }
	}
}
