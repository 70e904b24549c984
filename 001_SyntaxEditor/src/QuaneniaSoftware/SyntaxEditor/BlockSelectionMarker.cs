using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Marks text on the clipboard or in a drag as coming from a block selection.
	/// </summary>
	[Serializable]
	internal class BlockSelectionMarker {
		private bool isBlockSelection;

		/// <summary>
		/// Initializes a new instance of the <c>BlockSelectionMarker</c> class.
		/// </summary>
		/// <param name="isFullLine">Whether the text is one or more whole lines.</param>
		/// <param name="isBlockSelection">Whether the text comes from a block selection.</param>
		internal BlockSelectionMarker(bool isFullLine, bool isBlockSelection) {
			this.isBlockSelection = isBlockSelection;
		}

		/// <summary>
		/// Gets whether the text comes from a block selection.
		/// </summary>
		internal bool IsBlockSelection {
			get { return isBlockSelection; }
		}
	}
}
