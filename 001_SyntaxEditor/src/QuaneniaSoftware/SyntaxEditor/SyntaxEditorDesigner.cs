using System.Windows.Forms.Design;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides design-time support for the <see cref="SyntaxEditor"/> control.
	/// </summary>
	internal class SyntaxEditorDesigner : ControlDesigner {}
}
