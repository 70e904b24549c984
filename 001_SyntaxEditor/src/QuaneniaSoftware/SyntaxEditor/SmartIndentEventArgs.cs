#region Imports

using System;

#endregion

#region QuaneniaSoftware.SyntaxEditor.SmartIndentEventHandler

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents the method that handles the SmartIndent event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="SmartIndentEventArgs">SmartIndentEventArgs</see> that contains the event data.</param>
	public delegate void SmartIndentEventHandler(object sender, SmartIndentEventArgs e);

	/// <summary>
	/// Provides data for the SmartIndent event of a <see cref="SyntaxEditor">SyntaxEditor</see>, raised when ENTER is pressed
	/// with an <see cref="IndentType"/> of <c>Smart</c>.
	/// </summary>
	public class SmartIndentEventArgs : EventArgs {
		private int indentAmount;

		/// <summary>
		/// Initializes a new instance of the <c>SmartIndentEventArgs</c> class.
		/// </summary>
		/// <param name="indentAmount">The indentation of the line being broken, in tab stops.</param>
		public SmartIndentEventArgs(int indentAmount) {
			this.indentAmount = indentAmount;
		}

		/// <summary>
		/// Gets or sets the indentation, in tab stops, that the new line receives.
		/// </summary>
		public int IndentAmount {
			get { return indentAmount; }
			set { indentAmount = value; }
		}
	}

}

#endregion
