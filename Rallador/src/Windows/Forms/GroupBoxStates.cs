namespace Rallador.Windows.Forms
{
	/// <summary>
	/// States of a group box, numbered as the system's theme numbers them.
	/// </summary>
	public enum GroupBoxStates
	{
		Normal = 1,
		Disabled = 2
	}
}
