using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the IncrementalSearch event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public delegate void IncrementalSearchEventHandler(object sender, IncrementalSearchEventArgs e);

	/// <summary>
	/// Provides data for the IncrementalSearch event of a <see cref="SyntaxEditor"/>, raised when an incremental search
	/// starts, searches and ends.
	/// </summary>
	public class IncrementalSearchEventArgs : EventArgs {
		private bool active;
		private bool reverse;
		private string findText;
		private bool found;

		/// <summary>
		/// Initializes a new instance of the <c>IncrementalSearchEventArgs</c> class.
		/// </summary>
		/// <param name="active">Whether the search goes on.</param>
		/// <param name="reverse">Whether the search goes backwards.</param>
		/// <param name="findText">The text searched for.</param>
		/// <param name="found">Whether the text was found.</param>
		public IncrementalSearchEventArgs(bool active, bool reverse, string findText, bool found) {
			this.active = active;
			this.reverse = reverse;
			this.findText = findText;
			this.found = found;
		}

		/// <summary>
		/// Gets whether the search goes on; <c>false</c> when it has ended.
		/// </summary>
		public bool Active {
			get { return active; }
		}

		/// <summary>
		/// Gets whether the search goes backwards.
		/// </summary>
		public bool Reverse {
			get { return reverse; }
		}

		/// <summary>
		/// Gets the text searched for.
		/// </summary>
		public string FindText {
			get { return findText; }
		}

		/// <summary>
		/// Gets whether the text was found; an empty text counts as found.
		/// </summary>
		public bool Found {
			get { return found; }
		}
	}
}
