#region Imports

using System;
using System.Windows.Forms;

#endregion

#region QuaneniaSoftware.SyntaxEditor.PasteDragDropEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the PasteDragDrop event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="PasteDragDropEventArgs">PasteDragDropEventArgs</see> that contains the event data.</param>
	public delegate void PasteDragDropEventHandler(object sender, PasteDragDropEventArgs e);

	/// <summary>
	/// Provides data for the PasteDragDrop event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	public class PasteDragDropEventArgs : EventArgs {
		private PasteDragDropSource source;
		private DragEventArgs dragEventArgs;
		private string text;

		/// <summary>
		/// Initializes a new instance of the <c>PasteDragDropEventArgs</c> class.
		/// </summary>
		/// <param name="source">The operation that raised the event.</param>
		/// <param name="dragEventArgs">The drag data, or <c>null</c> for a paste.</param>
		/// <param name="text">The text that will be inserted.</param>
		public PasteDragDropEventArgs(PasteDragDropSource source, DragEventArgs dragEventArgs, string text) {
			this.source = source;
			this.dragEventArgs = dragEventArgs;
			this.text = text;
		}

		/// <summary>
		/// Gets the operation that raised the event.
		/// </summary>
		public PasteDragDropSource Source {
			get { return source; }
		}

		/// <summary>
		/// Gets the drag data, or <c>null</c> for a paste.
		/// </summary>
		public DragEventArgs DragEventArgs {
			get { return dragEventArgs; }
		}

		/// <summary>
		/// Gets or sets the text that will be inserted; <c>null</c> inserts nothing.
		/// </summary>
		public string Text {
			get { return text; }
			set { text = value; }
		}
	}

}

#endregion
