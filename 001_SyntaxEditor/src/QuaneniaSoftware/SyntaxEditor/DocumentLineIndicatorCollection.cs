#region Imports

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the line indicators of a <see cref="Document"/>.
	/// </summary>
	public class DocumentLineIndicatorCollection : IEnumerable {

		private Document document;
		private List<LineIndicator> indicators = new List<LineIndicator>();

		/// <summary>
		/// Initializes a new instance of the <c>DocumentLineIndicatorCollection</c> class.
		/// </summary>
		/// <param name="document">The document that owns the indicators.</param>
		public DocumentLineIndicatorCollection(Document document) {
			this.document = document;
		}

		/// <summary>
		/// Adds a line indicator to a line and raises <see cref="Document.IndicatorAdded"/>.
		/// </summary>
		/// <param name="indicator">The indicator to add.</param>
		/// <param name="lineIndex">The index of the line to mark.</param>
		public void Add(LineIndicator indicator, int lineIndex) {
			DocumentLine line = document.Lines[lineIndex];
			if (line.lineIndicators == null)
				line.lineIndicators = new List<LineIndicator>();
			line.lineIndicators.Add(indicator);
			indicator.Line = line;
			indicators.Add(indicator);
			document.OnIndicatorAdded(new IndicatorEventArgs(indicator));
		}

		/// <summary>
		/// Removes all line indicators.
		/// </summary>
		public void Clear() {
			for (int i = indicators.Count - 1; i >= 0; i--)
				this.Remove(indicators[i]);
		}

		/// <summary>Gets the number of line indicators.</summary>
		public int Count => indicators.Count;

		/// <summary>
		/// Returns an enumerator over the line indicators.
		/// </summary>
		public IEnumerator GetEnumerator() => indicators.GetEnumerator();

		/// <summary>Gets the line indicator at the specified index.</summary>
		public LineIndicator this[int index] => indicators[index];

		/// <summary>
		/// Removes a line indicator and raises <see cref="Document.IndicatorRemoved"/>.
		/// </summary>
		/// <param name="indicator">The indicator to remove.</param>
		public void Remove(LineIndicator indicator) {
			if (!indicators.Remove(indicator))
				return;
			indicator.Line.lineIndicators.Remove(indicator);
			indicator.Line = null;
			document.OnIndicatorRemoved(new IndicatorEventArgs(indicator));
		}

	}
}
