namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
    
    
/// <summary>
	/// Generates a recursive descent semantic parser.
	/// </summary>
	public partial class RecursiveDescentSemanticParserGenerator {
		/// <summary>
		/// Filters the specified string for substitution into an output template.
		/// </summary>
		/// <param name="grammar">A <see cref="GrammarDefinition"/> instance.</param>
		/// <param name="value">The value to format.</param>
		/// <returns>The formatted output.</returns>
		private string ConvertForVisualBasic(GrammarDefinition grammar, string value) {
			switch (grammar.OutputLanguage) {
				case RecursiveDescentSemanticParserGeneratorOutputLanguage.VB:
					return value.Replace("\"", "\"\"");
				default:
					return value;
			}
		}
	}
}
