#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.MacroRecordingState

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the current state of a macro recording for a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	public enum MacroRecordingState {

		/// <summary>
		/// Recording has been stopped.
		/// </summary>
		Stopped,

		/// <summary>
		/// Recording is active.
		/// </summary>
		Recording,

		/// <summary>
		/// Recording is paused.  The user can continue recording at any time.
		/// </summary>
		Paused

	}

}

#endregion
