/*
 * Processes stored and uploaded photos with System.Drawing: stamping a two-line caption, rotating
 * in place, and saving uploads either unchanged or resized and cropped to JPEG. Virtual paths are
 * turned into physical files through Base.mapPath. The resizing methods share one geometry scheme.
 * They choose a source rectangle (fromX, fromY, fromW, fromH) in the image and draw it scaled into
 * a toW × toH bitmap, and the mode argument decides how those values are derived.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Web;

namespace Obnomex.Components.Plus
{
	/// <summary>
	/// Picture 的摘要说明。
	/// </summary>
	public class Picture
	{
		public Picture() {}

		/// <summary>
		/// 照片加水印处理
		/// </summary>
		public static void PhotoPutext(string virual, string name, string url)
		{
			string filename = Base.mapPath(virual);
			Image image = Image.FromFile(filename);
			Bitmap bitmap = new Bitmap(image.Width, image.Height);
			Graphics graphics = Graphics.FromImage(bitmap);
			Font fontName = new Font("黑体", 14), fontUrl = new Font("MS Sans", 9);
			SolidBrush brush = new SolidBrush(Color.Black);

			// The backing box is as wide as the wider text plus 12 and as tall as both lines plus
			// 6. It is drawn at (6,6), so text starting at x 12 sits inside it, and the 9pt line
			// at y 32 falls below the 14pt line.
			SizeF nameSize = graphics.MeasureString(name, fontName);
			SizeF urlSize = graphics.MeasureString(url, fontUrl);
			float f1 = nameSize.Width;
			float f2 = urlSize.Width;
			float f = (f1 > f2) ? f1 : f2;
			float h = nameSize.Height + urlSize.Height + 6;

			graphics.DrawImage(image, 0, 0, image.Width, image.Height);
			graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			graphics.FillRectangle(brush, 6, 6, f + 12, h);
			graphics.DrawString(name, fontName, Brushes.White, 12, 12);
			graphics.DrawString(url, fontUrl, Brushes.White, 12, 32);

			fontName.Dispose();
			fontUrl.Dispose();
			brush.Dispose();
			graphics.Dispose();
			// Image.FromFile keeps the file open until the image is disposed, so the image must be
			// released before the bitmap is saved over the same path.
			image.Dispose();
			bitmap.Save(filename, ImageFormat.Jpeg);
			bitmap.Dispose();
		}

		/// <summary>
		/// 照片旋转处理
		/// </summary>
		public static void PhotoRotate(string virual, int mode)
		{
			string filename = Base.mapPath(virual);
			// Reading the bytes into a MemoryStream first leaves the file unlocked, so the rotated
			// image can be saved back to the same path.
			Image image = Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(filename)));
			RotateFlipType type;
			// Mode 1 turns the image 90° clockwise and mode 3 turns it 180°. Mode 2 and any other
			// value turn it 270°.
			switch (mode)
			{
				case 1:
					type = RotateFlipType.Rotate90FlipNone;
					break;
				case 2:
					type = RotateFlipType.Rotate270FlipNone;
					break;
				case 3:
					type = RotateFlipType.Rotate180FlipNone;
					break;
				default:
					type = RotateFlipType.Rotate270FlipNone;
					break;
			}
			image.RotateFlip(type);
			image.Save(filename, ImageFormat.Jpeg);
			image.Dispose();
		}

		/// <summary>
		/// 照片保存处理
		/// </summary>
		public static void PhotoSaveAs(string virual, HttpPostedFile file)
		{
			string filename = Base.mapPath(virual);
			file.SaveAs(filename);
		}

		/// <summary>
		/// 照片处理
		/// </summary>
		public static void PhotoSaveAs(string virual, int width, int height, HttpPostedFile file, int mode)
		{
			// The upload stream is decoded directly, and the result is always written as JPEG to
			// the mapped virual path.
			Image image = Image.FromStream(file.InputStream);

			int fromX = 0;
			int fromY = 0;
			int fromW = image.Width;
			int fromH = image.Height;
			int toW = width;
			int toH = height;
			string filename = Base.mapPath(virual);

			switch (mode)
			{
				// Mode 1 crops without scaling where the image is larger than the target, centring
				// each oversized dimension. For example, 800×600 into 200×150 copies the 200×150
				// block at (300,225). A dimension that is not larger keeps its full source extent
				// and is stretched to the target.
				case 1:
					if (image.Width > toW || image.Height > toH)
					{
						if (image.Width > toW && image.Height > toH)
						{
							fromW = toW;
							fromH = toH;
							fromX = (image.Width - fromW) / 2;
							fromY = (image.Height - fromH) / 2;
						}
						else if (image.Width > toW)
						{
							fromW = toW;
							fromX = (image.Width - fromW) / 2;
						}
						else
						{
							fromH = toH;
							fromY = (image.Height - fromH) / 2;
						}
					}
					break;
				// Mode 2 caps the width and keeps the aspect ratio, so 800×600 with width 200
				// gives 200×150 (integer division truncates). Narrower images keep their own size.
				case 2:
					if (image.Width > toW)
					{
						toW = width;
						toH = image.Height * toW / image.Width;
					}
					else
					{
						toW = image.Width;
						toH = image.Height;
					}
					break;
				// Mode 3 fixes the height and derives the width from it, ignoring width; 800×600
				// at height 150 gives 200 wide.
				case 3:
					toW = image.Width * toH / image.Height;
					break;
				default:
					// The default mode fills the target exactly: it crops the centre to the
					// target's aspect ratio and then scales. An 800×600 image into 200×200 is
					// relatively wider, so the 600×600 block at x 100 is scaled down.
					if (((double)image.Width / image.Height) > ((double)toW / toH))
					{
						fromH = image.Height;
						fromW = image.Height * toW / toH;
						fromY = 0;
						fromX = (image.Width - fromW) / 2;
					}
					else
					{
						fromW = image.Width;
						fromH = image.Width * toH / toW;
						fromX = 0;
						fromY = (image.Height - fromH) / 2;
					}
					break;
			}

			Bitmap bitmap = new Bitmap(toW, toH);
			Graphics graphics = Graphics.FromImage(bitmap);

			// The finally block disposes the GDI objects even when drawing or saving throws.
			try
			{
				graphics.DrawImage(image, new Rectangle(0, 0, toW, toH), new Rectangle(fromX, fromY, fromW, fromH), GraphicsUnit.Pixel);
				bitmap.Save(filename, ImageFormat.Jpeg);
			}
			finally
			{
				graphics.Dispose();
				bitmap.Dispose();
				image.Dispose();
			}
		}

		/// <summary>
		/// 照片重载处理
		/// </summary>
		public static void PhotoSaveAs(string virual, int width, int height, string filename, int mode)
		{
			// The source here is a physical path rather than an upload, and nothing happens if it
			// does not exist. The geometry matches the upload overload, and the output goes to the
			// mapped virual path.
			if (System.IO.File.Exists(filename))
			{
				Image image = Image.FromFile(filename);
				int fromX = 0;
				int fromY = 0;
				int fromW = image.Width;
				int fromH = image.Height;
				int toW = width;
				int toH = height;
				string file = Base.mapPath(virual);

				switch (mode)
				{
					case 1:
						if (image.Width > toW || image.Height > toH)
						{
							if (image.Width > toW && image.Height > toH)
							{
								fromW = toW;
								fromH = toH;
								fromX = (image.Width - fromW) / 2;
								fromY = (image.Height - fromH) / 2;
							}
							else if (image.Width > toW)
							{
								fromW = toW;
								fromX = (image.Width - fromW) / 2;
							}
							else
							{
								fromH = toH;
								fromY = (image.Height - fromH) / 2;
							}
						}
						break;
					case 2:
						if (image.Width > toW)
						{
							toW = width;
							toH = image.Height * toW / image.Width;
						}
						else
						{
							toW = image.Width;
							toH = image.Height;
						}
						break;
					case 3:
						toW = image.Width * toH / image.Height;
						break;
					default:
						if (((double)image.Width / image.Height) > ((double)toW / toH))
						{
							fromH = image.Height;
							fromW = image.Height * toW / toH;
							fromY = 0;
							fromX = (image.Width - fromW) / 2;
						}
						else
						{
							fromW = image.Width;
							fromH = image.Width * toH / toW;
							fromX = 0;
							fromY = (image.Height - fromH) / 2;
						}
						break;
				}

				Bitmap bitmap = new Bitmap(toW, toH);
				Graphics graphics = Graphics.FromImage(bitmap);

				graphics.DrawImage(image, new Rectangle(0, 0, toW, toH), new Rectangle(fromX, fromY, fromW, fromH), GraphicsUnit.Pixel);
				bitmap.Save(file, ImageFormat.Jpeg);
				graphics.Dispose();
				bitmap.Dispose();
				image.Dispose();
			}
		}

		/// <summary>
		/// 裁剪处理HEADER图片
		/// </summary>
		public static void HeaderSaveAs(string virual, int width, int height, HttpPostedFile file)
		{
			// The upload directory under the site root is created on demand before the image is
			// processed.
			string root = Base.mapPath(Base.sysLocal + Config.uodPath);
			if (!System.IO.Directory.Exists(root)) System.IO.Directory.CreateDirectory(root);
			Image image = Image.FromStream(file.InputStream);
			RotateFlipType type = RotateFlipType.RotateNoneFlipNone;
			image.RotateFlip(type);

			int fromX = 0;
			int fromY = 0;
			int fromW = image.Width;
			int fromH = image.Height;
			int toW = width;
			int toH = height;
			string filename = Base.mapPath(virual);
			// This crops to the target aspect ratio like the default mode above, but anchored at
			// the top-left corner instead of centred. An 800×600 image into 100×100 uses the
			// 600×600 block at (0,0).
			if (((double)image.Width / image.Height) > ((double)toW / toH))
			{
				fromH = image.Height;
				fromW = image.Height * toW / toH;
				fromY = 0;
				fromX = 0;
			}
			else
			{
				fromW = image.Width;
				fromH = image.Width * toH / toW;
				fromX = 0;
				fromY = 0;
			}

			Bitmap bitmap = new Bitmap(toW, toH);
			Graphics graphics = Graphics.FromImage(bitmap);

			graphics.DrawImage(image, new Rectangle(0, 0, toW, toH), new Rectangle(fromX, fromY, fromW, fromH), GraphicsUnit.Pixel);
			bitmap.Save(filename, ImageFormat.Jpeg);
			graphics.Dispose();
			bitmap.Dispose();
			image.Dispose();
		}
	}
}
