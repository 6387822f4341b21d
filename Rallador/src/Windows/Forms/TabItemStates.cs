namespace Rallador.Windows.Forms
{
	/// <summary>
	/// States of a tab, numbered as the system's theme numbers them.
	/// </summary>
	public enum TabItemStates
	{
		Normal = 1,
		Hot = 2,
		Selected = 3,
		Disabled = 4,
		Focused = 5
	}
}
