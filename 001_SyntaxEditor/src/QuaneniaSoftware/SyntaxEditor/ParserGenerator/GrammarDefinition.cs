using System.Collections;
using System.Collections.Specialized;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Holds a grammar read from grammar XML, and the tables built while its parser is generated.
	/// </summary>
	internal class GrammarDefinition {

		/// <summary>
		/// The prefix written before token names in conditions; nothing in the grammar sets it.
		/// </summary>
		public string synPrefix;

		/// <summary>
		/// Gets or sets the language of the generated code.
		/// </summary>
		public RecursiveDescentSemanticParserGeneratorOutputLanguage OutputLanguage { get; set; }

		/// <summary>
		/// Gets or sets the name of the token ID class.
		/// </summary>
		public string SemanticParserBaseClass { get; set; }

		/// <summary>
		/// Gets or sets the name of the lexical state ID class.
		/// </summary>
		public string SemanticParserClass { get; set; }

		/// <summary>
		/// Gets the token IDs, in the order of their values.
		/// </summary>
		public StringCollection TokenIDs { get; } = new StringCollection();

		/// <summary>
		/// Gets the lexical states, in the order of their values.
		/// </summary>
		public StringCollection LexicalStates { get; } = new StringCollection();

		/// <summary>
		/// Gets the productions.
		/// </summary>
		public ProductionList Productions { get; } = new ProductionList();

		/// <summary>
		/// Gets the terminals that the productions use; the bits of a first set are indexed like this list.
		/// </summary>
		public ProductionList Terminals { get; } = new ProductionList();

		/// <summary>
		/// Gets the first sets that the generated conditions test, as <see cref="BitArray"/> objects.
		/// </summary>
		public ArrayList FirstSetList { get; } = new ArrayList();

		/// <summary>
		/// Returns the index of the specified first set in <see cref="FirstSetList"/>, adding it if it is not there yet.
		/// </summary>
		/// <param name="bits">The first set.</param>
		/// <returns>The index of the first set.</returns>
		public int getConditionalIndex(BitArray bits) {
			for (int i = 0; i < FirstSetList.Count; i++) {
				BitArray firstSet = (BitArray)FirstSetList[i];
				int j = 0;
				while ((j < bits.Count) && (firstSet[j] == bits[j]))
					j++;
				if (j == bits.Count)
					return i;
			}
			return FirstSetList.Add(bits);
		}
	}
}
