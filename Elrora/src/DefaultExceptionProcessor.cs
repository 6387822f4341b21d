using System;
using System.Windows.Forms;

namespace Elrora
{
	/// <summary>
	/// Tells the user about the exception in a message box.
	/// </summary>
	public class DefaultExceptionProcessor : IExceptionProcessor
	{
		public bool Process( Exception exception, object context )
		{
			MessageBox.Show( context as IWin32Window, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			return true;
		}
	}
}
