using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using System.Collections;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Provides a custom control designer for use with the <see cref="AdvancedListView"/> class.
	/// </summary>
	public class AdvancedListViewDesigner : ControlDesigner
	{
		/// <summary>
		/// Gets the columns of the designed list view as its associated components.
		/// </summary>
		public override ICollection AssociatedComponents
		{
			get
			{
				// The designer may be attached to some other control type.
				AdvancedListView addlv = this.Control as AdvancedListView;

				// Returns null, not an empty collection, when the control is not an
				// AdvancedListView.
				if (addlv == null)
					return null;

				// Returning the columns lets designer copy and delete operations include them with
				// the list view.
				return addlv.Columns;
			}
		}
	}
}
