using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
    public partial class RecursiveDescentSemanticParserGenerator
    {
        /// <summary>
        /// Appends the code of the AST node type enumeration, with a member for each AST node class that is not abstract.
        /// </summary>
        /// <param name="builder">The string builder to append to.</param>
        /// <param name="grammar">The grammar whose output language is respected.</param>
        /// <param name="options">The AST generation options whose node definitions are written.</param>
        private void AppendAstNodeTypeEnum(StringBuilder builder, GrammarDefinition grammar, AstGenerationOptions options)
        {
            builder.Append(ConvertForVisualBasic(grammar, ""));
            if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                builder.Append("" + options.AstNodeTypeEnumTypeName + "");
            else
                builder.Append("" + options.AstNodeTypeEnumTypeName + "");

            foreach (AstNodeDefinition node in options)
            {
                if (node.Name == null || node.IsAbstract)
                    continue;

                builder.Append(ConvertForVisualBasic(grammar, "" + node.Documentation + ""));
                if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                    builder.Append("" + node.Name + "");
                else
                    builder.Append("" + node.Name + "");
            }

            if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                builder.Append("");
            else
                builder.Append("");
        }
    }
}
