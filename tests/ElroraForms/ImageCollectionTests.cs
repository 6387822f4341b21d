/*
 * Checks that ImageCollection.AddStrip cuts a horizontal bitmap into square tiles the height of
 * the strip, and that MakeStrip joins a range of tiles back into one bitmap. MakeTiles paints each
 * 10x10 tile a known color, so one pixel from the middle of a tile identifies it. The third test
 * covers range errors.
 */
using System;
using System.Drawing;
using Elrora.Windows.Forms;
using Xunit;

namespace Tests.ElroraForms
{
	[Collection("ElroraForms")]
	public class ImageCollectionTests
	{
		private static readonly Color[] Colors = { Color.Red, Color.Lime, Color.Blue };

		/// <summary>
		/// A strip of 10x10 tiles in Colors, plus tail extra pixels.
		/// </summary>
		private static Bitmap MakeTiles(int tail)
		{
			// The strip is 10 pixels high and 30 wide plus the tail; the extra columns are left
			// unpainted.
			Bitmap strip = new Bitmap(10 * Colors.Length + tail, 10);
			using (Graphics g = Graphics.FromImage(strip))
			{
				for (int i = 0; i < Colors.Length; i++)
				{
					using (SolidBrush brush = new SolidBrush(Colors[i]))
						g.FillRectangle(brush, i * 10, 0, 10, 10);
				}
			}
			return strip;
		}

		[Fact]
		public void AddStripCutsSquareTilesAndMakeStripJoinsARange()
		{
			ImageCollection images = new ImageCollection();
			using (Bitmap strip = MakeTiles(0))
				images.AddStrip(strip);

			Assert.Equal(3, images.Count);
			// (5, 5) is the center of tile 1. Colors are compared by ARGB, since a read-back pixel
			// and a named Color are not equal as Color values.
			Assert.Equal(Color.Lime.ToArgb(), ((Bitmap)images[1]).GetPixel(5, 5).ToArgb());

			using (Bitmap joined = images.MakeStrip(1, 2))
			{
				// Two tiles side by side: 2 * 10 wide and 10 high.
				Assert.Equal(new Size(20, 10), joined.Size);
				Assert.Equal(Color.Lime.ToArgb(), joined.GetPixel(5, 5).ToArgb());
				// x = 15 is the center of the second joined tile, which was tile 2.
				Assert.Equal(Color.Blue.ToArgb(), joined.GetPixel(15, 5).ToArgb());
			}
		}

		[Fact]
		public void AddStripDropsAPartialTileAtTheEnd()
		{
			ImageCollection images = new ImageCollection();
			using (Bitmap strip = MakeTiles(7))
				images.AddStrip(strip);

			// A 37-pixel-wide strip holds 3 whole tiles; the last 7 columns are dropped.
			Assert.Equal(3, images.Count);
		}

		[Fact]
		public void MakeStripRefusesARangePastTheEnd()
		{
			ImageCollection images = new ImageCollection();
			using (Bitmap strip = MakeTiles(0))
				images.AddStrip(strip);

			// Start 2 with count 2 would reach index 3, past the 3 tiles, so count is blamed;
			// start 4 is past the end, so start is blamed even with a count of 0.
			Assert.Equal("count", Assert.Throws<ArgumentOutOfRangeException>(() => images.MakeStrip(2, 2)).ParamName);
			Assert.Equal("start", Assert.Throws<ArgumentOutOfRangeException>(() => images.MakeStrip(4, 0)).ParamName);
		}
	}
}
