namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Builds the grammar tree of a production from the expression in its implementation code.
	/// </summary>
	/// <remarks>
	/// The expression is made of:
	/// <list type="bullet">
	/// <item><description><c>Name</c>: the ID of a production (a non-terminal) or a token ID (a terminal).</description></item>
	/// <item><description><c>a b</c>: a sequence; <c>a | b</c>: alternatives; <c>( a )</c>: a group.
	/// An alternative with nothing in it matches the empty input.</description></item>
	/// <item><description><c>[ a ]</c>: an optional part; <c>{ a }</c>: a part matched zero or more times.</description></item>
	/// <item><description><c>&lt;% code %&gt;</c>: a code block, in which <c>{TokenID}</c> stands for the test of that token.
	/// As an alternative, the code is also its condition.</description></item>
	/// <item><description><c>"text"</c>: text written into the parser as it is.</description></item>
	/// </list>
	/// </remarks>
	internal class ExpressionBuilder {

		private string productionId;
		private GrammarDefinition grammar;
		private string text;
		private int offset;

		/// <summary>
		/// Builds the grammar tree of a production, adding the token IDs of the grammar to its terminals.
		/// </summary>
		/// <param name="productionId">The ID of the production.</param>
		/// <param name="grammar">The grammar definition.</param>
		/// <param name="text">The implementation code of the production.</param>
		/// <returns>The root node of the grammar tree.</returns>
		/// <exception cref="InvalidGrammarException">The expression is not valid or refers to an unknown name.</exception>
		public GrammarSymbol GenerateCode(string productionId, GrammarDefinition grammar, string text) {
			this.productionId = productionId;
			this.grammar = grammar;
			this.text = text;
			offset = 0;
			// The token IDs are the terminals, after the empty entry
			foreach (string tokenId in grammar.TokenIDs) {
				if (!grammar.Terminals.Contains(tokenId))
					grammar.Terminals.Add(new Production((int)GrammarNodeType.Terminal, tokenId));
			}
			GrammarSymbol node = ParseAlternates();
			if (PeekCharacter() != '\0')
				throw CreateException("'" + text[offset] + "' was not expected.");
			return node;
		}

		/// <summary>
		/// Parses alternatives separated by <c>|</c>.
		/// </summary>
		/// <returns>The node of the alternatives, or the single alternative.</returns>
		private GrammarSymbol ParseAlternates() {
			int line = GetLine();
			GrammarSymbol node = ParseSequence();
			if (PeekCharacter() != '|')
				return node;
			GrammarSymbol alternates = new GrammarSymbol(line, (int)GrammarNodeType.Alternates);
			alternates.childNodes.Add(node);
			while (PeekCharacter() == '|') {
				offset++;
				alternates.childNodes.Add(ParseSequence());
			}
			return alternates;
		}

		/// <summary>
		/// Parses the items of a sequence, up to the end of its alternative.
		/// </summary>
		/// <returns>The node of the sequence, the single item, or an empty list.</returns>
		private GrammarSymbol ParseSequence() {
			GrammarSymbol sequence = new GrammarSymbol(GetLine(), (int)GrammarNodeType.Sequence);
			while ("|)]}\0".IndexOf(PeekCharacter()) == -1)
				sequence.childNodes.Add(ParseItem());
			if (sequence.childNodes.Count == 0)
				return new GrammarSymbol(sequence.definedLine, (int)GrammarNodeType.List, string.Empty);
			return (sequence.childNodes.Count == 1 ? (GrammarSymbol)sequence.childNodes[0] : sequence);
		}

		/// <summary>
		/// Parses one item of a sequence.
		/// </summary>
		/// <returns>The node of the item.</returns>
		private GrammarSymbol ParseItem() {
			int line = GetLine();
			char character = text[offset];
			int bracket = "([{".IndexOf(character);
			if (bracket != -1) {
				offset++;
				GrammarSymbol inner = ParseAlternates();
				if (PeekCharacter() != ")]}"[bracket])
					throw CreateException("'" + ")]}"[bracket] + "' was expected to close the '" + character + "' on line " + line + ".");
				offset++;
				if (bracket == 0)
					return inner;
				GrammarSymbol node = new GrammarSymbol(line, (int)(bracket == 1 ? GrammarNodeType.Optional : GrammarNodeType.Loop));
				node.childNodes.Add(inner);
				return node;
			}
			if ((character == '"') || (string.CompareOrdinal(text, offset, "<%", 0, 2) == 0)) {
				string end = (character == '"' ? "\"" : "%>");
				int start = offset + (character == '"' ? 1 : 2);
				int endOffset = text.IndexOf(end, start);
				if (endOffset == -1)
					throw CreateException("The text started on line " + line + " has no closing " + end + ".");
				offset = endOffset + end.Length;
				return new GrammarSymbol(line, (int)(character == '"' ? GrammarNodeType.InlineCode : GrammarNodeType.CodeBlock), text.Substring(start, endOffset - start));
			}
			if (!char.IsLetter(character) && (character != '_'))
				throw CreateException("'" + character + "' was not expected.");
			int nameStart = offset;
			while ((offset < text.Length) && (char.IsLetterOrDigit(text[offset]) || (text[offset] == '_')))
				offset++;
			string name = text.Substring(nameStart, offset - nameStart);
			Production production = grammar.Productions.GetProduction(name);
			if (production != null)
				return new GrammarSymbol(line, GrammarNodeType.NonTerminal, production);
			production = grammar.Terminals.GetProduction(name);
			if (production == null)
				throw CreateException("'" + name + "' is neither a production nor a token ID.");
			return new GrammarSymbol(line, GrammarNodeType.Terminal, production);
		}

		/// <summary>
		/// Skips white space and returns the next character.
		/// </summary>
		/// <returns>The next character; <c>'\0'</c> at the end of the text.</returns>
		private char PeekCharacter() {
			while ((offset < text.Length) && char.IsWhiteSpace(text[offset]))
				offset++;
			return (offset < text.Length ? text[offset] : '\0');
		}

		/// <summary>
		/// Returns the line of the current offset.
		/// </summary>
		/// <returns>The line number, starting at 1.</returns>
		private int GetLine() {
			int line = 1;
			for (int i = 0; i < offset; i++) {
				if (text[i] == '\n')
					line++;
			}
			return line;
		}

		/// <summary>
		/// Creates the exception for an error at the current offset.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <returns>The <see cref="InvalidGrammarException"/>.</returns>
		private InvalidGrammarException CreateException(string message) {
			int line = GetLine();
			return new InvalidGrammarException(productionId, line, string.Format("Production '{0}', line {1}: {2}", productionId, line, message));
		}
	}
}
