namespace Rallador.Windows.Forms
{
	/// <summary>
	/// The look a control is drawn with when it is not themed.
	/// </summary>
	public enum ControlStyle
	{
		Flat,
		OfficeXP,
		PopUp,
		Standard,
		StandardThin
	}
}
