using System.Collections;
using System.Diagnostics;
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

			// The machine's own list, as System.Drawing reads it, of the faces that fontconfig names
			// TrueType; the system's font structures hold a face name of at most 31 characters.
			ProcessStartInfo fcList = new ProcessStartInfo("fc-list", "--format=%{family[0]}| :fontformat=TrueType");
			fcList.UseShellExecute = false;
			fcList.RedirectStandardOutput = true;
			string[] trueType;
			using (Process process = Process.Start(fcList))
			{
				trueType = process.StandardOutput.ReadToEnd().Split('|');
			}
			using (InstalledFontCollection fonts = new InstalledFontCollection())
			{
				installed = fonts.Families.Select(f => f.Name).Where(trueType.Contains).Select(n => n.Length > 31 ? n.Substring(0, 31) : n).Distinct().OrderBy(n => n).ToArray();
			}
			Assert.NotEmpty(installed);
			Assert.Equal(installed, faces.Cast<string>().OrderBy(n => n).ToArray());
		}
	}
}
