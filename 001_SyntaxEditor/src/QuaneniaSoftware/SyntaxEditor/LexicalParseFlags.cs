#region Imports

using System;

#endregion

#region QuaneniaSoftware.SyntaxEditor.LexicalParseFlags

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents flags for lexical parsing.
	/// </summary>
	[Flags]
	public enum LexicalParseFlags : short {
		/// <summary>
		/// No flags.
		/// </summary>
		None					= 0x0000,
		/// <summary>
		/// The lexical pattern loosely matched the reader content.
		/// </summary>
		LooseMatch				= 0x0001,

		/// <summary>
		/// The lexical parse resulted in a lexical scope start.
		/// </summary>
		ScopeStart				= 0x0002,
		/// <summary>
		/// The lexical parse resulted in a lexical scope end.
		/// </summary>
		ScopeEnd				= 0x0004,

		/// <summary>
		/// The lexical parse resulted in a direct lexical state transition.
		/// </summary>
		DirectStateTransition	= 0x0008,

		/// <summary>
		/// The lexical parse resulted in a lexical state transition start.
		/// </summary>
		ScopeStateTransitionStart	= 0x0010,
		/// <summary>
		/// The lexical parse resulted in a lexical state transition end.
		/// </summary>
		ScopeStateTransitionEnd		= 0x0020,

		/// <summary>
		/// The lexical parse resulted in a language parser start.
		/// </summary>
		LanguageStart			= 0x0040,
		/// <summary>
		/// The lexical parse resulted in a language parser end.
		/// </summary>
		LanguageEnd				= 0x0080,

		/// <summary>
		/// The token is a content divider placed before the token.
		/// </summary>
		ContentDividerBefore	= 0x0100,
		/// <summary>
		/// The token is a content divider placed after the token.
		/// </summary>
		ContentDividerAfter		= 0x0200,
		/// <summary>
		/// The token is not a content divider.
		/// </summary>
		ContentDividerNone		= 0x0400,
		/// <summary>
		/// Masks the content divider bits.
		/// </summary>
		ContentDividerMask		= ContentDividerBefore | ContentDividerAfter | ContentDividerNone,

		/// <summary>
		/// Any lexical cache is being invalidated because of a language change.
		/// </summary>
		LanguageChange			= 0x0800,

		/// <summary>
		/// Lexical parsing began in a modified (not valid for caching) state.
		/// </summary>
		Modified				= 0x1000,
		
	}
}

#endregion
