#region Imports


#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the base of the languages whose lexical states and scopes can be merged with those of other languages,
	/// and that are lexed by the <see cref="LexicalRangeParser"/>.
	/// </summary>
	public abstract class MergableSyntaxLanguage : SyntaxLanguage {

		/// <summary>
		/// Initializes a new instance of the <c>MergableSyntaxLanguage</c> class.
		/// </summary>
		/// <param name="key">The key of the language.</param>
		protected MergableSyntaxLanguage(string key) : base(key) {}

		/// <summary>
		/// Creates a token of zero length that ends the document.
		/// </summary>
		/// <param name="startOffset">The end offset of the document.</param>
		/// <param name="lexicalState">The lexical state at the end of the document.</param>
		/// <returns>The token.</returns>
		public abstract IToken CreateDocumentEndToken(int startOffset, ILexicalState lexicalState);

		/// <summary>
		/// Creates a token.
		/// </summary>
		/// <param name="startOffset">The start offset of the token.</param>
		/// <param name="length">The length of the token.</param>
		/// <param name="lexicalParseFlags">The flags of the token.</param>
		/// <param name="parentToken">The token that started the scope the token is in, if any.</param>
		/// <param name="lexicalParseData">The data of the match that produced the token.</param>
		/// <returns>The token.</returns>
		public abstract IToken CreateToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData);

		/// <summary>Gets the lexical state in which lexing starts.</summary>
		public abstract ILexicalState DefaultLexicalState { get; }

		/// <summary>Gets the lexical parser that finds the tokens of the language.</summary>
		public abstract IMergableLexicalParser MergableLexicalParser { get; }

		/// <summary>
		/// Outlines the document from its semantic parse data: a node for each collapsible AST node, nested as the AST nodes are.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parseTextRange">The range that was parsed.</param>
		/// <returns>The range of the document whose outlining changed.</returns>
		public override TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange) {
			document.Outlining.Clear();
			IAstNode rootNode = document.SemanticParseData as IAstNode;
			if (rootNode == null)
				return TextRange.Deleted;
			this.AddOutliningNodes(document.Outlining.RootNode, rootNode);
			return new TextRange(0, document.Length);
		}

		private void AddOutliningNodes(OutliningNode parentNode, IAstNode astNode) {
			for (int index = 0; index < astNode.ChildNodeCount; index++) {
				IAstNode childNode = astNode.ChildNodes[index];
				ICollapsibleNode collapsibleNode = childNode as ICollapsibleNode;
				OutliningNode node = parentNode;
				if ((collapsibleNode != null) && collapsibleNode.IsCollapsible) {
					node = new OutliningNode(new TextRange(collapsibleNode.StartOffset, collapsibleNode.EndOffset));
					parentNode.Add(node);
				}
				this.AddOutliningNodes(node, childNode);
			}
		}

		/// <summary>
		/// Lexes the whole lines around a range of a document, with the <see cref="LexicalRangeParser"/>.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parseTextRange">The range whose text changed.</param>
		/// <param name="target">The target that receives the tokens.</param>
		/// <returns>The range whose tokens changed.</returns>
		public override TextRange PerformLexicalParse(Document document, TextRange parseTextRange, ILexicalParseTarget target) {
			return new LexicalRangeParser().ParseRange(document, parseTextRange, 0, 0, target);
		}

	}
}
