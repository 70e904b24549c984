using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Represents a node of the grammar tree of a production, or a step of a production.
	/// </summary>
	internal class GrammarSymbol {

		/// <summary>
		/// The line on which the node is defined; <c>-1</c> if unknown.
		/// </summary>
		public int definedLine;

		/// <summary>
		/// The node kind, one of the <see cref="GrammarNodeType"/> values or a step kind.
		/// </summary>
		public int nodeType;

		/// <summary>
		/// The text of the node: the code of a code node, the text of inline code, or the name given by a step.
		/// </summary>
		public string name;

		/// <summary>
		/// The production or terminal that a reference node refers to.
		/// </summary>
		public Production typedReference;

		/// <summary>
		/// The child nodes.
		/// </summary>
		public IList childNodes = new ArrayList();

		/// <summary>
		/// The code written when a terminal or non-terminal does not match; <c>null</c> throws an exception instead.
		/// </summary>
		public string PreInlineCode;

		/// <summary>
		/// The code written when a terminal or non-terminal matches.
		/// </summary>
		public string PostInlineCode;

		/// <summary>
		/// Initializes a new instance of the <see cref="GrammarSymbol"/> class without text.
		/// </summary>
		/// <param name="line">The line on which the node is defined.</param>
		/// <param name="kind">The node kind.</param>
		public GrammarSymbol(int line, int kind) : this(line, kind, null) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="GrammarSymbol"/> class.
		/// </summary>
		/// <param name="line">The line on which the node is defined.</param>
		/// <param name="kind">The node kind.</param>
		/// <param name="name">The text of the node.</param>
		public GrammarSymbol(int line, int kind, string name) {
			definedLine = line;
			nodeType = kind;
			this.name = name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GrammarSymbol"/> class that refers to a production or terminal.
		/// </summary>
		/// <param name="line">The line on which the node is defined.</param>
		/// <param name="type">The node type.</param>
		/// <param name="reference">The production or terminal referred to.</param>
		public GrammarSymbol(int line, GrammarNodeType type, Production reference) : this(line, (int)type, null) {
			typedReference = reference;
		}

		/// <summary>
		/// Returns whether the node is passed over when first sets are determined, since it matches no token.
		/// </summary>
		/// <returns><c>true</c> for code and inline code nodes.</returns>
		public bool isOptional() {
			return (nodeType == (int)GrammarNodeType.CodeBlock) || (nodeType == (int)GrammarNodeType.InlineCode);
		}

		/// <summary>
		/// Returns whether the node is left out when the terminal names that start a node are collected.
		/// </summary>
		/// <returns><c>true</c> for an empty list.</returns>
		public bool isExcluded() {
			return (nodeType == (int)GrammarNodeType.List);
		}

		/// <summary>
		/// Returns whether the node can match without consuming a token.
		/// </summary>
		/// <returns><c>true</c> if the node can match the empty input.</returns>
		public bool isNullable() {
			switch ((GrammarNodeType)nodeType) {
				case GrammarNodeType.Terminal:
					return false;
				case GrammarNodeType.NonTerminal:
					return typedReference.ReferenceSet[0];
				case GrammarNodeType.Sequence:
					foreach (GrammarSymbol child in childNodes) {
						if (!child.isOptional() && !child.isNullable())
							return false;
					}
					return true;
				case GrammarNodeType.Alternates:
					foreach (GrammarSymbol child in childNodes) {
						if (!child.isOptional() && child.isNullable())
							return true;
					}
					return false;
				default:
					return true;
			}
		}
	}
}
