using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Represents a production of a grammar, or a terminal that first sets refer to.
	/// </summary>
	internal class Production {

		/// <summary>
		/// The entry at index 0 of the terminals; bit 0 of a first set tells whether the node can be empty.
		/// </summary>
		public static readonly Production Empty = new Production((int)GrammarNodeType.List, string.Empty);

		private int kind;

		/// <summary>
		/// The steps of the production, and after the first sets are determined, the terminal names that start it.
		/// </summary>
		public ArrayList followNodes = new ArrayList();

		/// <summary>
		/// Initializes a new instance of the <see cref="Production"/> class.
		/// </summary>
		/// <param name="kind">The node kind that refers to it: non-terminal for a production, terminal for a token ID.</param>
		/// <param name="id">The ID of the production or token.</param>
		public Production(int kind, string id) {
			this.kind = kind;
			Identifier = id;
		}

		/// <summary>
		/// Gets the ID of the production or token.
		/// </summary>
		public string Identifier { get; }

		/// <summary>
		/// Gets or sets the parameter list of the parser method.
		/// </summary>
		public string Parameters { get; set; }

		/// <summary>
		/// Gets or sets the grammar tree built from the implementation code.
		/// </summary>
		public GrammarSymbol ImplementationCode { get; set; }

		/// <summary>
		/// Gets or sets the first set, indexed like the terminals of the grammar.
		/// </summary>
		public BitArray ReferenceSet { get; set; }
	}
}
