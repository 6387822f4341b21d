/*
 * Event data carrying the clicked link string; Link starts as empty.
 */
using System;

namespace Rallador.Windows.Forms.FormatLabel
{
	public class ClickLinkEventArgs : EventArgs
	{
		public string Link = "";

		public ClickLinkEventArgs(string Link)
		{
			this.Link = Link;
		}
	}
}
