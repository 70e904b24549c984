#region Imports

using System;
using System.Text;

#endregion

#region QuaneniaSoftware.SyntaxEditor.CharClass

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a set of characters.
	/// </summary>
	public class CharClass {

		private StringBuilder characters = new StringBuilder();

		/// <summary>
		/// Initializes a new instance of the <c>CharClass</c> class that is empty.
		/// </summary>
		public CharClass() {}

		/// <summary>
		/// Initializes a new instance of the <c>CharClass</c> class that holds one character.
		/// </summary>
		/// <param name="ch">The character to add.</param>
		public CharClass(char ch) {
			this.Add(ch);
		}

		/// <summary>
		/// Adds a character to the set.
		/// </summary>
		/// <param name="ch">The character to add.</param>
		public void Add(char ch) {
			if (!this.Contains(ch))
				characters.Append(ch);
		}

		/// <summary>
		/// Returns whether the set contains the specified character.
		/// </summary>
		/// <param name="ch">The character to look for.</param>
		/// <returns><c>true</c> if the character is in the set; otherwise, <c>false</c>.</returns>
		public bool Contains(char ch) {
			return (characters.ToString().IndexOf(ch) != -1);
		}

	}

}

#endregion
