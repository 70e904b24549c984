using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
    public partial class RecursiveDescentSemanticParserGenerator
    {
        private void AppendSemanticStatements(StringBuilder builder, GrammarDefinition grammar, AstGenerationOptions options)
        {
            string name;
            name = string.Empty;
            builder.Append(this.ConvertForVisualBasic(grammar, "\t\t"));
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
            foreach (AstNodeDefinition item in options)
            {
                if (item.Name == null || item.IsAbstract)
                {
                    continue;
                }
                builder.Append(this.ConvertForVisualBasic(grammar, ""));
                if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                {
                    builder.Append("" + item.Name + "");
                }
                else
                {
                    builder.Append("" + item.Name + "");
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
            foreach (AstNodeDefinition obj in options)
            {
                if (obj.Name == null || obj.IsAbstract)
                {
                    continue;
                }
                builder.Append(this.ConvertForVisualBasic(grammar, ""));
                if (grammar.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                {
                    builder.Append("" + obj.Name + "");
                }
                else
                {
                    builder.Append("" + obj.Name + "");
                }
            }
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
