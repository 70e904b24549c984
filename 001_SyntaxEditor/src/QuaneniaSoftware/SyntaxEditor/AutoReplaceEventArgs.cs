using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the AutoReplacePerforming and AutoReplacePerformed events of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public delegate void AutoReplaceEventHandler(object sender, AutoReplaceEventArgs e);

	/// <summary>
	/// Provides data for the AutoReplacePerforming and AutoReplacePerformed events of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public class AutoReplaceEventArgs : EventArgs {
		private int offset;
		private int length;
		private AutoReplaceEntry autoReplaceEntry;
		private bool cancelKeyPress;

		/// <summary>
		/// Initializes a new instance of the <c>AutoReplaceEventArgs</c> class.
		/// </summary>
		/// <param name="offset">The offset of the text to replace.</param>
		/// <param name="length">The length of the text to replace.</param>
		/// <param name="autoReplaceEntry">The <see cref="AutoReplaceEntry"/> that matched.</param>
		public AutoReplaceEventArgs(int offset, int length, AutoReplaceEntry autoReplaceEntry) {
			this.offset = offset;
			this.length = length;
			this.autoReplaceEntry = autoReplaceEntry;
		}

		/// <summary>
		/// Gets the offset of the text to replace.
		/// </summary>
		public int Offset {
			get { return offset; }
		}

		/// <summary>
		/// Gets the length of the text to replace.
		/// </summary>
		public int Length {
			get { return length; }
		}

		/// <summary>
		/// Gets the <see cref="AutoReplaceEntry"/> that matched.
		/// </summary>
		public AutoReplaceEntry AutoReplaceEntry {
			get { return autoReplaceEntry; }
		}

		/// <summary>
		/// Gets or sets whether the key that triggered the replacement is dropped.
		/// </summary>
		public bool CancelKeyPress {
			get { return cancelKeyPress; }
			set { cancelKeyPress = value; }
		}
	}
}
