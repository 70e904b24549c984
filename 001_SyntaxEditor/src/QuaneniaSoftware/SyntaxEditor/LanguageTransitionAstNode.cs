namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>Represents an <see cref="IAstNode"/> for a language transition.</summary>
	public sealed class LanguageTransitionAstNode : AstNodeBase, ICollapsibleNode {

		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageTransitionAstNode"/> class.
		/// </summary>
		/// <param name="textRange">The <see cref="TextRange"/>.</param>
		public LanguageTransitionAstNode(TextRange textRange) : base(textRange) { }

		// Explicit interface implementations for ICollapsibleNode

		int ICollapsibleNode.EndOffset { get { return this.EndOffset; } }
		bool ICollapsibleNode.IsCollapsible { get { return (this.EndOffset > this.StartOffset); } }
		int ICollapsibleNode.StartOffset { get { return this.StartOffset; } }

		// Explicit interface implementations for IOutliningNodeParseData

		bool IOutliningNodeParseData.IndicatorVisible { get { return true; } }
		bool IOutliningNodeParseData.IsLanguageTransition { get { return true; } }


		/// <summary>Gets the context ID for the language.</summary>
		/// <value>An <see cref="int"/> that identifies the semantic context of the language.</value>
		/// <remarks>When implementing a compound syntax language, the context ID uniquely identifies the language when more than one language exists in the document.  The context ID is stored on each AST node created and is used to extract the node for manipulation.</remarks>
		/// <seealso cref="AstNodeBase.ContextIDBase"/>
		public override int ContextID {
			get { return AstNodeBase.LanguageTransitionContextID; }
			set { }
		}

		/// <summary>Gets a value to display for the node.</summary>
		/// <value>The value to display for the node.</value>
		public override string DisplayText {
			get { return ""; }
		}

	}

}
