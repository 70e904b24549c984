namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the member that receives the result of a semantic parse.
	/// </summary>
	public interface ISemanticParseDataTarget {

		/// <summary>
		/// Called on the thread of the <see cref="SemanticParserService"/> when the parse of a request is complete.
		/// </summary>
		/// <param name="request">The request, with its <see cref="SemanticParserServiceRequest.SemanticParseData"/>.</param>
		void NotifySemanticParseComplete(SemanticParserServiceRequest request);

	}
}
