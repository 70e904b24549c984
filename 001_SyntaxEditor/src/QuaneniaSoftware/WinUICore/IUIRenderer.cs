#region Imports

using System;

#endregion

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Provides the members of a renderer that draws user interface elements.
	/// </summary>
	public interface IUIRenderer {

		/// <summary>
		/// Occurs when a property of the renderer changes, so that what it drew must be drawn again.
		/// </summary>
		event EventHandler PropertyChanged;

	}

}
