using System;
using System.Web.UI;
using System.Web.UI.Design;

namespace Elrora.Web.UI.Design.WebControls
{
	/// <summary>
	/// Designer for controls that render nothing visible (EventTarget, FrameBuster): shows a box
	/// with the control's type and ID so it can be selected on the design surface.
	/// </summary>
	public class NonRenderingDesigner : ControlDesigner
	{
		public override string GetDesignTimeHtml()
		{
			return DesignTimeHtml.CreateBox( (Control)Component, null );
		}
	}
}
