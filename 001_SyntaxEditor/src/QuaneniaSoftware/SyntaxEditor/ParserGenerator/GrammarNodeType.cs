namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Specifies the type of a <see cref="GrammarSymbol"/>; each value is the node kind that the generator uses for that type.
	/// </summary>
	internal enum GrammarNodeType {

		/// <summary>
		/// A reference to a terminal, which is a token ID.
		/// </summary>
		Terminal = 2,

		/// <summary>
		/// A reference to a production.
		/// </summary>
		NonTerminal = 3,

		/// <summary>
		/// Child nodes that are matched one after another.
		/// </summary>
		Sequence = 4,

		/// <summary>
		/// Child nodes of which one is matched.
		/// </summary>
		Alternates = 5,

		/// <summary>
		/// Child nodes that are matched once or not at all.
		/// </summary>
		Optional = 6,

		/// <summary>
		/// Child nodes that are matched zero or more times.
		/// </summary>
		Loop = 7,

		/// <summary>
		/// Text that is written into the parser as it is.
		/// </summary>
		InlineCode = 8,

		/// <summary>
		/// A block of code, whose token references are expanded; as an alternative, the code is its condition.
		/// </summary>
		CodeBlock = 13,

		/// <summary>
		/// A list of child nodes that can be empty; a node without children matches the empty input.
		/// </summary>
		List = 14

	}
}
