using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Creates the default <see cref="SyntaxEditorRenderer"/> for the <see cref="UIRendererManager"/>.
	/// </summary>
	public class SyntaxEditorRendererFactory : IUIRendererFactory {
		/// <summary>
		/// Creates a new <see cref="SyntaxEditorRenderer"/>.
		/// </summary>
		public IUIRenderer CreateRenderer() {
			return new SyntaxEditorRenderer();
		}
	}
}
