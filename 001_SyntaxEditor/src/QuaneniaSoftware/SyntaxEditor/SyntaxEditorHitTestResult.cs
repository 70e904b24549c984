using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Describes what lies at a point of a <see cref="SyntaxEditor"/>, as returned by <see cref="SyntaxEditor.HitTest"/>.
	/// </summary>
	public class SyntaxEditorHitTestResult {
		private SyntaxEditorHitTestTarget target;
		private EditorView view;
		private object element;
		private Point location;

		/// <summary>
		/// Initializes a new instance of the <c>SyntaxEditorHitTestResult</c> class for a point outside any view.
		/// </summary>
		/// <param name="target">What lies at the point.</param>
		/// <param name="location">The point, in client coordinates.</param>
		public SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget target, Point location) : this(target, null, null, location) {}

		/// <summary>
		/// Initializes a new instance of the <c>SyntaxEditorHitTestResult</c> class.
		/// </summary>
		/// <param name="target">What lies at the point.</param>
		/// <param name="view">The <see cref="EditorView"/> at the point.</param>
		/// <param name="element">The element at the point: a scroll bar, a view element or the view.</param>
		/// <param name="location">The point, in client coordinates.</param>
		public SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget target, EditorView view, object element, Point location) {
			this.target = target;
			this.view = view;
			this.element = element;
			this.location = location;
		}

		/// <summary>
		/// Gets what lies at the point.
		/// </summary>
		public SyntaxEditorHitTestTarget Target {
			get { return target; }
		}

		/// <summary>
		/// Gets the <see cref="EditorView"/> at the point, if any.
		/// </summary>
		public EditorView View {
			get { return view; }
		}

		/// <summary>
		/// Gets the element at the point: a scroll bar, a view element or the view.
		/// </summary>
		public object Element {
			get { return element; }
		}

		/// <summary>
		/// Gets the point, in client coordinates.
		/// </summary>
		public Point Location {
			get { return location; }
		}
	}
}
