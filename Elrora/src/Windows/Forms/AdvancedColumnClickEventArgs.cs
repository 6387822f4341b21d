/*
 * Event data that carries the Column involved in a column click; the column can be given at
 * construction or set later.
 */
namespace Elrora.Windows.Forms
{
	using System;
	using System.Windows.Forms;
	
	public class AdvancedColumnClickEventArgs : EventArgs
	{
		Column _column = null;
		
		public AdvancedColumnClickEventArgs() {}
		
		public AdvancedColumnClickEventArgs(Column column)
		{
			_column = column;
		}
		
		
		public Column Column
		{
			get { return _column; }
			set { _column = value; }
		}
	}
}
