#region Imports

using System;

#endregion

#region QuaneniaSoftware.SyntaxEditor.SemanticParseEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the SemanticParse event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="SemanticParseEventArgs">SemanticParseEventArgs</see> that contains the event data.</param>
	public delegate void SemanticParseEventHandler(object sender, SemanticParseEventArgs e);

	/// <summary>
	/// Provides data for the <see cref="Document"/> event that asks the views to refresh.
	/// </summary>
	public class SemanticParseEventArgs2 : EventArgs {

		private RefreshFlags refreshFlags;

		/// <summary>
		/// Initializes a new instance of the <c>SemanticParseEventArgs2</c> class.
		/// </summary>
		/// <param name="refreshFlags">What the views must refresh.</param>
		public SemanticParseEventArgs2(RefreshFlags refreshFlags) {
			this.refreshFlags = refreshFlags;
		}

		/// <summary>
		/// Returns what the views must refresh.
		/// </summary>
		/// <returns>A <see cref="RefreshFlags"/> value.</returns>
		public RefreshFlags GetRefreshFlags() => refreshFlags;

	}

	/// <summary>
	/// Represents the method that handles the event that asks the views of a document to refresh.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="SemanticParseEventArgs2"/> that contains the event data.</param>
	public delegate void UserInterfaceCommandEventHandler(object sender, SemanticParseEventArgs2 e);

}

#endregion
