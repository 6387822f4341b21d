using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;

namespace Elrora.Windows.Forms
{
	/// <summary>
	/// Represents a collection whose elements are <see cref="Image"/> objects.
	/// </summary>
	[
	EditorAttribute(typeof(ImageCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))
	]
	public class ImageCollection : WithEventsCollection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ImageCollection"/>.
		/// </summary>
		public ImageCollection()
		{
		}

		/// <summary>
		/// Gets or sets the item represented by the item present at the specified index in the <see cref="List"/>.
		/// </summary>
		public Image this[int index]
		{
			// Returns null if the slot holds something that is not an Image.
			get { return this.List[index] as Image; }
			// Replacing an image does not dispose the old one.
			set { this.List[index] = value; }
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="image">Item to add.</param>
		public int Add(Image image)
		{
			// The image itself is stored, not a copy; disposing it elsewhere affects this
			// collection.
			return this.List.Add(image);
		}

		/// <summary>
		/// Adds a strip of images to the collection.
		/// </summary>
		/// <param name="image">Image strip to add.</param>
		public void AddStrip(Bitmap image)
		{
			// A null strip is ignored quietly.
			if (image == null)
				return;

			// calculate the number of images present in the given strip
			int count = image.Width / image.Height;

			// initialize the destination rectangle
			Rectangle rectDst = new Rectangle(0, 0, image.Height, image.Height);

			// setup the graphics object for drawing
			for (int i = 0; i < count; i++)
			{
				// generate an image
				Bitmap img = new Bitmap(image.Height, image.Height, PixelFormat.Format32bppPArgb);

				// The strip is cut into squares of its height, left to right; a 100x20 strip gives
				// 5 tiles and drops a partial tail. A zero height would divide by zero.
				using (Graphics gfx = Graphics.FromImage(img))
					gfx.DrawImage(image, new Rectangle(0, 0, image.Height, image.Height), rectDst, GraphicsUnit.Pixel);

				// add the image to the accessor
				this.Add(img);
			
				// increment the source point
				rectDst.X += image.Height;
			}
		}

		/// <summary>
		/// Creates a strip bitmap from a range of images in the collection.
		/// </summary>
		/// <param name="start">Index of the first image.</param>
		/// <param name="count">Number of images to draw.</param>
		/// <returns>Bitmap holding the images side by side.</returns>
		public Bitmap MakeStrip(int start, int count)
		{
			// start equal to Count passes this check and then counts on count being 0.
			if (start > this.Count)
				throw new ArgumentOutOfRangeException("start");
			// The range start..start+count-1 must lie inside the collection.
			if (start + count > this.Count)
				throw new ArgumentOutOfRangeException("count");

			// initialize the bitmap to return
			Bitmap bitmap = new Bitmap(this[0].Width * count, this[0].Height, PixelFormat.Format32bppArgb);
			// X offset of the next tile in the output strip.
			int dst = 0;

			// The Graphics object is disposed when drawing ends; the bitmap goes back to the
			// caller, who must dispose it.
			using (Graphics gfx = Graphics.FromImage(bitmap))
			{
				for (int i = start; i < (start + count); i++)
				{
					// Each image is drawn at full size at offset dst.
					gfx.DrawImage(this[i], new Rectangle(dst, 0, this[i].Width, this[i].Height), new Rectangle(0, 0, this[i].Width, this[i].Height), GraphicsUnit.Pixel);
					// The offset moves by the strip height, which assumes square tiles the same
					// height as the first image.
					dst += bitmap.Height;
				}
			}

			// The caller owns the returned bitmap.
			return bitmap;
		}

		/// <summary>
		/// Adds an array of images objects to the collection.
		/// </summary>
		/// <param name="images">Images to add.</param>
		public void AddRange(Image[] images)
		{
			foreach (Image image in images)
				this.Add(image);
		}

		/// <summary>
		/// Adds an existing image collection to the collection.
		/// </summary>
		/// <param name="images">Images to add.</param>
		public void AddRange(ImageCollection images)
		{
			foreach (Image image in images)
				this.Add(image);
		}

		/// <summary>
		/// Inserts an item to the collection at the specified position.
		/// </summary>
		/// <param name="index">Index to add the item to.</param>
		/// <param name="image">Item to add.</param>
		public void Insert(int index, Image image)
		{
			this.List.Insert(index, image);
		}

		/// <summary>
		/// Removes a specified item from the collection.
		/// </summary>
		/// <param name="image">Item to remove.</param>
		public void Remove(Image image)
		{
			this.List.Remove(image);
		}

		/// <summary>
		/// Copies the entire contents of the colleciton to an array.
		/// </summary>
		/// <param name="array">Array that is the destination of the copied items.</param>
		/// <param name="index">Zero-based index in the <see cref="array"/> at which copying begins.</param>
		public void CopyTo(Image[] array, int index)
		{
			this.List.CopyTo(array, index);
		}

		/// <summary>
		/// Returns the zero-based index of the specified item.
		/// </summary>
		/// <param name="image">Image to get index for.</param>
		/// <returns>Zero-based index of specified item; otherwise -1.</returns>
		public int IndexOf(Image image)
		{
			return this.List.IndexOf(image);
		}

		/// <summary>
		/// Determines whether a specified image is contained in the collection.
		/// </summary>
		/// <param name="image">Image to look for.</param>
		/// <returns></returns>
		public bool Contains(Image image)
		{
			return this.List.Contains(image);
		}
	}

	/// <summary>
	/// Represents an editor for the <see cref="ImageCollection"/> class.
	/// </summary>
	public class ImageCollectionEditor : CollectionEditor
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ImageCollectionEditor"/> class.
		/// </summary>
		/// <param name="type">Type of editor.</param>
		public ImageCollectionEditor(Type type) : base(type)
		{
		}

		/// <summary>
		/// Creates a new <see cref="Image"/> instance.
		/// </summary>
		/// <param name="itemType">Type of instance to create.</param>
		/// <returns></returns>
		protected override object CreateInstance(Type itemType)
		{
			// The image editor registered with the framework is used to pick the new element.
			UITypeEditor editor = TypeDescriptor.GetEditor(typeof(Image), typeof(UITypeEditor)) as UITypeEditor;
			// Returns null if the editor gives back something other than an Image.
			return editor.EditValue(this.Context, null) as Image;
		}
	}
}
