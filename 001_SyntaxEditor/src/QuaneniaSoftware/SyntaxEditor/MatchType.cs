#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.MatchType

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the types of identifier matches.
	/// </summary>
	public enum MatchType {

		/// <summary>No match found.</summary>
		NoMatch		= 0,
		/// <summary>Exact match found.</summary>
		ExactMatch	= 1,
		/// <summary>Loose match found.</summary>
		LooseMatch	= 2

	}

}

#endregion
