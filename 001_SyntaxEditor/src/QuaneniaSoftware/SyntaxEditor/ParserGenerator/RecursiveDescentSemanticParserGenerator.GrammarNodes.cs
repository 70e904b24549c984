/*
 * Turns a parsed grammar tree into the source text of a recursive-descent parser, in C# or VB
 * depending on the grammar's output language. AppendGrammarNode walks the tree recursively and
 * writes indented statements into a shared StringBuilder, with the indent passed by reference.
 * Each level pushes a description of the current node onto the state stack before it recurses and
 * pops it afterwards. Conditions for alternates, loops and optional parts come from BuildRuleCode.
 * Hand-written code is passed through ExpandReferences, which swaps each braced terminal name for
 * the code that tests for that token.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
	/// <summary>
	/// Provides methods to build a <see cref="RecursiveDescentSemanticParser"/> class used by a <see cref="RecursiveDescentSemanticParser"/> instance.
	/// </summary>
	public partial class RecursiveDescentSemanticParserGenerator
	{
		/// <summary>
		/// Replaces each token ID in braces with the code that tests for that token.
		/// </summary>
		/// <param name="context">The <see cref="GrammarDefinition"/> containing information about the current generation.</param>
		/// <param name="code">The code to convert.</param>
		/// <returns>The converted text.</returns>
		/// <exception cref="InvalidGrammarException">A reference to an undefined rule was discovered.</exception>
		private string ExpandReferences(GrammarDefinition context, string code) {
			Match match;
			string ruleName;
			while (true) {
				// Matches a braced identifier such as {Id} only when it is not glued to word
				// characters on either side. Group 1 is the character before the brace and group 2
				// the character after it, since unnamed groups are numbered before the named one.
				match = Regex.Match(code, @"(^|[^\w])\{(?<RuleName>[a-zA-Z_][a-zA-Z0-9_]*)\}([^\w]|$)", RegexOptions.IgnorePatternWhitespace);
				// The loop ends only when no braced name is left, so each replacement has to
				// remove the name it matched.
				if (!match.Success) break;
				ruleName = match.Groups["RuleName"].Value;
				
				// The character before the brace is dropped from the rebuilt text, because the
				// substring stops at the match index, and is handed to BuildRuleCode instead. For
				// "x = {Id};" the pieces are "x =", the token test built with " ", and then ";".
				string beforeText = (match.Groups["1"].Success ? match.Groups["1"].Value : null);
				// Only terminals are looked up, so a braced name that matches only a non-terminal
				// or nothing at all fails here.
				if (context.Terminals.GetProduction(ruleName) == null) throw new InvalidGrammarException(string.Format(SyntaxEditorResources.GetString("RuleNotFoundFormat"), ruleName));
				code = code.Substring(0, match.Index) +
					BuildRuleCode(context, new GrammarSymbol(-1, GrammarNodeType.Terminal, context.Terminals.GetProduction(ruleName)), null, null, null, beforeText) +
					match.Groups[2].Value + code.Substring(match.Index + match.Length);
			}
			// Expanded text is trimmed so that callers can put it straight after "if (" or "while
			// (" without stray whitespace.
			return code.Trim();
		}

		/// <summary>
		/// Generates the code for a <see cref="GrammarSymbol"/>.
		/// </summary>
		/// <param name="code">The <see cref="StringBuilder"/> that receives the generated code.</param>
		/// <param name="indent">The current indentation level.</param>
		/// <param name="context">The <see cref="GrammarDefinition"/> containing information about the current generation.</param>
		/// <param name="rule">The <see cref="Production"/> being processed.</param>
		/// <param name="node">The <see cref="GrammarSymbol"/> for which to generate code.</param>
		/// <param name="stateStack">The state stack at this point.</param>
		private void AppendGrammarNode(StringBuilder code, ref int indent, GrammarDefinition context, Production rule, GrammarSymbol node, Stack stateStack) {
			switch ((GrammarNodeType)node.nodeType) {
				case GrammarNodeType.Alternates: {
					// The alternates become an if / else-if chain over the children. Each child's
					// test comes from BuildRuleCode, and the chain ends with an else that throws
					// UnexpectedTokenException on the next token.
					bool isVisualBasic = (context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB);
					int count = 0;
					// One table is shared by all children of this alternation and is passed to
					// each BuildRuleCode call.
					Hashtable alreadySeen = new Hashtable();
					foreach (GrammarSymbol child in node.childNodes) {
						code.Append(new string('\t', indent));
						// From the second child on, "Else" is joined to "If " to form VB's
						// "ElseIf", and "else " is joined to "if (" to form C#'s "else if (".
						if (count++ > 0) code.Append(isVisualBasic ? "Else" : "else ");
						code.Append(isVisualBasic ? "If " : "if (");
						// Every push onto the state stack is paired with a pop, so the stack depth
						// always matches how deep the walk currently is.
						stateStack.Push(DescribeNode(node, false));
						code.Append(BuildRuleCode(context, child, rule, alreadySeen, stateStack, null));
						stateStack.Pop();
						code.Append((isVisualBasic ? " Then" : ") {") + Environment.NewLine);
						indent++;
						stateStack.Push(DescribeNode(node, false));
						AppendGrammarNode(code, ref indent, context, rule, child, stateStack);
						stateStack.Pop();
						indent--;
						if (!isVisualBasic) code.Append(new string('\t', indent) + "}" + Environment.NewLine);
					}
					code.Append(new string('\t', indent) + (isVisualBasic ? "Else" : "else") + Environment.NewLine);
					code.Append(new string('\t', indent + 1) + (isVisualBasic ? "Throw New UnexpectedTokenException(lexer.Peek())" : "throw new UnexpectedTokenException(lexer.Peek())") + Environment.NewLine);
					// VB closes the whole chain with a single End If. C# closes each branch with
					// its own brace, written inside the loop.
					if (isVisualBasic) code.Append(new string('\t', indent) + "End If" + Environment.NewLine);
					break;
				}
				case GrammarNodeType.InlineCode: {
					string[] parts = LineTerminatorHelper.GetLines(node.name);
					foreach (string part in parts)
						code.Append(new string('\t', indent) + (context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB ? "" : "") + part.Trim() + Environment.NewLine);
					break;
				}
				case GrammarNodeType.List: {
					foreach (GrammarSymbol child in node.childNodes) {
						stateStack.Push(DescribeNode(node, false));
						AppendGrammarNode(code, ref indent, context, rule, child, stateStack);
						stateStack.Pop();
					}
					break;
				}
				case GrammarNodeType.Loop: {
					bool isVisualBasic = (context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB);
					code.Append(new string('\t', indent) + (isVisualBasic ? "While " : "while ("));
					// A loop condition written in the grammar is used after its braced names are
					// expanded. Otherwise the condition is built from the loop node itself.
					if (node.name != null)
						code.Append(ExpandReferences(context, node.name));
					else
						code.Append(BuildRuleCode(context, node, null, null, null, null));
					code.Append((isVisualBasic ? "" : ") {") + Environment.NewLine);

					foreach (GrammarSymbol child in node.childNodes) {
						indent++;
						stateStack.Push(DescribeNode(node, false));
						AppendGrammarNode(code, ref indent, context, rule, child, stateStack);
						stateStack.Pop();
						indent--;
					}

					code.Append(new string('\t', indent) + (isVisualBasic ? "End While" : "}") + Environment.NewLine);
					break;
				}
				case GrammarNodeType.Optional: {
					bool isVisualBasic = (context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB);
					code.Append(new string('\t', indent) + (isVisualBasic ? "If " : "if ("));
					// The optional block follows the same rule as Loop: an explicit condition is
					// expanded, and otherwise BuildRuleCode builds the test from the node.
					if (node.name != null)
						code.Append(ExpandReferences(context, node.name));
					else
						code.Append(BuildRuleCode(context, node, null, null, null, null));
					code.Append((isVisualBasic ? " Then" : ") {") + Environment.NewLine);

					foreach (GrammarSymbol child in node.childNodes) {
						indent++;
						stateStack.Push(DescribeNode(node, false));
						AppendGrammarNode(code, ref indent, context, rule, child, stateStack);
						stateStack.Pop();
						indent--;
					}

					if (isVisualBasic) code.Append(new string('\t', indent) + "End If" + Environment.NewLine);
					else code.Append(new string('\t', indent) + "}" + Environment.NewLine);
					break;
				}
				case GrammarNodeType.Sequence: {
					foreach (GrammarSymbol child in node.childNodes) {
						stateStack.Push(DescribeNode(node, false));
						AppendGrammarNode(code, ref indent, context, rule, child, stateStack);
						stateStack.Pop();
					}
					break;
				}
				case GrammarNodeType.CodeBlock: {
					code.Append(IndentLines(context, ref indent, ExpandReferences(context, node.name)));
					return;
				}
				case GrammarNodeType.NonTerminal:
				case GrammarNodeType.Terminal: {
					// A null PreInlineCode counts as having pre-code, so only an empty string
					// turns it off. A null PostInlineCode and an empty one both turn post-code
					// off.
					bool hasPreInlineCode = ((node.PreInlineCode == null) || (node.PreInlineCode.Length > 0));
					bool hasPostInlineCode = ((node.PostInlineCode != null) && (node.PostInlineCode.Length > 0));
					code.Append(new string('\t', indent));
					if (hasPreInlineCode) code.Append(context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB ? "" : "");
					else if (hasPostInlineCode) code.Append(context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB ? "" : "");
					// A terminal is written as an assignment to "_<Identifier>Expecting", using
					// the expanded name text or nothing. A non-terminal is written as a call to
					// "_<synPrefix><Identifier>()".
					if ((node.nodeType == (int)GrammarNodeType.Terminal)) code.Append(string.Format((context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB ? "" : "") + "_{0}Expecting = {1}", node.typedReference.Identifier, (node.name != null ? ExpandReferences(context, node.name) : String.Empty)));
					else code.Append(string.Format((context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB ? "" : "") + "_{0}{1}()", context.synPrefix, node.typedReference.Identifier));
					if (hasPreInlineCode) {
						// When there is no pre-code, the statement is ended and a throw on the
						// next token is written one level deeper. In VB an End If is added here
						// only if no post-code follows.
						if (node.PreInlineCode == null) {
							code.Append((context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB ? "" : ";") + Environment.NewLine);
							code.Append(new string('\t', indent + 1) + (context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB ? "Throw New UnexpectedTokenException(lexer.Peek())" : "throw new UnexpectedTokenException(lexer.Peek())") + Environment.NewLine);
							if (context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB && !hasPostInlineCode) code.Append(new string('\t', indent) + "End If" + Environment.NewLine);
						}
						else {
							code.Append((context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB ? "" : ") {") + Environment.NewLine);
							indent++;
							code.Append(IndentLines(context, ref indent, ExpandReferences(context, node.PreInlineCode)));
							indent--;
							if (context.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) code.Append(new string('\t', indent) + "}" + Environment.NewLine);
							else if (!hasPostInlineCode) code.Append(new string('\t', indent) + "End If" + Environment.NewLine);
						}
					}
					if (hasPostInlineCode) {
						// After pre-code, post-code goes in the else branch. Without pre-code, it
						// opens its own block straight after the statement.
						if (hasPreInlineCode) code.Append(new string('\t', indent) + (context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB ? "Else" : "else {") + Environment.NewLine);
						else code.Append((context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB ? "" : ") {") + Environment.NewLine);
						indent++;
						code.Append(IndentLines(context, ref indent, ExpandReferences(context, node.PostInlineCode)));
						indent--;
						if (context.OutputLanguage != RecursiveDescentSemanticParserGeneratorOutputLanguage.VB) code.Append(new string('\t', indent) + "}" + Environment.NewLine);
						else code.Append(new string('\t', indent) + "End If" + Environment.NewLine);
					}
					// With neither kind of inline code, the statement is simply terminated, with
					// ";" in C# and nothing in VB.
					if (!hasPreInlineCode && !hasPostInlineCode) {
						code.Append((context.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB ? String.Empty : ";") + Environment.NewLine);
					}
					break;
				}
				default:
					// Any other node type stops generation, and the error is reported against the
					// rule and the line where the node was defined.
					throw new InvalidGrammarException(rule.Identifier, node.definedLine, string.Format(SyntaxEditorResources.GetString("CantGenerateNodeFormat"), rule.Identifier));
			}
		}
	}
}
