#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.LexicalPatternType

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic {
	/// <summary>
	/// Represents the types of lexical patterns.
	/// </summary>
	public enum LexicalPatternType {

		/// <summary>The pattern is matched as explicit text.</summary>
		Explicit	= 0,
		/// <summary>The pattern is matched as a regular expression.</summary>
		Regex		= 1

	}

}

#endregion
