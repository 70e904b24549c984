#region Imports

using System;

#endregion

#region QuaneniaSoftware.SyntaxEditor.TriggerEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the Trigger event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="TriggerEventArgs">TriggerEventArgs</see> that contains the event data.</param>
	public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);

	/// <summary>
	/// Provides data for the TriggerActivated event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	public class TriggerEventArgs : EventArgs {
		private Trigger trigger;

		/// <summary>
		/// Initializes a new instance of the <c>TriggerEventArgs</c> class.
		/// </summary>
		/// <param name="trigger">The <see cref="Trigger"/> that was activated.</param>
		public TriggerEventArgs(Trigger trigger) {
			this.trigger = trigger;
		}

		/// <summary>
		/// Gets the <see cref="Trigger"/> that was activated.
		/// </summary>
		public Trigger Trigger {
			get { return trigger; }
		}
	}

}

#endregion
