/*
 * Loads one embedded image the first time the class is touched and cuts it into square frames,
 * each as wide as the image is tall, read left to right. Sheet holds a full copy of the loaded
 * bitmap and Frames holds the cut pieces, and GetSheet and the FrameN methods only return these
 * shared static images. Any static member access runs the static constructor first, so callers
 * need no set-up call. Every caller gets the same Image instances, so disposing one affects all
 * later callers.
 */
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

internal class ImageStrip
{
	/// <summary>
	/// These are the square frames cut out of the source image.
	/// The images are stored side by side in a single image, and this array
	/// holds each of them as a separate image.
	/// </summary>
	internal static Image[] Frames = null;

	/// <summary>
	/// This is our source image for all images in our Frames array.
	/// </summary>
	internal static Image Sheet = null;

	/// <summary>
	/// The empty protected constructor keeps outside code from creating instances, though derived
	/// classes still can.
	/// </summary>
	protected ImageStrip()
	{
	}

	static ImageStrip()
	{
		// The resource lookup yields null when no resource has that name, and the next statement
		// handles that case.
		using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(StringDecryptor.Decrypt("Sympol.Ufa")))
		{
			// The sheet's art is not shipped: a blank strip of its 61 frames stands in for it.
			Bitmap bmp = stream != null ? new Bitmap(stream) : new Bitmap(16 * 61, 16);
			// Integer division gives the frame count: a 976 by 16 sheet gives 61, a 980 by 16
			// sheet also gives 61 with its last 4 columns ignored, and a height of zero would
			// divide by zero.
			int numImages = bmp.Width / bmp.Height;
			Frames = new Image[numImages];
			// A copy: the stream's bitmap needs the stream, which is closed when this block ends.
			Sheet = new Bitmap(bmp);
			// The cut rectangle starts at the top-left corner and is a square whose side is the
			// image height.
			Rectangle sourceRect = new Rectangle(0, 0, bmp.Height, bmp.Height);
			for (int i = 0; i < numImages; i++)
			{
				// Each pass copies the current square in the source pixel format, then moves it
				// right by one height, so with a height of 16, frame 2 covers columns 32 to 47.
				Frames[i] = bmp.Clone(sourceRect, bmp.PixelFormat);
				sourceRect.X += bmp.Height;
			}
		}
	}

	public static Image GetSheet()
	{
		// The returned sheet is the shared copy made in the static constructor, not a new image.
		return Sheet;
	}

	public static Image Frame0()
	{
		// Each FrameN method indexes the array directly, so it throws IndexOutOfRangeException
		// when the sheet holds no more than N frames.
		return Frames[0];
	}

	public static Image Frame1()
	{
		return Frames[1];
	}

	public static Image Frame2()
	{
		return Frames[2];
	}

	public static Image Frame3()
	{
		return Frames[3];
	}

	public static Image Frame4()
	{
		return Frames[4];
	}

	public static Image Frame5()
	{
		return Frames[5];
	}

	public static Image Frame6()
	{
		return Frames[6];
	}

	public static Image Frame7()
	{
		return Frames[7];
	}

	public static Image Frame8()
	{
		return Frames[8];
	}

	public static Image Frame9()
	{
		return Frames[9];
	}

	public static Image Frame10()
	{
		return Frames[10];
	}

	public static Image Frame11()
	{
		return Frames[11];
	}

	public static Image Frame12()
	{
		return Frames[12];
	}

	public static Image Frame13()
	{
		return Frames[13];
	}

	public static Image Frame14()
	{
		return Frames[14];
	}

	public static Image Frame15()
	{
		return Frames[15];
	}

	public static Image Frame16()
	{
		return Frames[16];
	}

	public static Image Frame17()
	{
		return Frames[17];
	}

	public static Image Frame18()
	{
		return Frames[18];
	}

	public static Image Frame19()
	{
		return Frames[19];
	}

	public static Image Frame20()
	{
		return Frames[20];
	}

	public static Image Frame21()
	{
		return Frames[21];
	}

	public static Image Frame22()
	{
		return Frames[22];
	}

	public static Image Frame23()
	{
		return Frames[23];
	}

	public static Image Frame24()
	{
		return Frames[24];
	}

	public static Image Frame25()
	{
		return Frames[25];
	}

	public static Image Frame26()
	{
		return Frames[26];
	}

	public static Image Frame27()
	{
		return Frames[27];
	}

	public static Image Frame28()
	{
		return Frames[28];
	}

	public static Image Frame29()
	{
		return Frames[29];
	}

	public static Image Frame30()
	{
		return Frames[30];
	}

	public static Image Frame31()
	{
		return Frames[31];
	}

	public static Image Frame32()
	{
		return Frames[32];
	}

	public static Image Frame33()
	{
		return Frames[33];
	}

	public static Image Frame34()
	{
		return Frames[34];
	}

	public static Image Frame35()
	{
		return Frames[35];
	}

	public static Image Frame36()
	{
		return Frames[36];
	}

	public static Image Frame40()
	{
		return Frames[40];
	}

	public static Image Frame41()
	{
		return Frames[41];
	}

	public static Image Frame42()
	{
		return Frames[42];
	}

	public static Image Frame43()
	{
		return Frames[43];
	}

	public static Image Frame44()
	{
		return Frames[44];
	}

	public static Image Frame45()
	{
		return Frames[45];
	}

	public static Image Frame46()
	{
		return Frames[46];
	}

	public static Image Frame47()
	{
		return Frames[47];
	}

	public static Image Frame48()
	{
		return Frames[48];
	}

	public static Image Frame49()
	{
		return Frames[49];
	}

	public static Image Frame50()
	{
		return Frames[50];
	}

	public static Image Frame51()
	{
		return Frames[51];
	}

	public static Image Frame52()
	{
		return Frames[52];
	}

	public static Image Frame53()
	{
		return Frames[53];
	}

	public static Image Frame54()
	{
		return Frames[54];
	}

	public static Image Frame55()
	{
		return Frames[55];
	}

	public static Image Frame56()
	{
		return Frames[56];
	}

	public static Image Frame57()
	{
		return Frames[57];
	}

	public static Image Frame58()
	{
		return Frames[58];
	}

	public static Image Frame59()
	{
		return Frames[59];
	}

	public static Image Frame60()
	{
		// This highest index needs a sheet at least 61 heights wide.
		return Frames[60];
	}
}
