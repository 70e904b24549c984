#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides data for the <see cref="Document"/> event that asks the views to refresh.
	/// </summary>
	public class UserInterfaceCommandEventArgs : EventArgs {

		private RefreshFlags refreshFlags;

		/// <summary>
		/// Initializes a new instance of the <c>UserInterfaceCommandEventArgs</c> class.
		/// </summary>
		/// <param name="refreshFlags">What the views must refresh.</param>
		public UserInterfaceCommandEventArgs(RefreshFlags refreshFlags) {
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
	/// <param name="e">A <see cref="UserInterfaceCommandEventArgs"/> that contains the event data.</param>
	public delegate void UserInterfaceCommandEventHandler(object sender, UserInterfaceCommandEventArgs e);

}
