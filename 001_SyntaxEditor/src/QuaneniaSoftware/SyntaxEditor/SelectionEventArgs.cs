#region Imports

using System;

#endregion

#region QuaneniaSoftware.SyntaxEditor.SelectionEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the SelectionChanged event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="SelectionEventArgs">SelectionEventArgs</see> that contains the event data.</param>
	public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

	/// <summary>
	/// Provides data for the SelectionChanged event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	public class SelectionEventArgs : EventArgs {
		private Selection selection;

		/// <summary>
		/// Initializes a new instance of the <c>SelectionEventArgs</c> class.
		/// </summary>
		/// <param name="selection">The <see cref="Selection"/> that changed.</param>
		public SelectionEventArgs(Selection selection) {
			this.selection = selection;
		}

		/// <summary>
		/// Gets the <see cref="Selection"/> that changed.
		/// </summary>
		public Selection Selection {
			get { return selection; }
		}
	}

}

#endregion
