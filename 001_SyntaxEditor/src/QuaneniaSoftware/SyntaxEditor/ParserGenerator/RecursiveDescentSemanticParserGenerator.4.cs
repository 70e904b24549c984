using System;
using System.Text;
using QuaneniaSoftware.SyntaxEditor;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	public partial class RecursiveDescentSemanticParserGenerator {
		private void WriteParser(StringBuilder builder, GrammarDefinition grammar, AstGenerationOptions options, AstNodeDefinition node) {
			string modifiers = string.Empty;
			builder.Append(this.ConvertForVisualBasic(grammar, "\t" + (node.d != null ? this.ToCamelCase(node.d) : "") + "\n"));
			if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
				StringBuilder interfaces = new StringBuilder();
				if (node.f != null) {
					string[] interfaceNames = node.f.Split(',');
					foreach (string interfaceName in interfaceNames) {
						interfaces.Append(Environment.NewLine);
						interfaces.Append("\t");
						interfaces.Append(interfaceName);
					}
				}
				builder.Append("\t" + (node.h ? "" : string.Empty) + modifiers + "\n" + "\t" + node.i + Environment.NewLine + "\t" + options.ot + "\t" + (node.g != null ? node.g : "") + interfaces + "\n");
			}
			else {
				builder.Append("\t" + (node.h ? "" : string.Empty) + modifiers + "\n" + "\t" + node.i + "\n" + "\t" + options.ot + "\t" + (node.g != null ? node.g : "") + (node.f != null ? ", " + node.f : string.Empty) + "\n");
			}
			int declarationCount = 0;
			foreach (AstPropertyDefinition property in node.j) {
				if (property.b == AstPropertyKind.VariableDeclaration) {
					declarationCount++;
					if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
						builder.Append("\t" + this.ToCamelCase(property.c) + ".\t" + property.d + Environment.NewLine);
					}
					else {
						builder.Append("\t" + property.d + "\t" + this.ToCamelCase(property.c) + "\n" + Environment.NewLine);
					}
				}
			}
			if (node.c != null) {
				if (declarationCount > 0) builder.Append(Environment.NewLine);
				int indentLevel = 2;
				builder.Append(this.IndentLines(grammar, ref indentLevel, this.ExpandReferences(grammar, node.c)));
			}
			if (declarationCount > 0 || node.c != null) builder.Append(Environment.NewLine);
			int childIndex = 0;
			string baseTypeName = (node.g != null ? node.g : "");
			foreach (AstPropertyDefinition property in node.j) {
				switch (property.b) {
					case AstPropertyKind.Case:
					case AstPropertyKind.PreElseIf:
						string constantName = property.c;
						if (property.b == AstPropertyKind.PreElseIf && constantName.EndsWith("_")) constantName = constantName.Substring(0, constantName.Length - 1);
						builder.Append(this.ConvertForVisualBasic(grammar, "\t" + this.ToCamelCase(property.oq) + "\t"));
						if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
							builder.Append("\t" + constantName + "\t" + options.ot + "\t" + baseTypeName + "\t" + baseTypeName + "\t" + (childIndex > 0 ? "" + childIndex : string.Empty) + "\n");
						}
						else {
							builder.Append("\t" + constantName + "\t" + options.ot + "\t" + baseTypeName + "\t::\t" + baseTypeName + "\t::\t" + (childIndex > 0 ? "" + childIndex : string.Empty) + "\n");
						}
						childIndex++;
						break;
				}
			}
			builder.Append(this.ConvertForVisualBasic(grammar, "\t"));
			if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
				builder.Append("\t" + node.i + "\t" + options.ot + "\t" + baseTypeName + "\t" + baseTypeName + "\t" + (childIndex > 0 ? "" + childIndex : string.Empty) + "\n");
			}
			else {
				builder.Append("\t" + node.i + "\t" + options.ot + "\t" + baseTypeName + "\t::\t" + baseTypeName + "\t::\t" + (childIndex > 0 ? "" + childIndex : string.Empty) + "\n");
			}
			if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) builder.Append("End Select" + "\n"); else builder.Append("\t}\n");
			if (node.oo != null) {
				int indentLevel = 2;
				builder.Append(this.IndentLines(grammar, ref indentLevel, this.ExpandReferences(grammar, node.oo)));
				builder.Append(Environment.NewLine);
			}
			builder.Append(this.ConvertForVisualBasic(grammar, "\tif (!" + node.i + "("));
			if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) builder.Append(")" + "\n"); else builder.Append("))\n" + node.i + "\t\treturn false;\n");
			builder.Append(this.ConvertForVisualBasic(grammar, "\tSet " + node.i + "("));
			if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) builder.Append(")" + "\n"); else builder.Append(")" + "\n" + node.i + "\t{\n");
			if (!node.h && options.d) {
				builder.Append(this.ConvertForVisualBasic(grammar, "\t\t"));
				if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) builder.Append("Equals" + "\n"); else builder.Append("==" + "\n");
			}
			if (node.e != null) {
				builder.Append(this.ConvertForVisualBasic(grammar, "\t\t"));
				if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) builder.Append(" " + node.e + "\n" + "\t"); else builder.Append(" " + node.e + "\n" + "\t\t");
			}
			if (!node.h && options.ou != null) {
				builder.Append(this.ConvertForVisualBasic(grammar, "\tObject " + options.ou + " = (Object)(" + options.ou + ")"));
				if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
					builder.Append("\t" + options.ou + " As Object)" + options.ou + "\t" + node.i + "\n");
				}
				else {
					builder.Append("\t" + options.ou + " as Object)" + options.ou + "\t" + node.i + ";\n");
				}
			}
			foreach (AstPropertyDefinition property in node.j) {
				switch (property.b) {
					case AstPropertyKind.Case:
						if (property.oq != null) {
							builder.Append(this.ConvertForVisualBasic(grammar, "\t" + this.ToCamelCase(property.oq) + "\t" + property.oq + "\n"));
						}
						if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
							builder.Append("\t\t" + property.c + "_\t" + property.d + "\t" + node.i + "\t" + property.c + "\t" + property.d + "\t" + property.d + "\t" + node.i + "\t" + property.c + "\n");
						}
						else {
							builder.Append("\t\t" + property.d + "\t" + property.c + "(\t" + node.i + ", " + property.c + "\t" + property.d + "\t" + node.i + "\t" + property.c + "\n");
						}
						break;
					case AstPropertyKind.PreElseIf:
						if (property.oq != null) {
							builder.Append(this.ConvertForVisualBasic(grammar, "\t" + this.ToCamelCase(property.oq) + "\t"));
						}
						string propertyName = property.c;
						if (propertyName.EndsWith("_")) propertyName = propertyName.Substring(0, propertyName.Length - 1);
						if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
							builder.Append("\t\t" + property.c + "\t" + node.i + "\t" + propertyName + "\n");
						}
						else {
							builder.Append("\t\t" + property.c + "(\t" + node.i + ", " + propertyName + ");\n");
						}
						break;
					case AstPropertyKind.VariableDeclaration:
						if (property.oq != null) {
							builder.Append(this.ConvertForVisualBasic(grammar, "\t" + this.ToCamelCase(property.oq) + "\t" + property.oq + "\n"));
						}
						if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
							builder.Append("\t\t\t" + property.c + "\t" + property.d + "\t" + this.ToCamelCase(property.c) + "\t" + this.ToCamelCase(property.c) + "\n");
						}
						else {
							builder.Append("\t\t\t" + property.d + "\t" + property.c + "\t" + this.ToCamelCase(property.c) + "\t" + this.ToCamelCase(property.c) + "\n");
						}
						break;
				}
			}
			if (node.op != null) {
				int indentLevel = 2;
				builder.Append(this.IndentLines(grammar, ref indentLevel, this.ExpandReferences(grammar, node.op)));
				builder.Append(Environment.NewLine);
			}
			if (grammar.i == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
				builder.Append("\tReturn True\n");
			}
			else {
				builder.Append("\treturn true;\n");
			}
		}

	}
}
