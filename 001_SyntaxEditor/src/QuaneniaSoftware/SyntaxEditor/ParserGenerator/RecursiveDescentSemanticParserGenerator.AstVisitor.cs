/*
 * Writes the visitor part of the generated AST code into the caller's StringBuilder. It makes two
 * passes over the same node definitions and appends each usable definition's name, with the text
 * chosen by the grammar's output language. Definitions with no name and abstract definitions are
 * left out of both passes. Generate calls it only when AST generation and the visitor option are
 * both on.
 */
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
    public partial class RecursiveDescentSemanticParserGenerator
    {
        private void AppendAstVisitor(StringBuilder builder, GrammarDefinition grammar, AstGenerationOptions options)
        {
            string name;
            name = string.Empty;
            builder.Append(this.ConvertForVisualBasic(grammar, "\t\t"));
            // C# output is wrapped in a "#region Start" block that the final branch closes with
            // "#endregion Start"; VB output gets no region, so a change to one end must be matched
            // at the other.
            if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
            {
                builder.Append("\t#region Start" + name + "");
            }
            else
            {
                builder.Append("" + name + "");
            }
            builder.Append(this.ConvertForVisualBasic(grammar, ""));
            if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
            {
                builder.Append("");
            }
            else
            {
                builder.Append("");
            }
            builder.Append(this.ConvertForVisualBasic(grammar, ""));
            if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
            {
                builder.Append("");
            }
            else
            {
                builder.Append("");
            }
            if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
            {
                builder.Append("");
            }
            else
            {
                builder.Append("");
            }
            // First pass over the definitions. A definition without an id attribute has a null
            // Name, so skipping it here avoids emitting a member with no name.
            foreach (AstNodeDefinition nodeDefinition in options)
            {
                if (nodeDefinition.Name == null || nodeDefinition.IsAbstract)
                {
                    continue;
                }
                builder.Append(this.ConvertForVisualBasic(grammar, ""));
                if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                {
                    builder.Append("" + nodeDefinition.Name + "");
                }
                else
                {
                    builder.Append("" + nodeDefinition.Name + "");
                }
            }
            if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
            {
                builder.Append("");
            }
            else
            {
                builder.Append("");
            }
            // The second pass applies the same filter in the same order, so both generated
            // sections list exactly the same nodes in matching order.
            foreach (AstNodeDefinition nodeDefinition in options)
            {
                if (nodeDefinition.Name == null || nodeDefinition.IsAbstract)
                {
                    continue;
                }
                builder.Append(this.ConvertForVisualBasic(grammar, ""));
                if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                {
                    builder.Append("" + nodeDefinition.Name + "");
                }
                else
                {
                    builder.Append("" + nodeDefinition.Name + "");
                }
            }
            // Closes the C# region opened at the top; VB takes a separate branch here.
            if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
            {
                builder.Append("\t#endregion Start");
            }
            else
            {
                builder.Append("");
            }
        }
    }
}
