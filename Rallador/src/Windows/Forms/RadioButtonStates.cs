namespace Rallador.Windows.Forms
{
	/// <summary>
	/// States of a radio button, numbered as the system's theme numbers them.
	/// </summary>
	public enum RadioButtonStates
	{
		UncheckedNormal = 1,
		UncheckedHot = 2,
		UncheckedPressed = 3,
		UncheckedDisabled = 4,
		CheckedNormal = 5,
		CheckedHot = 6,
		CheckedPressed = 7,
		CheckedDisabled = 8
	}
}
