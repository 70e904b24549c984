namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Indicates when a language performs automatic outlining.
	/// </summary>
	public enum AutomaticOutliningBehavior {

		/// <summary>The language performs no automatic outlining.</summary>
		None,
		/// <summary>Outlining follows each request for a semantic parse.</summary>
		PostSemanticParse,
		/// <summary>Outlining follows each change of the semantic parse data.</summary>
		SemanticParseDataChange

	}
}
