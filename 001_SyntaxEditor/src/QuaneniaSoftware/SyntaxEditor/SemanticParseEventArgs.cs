using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides data for semantic parse events.
	/// </summary>
	public class SemanticParseEventArgs : EventArgs {
		private SemanticParserServiceRequest request;

		/// <summary>Initializes a new instance of the <see cref="SemanticParseEventArgs"/> class.</summary>
		/// <param name="request">The <see cref="SemanticParserServiceRequest"/>.</param>
		public SemanticParseEventArgs(SemanticParserServiceRequest request) {
			this.request = request;
		}

		/// <summary>Gets the <see cref="SemanticParserServiceRequest"/>.</summary>
		/// <value>The <see cref="SemanticParserServiceRequest"/>.</value>
		public SemanticParserServiceRequest Request {
			get { return this.request; }
		}
	}

}
