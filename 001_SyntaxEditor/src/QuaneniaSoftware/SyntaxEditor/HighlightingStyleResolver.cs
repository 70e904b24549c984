using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Resolves a <see cref="HighlightingStyle"/> into the font and colors that paint it, filling unset values from the
	/// editor font, the window text color and the text area back color.
	/// </summary>
	internal class HighlightingStyleResolver {
		private Font font;
		private Color backColor;
		private Font[] fonts = new Font[4];

		/// <summary>
		/// Initializes a new instance of the <c>HighlightingStyleResolver</c> class.
		/// </summary>
		/// <param name="font">The editor font.</param>
		/// <param name="backColor">The back color of the text area.</param>
		internal HighlightingStyleResolver(Font font, Color backColor) {
			this.font = font;
			this.backColor = backColor;
		}

		/// <summary>
		/// Returns the font of a style; <c>null</c> gives the editor font.
		/// </summary>
		internal Font GetFont(HighlightingStyle style) {
			FontStyle fontStyle = FontStyle.Regular;
			if ((style != null) && (style.Bold == DefaultableBoolean.True))
				fontStyle |= FontStyle.Bold;
			if ((style != null) && (style.Italic == DefaultableBoolean.True))
				fontStyle |= FontStyle.Italic;
			if (fonts[(int)fontStyle] == null)
				fonts[(int)fontStyle] = (fontStyle == FontStyle.Regular) ? font : new Font(font, fontStyle);
			return fonts[(int)fontStyle];
		}

		/// <summary>
		/// Returns the fore color of a style; <c>null</c> or an empty color gives the window text color.
		/// </summary>
		internal Color GetForeColor(HighlightingStyle style) {
			return ((style == null) || (style.ForeColor.IsEmpty)) ? SystemColors.WindowText : style.ForeColor;
		}

		/// <summary>
		/// Returns the back color of a style; <c>null</c> or an empty color gives the text area back color.
		/// </summary>
		internal Color GetBackColor(HighlightingStyle style) {
			return ((style == null) || (style.BackColor.IsEmpty)) ? backColor : style.BackColor;
		}
	}
}
