#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.SyntaxEditorSplitType

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents split types that a <see cref="SyntaxEditor">SyntaxEditor</see> supports.
	/// </summary>
	public enum SyntaxEditorSplitType {

		/// <summary>
		/// No splitting is enabled.
		/// </summary>
		None,

		/// <summary>
		/// The editor can be split into two distinct horizontal parts.
		/// </summary>
		DualHorizontal,

		/// <summary>
		/// The editor can be split into two distinct vertical parts.
		/// </summary>
		DualVertical,

		/// <summary>
		/// The editor can be split into four distinct parts.
		/// </summary>
		FourWay

	}

}

#endregion
