using System.Collections;

namespace Rallador.Windows.Forms
{
	/// <summary>
	/// The captions of the tabs in a tab strip, in order.
	/// </summary>
	public class TabButtonCollection : CollectionBase
	{
		public string this[int index]
		{
			get
			{
				return (string)List[index];
			}
		}

		public int Add(string text)
		{
			return List.Add(text);
		}
	}
}
