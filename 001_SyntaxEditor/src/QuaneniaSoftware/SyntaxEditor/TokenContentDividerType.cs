#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.TokenContentDividerType

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the types of content dividers that can be associated with a lexical scope.
	/// </summary>
	public enum TokenContentDividerType {

		/// <summary>A content divider is associated with a lexical pattern group.</summary>
		LexicalPatternGroup	= 0,
		/// <summary>A content divider is placed before the token.</summary>
		Before				= 1,
		/// <summary>A content divider is placed after the token.</summary>
		After				= 2,
		/// <summary>No content divider is associated with the token.</summary>
		None				= 3

	}

}

#endregion
