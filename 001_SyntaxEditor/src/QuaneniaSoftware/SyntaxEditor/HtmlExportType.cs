namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Indicates the kind of HTML that an export produces.
	/// </summary>
	public enum HtmlExportType {

		/// <summary>A whole page whose style sheet has a class for each highlighting style.</summary>
		ClassBased,
		/// <summary>A whole page with the styles written inline.</summary>
		Inline,
		/// <summary>A fragment with the styles written inline.</summary>
		InlineFragment

	}
}
