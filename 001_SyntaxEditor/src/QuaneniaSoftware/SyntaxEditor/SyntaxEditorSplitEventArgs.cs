#region Imports

using System;
using System.Windows.Forms;

#endregion

#region QuaneniaSoftware.SyntaxEditor.SyntaxEditorSplitEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the ViewSplitAdded, ViewSplitMoved and ViewSplitRemoved events of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="SyntaxEditorSplitEventArgs">SyntaxEditorSplitEventArgs</see> that contains the event data.</param>
	public delegate void SyntaxEditorSplitEventHandler(object sender, SyntaxEditorSplitEventArgs e);

	/// <summary>
	/// Provides data for the ViewSplitAdded, ViewSplitMoved and ViewSplitRemoved events of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	public class SyntaxEditorSplitEventArgs : EventArgs {
		private Orientation orientation;

		/// <summary>
		/// Initializes a new instance of the <c>SyntaxEditorSplitEventArgs</c> class.
		/// </summary>
		/// <param name="orientation">The orientation of the split.</param>
		public SyntaxEditorSplitEventArgs(Orientation orientation) {
			this.orientation = orientation;
		}

		/// <summary>
		/// Gets the orientation of the split.
		/// </summary>
		public Orientation Orientation {
			get { return orientation; }
		}
	}

}

#endregion
