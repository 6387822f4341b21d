using System;
using System.Drawing;
using System.Web.UI;

namespace Elrora.Web
{
	/// <summary>
	/// Helpers shared by the web controls: finding controls by ID across naming containers and
	/// writing colors the way HTML and CSS expect them.
	/// </summary>
	public sealed class WebUtility
	{
		private WebUtility()
		{
		}

		/// <summary>
		/// Searches root and everything below it, depth first, for the control with the given ID.
		/// An empty ID matches nothing, since many controls have no ID at all.
		/// </summary>
		public static Control FindControlRecursive( Control root, string id )
		{
			if( root == null || id == null || id.Length == 0 )
				return null;

			if( root.ID == id )
				return root;

			foreach( Control child in root.Controls )
			{
				Control found = FindControlRecursive( child, id );
				if( found != null )
					return found;
			}

			return null;
		}

		/// <summary>
		/// Searches from the control outwards: first below the control, then below each naming
		/// container that holds it, up to the page, so the nearest control with the ID wins.
		/// </summary>
		public static Control FindControlRecursiveInverse( Control control, string id )
		{
			for( Control current = control; current != null; current = current.NamingContainer )
			{
				Control found = FindControlRecursive( current, id );
				if( found != null )
					return found;
			}

			return null;
		}

		/// <summary>
		/// Gives the color as #RRGGBB, e.g. #FF0000 for red; the alpha part is dropped.
		/// </summary>
		public static string MakeWebColor( Color color )
		{
			return string.Format( "#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B );
		}
	}
}
