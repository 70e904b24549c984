#region Imports

using System;

#endregion

#region QuaneniaSoftware.SyntaxEditor.OutliningNodeEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles an event related to an outlining node.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="OutliningNodeEventArgs">OutliningNodeEventArgs</see> that contains the event data.</param>
	public delegate void OutliningNodeEventHandler(object sender, OutliningNodeEventArgs e);

	/// <summary>
	/// Provides data for the events that concern an outlining node.
	/// </summary>
	public class OutliningNodeEventArgs : EventArgs {

		private OutliningNode outliningNode;

		/// <summary>
		/// Initializes a new instance of the <c>OutliningNodeEventArgs</c> class.
		/// </summary>
		/// <param name="outliningNode">The outlining node.</param>
		public OutliningNodeEventArgs(OutliningNode outliningNode) {
			this.outliningNode = outliningNode;
		}

		/// <summary>Gets the outlining node.</summary>
		public OutliningNode OutliningNode => outliningNode;

	}

}

#endregion
