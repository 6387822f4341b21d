using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Elrora.Win32
{
	/// <summary>
	/// Windows calls used by the controls.
	/// </summary>
	public sealed class Api
	{
		private Api()
		{
		}

		/// <summary>
		/// Sends a message to a control of this program and returns the window procedure's result.
		/// It is handed to the control's WndProc directly, as SendMessage does on the control's
		/// own thread, so it also works where there is no user32 (Mono).
		/// </summary>
		public static int SendMessage(Control control, int msg, int wParam, int lParam)
		{
			Message m = Message.Create(control.Handle, msg, new IntPtr(wParam), new IntPtr(lParam));
			object[] args = new object[] { m };
			typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
			return ((Message)args[0]).Result.ToInt32();
		}

		[DllImport("uxtheme.dll")]
		public static extern bool IsThemeActive();

		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr OpenThemeData(IntPtr hWnd, string classList);

		[DllImport("uxtheme.dll")]
		public static extern int GetThemeColor(IntPtr hTheme, int partId, int stateId, int propId, out int color);

		[DllImport("uxtheme.dll")]
		public static extern int CloseThemeData(IntPtr hTheme);
	}
}
