#region Imports

using System.Drawing;
using System.IO;
using System.Windows.Forms;

#endregion

namespace QuaneniaSoftware.Products {

	/// <summary>
	/// Stands in for the products' image resources, the icons and cursors that the source does not include: it draws plain icons and cursors in their place.
	/// </summary>
	internal class ResourceImages {

		private const int IconSize = 16;
		private const int CursorSize = 32;

		/// <summary>
		/// Creates a 16-pixel icon: a square in a fill color, with a small mark in its lower right corner unless the mark is empty.
		/// </summary>
		/// <param name="fill">The fill color.</param>
		/// <param name="mark">The mark color; <see cref="Color.Empty"/> for none.</param>
		/// <returns>The new <see cref="Icon"/>.</returns>
		internal static Icon CreateIcon(Color fill, Color mark) {
			using (Bitmap bitmap = new Bitmap(IconSize, IconSize)) {
				using (Graphics g = Graphics.FromImage(bitmap)) {
					g.Clear(Color.Transparent);
					using (SolidBrush brush = new SolidBrush(fill))
						g.FillRectangle(brush, 2, 2, 11, 11);
					g.DrawRectangle(Pens.DimGray, 2, 2, 11, 11);
					if (!mark.IsEmpty) {
						using (SolidBrush brush = new SolidBrush(mark))
							g.FillRectangle(brush, 10, 10, 5, 5);
						g.DrawRectangle(Pens.Black, 10, 10, 5, 5);
					}
				}
				return new Icon(WriteIconFile(bitmap, 1, 0, 0));
			}
		}

		/// <summary>
		/// Creates a 32-pixel arrow cursor, pointing up and left, or up and right when mirrored, and with a small
		/// triangle below the arrow pointing down (<paramref name="direction"/> 1) or up (-1), or none (0).
		/// </summary>
		/// <param name="mirrored">Whether the arrow points up and right.</param>
		/// <param name="direction">The direction of the triangle: 1 down, -1 up, 0 none.</param>
		/// <returns>The new <see cref="Cursor"/>, whose hot spot is the arrow's tip.</returns>
		internal static Cursor CreateArrowCursor(bool mirrored, int direction) {
			Point[] arrow = new Point[] { new Point(0, 0), new Point(0, 16), new Point(4, 12), new Point(7, 18), new Point(9, 17), new Point(6, 11), new Point(11, 11) };
			if (mirrored) {
				for (int index = 0; index < arrow.Length; index++)
					arrow[index].X = CursorSize - 1 - arrow[index].X;
			}
			using (Bitmap bitmap = new Bitmap(CursorSize, CursorSize)) {
				using (Graphics g = Graphics.FromImage(bitmap)) {
					g.Clear(Color.Transparent);
					g.FillPolygon(Brushes.Black, arrow);
					g.DrawPolygon(Pens.White, arrow);
					if (direction != 0) {
						int x = (mirrored ? CursorSize - 23 : 13);
						Point[] triangle = (direction > 0
							? new Point[] { new Point(x, 16), new Point(x + 8, 16), new Point(x + 4, 21) }
							: new Point[] { new Point(x, 21), new Point(x + 8, 21), new Point(x + 4, 16) });
						g.FillPolygon(Brushes.Black, triangle);
						g.DrawPolygon(Pens.White, triangle);
					}
				}
				return new Cursor(WriteIconFile(bitmap, 2, arrow[0].X, 0));
			}
		}

		/// <summary>
		/// Writes a bitmap as a 32-bit icon file (type 1) or cursor file (type 2, with its hot spot).
		/// </summary>
		private static Stream WriteIconFile(Bitmap bitmap, short type, int hotSpotX, int hotSpotY) {
			int width = bitmap.Width;
			int height = bitmap.Height;
			int maskRowSize = ((width + 31) / 32) * 4;
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);

			// The directory with one entry; an icon stores planes and bit count where a cursor stores its hot spot
			writer.Write((short)0);
			writer.Write(type);
			writer.Write((short)1);
			writer.Write((byte)width);
			writer.Write((byte)height);
			writer.Write((byte)0);
			writer.Write((byte)0);
			writer.Write((short)(type == 1 ? 1 : hotSpotX));
			writer.Write((short)(type == 1 ? 32 : hotSpotY));
			writer.Write(40 + width * height * 4 + height * maskRowSize);
			writer.Write(22);

			// The bitmap header, whose height counts the color rows and the mask rows
			writer.Write(40);
			writer.Write(width);
			writer.Write(height * 2);
			writer.Write((short)1);
			writer.Write((short)32);
			writer.Write(0);
			writer.Write(width * height * 4);
			writer.Write(0);
			writer.Write(0);
			writer.Write(0);
			writer.Write(0);

			// The pixels bottom row first, then an all-clear mask, as the alpha channel gives the transparency
			for (int y = height - 1; y >= 0; y--) {
				for (int x = 0; x < width; x++)
					writer.Write(bitmap.GetPixel(x, y).ToArgb());
			}
			writer.Write(new byte[height * maskRowSize]);

			stream.Position = 0;
			return stream;
		}

	}

}
