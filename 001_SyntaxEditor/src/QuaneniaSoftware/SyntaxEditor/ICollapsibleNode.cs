namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the members of a node that automatic outlining can collapse.
	/// </summary>
	public interface ICollapsibleNode : IOutliningNodeParseData {

		/// <summary>Gets the end offset of the node.</summary>
		int EndOffset { get; }

		/// <summary>Gets whether the node can be collapsed.</summary>
		bool IsCollapsible { get; }

		/// <summary>Gets the start offset of the node.</summary>
		int StartOffset { get; }

	}
}
