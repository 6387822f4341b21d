using System.Text.RegularExpressions;

namespace Elrora
{
	/// <summary>
	/// String helpers.
	/// </summary>
	public sealed class StringUtility
	{
		private StringUtility()
		{
		}

		/// <summary>
		/// Removes every markup tag, e.g. "&lt;b&gt;Hi&lt;/b&gt; there" gives "Hi there". Entities
		/// are left as they are; null gives "".
		/// </summary>
		public static string RemoveTags(string text)
		{
			if (text == null)
				return "";
			return Regex.Replace(text, "<[^>]*>", "");
		}
	}
}
