using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {
	public partial class EditorView {
		/// <summary>
		/// Returns the bounds of the character at an offset, in client coordinates.
		/// </summary>
		/// <param name="offset">The offset of the character.</param>
		/// <returns>The bounds of the character.</returns>
		public Rectangle GetCharacterBounds(int offset) {
			return this.GetCharacterBounds(this.OffsetToPosition(offset));
		}
	}
}
