using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a smart tag that is tracked over a range of a document and shown by <see cref="IntelliPromptSmartTag"/>.
	/// </summary>
	public class SmartTag {
		private Image image;

		/// <summary>
		/// Initializes a new instance of the <see cref="SmartTag"/> class.
		/// </summary>
		public SmartTag() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="SmartTag"/> class.
		/// </summary>
		/// <param name="image">The <see cref="Image"/> drawn on the smart tag popup.</param>
		public SmartTag(Image image) {
			this.image = image;
		}

		/// <summary>
		/// Gets or sets the <see cref="Image"/> drawn on the smart tag popup; with none, a default glyph is drawn.
		/// </summary>
		/// <value>The <see cref="Image"/> drawn on the smart tag popup.</value>
		public Image Image {
			get { return this.image; }
			set { this.image = value; }
		}
	}

}
