#region Imports

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace QuaneniaSoftware.Win32 {

	/// <summary>
	/// Stands in for a Windows mouse hook (user32 <c>SetWindowsHookEx</c>), which Mono does not provide: it watches the
	/// mouse messages of the application's message loop and reports them to a callback, which may swallow them.
	/// </summary>
	/// <remarks>
	/// The hook is an <see cref="IMessageFilter"/>, so it sees the mouse messages of every window of the application's
	/// thread, on Windows and under Mono alike.
	/// </remarks>
	internal class MouseHook : IMessageFilter, IDisposable {

		private IMouseHookCallback callback;

		/// <summary>
		/// Initializes a new instance of the <c>MouseHook</c> class and starts watching.
		/// </summary>
		/// <param name="callback">The <see cref="IMouseHookCallback"/> that receives the mouse messages.</param>
		public MouseHook(IMouseHookCallback callback) {
			this.callback = callback;
			Application.AddMessageFilter(this);
		}

		/// <summary>
		/// Stops watching.
		/// </summary>
		public void Dispose() {
			Application.RemoveMessageFilter(this);
			this.callback = null;
		}

		/// <summary>
		/// Reports a mouse message to the callback before it is dispatched.
		/// </summary>
		/// <param name="m">The message.</param>
		/// <returns><c>true</c> if the callback handled the message, which is then not dispatched; otherwise, <c>false</c>.</returns>
		public bool PreFilterMessage(ref Message m) {
			if ((this.callback == null) || (m.Msg < WinApi.WM_NCLBUTTONDOWN) || ((m.Msg > 0x00A9) && (m.Msg < 0x0200)) || (m.Msg > 0x020E))
				return false;
			MouseHookEventArgs e = new MouseHookEventArgs(m.Msg, Control.MousePosition);
			this.callback.OnMouseHookEvent(e);
			return e.Handled;
		}

	}

	/// <summary>
	/// Provides the method through which a <see cref="MouseHook"/> reports mouse messages.
	/// </summary>
	internal interface IMouseHookCallback {

		/// <summary>
		/// Handles a mouse message; setting <c>Handled</c> swallows it.
		/// </summary>
		/// <param name="e">A <see cref="MouseHookEventArgs"/> that contains the event data.</param>
		void OnMouseHookEvent(MouseHookEventArgs e);

	}

	/// <summary>
	/// Provides data for a mouse message reported by a <see cref="MouseHook"/>.
	/// </summary>
	internal class MouseHookEventArgs : EventArgs {

		private bool handled;
		private int message;
		private Point position;

		/// <summary>
		/// Initializes a new instance of the <c>MouseHookEventArgs</c> class.
		/// </summary>
		/// <param name="message">The window message number.</param>
		/// <param name="position">The mouse position, in screen coordinates.</param>
		public MouseHookEventArgs(int message, Point position) {
			this.message = message;
			this.position = position;
		}

		/// <summary>
		/// Gets or sets whether the message is handled and is not to be dispatched.
		/// </summary>
		public bool Handled {
			get { return this.handled; }
			set { this.handled = value; }
		}

		/// <summary>
		/// Gets the window message number.
		/// </summary>
		public int Message {
			get { return this.message; }
		}

		/// <summary>
		/// Gets the mouse position, in screen coordinates.
		/// </summary>
		public Point Position {
			get { return this.position; }
		}

	}

}
