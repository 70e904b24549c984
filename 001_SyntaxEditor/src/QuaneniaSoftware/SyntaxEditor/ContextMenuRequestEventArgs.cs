using System;
using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the ContextMenuRequested event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public delegate void ContextMenuRequestEventHandler(object sender, ContextMenuRequestEventArgs e);

	/// <summary>
	/// Provides data for the ContextMenuRequested event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public class ContextMenuRequestEventArgs : EventArgs {
		private Point menuLocation;
		private Point mouseLocation;
		private bool mouseTriggered;

		/// <summary>
		/// Initializes a new instance of the <c>ContextMenuRequestEventArgs</c> class.
		/// </summary>
		/// <param name="menuLocation">Where the menu should appear, in client coordinates.</param>
		/// <param name="mouseLocation">The mouse location, in client coordinates.</param>
		/// <param name="mouseTriggered">Whether the mouse, rather than the keyboard, requested the menu.</param>
		public ContextMenuRequestEventArgs(Point menuLocation, Point mouseLocation, bool mouseTriggered) {
			this.menuLocation = menuLocation;
			this.mouseLocation = mouseLocation;
			this.mouseTriggered = mouseTriggered;
		}

		/// <summary>
		/// Gets where the menu should appear, in client coordinates.
		/// </summary>
		public Point MenuLocation {
			get { return menuLocation; }
		}

		/// <summary>
		/// Gets the mouse location, in client coordinates.
		/// </summary>
		public Point MouseLocation {
			get { return mouseLocation; }
		}

		/// <summary>
		/// Gets whether the mouse, rather than the keyboard, requested the menu.
		/// </summary>
		public bool MouseTriggered {
			get { return mouseTriggered; }
		}
	}
}
