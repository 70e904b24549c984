#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.WordWrapType

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents possible word wrapping lengths.
	/// </summary>
	public enum WordWrapType {

		/// <summary>Word wrapping is disabled.</summary>
		None		= 0,

		/// <summary>Character-level word wrap lengths cause long lines of text to wrap at a specific character.</summary>
		Character	= 1,

		/// <summary>Token-level word wrap lengths cause long lines of text to wrap at a specific token.</summary>
		Token		= 2,

		/// <summary>Word-level word wrap lengths cause long lines of text to wrap at a specific word.</summary>
		Word		= 3

	}

}

#endregion
