#region Imports

using System.Drawing;

#endregion

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Provides helper methods for drawing text.
	/// </summary>
	public class DrawingHelper {

		/// <summary>
		/// Creates a <see cref="StringFormat"/> with the specified layout. The caller disposes it.
		/// </summary>
		/// <param name="alignment">The horizontal alignment.</param>
		/// <param name="lineAlignment">The vertical alignment.</param>
		/// <param name="trimming">How text that does not fit is trimmed.</param>
		/// <param name="wrap">Whether text wraps onto more lines.</param>
		/// <param name="showHotkeyPrefix">Whether an ampersand underlines the next character; otherwise it is drawn as is.</param>
		/// <returns>The new <see cref="StringFormat"/>.</returns>
		public static StringFormat GetStringFormat(StringAlignment alignment, StringAlignment lineAlignment, StringTrimming trimming, bool wrap, bool showHotkeyPrefix) {
			StringFormat format = new StringFormat();
			format.Alignment = alignment;
			format.LineAlignment = lineAlignment;
			format.Trimming = trimming;
			if (!wrap)
				format.FormatFlags |= StringFormatFlags.NoWrap;
			format.HotkeyPrefix = (showHotkeyPrefix ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None);
			return format;
		}

		/// <summary>
		/// Draws text in a color inside the specified bounds.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> to draw on.</param>
		/// <param name="text">The text to draw.</param>
		/// <param name="font">The font.</param>
		/// <param name="color">The text color.</param>
		/// <param name="bounds">The bounds of the text.</param>
		/// <param name="format">The layout of the text.</param>
		public static void DrawString(Graphics g, string text, Font font, Color color, Rectangle bounds, StringFormat format) {
			using (SolidBrush brush = new SolidBrush(color))
				g.DrawString(text, font, brush, bounds, format);
		}

	}

}
