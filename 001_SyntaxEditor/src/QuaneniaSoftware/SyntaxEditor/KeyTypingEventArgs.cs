#region Imports

using System.ComponentModel;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor.Commands;

#endregion

#region QuaneniaSoftware.SyntaxEditor.KeyTypingEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the KeyTyping event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="KeyTypingEventArgs">KeyTypingEventArgs</see> that contains the event data.</param>
	public delegate void KeyTypingEventHandler(object sender, KeyTypingEventArgs e);

	/// <summary>
	/// Provides data for the KeyTyping event of a <see cref="SyntaxEditor">SyntaxEditor</see>, which may be cancelled.
	/// </summary>
	public class KeyTypingEventArgs : CancelEventArgs {
		private Keys keyData;
		private char keyChar;
		private bool overwrite;
		private EditCommand command;

		/// <summary>
		/// Initializes a new instance of the <c>KeyTypingEventArgs</c> class.
		/// </summary>
		/// <param name="keyData">The key with its modifiers, or <c>Keys.None</c> when a character is typed.</param>
		/// <param name="keyChar">The character typed, or <c>'\0'</c> for a command key.</param>
		/// <param name="overwrite">Whether the editor is in overwrite mode.</param>
		public KeyTypingEventArgs(Keys keyData, char keyChar, bool overwrite) {
			this.keyData = keyData;
			this.keyChar = keyChar;
			this.overwrite = overwrite;
		}

		/// <summary>
		/// Gets the key with its modifiers, or <c>Keys.None</c> when a character is typed.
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
		/// Gets whether the editor is in overwrite mode.
		/// </summary>
		public bool Overwrite {
			get { return overwrite; }
		}

		/// <summary>
		/// Gets or sets the <see cref="EditCommand"/> that the key will execute; a handler may replace it.
		/// </summary>
		public EditCommand Command {
			get { return command; }
			set { command = value; }
		}
	}

}

#endregion
