#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.LocationToPositionAlgorithm

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Indicates which algorithm to use during <see cref="EditorView.LocationToPosition">EditorView.LocationToPosition</see> that deals with the exact middle of a character.
	/// </summary>
	public enum LocationToPositionAlgorithm {

		/// <summary>
		/// Use the "Best Fit" algorithm where a location which is close to one position is assigned to that position.
		/// If a location is equidistant from both positions, the leftmost position is returned.
		/// </summary>
		BestFit	= 0,

		/// <summary>
		/// Use the "Block" algorithm where a location which is close to one position is assigned to that position.
		/// If a location is equidistant from both positions, the rightmost position is returned.
		/// </summary>
		Block = 1,

		/// <summary>
		/// Use the "Absolute" algorithm where the fractional part of the location is ignored.  If the
		/// fractional part is 0, the leftmost position is returned; otherwise, the rightmost position is returned.
		/// </summary>
		Absolute	= 2


	}

}

#endregion
