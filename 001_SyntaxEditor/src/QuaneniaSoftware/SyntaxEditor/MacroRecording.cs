using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the macro recording of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public class MacroRecording : IDisposable {
		private SyntaxEditor syntaxEditor;

		/// <summary>
		/// Initializes a new instance of the <c>MacroRecording</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> whose commands are recorded.</param>
		public MacroRecording(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
		}

		/// <summary>
		/// Releases the recording.
		/// </summary>
		public void Dispose() {
			syntaxEditor = null;
		}
	}
}
