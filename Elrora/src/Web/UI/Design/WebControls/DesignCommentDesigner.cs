using System;
using System.Web.UI;
using System.Web.UI.Design;
using Elrora.Web.UI.WebControls;

namespace Elrora.Web.UI.Design.WebControls
{
	/// <summary>
	/// Designer for DesignComment: shows the comment text on the design surface, whether or not
	/// the control writes it into the page.
	/// </summary>
	public class DesignCommentDesigner : ControlDesigner
	{
		public override string GetDesignTimeHtml()
		{
			DesignComment comment = (DesignComment)Component;
			return DesignTimeHtml.CreateBox( comment, comment.Text );
		}
	}
}
