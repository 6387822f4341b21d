namespace Elrora.Windows.Forms
{
	/// <summary>
	/// How the cells of a column are drawn.
	/// </summary>
	public enum ItemDisplayStyle
	{
		/// <summary>
		/// The formatted text of the value.
		/// </summary>
		Default,
		/// <summary>
		/// A bar filled by where the value lies between MinValue and MaxValue, with the text on it.
		/// </summary>
		ProgressBar
	}
}
