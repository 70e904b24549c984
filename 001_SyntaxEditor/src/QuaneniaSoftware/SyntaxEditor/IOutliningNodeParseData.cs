namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the members that describe how an outlining node is shown.
	/// </summary>
	public interface IOutliningNodeParseData {

		/// <summary>Gets whether the node shows an indicator in the selection margin.</summary>
		bool IndicatorVisible { get; }

		/// <summary>Gets whether the node marks a transition to a nested language.</summary>
		bool IsLanguageTransition { get; }

	}
}
