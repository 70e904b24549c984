using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
    public partial class RecursiveDescentSemanticParserGenerator
    {
        /// <summary>
        /// Appends the output for the AST node definitions of the indicated options.
        /// </summary>
        /// <param name="sb">The string builder to append to.</param>
        /// <param name="grammar">The grammar whose output language is respected.</param>
        /// <param name="options">The AST generation options whose node definitions are written.</param>
        private void AppendOutput(StringBuilder sb, GrammarDefinition grammar, AstGenerationOptions options)
        {
            sb.Append(ConvertForVisualBasic(grammar, ""));
            if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                sb.Append("" + options.AstNodeTypeEnumTypeName + "");
            else
                sb.Append("" + options.AstNodeTypeEnumTypeName + "");

            foreach (AstNodeDefinition node in options)
            {
                if (node.Name == null || node.IsAbstract)
                    continue;

                sb.Append(ConvertForVisualBasic(grammar, "" + node.Documentation + ""));
                if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                    sb.Append("" + node.Name + "");
                else
                    sb.Append("" + node.Name + "");
            }

            if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                sb.Append("");
            else
                sb.Append("");
        }
    }
}
