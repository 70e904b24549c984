/*
 * Turns a grammar XML document into the source text of a generated parser. The grammar is read in
 * a fixed order: required attributes, token IDs, lexical states and the optional AST specification
 * go into a GrammarDefinition and an AstGenerationOptions. All productions are declared first and
 * only then given their steps and implementation code, so a production may refer to one defined
 * later in the document. ResolveRuleReferences then fills the first sets that the emission stage
 * reads. Each output part is built in a fresh StringBuilder: the token ID class, the lexical state
 * class, the parser class, and optionally the AST classes. isVB picks VB or C# syntax throughout,
 * and doc-comment text is passed through ConvertForVisualBasic.
 */
using System;
using System.Xml;
using System.Collections;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Generates a recursive-descent parser from a grammar file.
	/// </summary>
	public partial class RecursiveDescentSemanticParserGenerator {
		
		/// <summary>
		/// Generates the code of a recursive-descent parser from grammar XML.
		/// </summary>
		/// <param name="grammarData">The XML grammar data.</param>
		public RecursiveDescentSemanticParserGeneratorOutput Generate(string grammarData) {
			// Create the parser tables
			GrammarDefinition parserTables = new GrammarDefinition();
			// The empty production takes terminal index 0. The first-set emission below therefore
			// starts its bit loops at 1, so this slot never becomes a token bit.
			parserTables.Terminals.Add(Production.Empty);
			
            // Read the grammar document
			XmlDocument grammarDocument = new XmlDocument();
			// With no resolver, LoadXml does not fetch external resources that the grammar
			// document refers to.
			grammarDocument.XmlResolver = null;
			grammarDocument.LoadXml(grammarData);

			// Get the parser class name
			XmlAttribute attribute = (XmlAttribute)grammarDocument.SelectSingleNode("/grammar/@parserId");
			// Each of the six required attributes below is checked in turn, and the first one that
			// is missing stops generation with InvalidGrammarException.
			if (attribute == null) throw  new InvalidGrammarException("The /grammar/@parserId attribute is missing from the grammar.");
			string nodeParserId = attribute.InnerText;

			// Get the parser namespace
			attribute = (XmlAttribute)grammarDocument.SelectSingleNode("/grammar/@parserNamespace");
			if (attribute == null) throw  new InvalidGrammarException("The /grammar/@parserNamespace attribute is missing from the grammar.");
			string nodeParserNamespace = attribute.InnerText;

			// Get the semantic parser namespace
			attribute = (XmlAttribute)grammarDocument.SelectSingleNode("/grammar/@semanticParserNamespace");
			if (attribute == null) throw  new InvalidGrammarException("The /grammar/@semanticParserNamespace attribute is missing from the grammar.");
			string nodeSemanticParserNamespace = attribute.InnerText;

			// Get the semantic parser class name
			attribute = (XmlAttribute)grammarDocument.SelectSingleNode("/grammar/@semanticParserId");
			if (attribute == null) throw  new InvalidGrammarException("The /grammar/@semanticParserId attribute is missing from the grammar.");
			string nodeSemanticParserId = attribute.InnerText;

			// Get the semantic parser base class name
			attribute = (XmlAttribute)grammarDocument.SelectSingleNode("/grammar/@semanticParserBaseClass");
			if (attribute == null) throw  new InvalidGrammarException("The /grammar/@semanticParserBaseClass attribute is missing from the grammar.");
			parserTables.SemanticParserBaseClass = attribute.InnerText;

			// Get the semantic parser class name
			attribute = (XmlAttribute)grammarDocument.SelectSingleNode("/grammar/@semanticParser");
			if (attribute == null) throw  new InvalidGrammarException("The /grammar/@semanticParser attribute is missing from the grammar.");
			parserTables.SemanticParserClass = attribute.InnerText;

			// Get the output language
			attribute = (XmlAttribute)grammarDocument.SelectSingleNode("/grammar/@outputLanguage");
			// The match is case-sensitive: only the exact text "VB" or "VBNET" switches to VB. Any
			// other value, or a missing attribute, leaves the default language.
			if (attribute != null)
				if (attribute.InnerText == "VB" || attribute.InnerText == "VBNET") 
					parserTables.OutputLanguage = RecursiveDescentSemanticParserGeneratorOutputLanguage.VB;
			bool isVB = (parserTables.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB);

			// Get using declarations
			XmlNodeList usingNodes = grammarDocument.SelectNodes("/grammar/usingStatements/using/csharp|/grammar/usingStatements/vbnet|/grammar/usingStatements/vb");
			XmlNodeList tokenIDNodeList = grammarDocument.SelectNodes("/grammar/tokenIds/tokenId");
			// The order of tokenId elements matters, because each token's position in this list
			// becomes the value of its generated TOKEN_ constant.
			if (tokenIDNodeList.Count == 0) throw new InvalidGrammarException("Token IDs are not specified in the grammar.");
			foreach (XmlElement tokenIDNode in tokenIDNodeList) parserTables.TokenIDs.Add(tokenIDNode.InnerText);

			// Get the lexical states
			XmlNodeList lexicalStateNodeList = grammarDocument.SelectNodes("/grammar/lexicalStates/lexicalState");
			// Lexical states follow the same rule: at least one is required, and list position
			// becomes the value of the LEXSTATE_ constant.
			if (lexicalStateNodeList.Count == 0) throw new InvalidGrammarException("Lexical states are not specified in the grammar.");
			foreach (XmlElement lexicalStateNode in lexicalStateNodeList) parserTables.LexicalStates.Add(lexicalStateNode.InnerText);
			
			// Get the AST specification
			System.Xml.XmlNode nodeAST = grammarDocument.SelectSingleNode("/grammar/ast");
			AstGenerationOptions ast = new AstGenerationOptions();
			// Without an ast element, the options keep their constructed defaults. With one,
			// astNamespace falls back to the semantic parser namespace when it is absent.
			if (nodeAST != null) {
				// Convert.ToBoolean accepts only "true" or "false", ignoring case, and throws
				// FormatException for any other text.
				if (nodeAST.Attributes["include"] != null) ast.Generate = Convert.ToBoolean(nodeAST.Attributes["include"].Value);
				if (nodeAST.Attributes["astNamespace"] != null) ast.AstNamespace = nodeAST.Attributes["astNamespace"].Value;
				else ast.AstNamespace = nodeSemanticParserNamespace;
				// The visitor flag, the enum type name and the node definitions are read only when
				// include is true; otherwise the rest of the ast element is ignored.
				if (ast.Generate) {
					if (nodeAST.Attributes["includeVisitor"] != null) ast.EnableVisitor = Convert.ToBoolean(nodeAST.Attributes["includeVisitor"].Value);
					if (nodeAST.Attributes["astNodeTypeEnumTypeName"] != null) ast.AstNodeTypeEnumTypeName = nodeAST.Attributes["astNodeTypeEnumTypeName"].Value;

					// Both baseMember and astNode elements become node definitions, in document
					// order, and share the same attribute handling.
					XmlNodeList astNodes = nodeAST.SelectNodes("baseMember|astNode");

					foreach (XmlElement astNode in astNodes) {

						// Get the AST node type class name
						AstNodeDefinition nodeDefinition;
						// A node without an id gets a null name. Such definitions are still added,
						// but the visitor generation skips them.
						if (astNode.Attributes["id"] != null) nodeDefinition = new AstNodeDefinition(astNode.Attributes["id"].Value);
						else nodeDefinition = new AstNodeDefinition(null);

						// Get the abstract flag
						if (astNode.Attributes["abstract"] != null) nodeDefinition.IsAbstract = Convert.ToBoolean(astNode.Attributes["abstract"].Value);

						// Get the AST node type base class
						if (astNode.Attributes["baseClass"] != null) nodeDefinition.BaseClass = astNode.Attributes["baseClass"].Value;

						// Get the type generic arguments
						if (astNode.Attributes["genericTypeArguments"] != null) nodeDefinition.GenericTypeArguments = astNode.Attributes["genericTypeArguments"].Value;

						// Get the custom code filename
						if (astNode.Attributes["customCodeFile"] != null) nodeDefinition.CustomCodeFilename = astNode.Attributes["customCodeFile"].Value;

						// Get the implemented interfaces
						if (astNode.Attributes["interfaces"] != null) nodeDefinition.Interfaces = astNode.Attributes["interfaces"].Value;

						// Get the properties
						XmlNodeList astFieldNodes = astNode.SelectNodes("field");
						// A field element needs both category and name; if either is missing, the
						// element is skipped without an error.
						foreach (XmlElement astFieldNode in astFieldNodes) {
							if (astFieldNode.Attributes["category"] == null) continue;
							if (astFieldNode.Attributes["name"] == null) continue;
							AstNodeDefinition.AstPropertyDefinition field = new AstNodeDefinition.AstPropertyDefinition(astFieldNode.Attributes["name"].Value);

							// Get the category
							switch (astFieldNode.Attributes["category"].Value.ToLower()) {
								case "property":
									field.Category = AstNodeDefinition.AstPropertyKind.Property;
									break;

								case "readonlyproperty":
									field.Category = AstNodeDefinition.AstPropertyKind.ReadOnlyProperty;
									break;

								default:
									field.Category = AstNodeDefinition.AstPropertyKind.Field;
									break;
							}
							if (astFieldNode.Attributes["type"] != null) field.Type = astFieldNode.Attributes["type"].Value;
							if (astFieldNode.Attributes["defaultValue"] != null) field.DefaultValue = astFieldNode.Attributes["defaultValue"].Value;
							nodeDefinition.Properties.Add(field);
						}

						// Get the documentation
						XmlNodeList documentationNodes = astNode.SelectNodes("documentation");
						foreach (XmlElement nodeDocumentation in documentationNodes) {
							string documentationType = null;
							// A documentation element without a type leaves documentationType
							// null, which falls to the default case. If several elements share a
							// type, the last one wins.
							if (nodeDocumentation.Attributes["type"] != null) documentationType = nodeDocumentation.Attributes["type"].Value.ToLower();
							switch (documentationType) {
								case "remarks":
									nodeDefinition.Remarks = nodeDocumentation.InnerText.Trim();
									break;

								case "example":
									nodeDefinition.Example = nodeDocumentation.InnerText.Trim();
									break;

								default:
									nodeDefinition.Documentation = nodeDocumentation.InnerText.Trim();
									break;
							}
						}
						// The definition is added only after its fields and documentation are
						// complete, and the enumeration order of ast follows document order.
						ast.Add(nodeDefinition);
					}
				}
			}
			
			// Get the parser parent
			XmlNode nodeParserParent = grammarDocument.SelectSingleNode("/grammar/parserParent");
			
			// Declare the productions, ensuring they all have valid IDs
			XmlNodeList productionNodeList = grammarDocument.SelectNodes("/grammar/productions/production");
			// First pass: declares every production, rejecting a missing ID, a repeated ID, or an
			// ID with any non-letter character. For example, "Expr2" fails on '2' and "Block_List"
			// fails on '_'.
			foreach (XmlElement productionNode in productionNodeList) {
				if (productionNode.Attributes["id"] == null) 
					throw new InvalidGrammarException("A production is missing its ID.");
				string productionId = productionNode.Attributes["id"].Value;
				if (parserTables.Productions.Contains(productionId)) 
					throw new InvalidGrammarException(productionId, string.Format("The production '{0}' cannot be defined more than once.", productionId));
				foreach (char currentChar in productionId) {
					if (!char.IsLetter(currentChar)) 
						throw new InvalidGrammarException(productionId, string.Format("Production '{0}' has an invalid ID.  The ID must contain alphabetic characters.", productionId));
				}
				// Only an empty production shell is registered here; parameters, steps and code
				// are attached in the second pass.
				parserTables.Productions.Add(new Production(KindNonTerminal, productionId));
			}
			if (parserTables.Productions.Count == 0) 
				throw new InvalidGrammarException("Productions are not specified in the grammar.");

			// Get the productions
			ExpressionBuilder expressionBuilder = new ExpressionBuilder();
			// Second pass over the same node list. The lookup by id always succeeds, because the
			// first pass declared every production and rejected any without an id.
			foreach (XmlElement productionNode in productionNodeList) {
				Production parserProduction = parserTables.Productions.GetProduction(productionNode.Attributes["id"].Value);
				attribute = productionNode.Attributes["parameters"];
				if (attribute != null)
					parserProduction.Parameters = attribute.InnerText;
				// Each child of productionStep becomes one follow node: "and" adds a reset marker,
				// "ast" adds the element text with KindTerminalName, and "id" adds a KindRuleName
				// symbol. Any other element name is rejected.
				XmlNodeList stepNodes = productionNode.SelectNodes("productionStep/*");
				foreach (XmlElement stepNode in stepNodes) {
					string nodeName = stepNode.Name;
					switch (nodeName) {
						case "and": {
								parserProduction.followNodes.Add(new GrammarSymbol(-1, KindResetMarker));
								break;
						}
						
						case "ast": {
								parserProduction.followNodes.Add(new GrammarSymbol(-1, KindTerminalName, stepNode.InnerText));
								break;
						}

						// An id step must name a token ID declared under tokenIds; an unknown name
						// throws and reports the production's identifier.
						case "id": {
								// Ensure this is a valid reference to a prexisting token ID
								if (parserTables.TokenIDs.Contains(stepNode.InnerText)) parserProduction.followNodes.Add(new GrammarSymbol(-1, KindRuleName, stepNode.InnerText));
								else throw new InvalidGrammarException(parserProduction.Identifier, string.Format("Production '{0}' references a tokenID '{1}' that could not be found.", parserProduction.Identifier, stepNode.InnerText));
								break;
						}

						default:
							throw new InvalidGrammarException(parserProduction.Identifier, string.Format("Production '{0}' contains an unrecognized step.", parserProduction.Identifier));
					}
				}
				// Implementation code is required, and text that is only whitespace counts as
				// missing. The raw text goes to ExpressionBuilder together with the tables, which
				// by now hold every declared production.
				XmlNode implementationCodeNode = productionNode.SelectSingleNode("implementationCode");
				if ((implementationCodeNode == null) || (implementationCodeNode.InnerText.Trim().Length == 0))
					throw new InvalidGrammarException(parserProduction.Identifier, string.Format("Production '{0}' does not specify any implementation code.", parserProduction.Identifier));
				parserProduction.ImplementationCode = expressionBuilder.GenerateCode(parserProduction.Identifier, parserTables, implementationCodeNode.InnerText);
			}

			// The semanticParserId attribute names the start production, so it must match one of
			// the declared production IDs.
			if (parserTables.Productions.GetProduction(nodeSemanticParserId) == null) 
				throw new InvalidGrammarException(string.Format("The start production '{0}' could not be found.", nodeSemanticParserId));

			// Create the first and follow sets
			ResolveRuleReferences(parserTables);

			// Create the parser
			RecursiveDescentSemanticParserGeneratorOutput output = new RecursiveDescentSemanticParserGeneratorOutput();
			
			// Set the target output language
			output.OutputLanguage = parserTables.OutputLanguage;

			// Generate the lexical parser
			output.ImportedNamespaces.Add("System");

			if (usingNodes != null)
				foreach (XmlElement usingNode in usingNodes)
					if (!output.ImportedNamespaces.Contains(usingNode.InnerText.Trim())) output.ImportedNamespaces.Add(usingNode.InnerText.Trim());
			if (ast.AstNamespace != null) 
				if (!output.ImportedNamespaces.Contains(ast.AstNamespace)) output.ImportedNamespaces.Add(ast.AstNamespace);
			output.SemanticParserNamespace = nodeSemanticParserNamespace;

			// Do token ids
			StringBuilder builder = new StringBuilder();
			// The token ID class takes the semanticParserBaseClass name. It is made of a
			// GetTokenKey lookup followed by one constant per token ID.
			builder.Append(ConvertForVisualBasic(parserTables, "/// <summary>" + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "/// Provides constants for " + nodeParserId + " token IDs." + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "/// </summary>" + Environment.NewLine));
			if (isVB) builder.Append("Public Class " + parserTables.SemanticParserBaseClass + Environment.NewLine);
			else builder.Append("public sealed class " + parserTables.SemanticParserBaseClass + " {" + Environment.NewLine);
			builder.Append(Environment.NewLine);
			builder.Append(ConvertForVisualBasic(parserTables, "\t/// <summary>" + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "\t/// Returns the string-based key for the specified token ID." + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "\t/// </summary>" + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "\t/// <param name=\"id\">The token ID to examine.</param>" + Environment.NewLine));
			if (isVB) {
				builder.Append("\tPublic Shared Function GetTokenKey(ByVal id As Integer) As String" + Environment.NewLine);
				builder.Append("\t\tDim fields As System.Reflection.FieldInfo() = GetType(" + parserTables.SemanticParserBaseClass + ").GetFields()" + Environment.NewLine);
				builder.Append("\t\tDim field As System.Reflection.FieldInfo" + Environment.NewLine);
				builder.Append("\t\tFor Each field In fields" + Environment.NewLine);
				builder.Append("\t\t\tIf (field.IsStatic) AndAlso (field.IsLiteral) AndAlso (id.Equals(field.GetValue(Nothing))) Then" + Environment.NewLine);
				builder.Append("\t\t\t\tReturn field.Name" + Environment.NewLine);
				builder.Append("\t\t\tEnd If" + Environment.NewLine);
				builder.Append("\t\tNext" + Environment.NewLine);
				builder.Append("\t\tReturn Nothing" + Environment.NewLine);
				builder.Append("\tEnd Function" + Environment.NewLine);
			} else {
				// The generated lookup scans the class's public static literal fields for one
				// whose value equals id and returns that field's name, including its prefix. For
				// example, id 1 with tokenIds A, B returns "TOKEN_B"; an unknown id returns null.
				builder.Append("\tpublic static string GetTokenKey(int id) {" + Environment.NewLine);
				builder.Append("\t\tSystem.Reflection.FieldInfo[] fields = typeof(" + parserTables.SemanticParserBaseClass + ").GetFields();" + Environment.NewLine);
				builder.Append("\t\tforeach (System.Reflection.FieldInfo field in fields) {" + Environment.NewLine);
				builder.Append("\t\t\tif ((field.IsStatic) && (field.IsLiteral) && (id.Equals(field.GetValue(null))))" + Environment.NewLine);
				builder.Append("\t\t\t\treturn field.Name;" + Environment.NewLine);
				builder.Append("\t\t}" + Environment.NewLine);
				builder.Append("\t\treturn null;" + Environment.NewLine);
				builder.Append("\t}" + Environment.NewLine);
			}
			builder.Append(Environment.NewLine);

			// Constants are numbered by list position: tokenIds Plus, Minus give TOKEN_Plus = 0
			// and TOKEN_Minus = 1, so reordering tokenIds renumbers them.
			for (int i = 0; i < parserTables.TokenIDs.Count; i++) {
				builder.Append(ConvertForVisualBasic(parserTables, "\t/// <summary>" + Environment.NewLine));
				builder.Append(ConvertForVisualBasic(parserTables, "\t/// Specifies the '" + parserTables.TokenIDs[i] + "' token ID." + Environment.NewLine));
				builder.Append(ConvertForVisualBasic(parserTables, "\t/// </summary>" + Environment.NewLine));
				if (isVB)
					builder.Append("\tPublic Const TOKEN_" + parserTables.TokenIDs[i] + " As Integer = " + i + Environment.NewLine);
				else
					builder.Append("\tpublic const int TOKEN_" + parserTables.TokenIDs[i] + " = " + i + ";" + Environment.NewLine);
				builder.Append(Environment.NewLine);
			}

			if (isVB) builder.Append("End Class" + Environment.NewLine);
			else builder.Append("}" + Environment.NewLine);
			output.TokenIDClassCode = builder.ToString();

			// Do lexical state ids
			builder = new StringBuilder();
			builder.Append(ConvertForVisualBasic(parserTables, "/// <summary>" + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "/// Provides constants for " + nodeParserId + " lexical state IDs." + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "/// </summary>" + Environment.NewLine));
			// The lexical state class takes the semanticParser attribute's name and repeats the
			// token class layout, with a GetLexicalStateKey lookup.
			if (isVB) builder.Append("Public Class " + parserTables.SemanticParserClass + Environment.NewLine);
			else builder.Append("public sealed class " + parserTables.SemanticParserClass + " {" + Environment.NewLine);
			builder.Append(Environment.NewLine);
			builder.Append(ConvertForVisualBasic(parserTables, "\t/// <summary>" + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "\t/// Returns the string-based key for the specified lexical state ID." + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "\t/// </summary>" + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "\t/// <param name=\"id\">The lexical state ID to examine.</param>" + Environment.NewLine));
			if (isVB) {
				builder.Append("\tPublic Shared Function GetLexicalStateKey(ByVal id As Integer) As String" + Environment.NewLine);
				builder.Append("\t\tDim fields As System.Reflection.FieldInfo() = GetType(" + parserTables.SemanticParserClass + ").GetFields()" + Environment.NewLine);
				builder.Append("\t\tDim field As System.Reflection.FieldInfo" + Environment.NewLine);
				builder.Append("\t\tFor Each field In fields" + Environment.NewLine);
				builder.Append("\t\t\tIf (field.IsStatic) AndAlso (field.IsLiteral) AndAlso (id.Equals(field.GetValue(Nothing))) Then" + Environment.NewLine);
				builder.Append("\t\t\t\tReturn field.Name" + Environment.NewLine);
				builder.Append("\t\t\tEnd If" + Environment.NewLine);
				builder.Append("\t\tNext" + Environment.NewLine);
				builder.Append("\t\tReturn Nothing" + Environment.NewLine);
				builder.Append("\tEnd Function" + Environment.NewLine);
			} else {
				builder.Append("\tpublic static string GetLexicalStateKey(int id) {" + Environment.NewLine);
				builder.Append("\t\tSystem.Reflection.FieldInfo[] fields = typeof(" + parserTables.SemanticParserClass + ").GetFields();" + Environment.NewLine);
				builder.Append("\t\tforeach (System.Reflection.FieldInfo field in fields) {" + Environment.NewLine);
				builder.Append("\t\t\tif ((field.IsStatic) && (field.IsLiteral) && (id.Equals(field.GetValue(null))))" + Environment.NewLine);
				builder.Append("\t\t\t\treturn field.Name;" + Environment.NewLine);
				builder.Append("\t\t}" + Environment.NewLine);
				builder.Append("\t\treturn null;" + Environment.NewLine);
				builder.Append("\t}" + Environment.NewLine);
			}
			builder.Append(Environment.NewLine);

			// As with tokens, each state's constant equals its position in the lexicalStates list,
			// for example LEXSTATE_Default = 0 for the first state.
			for (int i = 0; i < parserTables.LexicalStates.Count; i++) {
				builder.Append(ConvertForVisualBasic(parserTables, "\t/// <summary>" + Environment.NewLine));
				builder.Append(ConvertForVisualBasic(parserTables, "\t/// Specifies the '" + parserTables.LexicalStates[i] + "' lexical state ID." + Environment.NewLine));
				builder.Append(ConvertForVisualBasic(parserTables, "\t/// </summary>" + Environment.NewLine));
				if (isVB)
					builder.Append("\tPublic Const LEXSTATE_" + parserTables.LexicalStates[i] + " As Integer = " + i + Environment.NewLine);
				else
					builder.Append("\tpublic const int LEXSTATE_" + parserTables.LexicalStates[i] + " = " + i + ";" + Environment.NewLine);
				builder.Append(Environment.NewLine);
			}

			if (isVB) builder.Append("End Class" + Environment.NewLine);
			else builder.Append("}" + Environment.NewLine);
			output.LexicalStateIDClassCode = builder.ToString();

			// Do parser
			builder = new StringBuilder();
			builder.Append(ConvertForVisualBasic(parserTables, "/// <summary>" + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "/// Specifies a semantic parser for the " + nodeParserId + " language." + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "/// </summary>" + Environment.NewLine));
			// The parser class is named by parserId and derives from
			// RecursiveDescentSemanticParser in both languages.
			if (isVB) {
				builder.Append("Public Class " + nodeParserId + Environment.NewLine + "\tInherits QuaneniaSoftware.SyntaxEditor.ParserGenerator.RecursiveDescentSemanticParser" + Environment.NewLine + Environment.NewLine);
			} else {
				builder.Append("public class " + nodeParserId + " : QuaneniaSoftware.SyntaxEditor.ParserGenerator.RecursiveDescentSemanticParser {" + Environment.NewLine + Environment.NewLine);
			}

			// Text from the optional parserParent element is trimmed, passed through
			// ExpandReferences, and placed at the top of the class body.
			if (nodeParserParent != null) 
				builder.Append("\t" + ExpandReferences(parserTables, nodeParserParent.InnerText.Trim()) + Environment.NewLine + Environment.NewLine);

			builder.Append(ConvertForVisualBasic(parserTables, "\t/// <summary>" + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "\t/// Specifies the default start production for the parser." + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "\t/// </summary>" + Environment.NewLine));
			if (isVB) {
				builder.Append("\tPublic Shared Function GetDefaultStartProduction() As String" + Environment.NewLine);
				// The start production name is inserted between quotes, so the generated method
				// returns the semanticParserId text.
				builder.Append("\t\tReturn \"" + nodeSemanticParserId + "\"" + Environment.NewLine);
				builder.Append("\tEnd Function" + Environment.NewLine + Environment.NewLine);
			} else {
				builder.Append("\tpublic static string GetDefaultStartProduction() {" + Environment.NewLine);
				builder.Append("\t\treturn \"" + nodeSemanticParserId + "\";" + Environment.NewLine);
				builder.Append("\t}" + Environment.NewLine + Environment.NewLine);
			}

			// One boolean method is emitted per production, in declaration order, and its name is
			// the production ID. The remarks list the productions that SelectRules picks from the
			// ReferenceSet, plus one para for each follow node's name.
			foreach (Production parserProduction in parserTables.Productions) {
				builder.Append(ConvertForVisualBasic(parserTables, "\t/// <summary>" + Environment.NewLine));
				builder.Append(ConvertForVisualBasic(parserTables, "\t/// The parser method that implements the '" + parserProduction.Identifier + "' production." + Environment.NewLine));
				builder.Append(ConvertForVisualBasic(parserTables, "\t/// </summary>" + Environment.NewLine));
				builder.Append(ConvertForVisualBasic(parserTables, "\t/// <returns><c>true</c> if the '" + parserProduction.Identifier + "' production was matched; otherwise, <c>false</c>.</returns>" + Environment.NewLine));
					
				ProductionList referencedProductions = SelectRules(parserTables, parserProduction.ReferenceSet);
				if (referencedProductions.Count + parserProduction.followNodes.Count > 0) {
					builder.Append(ConvertForVisualBasic(parserTables, "\t/// <remarks>" + Environment.NewLine));
					if (referencedProductions.Count > 0) {
						builder.Append(ConvertForVisualBasic(parserTables, "\t/// Referenced productions: "));
						for (int i = 0; i < referencedProductions.Count; i++) {
							if (i > 0) builder.Append(", ");
							builder.Append("<c>" + ((Production)referencedProductions[i]).Identifier + "</c>");
						}
						builder.Append("." + Environment.NewLine);
					}
					foreach (GrammarSymbol symbol in parserProduction.followNodes)
						builder.Append(ConvertForVisualBasic(parserTables, "\t/// <para>" + symbol.name + "</para>" + Environment.NewLine));
					builder.Append(ConvertForVisualBasic(parserTables, "\t/// </remarks>" + Environment.NewLine));
				}
				else builder.Append(ConvertForVisualBasic(parserTables, "\t/// <remarks>This production has no references.</remarks>" + Environment.NewLine));

				// The body starts at indent level 3, and the level is passed by reference through
				// AppendGrammarNode with a fresh stack per production. The generated method
				// returns true after its body.
				int indent = 3;
				if (isVB) {
					builder.Append("\tPublic Function " + parserProduction.Identifier + "(" + (parserProduction.Parameters != null ? parserProduction.Parameters : string.Empty) + ") As Boolean" + Environment.NewLine);
					AppendGrammarNode(builder, ref indent, parserTables, parserProduction, parserProduction.ImplementationCode, new Stack());
					builder.Append("\t\tReturn True" + Environment.NewLine);
					builder.Append("\tEnd Function" + Environment.NewLine + Environment.NewLine);
				} else {
					builder.Append("\tpublic bool " + parserProduction.Identifier + "(" + (parserProduction.Parameters != null ? parserProduction.Parameters : string.Empty) + ") {" + Environment.NewLine);
					AppendGrammarNode(builder, ref indent, parserTables, parserProduction, parserProduction.ImplementationCode, new Stack());
					builder.Append("\t\treturn true;" + Environment.NewLine);
					builder.Append("\t}" + Environment.NewLine + Environment.NewLine);
				}
			}

			builder.Append(ConvertForVisualBasic(parserTables, "\t/// <summary>" + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "\t/// Returns whether a token ID is in the first set of a production." + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "\t/// </summary>" + Environment.NewLine));
			builder.Append(ConvertForVisualBasic(parserTables, "\t/// <returns><c>true</c> if the token ID is in the first set; otherwise, <c>false</c>.</returns>" + Environment.NewLine));
			// The generated IsInFirstSet returns false for a negative token ID or one past the end
			// of the bit array, instead of indexing out of range.
			if (isVB) {
				builder.Append("\tPrivate Function IsInFirstSet(ByVal productionIndex As Integer, ByVal tokenID As Integer) As Boolean" + Environment.NewLine);
				builder.Append("\t\tDim firstSet As System.Collections.BitArray = FIRST_COLLECTION(productionIndex)" + Environment.NewLine);
				builder.Append("\t\tIf (tokenID < 0) OrElse (tokenID >= firstSet.Count) Then Return False" + Environment.NewLine);
				builder.Append("\t\tReturn firstSet(tokenID)" + Environment.NewLine);
				builder.Append("\tEnd Function" + Environment.NewLine + Environment.NewLine);
				builder.Append("\t''' <summary>Specifies the first sets of the productions.</summary>" + Environment.NewLine);
				builder.Append("\t''' <remarks>Each bit array is indexed by token ID.</remarks>" + Environment.NewLine);
				builder.Append("\tPrivate Shared ReadOnly FIRST_COLLECTION As System.Collections.BitArray() = ");
			} else {
				builder.Append("\tprivate bool IsInFirstSet(int productionIndex, int tokenID) {" + Environment.NewLine);
				builder.Append("\t\tSystem.Collections.BitArray firstSet = FIRST_COLLECTION[productionIndex];" + Environment.NewLine);
				builder.Append("\t\tif ((tokenID < 0) || (tokenID >= firstSet.Count)) return false;" + Environment.NewLine);
				builder.Append("\t\treturn firstSet[tokenID];" + Environment.NewLine);
				builder.Append("\t}" + Environment.NewLine + Environment.NewLine);
				builder.Append("\t/// <summary>Specifies the first sets of the productions.</summary>" + Environment.NewLine);
				builder.Append("\t/// <remarks>Each bit array is indexed by token ID.</remarks>" + Environment.NewLine);
				builder.Append("\tprivate static readonly System.Collections.BitArray[] FIRST_COLLECTION = ");
			}

			// Do first follow set code
			if (parserTables.FirstSetList.Count > 0) {
				builder.Append("{" + (isVB ? " _" : string.Empty) + Environment.NewLine);
				for (int i = 0; i < parserTables.FirstSetList.Count; i++) {
					BitArray firstSet = (BitArray)parserTables.FirstSetList[i];
					BitArray tokenBits = new BitArray(parserTables.TokenIDs.Count);
					for (int j = 1; j < firstSet.Count; j++) 
						if (firstSet[j]) tokenBits[parserTables.TokenIDs.IndexOf(((Production)parserTables.Terminals[j]).Identifier)] = true;

					if (!isVB) {
						// Only C# output gets a trailing comment that names the terminals in each
						// set, since // does not start a comment in VB.
						builder.Append("\t\t// " + i + ": ");
						for (int j = 1; j < firstSet.Count; j++) 
							if (firstSet[j]) builder.Append(((Production)parserTables.Terminals[j]).Identifier + " ");
						builder.Append(Environment.NewLine);
					}
					builder.Append("\t\tnew System.Collections.BitArray(new bool[] {");
					for (int j = 0; j < tokenBits.Count; j++) {
						if (j > 0) builder.Append(", ");
						builder.Append(tokenBits[j] ? "true" : "false");
					}
					// A comma separates entries but does not follow the last one. VB lines also
					// end with " _" so the array initializer can continue onto the next line.
					builder.Append("})" + (i < parserTables.FirstSetList.Count - 1 ? ", " : string.Empty) +  (isVB ? @" _" : string.Empty) + Environment.NewLine);
				}
				// C# needs a semicolon after the closing brace. With no first sets at all, a bare
				// empty initializer is emitted in the matching syntax.
				builder.Append("\t}" + (isVB ? string.Empty : ";") + Environment.NewLine + Environment.NewLine);
			} else if (isVB)
				builder.Append("{}" + Environment.NewLine + Environment.NewLine);
			else
				builder.Append("{};" + Environment.NewLine + Environment.NewLine);

			if (isVB) builder.Append("End Class" + Environment.NewLine);
			else builder.Append("}" + Environment.NewLine);
			output.SemanticParserCode = builder.ToString();

			// Generate the AST node class if the code is specified
			if (ast.Generate) {
				output.AstNamespace = ast.AstNamespace;
				if (ast.AstNodeTypeEnumTypeName != null) {
					builder = new StringBuilder();
					AppendAstNodeTypeEnum(builder, parserTables, ast);
					output.AstNodeTypeEnumTypeName = ast.AstNodeTypeEnumTypeName;
					output.AstNodeTypeCode = builder.ToString();
				}
				builder = new StringBuilder();
				AppendAstNodeBaseClass(builder, parserTables, ast);
				output.AstNodeCode = builder.ToString();

				if (ast.EnableVisitor) {
					builder = new StringBuilder();
					AppendAstVisitor(builder, parserTables, ast);
					output.AstVisitorCode = builder.ToString();
				}

				// Do custom AST class code files
				foreach (AstNodeDefinition astNodeType in ast) {
					if (astNodeType.CustomCodeFilename != null) {
						builder = new StringBuilder();
						AppendAstNodeClass(builder, parserTables, ast, astNodeType);
						output.AstCodes[astNodeType.CustomCodeFilename] = builder.ToString();
					}
				}
			}

			return output;
		}
	}
}
