#region Imports

using System;
using System.Collections.Generic;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a layer of span indicators, kept in order of their start offsets.
	/// </summary>
	public class SpanIndicatorLayer {

		/// <summary>
		/// The key of the layer whose indicators mark read-only text.
		/// </summary>
		public const string ReadOnlyRegion = "ReadOnlyRegion";

		private string key;
		private int priority;
		private Document document;
		private List<SpanIndicator> indicators = new List<SpanIndicator>();

		/// <summary>
		/// Initializes a new instance of the <c>SpanIndicatorLayer</c> class.
		/// </summary>
		/// <param name="key">The key of the layer.</param>
		/// <param name="priority">The display priority of the layer; higher layers are drawn over lower ones.</param>
		public SpanIndicatorLayer(string key, int priority) {
			this.key = key;
			this.priority = priority;
		}

		/// <summary>
		/// Adds an indicator that marks a range of text and raises <see cref="QuaneniaSoftware.SyntaxEditor.Document.IndicatorAdded"/>.
		/// </summary>
		/// <param name="indicator">The indicator to add.</param>
		/// <param name="textRange">The range of text to mark.</param>
		public void Add(SpanIndicator indicator, TextRange textRange) {
			indicator.TextRange = textRange.NormalizedTextRange;
			indicator.Layer = this;
			indicators.Insert(this.GetInsertionIndex(indicator.TextRange.StartOffset), indicator);
			if (document != null)
				document.OnIndicatorAdded(new IndicatorEventArgs(indicator));
		}

		/// <summary>
		/// Removes all indicators.
		/// </summary>
		public void Clear() {
			for (int i = indicators.Count - 1; i >= 0; i--)
				this.RemoveAt(i);
		}

		/// <summary>Gets the number of indicators.</summary>
		public int Count => indicators.Count;

		/// <summary>Gets the document that holds the layer, or <c>null</c>.</summary>
		public Document Document {
			get => document;
			internal set => document = value;
		}

		/// <summary>
		/// Returns the index of the indicator whose range contains the offset, both ends included.
		/// </summary>
		/// <param name="offset">The text offset.</param>
		/// <returns>The index of the indicator; otherwise, the bitwise complement of the index of the first indicator after the offset.</returns>
		public int FindIntersectIndexByTextOffset(int offset) {
			int index = this.GetInsertionIndex(offset);
			if ((index > 0) && (indicators[index - 1].TextRange.EndOffset >= offset))
				return index - 1;
			return ~index;
		}

		/// <summary>
		/// Returns the index of the last indicator that starts at or before the offset.
		/// </summary>
		/// <param name="offset">The text offset.</param>
		/// <returns>The index of the indicator; otherwise, the bitwise complement of 0.</returns>
		public int GetPreviousIndicatorIndex(int offset) {
			int index = this.GetInsertionIndex(offset);
			return (index > 0) ? index - 1 : ~0;
		}

		/// <summary>Gets the indicator at the specified index.</summary>
		public SpanIndicator this[int index] => indicators[index];

		/// <summary>Gets the key of the layer.</summary>
		public string Key => key;

		/// <summary>
		/// Determines whether any indicator of the layer overlaps the range.
		/// </summary>
		/// <param name="textRange">The range to check.</param>
		/// <returns><c>true</c> if an indicator overlaps the range; otherwise, <c>false</c>.</returns>
		public bool OverlapsWith(TextRange textRange) {
			foreach (SpanIndicator indicator in indicators) {
				if (indicator.TextRange.OverlapsWith(textRange))
					return true;
			}
			return false;
		}

		/// <summary>Gets the display priority of the layer.</summary>
		public int Priority => priority;

		/// <summary>
		/// Removes the indicator at the specified index and raises <see cref="QuaneniaSoftware.SyntaxEditor.Document.IndicatorRemoved"/>.
		/// </summary>
		/// <param name="index">The index of the indicator to remove.</param>
		public void RemoveAt(int index) {
			SpanIndicator indicator = indicators[index];
			indicators.RemoveAt(index);
			indicator.Layer = null;
			if (document != null)
				document.OnIndicatorRemoved(new IndicatorEventArgs(indicator));
		}

		/// <summary>
		/// Moves the indicators with a modification: text inserted at either end of an indicator stays outside it,
		/// and an indicator whose text is deleted is removed.
		/// </summary>
		/// <param name="modification">The modification that was applied.</param>
		internal void ApplyModification(DocumentModification modification) {
			for (int i = indicators.Count - 1; i >= 0; i--) {
				TextRange range = indicators[i].TextRange;
				if (range.EndOffset < modification.StartOffset)
					continue;
				int start = modification.MoveOffset(range.StartOffset, false);
				int end = Math.Max(start, modification.MoveOffset(range.EndOffset, true));
				indicators[i].TextRange = new TextRange(start, end);
				if ((end == start) && (range.EndOffset > range.StartOffset))
					this.RemoveAt(i);
				else if ((end - start != range.EndOffset - range.StartOffset) && (document != null))
					document.OnIndicatorResized(new IndicatorEventArgs(indicators[i]));
			}
		}

		private int GetInsertionIndex(int offset) {
			int low = 0, high = indicators.Count;
			while (low < high) {
				int middle = (low + high) / 2;
				if (indicators[middle].TextRange.StartOffset <= offset)
					low = middle + 1;
				else
					high = middle;
			}
			return low;
		}

	}
}
