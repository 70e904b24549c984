#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.ILexicalPatternTokenLexicalParseData

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic {
	/// <summary>
	/// Represents token lexical parse data that was produced by a lexical pattern.
	/// </summary>
	public interface ILexicalPatternTokenLexicalParseData : QuaneniaSoftware.SyntaxEditor.ITokenLexicalParseData {

		/// <summary>
		/// Gets the lexical pattern that matched.
		/// </summary>
		LexicalPattern LexicalPattern {
			get;
		}

		/// <summary>
		/// Gets the lexical pattern group that contains the pattern that matched.
		/// </summary>
		LexicalPatternGroup LexicalPatternGroup {
			get;
		}

	}

}

#endregion
