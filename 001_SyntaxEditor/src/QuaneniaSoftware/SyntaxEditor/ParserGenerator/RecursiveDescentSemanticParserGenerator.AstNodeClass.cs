/*
 * Appends the generated source for one AST node class to a StringBuilder. Names, namespace, base
 * class, interfaces and properties come from an AstNodeDefinition, and the output language comes
 * from the grammar. The text follows a fixed order: documentation and class header, field
 * declarations, header code, one entry per property and one for the node, then body code. After
 * that come optional visitor, generic-argument and enum-type lines, one line per property by kind,
 * footer code and a closing return. Each block of user code goes through ExpandReferences and
 * IndentLines at level 2, and most generated lines differ between the VB and C# branches.
 */
using System;
using System.Text;
using QuaneniaSoftware.SyntaxEditor;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	public partial class RecursiveDescentSemanticParserGenerator {
		/// <summary>
		/// node.Properties is walked three times, and each walk picks different kinds: fields
		/// first, then properties and read-only properties, then all three. A property's position
		/// in the list therefore decides its place in each pass.
		/// </summary>
		private void AppendAstNodeClass(StringBuilder builder, GrammarDefinition grammar, AstGenerationOptions options, AstNodeDefinition node) {
			string modifiers = string.Empty;
			// The documentation line is always written; with no Documentation it is just a tab and
			// a newline.
			builder.Append(this.ConvertForVisualBasic(grammar, "\t" + (node.Documentation != null ? this.ToCamelCase(node.Documentation) : "") + "\n"));
			if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
				StringBuilder interfaces = new StringBuilder();
				// VB puts each interface from the comma-separated Interfaces text on its own
				// tab-indented line, and the names keep any spaces around them.
				if (node.Interfaces != null) {
					string[] interfaceNames = node.Interfaces.Split(',');
					foreach (string interfaceName in interfaceNames) {
						interfaces.Append(Environment.NewLine);
						interfaces.Append("\t");
						interfaces.Append(interfaceName);
					}
				}
				builder.Append("\t" + (node.IsAbstract ? "" : string.Empty) + modifiers + "\n" + "\t" + node.Name + Environment.NewLine + "\t" + options.AstNamespace + "\t" + (node.BaseClass != null ? node.BaseClass : "") + interfaces + "\n");
			}
			else {
				// C# appends the Interfaces text as written after a comma, without splitting it.
				builder.Append("\t" + (node.IsAbstract ? "" : string.Empty) + modifiers + "\n" + "\t" + node.Name + "\n" + "\t" + options.AstNamespace + "\t" + (node.BaseClass != null ? node.BaseClass : "") + (node.Interfaces != null ? ", " + node.Interfaces : string.Empty) + "\n");
			}
			// Counts field declarations so that blank lines are added only when something precedes
			// them.
			int declarationCount = 0;
			foreach (AstNodeDefinition.AstPropertyDefinition property in node.Properties) {
				if (property.Category == AstNodeDefinition.AstPropertyKind.Field) {
					declarationCount++;
					if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
						builder.Append("\t" + this.ToCamelCase(property.Name) + ".\t" + property.Type + Environment.NewLine);
					}
					else {
						builder.Append("\t" + property.Type + "\t" + this.ToCamelCase(property.Name) + "\n" + Environment.NewLine);
					}
				}
			}
			if (node.HeaderCode != null) {
				if (declarationCount > 0) builder.Append(Environment.NewLine);
				int indentLevel = 2;
				builder.Append(this.IndentLines(grammar, ref indentLevel, this.ExpandReferences(grammar, node.HeaderCode)));
			}
			// One blank line closes the declarations and header code if either was written.
			if (declarationCount > 0 || node.HeaderCode != null) builder.Append(Environment.NewLine);
			// childIndex numbers the Property and ReadOnlyProperty entries and is written only
			// when above 0. Three properties get no number, 1 and 2, and the node's own entry
			// after the loop gets 3.
			int childIndex = 0;
			string baseTypeName = (node.BaseClass != null ? node.BaseClass : "");
			foreach (AstNodeDefinition.AstPropertyDefinition property in node.Properties) {
				switch (property.Category) {
					case AstNodeDefinition.AstPropertyKind.Property:
					case AstNodeDefinition.AstPropertyKind.ReadOnlyProperty:
						string propertyName = property.Name;
						// For a read-only property a trailing underscore is dropped from the
						// emitted name, so Value_ becomes Value; ordinary properties keep their
						// name as written.
						if (property.Category == AstNodeDefinition.AstPropertyKind.ReadOnlyProperty && propertyName.EndsWith("_")) propertyName = propertyName.Substring(0, propertyName.Length - 1);
						builder.Append(this.ConvertForVisualBasic(grammar, "\t" + this.ToCamelCase(property.DefaultValue ?? string.Empty) + "\t"));
						if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
							builder.Append("\t" + propertyName + "\t" + options.AstNamespace + "\t" + baseTypeName + "\t" + baseTypeName + "\t" + (childIndex > 0 ? "" + childIndex : string.Empty) + "\n");
						}
						else {
							builder.Append("\t" + propertyName + "\t" + options.AstNamespace + "\t" + baseTypeName + "\t::\t" + baseTypeName + "\t::\t" + (childIndex > 0 ? "" + childIndex : string.Empty) + "\n");
						}
						childIndex++;
						break;
				}
			}
			builder.Append(this.ConvertForVisualBasic(grammar, "\t"));
			if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
				// The node entry reuses childIndex, which now equals the number of Property and
				// ReadOnlyProperty entries.
				builder.Append("\t" + node.Name + "\t" + options.AstNamespace + "\t" + baseTypeName + "\t" + baseTypeName + "\t" + (childIndex > 0 ? "" + childIndex : string.Empty) + "\n");
			}
			else {
				builder.Append("\t" + node.Name + "\t" + options.AstNamespace + "\t" + baseTypeName + "\t::\t" + baseTypeName + "\t::\t" + (childIndex > 0 ? "" + childIndex : string.Empty) + "\n");
			}
			if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) builder.Append("End Select" + "\n"); else builder.Append("\t}\n");
			// Body code goes after the line that closes the property block.
			if (node.BodyCode != null) {
				int indentLevel = 2;
				builder.Append(this.IndentLines(grammar, ref indentLevel, this.ExpandReferences(grammar, node.BodyCode)));
				builder.Append(Environment.NewLine);
			}
			builder.Append(this.ConvertForVisualBasic(grammar, "\tif (!" + node.Name + "("));
			if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) builder.Append(")" + "\n"); else builder.Append("))\n" + node.Name + "\t\treturn false;\n");
			builder.Append(this.ConvertForVisualBasic(grammar, "\tSet " + node.Name + "("));
			if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) builder.Append(")" + "\n"); else builder.Append(")" + "\n" + node.Name + "\t{\n");
			// Abstract nodes never get the visitor line or the enum-type line.
			if (!node.IsAbstract && options.EnableVisitor) {
				builder.Append(this.ConvertForVisualBasic(grammar, "\t\t"));
				if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) builder.Append("Equals" + "\n"); else builder.Append("==" + "\n");
			}
			// The GenericTypeArguments text is inserted as written, after a space.
			if (node.GenericTypeArguments != null) {
				builder.Append(this.ConvertForVisualBasic(grammar, "\t\t"));
				if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) builder.Append(" " + node.GenericTypeArguments + "\n" + "\t"); else builder.Append(" " + node.GenericTypeArguments + "\n" + "\t\t");
			}
			if (!node.IsAbstract && options.AstNodeTypeEnumTypeName != null) {
				builder.Append(this.ConvertForVisualBasic(grammar, "\tObject " + options.AstNodeTypeEnumTypeName + " = (Object)(" + options.AstNodeTypeEnumTypeName + ")"));
				if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
					builder.Append("\t" + options.AstNodeTypeEnumTypeName + " As Object)" + options.AstNodeTypeEnumTypeName + "\t" + node.Name + "\n");
				}
				else {
					builder.Append("\t" + options.AstNodeTypeEnumTypeName + " as Object)" + options.AstNodeTypeEnumTypeName + "\t" + node.Name + ";\n");
				}
			}
			// In this third walk, properties and fields with a DefaultValue first get an extra
			// line built from it. Each kind then gets its own line.
			foreach (AstNodeDefinition.AstPropertyDefinition property in node.Properties) {
				switch (property.Category) {
					case AstNodeDefinition.AstPropertyKind.Property:
						if (property.DefaultValue != null) {
							builder.Append(this.ConvertForVisualBasic(grammar, "\t" + this.ToCamelCase(property.DefaultValue) + "\t" + property.DefaultValue + "\n"));
						}
						if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
							builder.Append("\t\t" + property.Name + "_\t" + property.Type + "\t" + node.Name + "\t" + property.Name + "\t" + property.Type + "\t" + property.Type + "\t" + node.Name + "\t" + property.Name + "\n");
						}
						else {
							builder.Append("\t\t" + property.Type + "\t" + property.Name + "(\t" + node.Name + ", " + property.Name + "\t" + property.Type + "\t" + node.Name + "\t" + property.Name + "\n");
						}
						break;
					case AstNodeDefinition.AstPropertyKind.ReadOnlyProperty:
						if (property.DefaultValue != null) {
							builder.Append(this.ConvertForVisualBasic(grammar, "\t" + this.ToCamelCase(property.DefaultValue) + "\t"));
						}
						string propertyName = property.Name;
						// Trims the trailing underscore the same way as the first property walk,
						// so both places emit the same name; the untrimmed name is written as
						// well.
						if (propertyName.EndsWith("_")) propertyName = propertyName.Substring(0, propertyName.Length - 1);
						if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
							builder.Append("\t\t" + property.Name + "\t" + node.Name + "\t" + propertyName + "\n");
						}
						else {
							builder.Append("\t\t" + property.Name + "(\t" + node.Name + ", " + propertyName + ");\n");
						}
						break;
					case AstNodeDefinition.AstPropertyKind.Field:
						if (property.DefaultValue != null) {
							builder.Append(this.ConvertForVisualBasic(grammar, "\t" + this.ToCamelCase(property.DefaultValue) + "\t" + property.DefaultValue + "\n"));
						}
						if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
							builder.Append("\t\t\t" + property.Name + "\t" + property.Type + "\t" + this.ToCamelCase(property.Name) + "\t" + this.ToCamelCase(property.Name) + "\n");
						}
						else {
							builder.Append("\t\t\t" + property.Type + "\t" + property.Name + "\t" + this.ToCamelCase(property.Name) + "\t" + this.ToCamelCase(property.Name) + "\n");
						}
						break;
				}
			}
			// Footer code lands after all property lines and before the final return line.
			if (node.FooterCode != null) {
				int indentLevel = 2;
				builder.Append(this.IndentLines(grammar, ref indentLevel, this.ExpandReferences(grammar, node.FooterCode)));
				builder.Append(Environment.NewLine);
			}
			// The generated block always ends by returning true in the chosen language.
			if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
				builder.Append("\tReturn True\n");
			}
			else {
				builder.Append("\treturn true;\n");
			}
		}

	}
}
