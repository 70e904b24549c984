#region Imports

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the base of the indicators that mark lines and ranges of text in a document.
	/// </summary>
	public abstract class Indicator {

		private string name;
		private bool canNavigateTo = true;

		/// <summary>
		/// Initializes a new instance of the <c>Indicator</c> class.
		/// </summary>
		/// <param name="name">The name of the indicator.</param>
		protected Indicator(string name) {
			this.name = name;
		}

		/// <summary>Gets or sets whether find next and find previous navigate to the indicator.</summary>
		public bool CanNavigateTo {
			get => canNavigateTo;
			set => canNavigateTo = value;
		}

		/// <summary>
		/// Draws the glyph of the indicator in the indicator margin.
		/// </summary>
		/// <param name="e">The paint event data.</param>
		/// <param name="bounds">The bounds to draw the glyph within.</param>
		public virtual void DrawGlyph(PaintEventArgs e, Rectangle bounds) {}

		/// <summary>Gets whether the indicator changes the font of the text it marks.</summary>
		public virtual bool HasFontChange => false;

		/// <summary>Gets whether the indicator draws a glyph.</summary>
		public virtual bool HasGlyph => false;

		/// <summary>Gets the name of the indicator.</summary>
		public string Name => name;

	}
}
