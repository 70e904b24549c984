#region Imports

using System;

#endregion

#region QuaneniaSoftware.SyntaxEditor.SyntaxLanguageEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles an event related to a SyntaxLanguage.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="SyntaxLanguageEventArgs">SyntaxLanguageEventArgs</see> that contains the event data.</param>
	public delegate void SyntaxLanguageEventHandler(object sender, SyntaxLanguageEventArgs e);

	/// <summary>
	/// Provides data for the events that concern a <see cref="SyntaxLanguage"/>.
	/// </summary>
	public class SyntaxLanguageEventArgs : EventArgs {

		private SyntaxLanguage language;

		/// <summary>
		/// Initializes a new instance of the <c>SyntaxLanguageEventArgs</c> class.
		/// </summary>
		/// <param name="language">The language.</param>
		public SyntaxLanguageEventArgs(SyntaxLanguage language) {
			this.language = language;
		}

		/// <summary>Gets the language.</summary>
		public SyntaxLanguage Language => language;

	}

}

#endregion
