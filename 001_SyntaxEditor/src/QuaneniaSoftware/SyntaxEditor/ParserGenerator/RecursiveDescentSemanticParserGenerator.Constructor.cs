namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
    /// <summary>
    /// Generates recursive descent semantic parsers.
    /// </summary>
    public partial class RecursiveDescentSemanticParserGenerator {

        /// <summary>
        /// Initializes a new instance of the <see cref="RecursiveDescentSemanticParserGenerator"/> class.
        /// </summary>
        public RecursiveDescentSemanticParserGenerator() {
        }
    }

}
