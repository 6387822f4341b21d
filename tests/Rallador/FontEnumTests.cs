using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using Rallador.Drawing.GDI;
using Xunit;

namespace Tests.Rallador
{
	public class FontEnumTests
	{
		[Fact]
		public void EnumFontsReturnsTheFacesInstalledOnTheMachine()
		{
			ICollection faces = new FontEnum().EnumFonts();
			string[] installed;

			// The machine's own list, as System.Drawing reads it; the system's font structures hold a
			// face name of at most 31 characters.
			using (InstalledFontCollection fonts = new InstalledFontCollection())
			{
				installed = fonts.Families.Select(f => f.Name.Length > 31 ? f.Name.Substring(0, 31) : f.Name).Distinct().OrderBy(n => n).ToArray();
			}
			Assert.NotEmpty(installed);
			Assert.Equal(installed, faces.Cast<string>().OrderBy(n => n).ToArray());
		}
	}
}
