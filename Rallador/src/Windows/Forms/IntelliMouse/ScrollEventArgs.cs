/*
 * Event data holding two integer scroll deltas, DeltaX and DeltaY, defaulting to zero.
 */
using System;

namespace Rallador.Windows.Forms.IntelliMouse
{
	public class ScrollEventArgs : EventArgs
    {
        public int DeltaX;
        public int DeltaY;
	}
}
