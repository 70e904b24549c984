using System;
using System.Collections;
using System.Collections.Specialized;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Processes an expression and generates a recursive descent semantic parser as a result.
	/// </summary>
	public partial class RecursiveDescentSemanticParserGenerator {

		private const int KindTerminal = 2;
		private const int KindNonTerminal = 3;
		private const int KindSequence = 4;
		private const int KindAlternation = 5;
		private const int KindOptional = 6;
		private const int KindRepetition = 7;
		private const int KindLiteral = 8;
		private const int KindCode = 13;
		private const int KindEmpty = 14;
		private const int KindTerminalName = 20;
		private const int KindRuleName = 21;
		private const int KindResetMarker = 22;

		/// <summary>
		/// Returns the text with its first character in lower case.
		/// </summary>
		/// <param name="text">The text to convert.</param>
		/// <returns>The converted text.</returns>
		private string ToCamelCase(string text) {
			if (text.Length > 0)
				return char.ToLower(text[0]) + (text.Length > 1 ? text.Substring(1) : string.Empty);
			return text.ToLower();
		}

		/// <summary>
		/// Fixes the indents of the lines of code and returns them.
		/// </summary>
		/// <param name="grammar">The grammar definition.</param>
		/// <param name="indent">A reference to the indentation level.</param>
		/// <param name="code">The lines of code to process.</param>
		/// <returns>The processed code, each line ended with a line break.</returns>
		private string IndentLines(GrammarDefinition grammar, ref int indent, string code) {
			const string space = @" ";
			string[] lines = code.Replace(space + space + space + space, string.Empty).Split('\n');
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			bool singleStatementBlock = false;
			for (int i = 0; i < lines.Length; i++) {
				string line = lines[i].Trim();
				// End block
				if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
					if (line.StartsWith("End If") || line.StartsWith(""))
						indent = Math.Max(0, indent - 1);
				}
				else if (line.EndsWith("}")) {
					indent = Math.Max(0, indent - 1);
				}
				result.Append(new string('\t', indent));
				result.Append(line);
				result.Append(Environment.NewLine);
				// Need to end block
				if (singleStatementBlock) {
					indent = Math.Max(0, indent - 1);
					singleStatementBlock = false;
				}
				if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) {
					// New block
					if ((line == "") || (line == "") || (line == "") || line.StartsWith("") || line.EndsWith("") || line.StartsWith("")) {
						indent++;
					}
					else {
						int idx = line.IndexOf("");
						if (idx == -1)
							idx = line.IndexOf("");
						if (idx == -1)
							idx = line.IndexOf("");
						if ((idx != -1) &&
							(string.Compare(line.Substring(0, idx).Trim(), "", true) != 0) &&
							(string.Compare(line.Substring(0, idx).Trim(), "", true) != 0))
							indent++;
					}
				}
				else { // C#
					// New block
					if (line.EndsWith("{")) {
						indent++;
					}
					// Single statement block
					else if (line.EndsWith("") || (line == "")) {
						indent++;
						singleStatementBlock = true;
					}
				}
			}
			if (singleStatementBlock)
				indent = Math.Max(0, indent - 1);

			return result.ToString();
		}
		//---
		/// <summary>
		/// Recursively builds a list of the terminal names that can start the given node.
		/// </summary>
		/// <param name="grammar">The grammar definition.</param>
		/// <param name="node">The node to process.</param>
		/// <param name="rulesParsed">The ArrayList that keeps track of which rules have been parsed and which not.</param>
		/// <returns>The string collection of terminal names.</returns>
		private StringCollection CollectTerminalNames(GrammarDefinition grammar, GrammarSymbol node, ArrayList rulesParsed) {
			StringCollection result = new StringCollection();
			// Determine result and call itself
			switch (node.nodeType) {
				case KindAlternation:
					// Loop through children
					for (int i = 0; i < node.childNodes.Count; i++) {

						GrammarSymbol childNode = (GrammarSymbol)node.childNodes[i];
						if (childNode.isOptional()) continue;
						StringCollection child = CollectTerminalNames(grammar, childNode, rulesParsed);
						MergeInto(child, result);
					}
					break;
				case KindSequence:
				case KindOptional:
				case KindRepetition:
					// Loop through children
					for (int i = 0; i < node.childNodes.Count; i++) {

						GrammarSymbol childNode = (GrammarSymbol)node.childNodes[i];
						if (childNode.isOptional() || childNode.isExcluded()) continue;
						StringCollection child = CollectTerminalNames(grammar, childNode, rulesParsed);
						MergeInto(child, result);
						// Stop once a child can't be empty
						if (!childNode.isNullable()) break;
					}
					break;
				case KindNonTerminal:
					foreach (GrammarSymbol nextNode in node.typedReference.followNodes) {
						if ((nextNode.nodeType == KindTerminalName) && (!result.Contains(nextNode.name)))
							result.Add(nextNode.name);
					}
					//---
					if (!rulesParsed.Contains(node.typedReference)) {
						rulesParsed.Add(node.typedReference);
						StringCollection newValues = CollectTerminalNames(grammar, node.typedReference.ImplementationCode, rulesParsed);
						MergeInto(newValues, result);
					}
					break;
				default:
					break;
			}
			return result;
		}
		/// <summary>
		/// Resolves the rule references and terminal names of each rule in the given grammar.
		/// </summary>
		/// <param name="grammar">The grammar definition.</param>
		private void ResolveRuleReferences(GrammarDefinition grammar) {
			// Loop through rules
			for (int i = 0; i < grammar.Terminals.Count; i++) {
				Production rule = (Production)grammar.Terminals[i];
				rule.ReferenceSet = new BitArray(grammar.Terminals.Count);
				rule.ReferenceSet[i] = true;
			}
			foreach (Production rule in grammar.Productions) {
				// Rules resolved earlier as a reference of another rule keep their set
				if (rule.ReferenceSet == null)
					ResolveFirstSet(grammar, new Stack(), rule);
				// Build each rule's follow list
				ArrayList rulesParsed = new ArrayList();
				rulesParsed.Add(rule);
				StringCollection terminalNames = CollectTerminalNames(grammar, rule.ImplementationCode, rulesParsed);
				foreach (string terminalName in terminalNames) {
					bool found = false;
					// Only add it once
					foreach (GrammarSymbol nextNode in rule.followNodes) {
						if ((nextNode.nodeType == KindTerminalName) && (nextNode.name == terminalName)) {
							found = true;
							break;
						}
					}
					if (!found)
						rule.followNodes.Add(new GrammarSymbol(-1, KindTerminalName, terminalName));
				}
			}
		}

		/// <summary>
		/// Determines the first set of the given rule, applying its reset markers and the rules it gives by name.
		/// </summary>
		/// <param name="grammar">The grammar definition.</param>
		/// <param name="rulesParsed">A stack representing previously parsed rules.</param>
		/// <param name="rule">The rule to process.</param>
		/// <returns>The first set stored in the rule.</returns>
		private BitArray ResolveFirstSet(GrammarDefinition grammar, Stack rulesParsed, Production rule) {
			rule.ReferenceSet = ComputeFirstSet(grammar, rulesParsed, rule.ImplementationCode, rule);
			// A reset marker clears the rules
			for (int i = rule.followNodes.Count - 1; i >= 0; i--) {
				GrammarSymbol node = (GrammarSymbol)rule.followNodes[i];
				if (node.nodeType != KindResetMarker)
					continue;
				for (int j = rule.ReferenceSet.Count - 1; j >= 0; j--)
					rule.ReferenceSet[j] = false;
				rule.followNodes.RemoveAt(i);
			}
			// Resolve rules given by name
			for (int i = rule.followNodes.Count - 1; i >= 0; i--) {
				GrammarSymbol node = (GrammarSymbol)rule.followNodes[i];
				if (node.nodeType != KindRuleName)
					continue;
				int index = grammar.Terminals.IndexOfName(node.name);
				if (index == -1)
					throw new InvalidGrammarException(rule.Identifier, "" + node.name + "" + rule.Identifier + "");
				rule.ReferenceSet[index] = true;
				rule.followNodes.RemoveAt(i);
			}
			return rule.ReferenceSet;
		}

		/// <summary>
		/// Recursively determines the rules that can start the given node.
		/// </summary>
		/// <param name="grammar">The grammar definition.</param>
		/// <param name="rulesParsed">A stack representing previously parsed rules.</param>
		/// <param name="grammarNode">The node to process.</param>
		/// <param name="currentRule">The current rule.</param>
		/// <returns>The bits of the rules, where bit 0 tells whether the node can be empty.</returns>
		private BitArray ComputeFirstSet(GrammarDefinition grammar, Stack rulesParsed, GrammarSymbol grammarNode, Production currentRule) {
			BitArray result = new BitArray(grammar.Terminals.Count);

			switch (grammarNode.nodeType) {
				case KindSequence:
				case KindOptional:
				case KindRepetition: {
						// Loop through child nodes, and determine whether a transition can occur
						bool canBeEmpty = true;
						for (int i = 0; i < grammarNode.childNodes.Count; i++) {
							GrammarSymbol childNode = (GrammarSymbol)grammarNode.childNodes[i];
							if (childNode.isOptional()) continue;
							BitArray childResults = ComputeFirstSet(grammar, rulesParsed, childNode, currentRule);
							result.Or(childResults);
							if (!childResults[0]) {
								canBeEmpty = false;
								break;
							}
						}
						result[0] = canBeEmpty || (grammarNode.nodeType != KindSequence);
						break;
					}
				case KindAlternation:
					for (int i = 0; i < grammarNode.childNodes.Count; i++) {
						GrammarSymbol childNode = (GrammarSymbol)grammarNode.childNodes[i];
						if (childNode.isOptional()) continue;
						result.Or(ComputeFirstSet(grammar, rulesParsed, childNode, currentRule));
					}
					break;
				case KindTerminal:
					result[grammar.Terminals.IndexOf(grammarNode.typedReference)] = true;
					break;
				case KindNonTerminal: {
						Production rule = grammarNode.typedReference;
						BitArray ruleResults;
						if (rule.ReferenceSet != null) {
							ruleResults = rule.ReferenceSet;
						}
						else {
							if (rulesParsed.Contains(rule)) {
								System.Text.StringBuilder message = new System.Text.StringBuilder();
								message.Append("" + ((Production)rulesParsed.Peek()).Identifier + "" + Environment.NewLine);
								int insertIndex = message.Length;
								while (rulesParsed.Count > 0) {
									message.Insert(insertIndex, ((Production)rulesParsed.Pop()).Identifier);
									if (rulesParsed.Count > 0)
										message.Insert(insertIndex, "");
								}
								throw new InvalidGrammarException(message.ToString());
							}
							rulesParsed.Push(rule);
							ruleResults = ResolveFirstSet(grammar, rulesParsed, rule);
							rulesParsed.Pop();
						}
						result.Or(ruleResults);
						break;
					}
				case KindCode:
					break;
				case KindEmpty:
					result[0] = true;
					break;
				default:
					throw new InvalidGrammarException(currentRule.Identifier, "" + currentRule.Identifier + "");
			}
			return result;
		}
		/// <summary>
		/// Generates the transition code for a semantic parser.
		/// </summary>
		/// <param name="grammar">The grammar definition.</param>
		/// <param name="node">The node to process.</param>
		/// <param name="currentRule">The current rule.</param>
		/// <param name="startNodes">The hash table of start rules already used and the nodes that use them.</param>
		/// <param name="rulesParsed">A stack representing previously parsed rules.</param>
		/// <param name="punc">The punctuation used between code statements.</param>
		/// <returns>A string of transition code.</returns>
		private string BuildRuleCode(GrammarDefinition grammar, GrammarSymbol node, Production currentRule, Hashtable startNodes, Stack rulesParsed, string punc) {
			if (node.nodeType == KindCode) return ExpandReferences(grammar, node.name);
			bool isVB = (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB);
			//---
			if (punc == null)
				punc = (isVB ? "\r\n" : ";") + "";
			//---
			BitArray bits = ComputeFirstSet(grammar, null, node, currentRule);
			int conditionCount = 0;
			for (int i = 1; i < bits.Count; i++) if (bits[i]) conditionCount++;

			ProductionList startRules = SelectRules(grammar, bits);
			if (startNodes != null) {
				for (int i = 0; i < startRules.Count; i++) {
					string ruleId = ((Production)startRules[i]).Identifier;
					if (startNodes.ContainsKey(ruleId)) {
						System.Text.StringBuilder states = new System.Text.StringBuilder();
						while (rulesParsed.Count > 0)
							states.Insert(0, rulesParsed.Pop());
						throw new InvalidGrammarException(currentRule.Identifier, node.definedLine,
							"Rule: " + currentRule.Identifier + Environment.NewLine +
							"Start collision with node: " + ruleId + Environment.NewLine +
							states + Environment.NewLine +
							startNodes[ruleId] + Environment.NewLine +
							DescribeNode(node, false));
					}
					else
						startNodes.Add(ruleId, DescribeNode(node, false));
				}
			}

			ArrayList followNodes = null;
			if (node.nodeType == KindNonTerminal) {
				followNodes = node.typedReference.followNodes;
			}
			else {
				StringCollection terminalNames = CollectTerminalNames(grammar, node, new ArrayList());
				if (terminalNames.Count > 0) {
					followNodes = new ArrayList();
					foreach (string terminalName in terminalNames)
						followNodes.Add(new GrammarSymbol(-1, KindTerminalName, terminalName));
				}
			}
			if ((followNodes != null) && (followNodes.Count == 0))
				followNodes = null;
			//---
			System.Text.StringBuilder generatedString = new System.Text.StringBuilder();
			if (conditionCount > 3) {
				int conditionIndex = grammar.getConditionalIndex(bits);
				generatedString.Append((isVB ? "Select " : "switch (") + "" + conditionIndex + "" + punc + "");
				if (followNodes != null) {
					generatedString.Insert(0, "");
					foreach (GrammarSymbol nextNode in followNodes) {
						generatedString.Append((isVB ? "'" : "//") + " " + nextNode.name + " ");
					}
					generatedString.Append("");
				}
				return generatedString.ToString();
			}
			//---
			if (followNodes != null) conditionCount += 2;
			if (conditionCount > 1) {
				generatedString.Append("");
				for (int i = 0; i < startRules.Count; i++) {
					string ruleId = ((Production)startRules[i]).Identifier;

					if (i > 0)
						generatedString.Append(isVB ? "' " : "// ");
					generatedString.Append("" + (isVB ? "If LanguageSupport.Instance.CurrentToken = \"" : "if (LanguageSupport.Instance.CurrentToken == \"") + "" + punc + "" + grammar.synPrefix + "" + ruleId +
						"\"");
				}
				if (followNodes != null) {
					for (int i = 0; i < followNodes.Count; i++) {
						GrammarSymbol followNode = ((GrammarSymbol)followNodes[i]);
						generatedString.Append((startRules.Count + i > 0 ? (isVB ? "' " : "// ") : string.Empty) + "" + followNode.name + "");
					}
				}
				generatedString.Append("");
			}
			else if (startRules.Count > 0) {
				string ruleId = ((Production)startRules[0]).Identifier;
				generatedString.Append((isVB ? "If LanguageSupport.Instance.CurrentToken =" : "if (LanguageSupport.Instance.CurrentToken ==") + "" + punc + "\"" + grammar.synPrefix + "" + ruleId + "\"");
			}
			return generatedString.ToString();
		}
		/// <summary>
		/// Returns the rules whose bits are set.
		/// </summary>
		/// <param name="grammar">The grammar definition.</param>
		/// <param name="bits">The bits of the rules.</param>
		/// <returns>The list of rules.</returns>
		private ProductionList SelectRules(GrammarDefinition grammar, BitArray bits) {
			ProductionList result = new ProductionList();
			for (int i = 1; i < bits.Count; i++) {
				if (bits[i])
					result.Add(grammar.Terminals[i]);
			}
			return result;
		}

		/// <summary>
		/// Returns the description of the given node.
		/// </summary>
		/// <param name="node">The node to process.</param>
		/// <param name="singleLine">Whether or not the description is returned without a line break.</param>
		/// <returns>The description of the node.</returns>
		private string DescribeNode(GrammarSymbol node, bool singleLine) {
			string result;
			switch (node.nodeType) {
				case KindSequence:
				case KindAlternation:
					result = (node.nodeType == KindAlternation ? "" : "") + "" + node.childNodes.Count + "" +
						(node.childNodes.Count > 0 ? "" + DescribeNode((GrammarSymbol)node.childNodes[0], true) + "" : string.Empty);
					break;
				case KindLiteral:
				case KindEmpty:
					result = node.name.Replace("\"", string.Empty).Replace("\"", string.Empty).Trim();
					result = (node.nodeType == KindEmpty ? "" : "") + "" + result.Substring(0, Math.Min(30, result.Length)).Trim() + "";
					break;
				case KindTerminal:
					result = "" + node.typedReference.Identifier + "";
					break;
				case KindNonTerminal:
					result = "\"" + node.typedReference.Identifier + "\"";
					break;
				default:
					result = "";
					break;
			}
			return result + (singleLine ? string.Empty : Environment.NewLine);
		}

		/// <summary>
		/// Merges one string collection into another.
		/// </summary>
		/// <param name="source">The source collection to merge.</param>
		/// <param name="destination">The destination collection.</param>
		private void MergeInto(StringCollection source, StringCollection destination) {
			// Loop through string collection, adding values that don't exist already
			foreach (string name in source) {
				if (!destination.Contains(name))
					destination.Add(name);
			}
		}

	} // End RecursiveDescentSemanticParserGenerator
} // End QuaneniaSoftware.SyntaxEditor.ParserGenerator
