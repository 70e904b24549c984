// placeholders until the control part lands

#region Imports

using System;
using System.Drawing;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Resolves the colors and font with which text is drawn (placeholder).
	/// </summary>
	public class HighlightingStyleResolver {

		/// <summary>Initializes a new instance of the <c>HighlightingStyleResolver</c> class.</summary>
		public HighlightingStyleResolver(Font font, Color foreColor) {}

		/// <summary>Applies an underline (placeholder).</summary>
		public void ApplyUnderline(Color color, HighlightingStyleLineStyle lineStyle, HighlightingStyleLineWeight lineWeight) {}

		/// <summary>Applies the adornments of a style (placeholder).</summary>
		public void ApplyHighlightingStyleAdornments(HighlightingStyle style) {}

		/// <summary>Applies the colors of a style (placeholder).</summary>
		public void ApplyHighlightingStyleColors(HighlightingStyle style) {}

		/// <summary>Applies the font of a style (placeholder).</summary>
		public void ApplyHighlightingStyleFont(HighlightingStyle style) {}

		/// <summary>Sets the background color (placeholder).</summary>
		public void SetBackColor(Color color) {}

		/// <summary>Sets the text color (placeholder).</summary>
		public void SetForeColor(Color color) {}

	}
}

namespace QuaneniaSoftware.Drawing {
	/// <summary>
	/// Represents a color (placeholder).
	/// </summary>
	public class UIColor {

		private Color color;

		private UIColor(Color color) {
			this.color = color;
		}

		/// <summary>Returns the mix of two colors (placeholder).</summary>
		public static UIColor FromMix(Color first, Color second, float amount) => new UIColor(first);

		/// <summary>Returns the color (placeholder).</summary>
		public Color ToColor() => color;

	}
}
