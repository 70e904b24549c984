#region Imports

using System;
using System.Drawing;
using System.Text;
using QuaneniaSoftware.ComponentModel;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the colors and font style with which text is highlighted.
	/// </summary>
	public class HighlightingStyle {

		private string key;
		private string name;
		private Color foreColor;
		private Color backColor;
		private DefaultableBoolean bold = DefaultableBoolean.Default;
		private DefaultableBoolean italic = DefaultableBoolean.Default;
		private HighlightingStyleLineStyle underlineStyle = HighlightingStyleLineStyle.Default;

		/// <summary>
		/// Initializes a new instance of the <c>HighlightingStyle</c> class.
		/// </summary>
		/// <param name="key">The key of the style.</param>
		/// <param name="name">The display name of the style.</param>
		/// <param name="foreColor">The text color; <see cref="Color.Empty"/> for the default.</param>
		/// <param name="backColor">The background color; <see cref="Color.Empty"/> for the default.</param>
		public HighlightingStyle(string key, string name, Color foreColor, Color backColor) {
			this.key = key;
			this.name = name;
			this.foreColor = foreColor;
			this.backColor = backColor;
		}

		/// <summary>Gets or sets the background color.</summary>
		public Color BackColor {
			get => backColor;
			set => backColor = value;
		}

		/// <summary>Gets or sets whether the text is bold.</summary>
		public DefaultableBoolean Bold {
			get => bold;
			set => bold = value;
		}

		/// <summary>Gets or sets the text color.</summary>
		public Color ForeColor {
			get => foreColor;
			set => foreColor = value;
		}

		/// <summary>
		/// Returns the inline CSS style of the highlighting style.
		/// </summary>
		/// <param name="backColor">The background color of the language; a style background equal to it is left out.</param>
		/// <returns>The CSS declarations.</returns>
		public string GetHtmlStyle(Color backColor) {
			StringBuilder style = new StringBuilder();
			if (!foreColor.IsEmpty)
				style.AppendFormat("color: #{0:X2}{1:X2}{2:X2}; ", foreColor.R, foreColor.G, foreColor.B);
			if ((!this.backColor.IsEmpty) && (this.backColor.ToArgb() != backColor.ToArgb()))
				style.AppendFormat("background-color: #{0:X2}{1:X2}{2:X2}; ", this.backColor.R, this.backColor.G, this.backColor.B);
			if (bold == DefaultableBoolean.True)
				style.Append("font-weight: bold; ");
			if (italic == DefaultableBoolean.True)
				style.Append("font-style: italic; ");
			if (this.HasAdornments)
				style.Append("text-decoration: underline; ");
			return style.ToString().TrimEnd();
		}

		/// <summary>Gets whether the style draws an underline.</summary>
		public bool HasAdornments => (underlineStyle != HighlightingStyleLineStyle.Default) && (underlineStyle != HighlightingStyleLineStyle.None);

		/// <summary>Gets whether the style changes the font.</summary>
		public bool HasFontChange => (bold != DefaultableBoolean.Default) || (italic != DefaultableBoolean.Default);

		/// <summary>Gets or sets whether the text is italic.</summary>
		public DefaultableBoolean Italic {
			get => italic;
			set => italic = value;
		}

		/// <summary>Gets the key of the style.</summary>
		public string Key => key;

		/// <summary>Gets or sets the display name of the style.</summary>
		public string Name {
			get => name;
			set => name = value;
		}

		/// <summary>Gets or sets the style of the underline.</summary>
		public HighlightingStyleLineStyle UnderlineStyle {
			get => underlineStyle;
			set => underlineStyle = value;
		}

		/// <summary>
		/// Determines whether another style has the same key, colors and font style.
		/// </summary>
		public override bool Equals(object obj) {
			HighlightingStyle style = obj as HighlightingStyle;
			return (style != null) && (style.key == key) && (style.foreColor == foreColor) && (style.backColor == backColor) &&
				(style.bold == bold) && (style.italic == italic) && (style.underlineStyle == underlineStyle);
		}

		/// <summary>Returns a hash code for the style.</summary>
		public override int GetHashCode() => ((key == null) ? 0 : key.GetHashCode()) ^ foreColor.GetHashCode();

	}
}
