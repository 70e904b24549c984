#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides data for the events that concern an indicator.
	/// </summary>
	public class IndicatorEventArgs : EventArgs {

		private Indicator indicator;

		/// <summary>
		/// Initializes a new instance of the <c>IndicatorEventArgs</c> class.
		/// </summary>
		/// <param name="indicator">The indicator.</param>
		public IndicatorEventArgs(Indicator indicator) {
			this.indicator = indicator;
		}

		/// <summary>Gets the indicator.</summary>
		public Indicator Indicator => indicator;

	}

	/// <summary>
	/// Represents the method that handles an event concerning an indicator.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">An <see cref="IndicatorEventArgs"/> that contains the event data.</param>
	public delegate void IndicatorEventHandler(object sender, IndicatorEventArgs e);

}
