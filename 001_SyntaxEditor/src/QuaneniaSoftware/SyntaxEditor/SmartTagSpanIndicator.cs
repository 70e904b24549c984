using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Marks the range of text that a <see cref="SmartTag"/> is tracked over, with a solid underline.
	/// </summary>
	public class SmartTagSpanIndicator : SpanIndicator {
		private SmartTag smartTag;

		/// <summary>
		/// Initializes a new instance of the <see cref="SmartTagSpanIndicator"/> class.
		/// </summary>
		/// <param name="smartTag">The <see cref="SmartTag"/> that the indicator marks.</param>
		public SmartTagSpanIndicator(SmartTag smartTag) : base(DefaultName) {
			this.smartTag = smartTag;
		}

		/// <summary>
		/// Applies the underline of the indicator to the resolver.
		/// </summary>
		/// <param name="resolver">A <see cref="HighlightingStyleResolver"/>.</param>
		protected internal override void ApplyHighlightingStyleAdornments(HighlightingStyleResolver resolver) {
			resolver.ApplyUnderline(Color.Blue, HighlightingStyleLineStyle.Solid, HighlightingStyleLineWeight.Single);
		}

		/// <summary>
		/// Gets the default name of the indicator.
		/// </summary>
		public static string DefaultName {
			get { return "SmartTag"; }
		}

		/// <summary>
		/// Gets the <see cref="SmartTag"/> that the indicator marks.
		/// </summary>
		/// <value>A <see cref="SmartTag"/>.</value>
		public SmartTag SmartTag {
			get { return this.smartTag; }
		}
	}

}
