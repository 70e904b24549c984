#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.CaseSensitivity

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the ways that the case of text is compared when patterns are matched.
	/// </summary>
	public enum CaseSensitivity {

		/// <summary>The case must match exactly.</summary>
		Sensitive	= 0,
		/// <summary>The case is ignored.</summary>
		Insensitive	= 1,
		/// <summary>The case is ignored, and a match that differs only in case is reported as a loose match so it can be corrected.</summary>
		AutoCorrect	= 2

	}

}

#endregion
