#region Imports

using System;

#endregion

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Specifies the sides of a rectangle.
	/// </summary>
	[Flags]
	public enum Sides {

		/// <summary>The left side.</summary>
		Left = 0x1,

		/// <summary>The top side.</summary>
		Top = 0x2,

		/// <summary>The right side.</summary>
		Right = 0x4,

		/// <summary>The bottom side.</summary>
		Bottom = 0x8

	}

}
