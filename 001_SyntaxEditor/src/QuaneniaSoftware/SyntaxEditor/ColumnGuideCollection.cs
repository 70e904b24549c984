using System;
using System.Collections;
using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a vertical line a <see cref="SyntaxEditor"/> draws down its text areas at a column.
	/// </summary>
	public class ColumnGuide {
		private int column;
		private Color color;

		/// <summary>
		/// Initializes a new instance of the <c>ColumnGuide</c> class.
		/// </summary>
		/// <param name="column">The column, counted from 0, left of which the guide is drawn.</param>
		/// <param name="color">The color of the guide.</param>
		public ColumnGuide(int column, Color color) {
			this.column = column;
			this.color = color;
		}

		/// <summary>
		/// Gets the column, counted from 0, left of which the guide is drawn.
		/// </summary>
		public int Column {
			get { return column; }
		}

		/// <summary>
		/// Gets the color of the guide.
		/// </summary>
		public Color Color {
			get { return color; }
		}
	}

	/// <summary>
	/// Holds the column guides a <see cref="SyntaxEditor"/> draws down its text areas.
	/// </summary>
	public class ColumnGuideCollection : CollectionBase, IDisposable {
		private SyntaxEditor syntaxEditor;

		/// <summary>
		/// Initializes a new instance of the <c>ColumnGuideCollection</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that draws the guides.</param>
		internal ColumnGuideCollection(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
		}

		/// <summary>
		/// Gets the guide at an index.
		/// </summary>
		public ColumnGuide this[int index] {
			get { return (ColumnGuide)List[index]; }
		}

		/// <summary>
		/// Adds a guide.
		/// </summary>
		/// <returns>The index of the guide.</returns>
		public int Add(ColumnGuide guide) {
			return List.Add(guide);
		}

		/// <summary>
		/// Repaints the editor after a guide was added.
		/// </summary>
		protected override void OnInsertComplete(int index, object value) {
			syntaxEditor.Invalidate();
		}

		/// <summary>
		/// Repaints the editor after a guide was removed.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value) {
			syntaxEditor.Invalidate();
		}

		/// <summary>
		/// Repaints the editor after the guides were cleared.
		/// </summary>
		protected override void OnClearComplete() {
			syntaxEditor.Invalidate();
		}

		/// <summary>
		/// Releases the collection.
		/// </summary>
		public void Dispose() {
			InnerList.Clear();
		}
	}
}
