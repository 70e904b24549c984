#region Imports

using System;

#endregion

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Specifies which parts of a <see cref="UIControl"/> an invalidation reaches.
	/// </summary>
	/// <remarks>The values are fixed: callers pass combinations as numbers (24 is <c>Content | ChildControls</c>).</remarks>
	[Flags]
	public enum InvalidationLevels {

		/// <summary>The elements in the control's logical children.</summary>
		Content = 0x08,

		/// <summary>The child controls, such as scroll bars.</summary>
		ChildControls = 0x10

	}

}
