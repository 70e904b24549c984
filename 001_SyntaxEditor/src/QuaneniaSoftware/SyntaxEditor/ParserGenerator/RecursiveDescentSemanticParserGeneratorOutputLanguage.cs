#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.ParserGenerator.RecursiveDescentSemanticParserGeneratorOutputLanguage

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Represents the output language of a recursive descent semantic parser generator.
	/// </summary>
	public enum RecursiveDescentSemanticParserGeneratorOutputLanguage {

		/// <summary>
		/// Generate C# code.
		/// </summary>
		CSharp,

		/// <summary>
		/// Generate VB.NET code.
		/// </summary>
		VB

	}

}

#endregion
