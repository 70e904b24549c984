using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// The default <see cref="ISyntaxEditorRenderer"/>, which paints with the system colors; it also renders the scroll bars.
	/// </summary>
	public class SyntaxEditorRenderer : ISyntaxEditorRenderer, IScrollBarRenderer {
		/// <summary>
		/// Occurs when a property of the renderer changes; the default renderer has no settable properties.
		/// </summary>
		public event EventHandler PropertyChanged;

		/// <summary>Gets the back color of the text area.</summary>
		public Color TextAreaBackColor {
			get { return SystemColors.Window; }
		}

		/// <summary>Gets the back color of the indicator margin.</summary>
		public Color IndicatorMarginBackColor {
			get { return SystemColors.Control; }
		}

		/// <summary>Gets the fore color of the line numbers.</summary>
		public Color LineNumberMarginForeColor {
			get { return Color.Teal; }
		}

		/// <summary>Gets the back color of selected text while the view has the focus.</summary>
		public Color SelectionBackColor {
			get { return Color.FromArgb(173, 214, 255); }
		}

		/// <summary>Gets the back color of selected text while the view does not have the focus.</summary>
		public Color InactiveSelectionBackColor {
			get { return Color.FromArgb(229, 229, 229); }
		}

		/// <summary>
		/// Draws a splitter as a raised bar.
		/// </summary>
		public void DrawSplitter(PaintEventArgs e, Rectangle bounds, SyntaxEditor syntaxEditor, Orientation orientation) {
			e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
			ControlPaint.DrawBorder3D(e.Graphics, bounds, Border3DStyle.Raised);
		}
	}
}
