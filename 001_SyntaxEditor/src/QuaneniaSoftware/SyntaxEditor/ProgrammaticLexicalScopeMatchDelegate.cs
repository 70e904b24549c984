#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.ProgrammaticLexicalScopeMatchDelegate

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a match delegate for a programmatic lexical pattern.
	/// </summary>
	/// <remarks>
	/// <p>Returns the <see cref="MatchType" /> indicating the type of match at the current position in the lexical text buffer reader.  The content of the reader should be reset to its original position before returning.</p>
	/// </remarks>
	public delegate MatchType ProgrammaticLexicalScopeMatchDelegate(ITextBufferReader reader, ILexicalScope lexicalScope, ref ITokenLexicalParseData lexicalParseData);

}

#endregion
