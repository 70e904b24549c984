/*
 * Appends the text of one class to a StringBuilder, as C# or Visual Basic according to the
 * grammar's OutputLanguage. The fixed pieces come from Module.DecryptString: each shared piece
 * passes through ConvertForVisualBasic and is followed by a piece chosen for the output language.
 * The header, body and footer code of the node definition that options returns for a null key are
 * spliced in between. Four pieces are added only when options.EnableVisitor is set, and a section
 * built around options.AstNodeTypeEnumTypeName only when that name is given.
 */
#pragma warning disable 1591

using System;
using System.Reflection;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	public partial class RecursiveDescentSemanticParserGenerator {

		// Appends the code of the AST node base class
		private void AppendAstNodeBaseClass(StringBuilder stringBuilder, GrammarDefinition grammar, AstGenerationOptions options) {
			// Passed with every Module.DecryptString call in this method.
			int stringKey = 6;
			int indent;
			// The definition returned for a null key supplies the optional header, body and footer
			// code. When there is none, those three blocks are skipped.
			AstNodeDefinition nodeDefinition = options.GetNodeDefinition(null);
			// Stays empty, so the C# header is the two fixed pieces joined directly.
			string baseText = String.Empty;

			// Class header
			stringBuilder.Append(ConvertForVisualBasic(grammar, Module.DecryptString("", stringKey)));
			// Every fixed piece follows this pattern: shared text through ConvertForVisualBasic,
			// then one piece for VB or another for C#. Both languages therefore get the same
			// structure in the same order.
			if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				stringBuilder.Append(Module.DecryptString("", stringKey));
			else
				stringBuilder.Append(Module.DecryptString("", stringKey) + baseText + Module.DecryptString("", stringKey));

			// Code placed before the class body
			if ((nodeDefinition != null) && (nodeDefinition.HeaderCode != null)) {
				// indent is passed by ref and may be changed by IndentLines, so it is set to 2
				// again before each user block.
				indent = 2;
				// ExpandReferences runs before indenting, so any text it inserts is indented with
				// the rest. The newline after it makes the next fixed piece start on its own line.
				stringBuilder.Append(IndentLines(grammar, ref indent, ExpandReferences(grammar, nodeDefinition.HeaderCode)));
				stringBuilder.Append(Environment.NewLine);
			}

			stringBuilder.Append(ConvertForVisualBasic(grammar, Module.DecryptString("", stringKey)));
			if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				stringBuilder.Append(Module.DecryptString("", stringKey));
			else
				stringBuilder.Append(Module.DecryptString("", stringKey));

			// Code placed inside the class body
			if ((nodeDefinition != null) && (nodeDefinition.BodyCode != null)) {
				indent = 2;
				stringBuilder.Append(IndentLines(grammar, ref indent, ExpandReferences(grammar, nodeDefinition.BodyCode)));
				stringBuilder.Append(Environment.NewLine);
			}

			stringBuilder.Append(ConvertForVisualBasic(grammar, Module.DecryptString("", stringKey)));
			if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				stringBuilder.Append(Module.DecryptString("", stringKey));
			else
				stringBuilder.Append(Module.DecryptString("", stringKey));

			stringBuilder.Append(ConvertForVisualBasic(grammar, Module.DecryptString("", stringKey)));
			if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				stringBuilder.Append(Module.DecryptString("", stringKey));
			else
				stringBuilder.Append(Module.DecryptString("", stringKey));

			// Optional members
			if (options.EnableVisitor) {
				stringBuilder.Append(ConvertForVisualBasic(grammar, Module.DecryptString("", stringKey)));
				if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
					stringBuilder.Append(Module.DecryptString("", stringKey));
				else
					stringBuilder.Append(Module.DecryptString("", stringKey));

				stringBuilder.Append(ConvertForVisualBasic(grammar, Module.DecryptString("", stringKey)));
				if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
					stringBuilder.Append(Module.DecryptString("", stringKey));
				else
					stringBuilder.Append(Module.DecryptString("", stringKey));

				stringBuilder.Append(ConvertForVisualBasic(grammar, Module.DecryptString("", stringKey)));
				if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
					stringBuilder.Append(Module.DecryptString("", stringKey));
				else
					stringBuilder.Append(Module.DecryptString("", stringKey));

				stringBuilder.Append(ConvertForVisualBasic(grammar, Module.DecryptString("", stringKey)));
				if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
					stringBuilder.Append(Module.DecryptString("", stringKey));
				else
					stringBuilder.Append(Module.DecryptString("", stringKey));
			}

			stringBuilder.Append(ConvertForVisualBasic(grammar, Module.DecryptString("", stringKey)));
			if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				stringBuilder.Append(Module.DecryptString("", stringKey));
			else
				stringBuilder.Append(Module.DecryptString("", stringKey));

			// Named section
			if (options.AstNodeTypeEnumTypeName != null) {
				// The enum type name is inserted twice into the shared piece and once into the
				// language piece.
				stringBuilder.Append(ConvertForVisualBasic(grammar, String.Concat(new string[] {
					Module.DecryptString("", stringKey),
					options.AstNodeTypeEnumTypeName,
					Module.DecryptString("", stringKey),
					options.AstNodeTypeEnumTypeName,
					Module.DecryptString("", stringKey)
				})));
				if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
					stringBuilder.Append(Module.DecryptString("", stringKey) + options.AstNodeTypeEnumTypeName + Module.DecryptString("", stringKey));
				else
					stringBuilder.Append(Module.DecryptString("", stringKey) + options.AstNodeTypeEnumTypeName + Module.DecryptString("", stringKey));
			}

			// Code placed after the class body
			if ((nodeDefinition != null) && (nodeDefinition.FooterCode != null)) {
				indent = 2;
				stringBuilder.Append(IndentLines(grammar, ref indent, ExpandReferences(grammar, nodeDefinition.FooterCode)));
				stringBuilder.Append(Environment.NewLine);
			}

			// Class end
			if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
				stringBuilder.Append(Module.DecryptString("", stringKey));
			else
				stringBuilder.Append(Module.DecryptString("", stringKey));
		}

	}

}

#pragma warning restore 1591
