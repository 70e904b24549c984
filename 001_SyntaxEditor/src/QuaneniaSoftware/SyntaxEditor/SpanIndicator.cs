namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the base of the indicators that mark a range of text on a <see cref="SpanIndicatorLayer"/>.
	/// </summary>
	public abstract class SpanIndicator : Indicator {

		private SpanIndicatorLayer layer;
		private TextRange textRange = TextRange.Deleted;

		/// <summary>
		/// Initializes a new instance of the <c>SpanIndicator</c> class.
		/// </summary>
		/// <param name="name">The name of the indicator.</param>
		protected SpanIndicator(string name) : base(name) {}

		/// <summary>
		/// Applies the adornments of the indicator, such as underlines, to the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver"/>.</param>
		protected internal virtual void ApplyHighlightingStyleAdornments(HighlightingStyleResolver resolver) {}

		/// <summary>
		/// Applies the colors of the indicator to the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver"/>.</param>
		protected internal virtual void ApplyHighlightingStyleColors(HighlightingStyleResolver resolver) {}

		/// <summary>
		/// Applies the font changes of the indicator to the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver"/>.</param>
		protected internal virtual void ApplyHighlightingStyleFont(HighlightingStyleResolver resolver) {}

		/// <summary>Gets the layer that holds the indicator, or <c>null</c>.</summary>
		public SpanIndicatorLayer Layer {
			get => layer;
			internal set => layer = value;
		}

		/// <summary>Gets the range of text that the indicator marks.</summary>
		public TextRange TextRange {
			get => textRange;
			internal set => textRange = value;
		}

	}
}
