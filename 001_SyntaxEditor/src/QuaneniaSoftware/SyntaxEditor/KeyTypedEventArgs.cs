#region Imports

using System;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor.Commands;

#endregion

#region QuaneniaSoftware.SyntaxEditor.KeyTypedEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the KeyTyped event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="KeyTypedEventArgs">KeyTypedEventArgs</see> that contains the event data.</param>
	public delegate void KeyTypedEventHandler(object sender, KeyTypedEventArgs e);

	/// <summary>
	/// Provides data for the KeyTyped event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	public class KeyTypedEventArgs : EventArgs {
		private Keys keyData;
		private char keyChar;
		private bool overwrite;
		private EditCommand command;

		/// <summary>
		/// Initializes a new instance of the <c>KeyTypedEventArgs</c> class.
		/// </summary>
		/// <param name="keyData">The key with its modifiers, or <c>Keys.None</c> when a character was typed.</param>
		/// <param name="keyChar">The character typed, or <c>'\0'</c> for a command key.</param>
		/// <param name="overwrite">Whether the editor was in overwrite mode.</param>
		/// <param name="command">The <see cref="EditCommand"/> that was executed.</param>
		public KeyTypedEventArgs(Keys keyData, char keyChar, bool overwrite, EditCommand command) {
			this.keyData = keyData;
			this.keyChar = keyChar;
			this.overwrite = overwrite;
			this.command = command;
		}

		/// <summary>
		/// Gets the key with its modifiers, or <c>Keys.None</c> when a character was typed.
		/// </summary>
		public Keys KeyData {
			get { return keyData; }
		}

		/// <summary>
		/// Gets the character typed, or <c>'\0'</c> for a command key.
		/// </summary>
		public char KeyChar {
			get { return keyChar; }
		}

		/// <summary>
		/// Gets whether the editor was in overwrite mode.
		/// </summary>
		public bool Overwrite {
			get { return overwrite; }
		}

		/// <summary>
		/// Gets the <see cref="EditCommand"/> that was executed, if any.
		/// </summary>
		public EditCommand Command {
			get { return command; }
		}
	}

}

#endregion
