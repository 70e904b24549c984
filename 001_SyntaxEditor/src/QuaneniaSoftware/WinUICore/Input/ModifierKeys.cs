#region Imports

using System;

#endregion

namespace QuaneniaSoftware.WinUICore.Input {

	/// <summary>
	/// Specifies the modifier key combinations a key binding accepts.
	/// </summary>
	/// <remarks>
	/// Each value is one whole combination of Shift, Ctrl and Alt with its own bit, and <c>None</c> (no modifier pressed)
	/// is a bit too. So <c>None | Shift</c> binds a key alone and with Shift, and a binding for Ctrl does not answer Ctrl+Shift.
	/// </remarks>
	[Flags]
	public enum ModifierKeys {

		/// <summary>No modifier key is pressed.</summary>
		None = 0x01,

		/// <summary>Shift alone.</summary>
		Shift = 0x02,

		/// <summary>Ctrl alone.</summary>
		Control = 0x04,

		/// <summary>Ctrl and Shift.</summary>
		ControlShift = 0x08,

		/// <summary>Alt alone.</summary>
		Alt = 0x10,

		/// <summary>Alt and Shift.</summary>
		AltShift = 0x20,

		/// <summary>Ctrl and Alt.</summary>
		ControlAlt = 0x40,

		/// <summary>Ctrl, Alt and Shift.</summary>
		ControlAltShift = 0x80

	}

}
