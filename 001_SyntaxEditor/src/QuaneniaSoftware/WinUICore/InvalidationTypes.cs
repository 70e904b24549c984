#region Imports

using System;

#endregion

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Specifies what an invalidation of a <see cref="UIControl"/> makes out of date.
	/// </summary>
	/// <remarks>The values are fixed: callers pass combinations as numbers (7 is <c>Content | Layout | Measure</c>, 15 adds <c>Renderer</c>).</remarks>
	[Flags]
	public enum InvalidationTypes {

		/// <summary>The painted content; it is repainted.</summary>
		Content = 0x1,

		/// <summary>The arrangement of the elements; it is made again with <see cref="UIControl.ArrangeCore"/>.</summary>
		Layout = 0x2,

		/// <summary>The sizes of the elements; as the control measures nothing apart from arranging, this arranges as <c>Layout</c> does.</summary>
		Measure = 0x4,

		/// <summary>The renderer; what it drew is repainted.</summary>
		Renderer = 0x8

	}

}
