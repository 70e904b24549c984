using System.Drawing;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Resolves the font, colors and underline with which a run of text is painted: a view starts each run from the
	/// token's <see cref="HighlightingStyle"/>, span indicators over the run apply their own settings on top, and unset values
	/// fall back to the editor font, the window text color and the text area back color.
	/// </summary>
	public class HighlightingStyleResolver {
		private Font font;
		private Color textAreaBackColor;
		private Font[] fonts = new Font[4];
		private bool bold;
		private bool italic;
		private Color foreColor;
		private Color backColor;
		private Color underlineColor;
		private HighlightingStyleLineStyle underlineStyle;

		/// <summary>
		/// Initializes a new instance of the <c>HighlightingStyleResolver</c> class.
		/// </summary>
		/// <param name="font">The editor font.</param>
		/// <param name="textAreaBackColor">The back color of the text area.</param>
		public HighlightingStyleResolver(Font font, Color textAreaBackColor) {
			this.font = font;
			this.textAreaBackColor = textAreaBackColor;
		}

		/// <summary>
		/// Gets the resolved font.
		/// </summary>
		internal Font Font {
			get {
				FontStyle style = (bold ? FontStyle.Bold : FontStyle.Regular) | (italic ? FontStyle.Italic : FontStyle.Regular);
				if (fonts[(int)style] == null)
					fonts[(int)style] = (style == FontStyle.Regular) ? font : new Font(font, style);
				return fonts[(int)style];
			}
		}

		/// <summary>
		/// Gets the resolved fore color.
		/// </summary>
		internal Color ForeColor {
			get { return foreColor.IsEmpty ? SystemColors.WindowText : foreColor; }
		}

		/// <summary>
		/// Gets the resolved back color.
		/// </summary>
		internal Color BackColor {
			get { return backColor.IsEmpty ? textAreaBackColor : backColor; }
		}

		/// <summary>
		/// Gets the resolved underline: <c>Solid</c>, <c>Wave</c>, or <c>Default</c> or <c>None</c> for no underline.
		/// </summary>
		internal HighlightingStyleLineStyle UnderlineStyle {
			get { return underlineStyle; }
		}

		/// <summary>
		/// Gets the color of the resolved underline.
		/// </summary>
		internal Color UnderlineColor {
			get { return underlineColor.IsEmpty ? this.ForeColor : underlineColor; }
		}

		/// <summary>
		/// Starts a new run from a style; <c>null</c> starts from the defaults.
		/// </summary>
		internal void Reset(HighlightingStyle style) {
			bold = italic = false;
			foreColor = backColor = underlineColor = Color.Empty;
			underlineStyle = HighlightingStyleLineStyle.Default;
			if (style != null) {
				this.ApplyHighlightingStyleColors(style);
				this.ApplyHighlightingStyleFont(style);
				this.ApplyHighlightingStyleAdornments(style);
			}
		}

		/// <summary>
		/// Applies an underline.
		/// </summary>
		public void ApplyUnderline(Color color, HighlightingStyleLineStyle lineStyle, HighlightingStyleLineWeight lineWeight) {
			underlineColor = color;
			underlineStyle = lineStyle;
		}

		/// <summary>
		/// Applies the underline of a style, if it sets one.
		/// </summary>
		public void ApplyHighlightingStyleAdornments(HighlightingStyle style) {
			if (style.HasAdornments)
				this.ApplyUnderline(style.ForeColor, style.UnderlineStyle, HighlightingStyleLineWeight.Single);
		}

		/// <summary>
		/// Applies the colors of a style that are set.
		/// </summary>
		public void ApplyHighlightingStyleColors(HighlightingStyle style) {
			if (!style.ForeColor.IsEmpty)
				foreColor = style.ForeColor;
			if (!style.BackColor.IsEmpty)
				backColor = style.BackColor;
		}

		/// <summary>
		/// Applies the bold and italic settings of a style that are set.
		/// </summary>
		public void ApplyHighlightingStyleFont(HighlightingStyle style) {
			if (style.Bold != DefaultableBoolean.Default)
				bold = (style.Bold == DefaultableBoolean.True);
			if (style.Italic != DefaultableBoolean.Default)
				italic = (style.Italic == DefaultableBoolean.True);
		}

		/// <summary>
		/// Sets the back color.
		/// </summary>
		public void SetBackColor(Color color) {
			backColor = color;
		}

		/// <summary>
		/// Sets the fore color.
		/// </summary>
		public void SetForeColor(Color color) {
			foreColor = color;
		}
	}
}
