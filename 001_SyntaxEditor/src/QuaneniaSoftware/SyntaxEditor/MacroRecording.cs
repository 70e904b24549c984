using System;
using System.Collections;
using QuaneniaSoftware.SyntaxEditor.Commands;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the macro recording of a <see cref="SyntaxEditor"/>: while it records, the edit command of each key typed
	/// in the editor is kept, and the last recorded macro can be played back. Each change of <see cref="State"/> raises
	/// the editor's MacroRecordingStateChanged event.
	/// </summary>
	public class MacroRecording : IDisposable {
		private SyntaxEditor syntaxEditor;
		private MacroRecordingState state = MacroRecordingState.Stopped;
		private ArrayList commands = new ArrayList();
		private EditCommand[] lastMacro = new EditCommand[0];

		/// <summary>
		/// Initializes a new instance of the <c>MacroRecording</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> whose commands are recorded.</param>
		public MacroRecording(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
		}

		/// <summary>
		/// Gets the state of the recording.
		/// </summary>
		public MacroRecordingState State {
			get { return state; }
		}

		/// <summary>
		/// Gets the commands of the last macro recorded.
		/// </summary>
		public EditCommand[] LastMacro {
			get { return lastMacro; }
		}

		/// <summary>
		/// Starts recording a new macro.
		/// </summary>
		public void Record() {
			if (state == MacroRecordingState.Stopped) {
				commands.Clear();
				syntaxEditor.KeyTyped += new KeyTypedEventHandler(this.OnKeyTyped);
				this.SetState(MacroRecordingState.Recording);
			}
		}

		/// <summary>
		/// Pauses the recording.
		/// </summary>
		public void Pause() {
			if (state == MacroRecordingState.Recording)
				this.SetState(MacroRecordingState.Paused);
		}

		/// <summary>
		/// Resumes a paused recording.
		/// </summary>
		public void Resume() {
			if (state == MacroRecordingState.Paused)
				this.SetState(MacroRecordingState.Recording);
		}

		/// <summary>
		/// Stops the recording; what was recorded becomes the <see cref="LastMacro"/>.
		/// </summary>
		public void Stop() {
			if (state == MacroRecordingState.Stopped)
				return;
			syntaxEditor.KeyTyped -= new KeyTypedEventHandler(this.OnKeyTyped);
			lastMacro = (EditCommand[])commands.ToArray(typeof(EditCommand));
			this.SetState(MacroRecordingState.Stopped);
		}

		/// <summary>
		/// Runs the commands of the <see cref="LastMacro"/> in turn through the editor's <see cref="SyntaxEditor.RaiseCommand"/>.
		/// </summary>
		public void Play() {
			if (state == MacroRecordingState.Stopped) {
				foreach (EditCommand command in lastMacro)
					syntaxEditor.RaiseCommand(command);
			}
		}

		private void OnKeyTyped(object sender, KeyTypedEventArgs e) {
			if ((state == MacroRecordingState.Recording) && (e.Command != null))
				commands.Add(e.Command);
		}

		private void SetState(MacroRecordingState state) {
			this.state = state;
			syntaxEditor.OnMacroRecordingStateChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Releases the recording.
		/// </summary>
		public void Dispose() {
			if (syntaxEditor != null)
				this.Stop();
			syntaxEditor = null;
		}
	}
}
