using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the colors and drawing a <see cref="SyntaxEditor"/> uses for the parts that the language does not style.
	/// </summary>
	public interface ISyntaxEditorRenderer : IUIRenderer {
		/// <summary>Gets the back color of the text area.</summary>
		Color TextAreaBackColor { get; }
		/// <summary>Gets the back color of the indicator margin.</summary>
		Color IndicatorMarginBackColor { get; }
		/// <summary>Gets the fore color of the line numbers.</summary>
		Color LineNumberMarginForeColor { get; }
		/// <summary>Gets the back color of selected text while the view has the focus.</summary>
		Color SelectionBackColor { get; }
		/// <summary>Gets the back color of selected text while the view does not have the focus.</summary>
		Color InactiveSelectionBackColor { get; }
		/// <summary>Draws a splitter between the views of a split editor.</summary>
		void DrawSplitter(PaintEventArgs e, Rectangle bounds, SyntaxEditor syntaxEditor, Orientation orientation);
	}
}
