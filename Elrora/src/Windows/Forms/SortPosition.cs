namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Where an item goes when its list view sorts.
	/// </summary>
	public enum SortPosition
	{
		/// <summary>
		/// The item is placed by the sort column like any other.
		/// </summary>
		SortOrder,
		/// <summary>
		/// The item stays above every SortOrder item, in either direction.
		/// </summary>
		Top,
		/// <summary>
		/// The item stays below every SortOrder item, in either direction.
		/// </summary>
		Bottom
	}
}
