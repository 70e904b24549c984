#region Imports

using System.Windows.Forms;
using QuaneniaSoftware.WinUICore.Input;

#endregion

namespace QuaneniaSoftware.WinUICore.Commands {

	/// <summary>
	/// Represents a key together with the modifier combinations that must be held for it.
	/// </summary>
	public class KeyBinding {

		private Keys key;
		private ModifierKeys modifiers;

		/// <summary>
		/// Initializes a new instance of the <see cref="KeyBinding"/> class.
		/// </summary>
		/// <param name="modifiers">The modifier combinations that are accepted; several may be combined.</param>
		/// <param name="key">The key, without modifiers.</param>
		public KeyBinding(ModifierKeys modifiers, Keys key) {
			this.modifiers = modifiers;
			this.key = key;
		}

		/// <summary>
		/// Gets the key, without modifiers.
		/// </summary>
		public Keys Key {
			get { return key; }
		}

		/// <summary>
		/// Returns whether the specified key data, a key code combined with modifier flags, triggers this binding.
		/// </summary>
		/// <param name="keyData">The key data, as in <see cref="KeyEventArgs.KeyData"/>.</param>
		/// <returns><c>true</c> if the key is this binding's key and its exact modifier combination is one of the accepted ones.</returns>
		public bool Matches(Keys keyData) {
			if ((keyData & Keys.KeyCode) != key)
				return false;

			// Shift, Ctrl and Alt give an index 0 to 7, and each index has its own ModifierKeys bit
			int index = 0;
			if ((keyData & Keys.Shift) == Keys.Shift)
				index |= 1;
			if ((keyData & Keys.Control) == Keys.Control)
				index |= 2;
			if ((keyData & Keys.Alt) == Keys.Alt)
				index |= 4;
			return ((int)modifiers & (1 << index)) != 0;
		}

	}

}
