using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Starts an incremental search forwards (CTRL+I) or, during one, finds the next match. While the search runs, typed
	/// characters extend the text searched for (BACKSPACE shortens it) and the first match, ignoring case, is selected;
	/// ENTER, ESCAPE, a click, another command or the loss of focus ends it. The IncrementalSearch event tells of each step.
	/// </summary>
	public class IncrementalSearchCommand : EditCommand {
		private bool reverse;

		/// <summary>
		/// Initializes a new instance of the <c>IncrementalSearchCommand</c> class.
		/// </summary>
		public IncrementalSearchCommand() : this(false) {}

		/// <summary>
		/// Initializes a new instance for a search in a direction.
		/// </summary>
		internal IncrementalSearchCommand(bool reverse) {
			this.reverse = reverse;
		}

		/// <summary>
		/// Starts or continues an incremental search in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			if (view.incrementalSearch == null)
				view.incrementalSearch = new Search(view, reverse);
			else
				view.incrementalSearch.FindNext(reverse);
		}

		/// <summary>
		/// The running incremental search of a view, which sees the keys typed in the editor before they run.
		/// </summary>
		internal class Search : ISmartTagListener {
			private EditorView view;
			private bool reverse;
			private string findText = string.Empty;
			private int matchOffset;

			/// <summary>
			/// Starts a search at the selection of a view.
			/// </summary>
			internal Search(EditorView view, bool reverse) {
				this.view = view;
				this.reverse = reverse;
				matchOffset = view.Selection.FirstOffset;
				view.SyntaxEditor.RegisterActivationListener(this);
				this.Find(matchOffset);
			}

			/// <summary>
			/// Finds the next match in a direction.
			/// </summary>
			internal void FindNext(bool reverse) {
				this.reverse = reverse;
				this.Find(matchOffset + (reverse ? -1 : 1));
			}

			/// <summary>
			/// Selects the first match that starts at or after an offset, or at or before it in reverse, going round the
			/// document end, and raises the IncrementalSearch event.
			/// </summary>
			private void Find(int offset) {
				SyntaxEditor syntaxEditor = view.SyntaxEditor;
				int found = matchOffset;
				if (findText.Length > 0) {
					string text = syntaxEditor.Document.GetCoreTextBuffer().ToString();
					found = this.IndexOf(text, offset);
					if (found < 0)
						found = this.IndexOf(text, reverse ? text.Length : 0);
					if (found >= 0) {
						matchOffset = found;
						if (reverse)
							view.Selection.SelectRange(found + findText.Length, -findText.Length);
						else
							view.Selection.SelectRange(found, findText.Length);
					}
				}
				syntaxEditor.Cursor = reverse ? syntaxEditor.IncrementalSearchBackwardCursor : syntaxEditor.IncrementalSearchForwardCursor;
				syntaxEditor.OnIncrementalSearch(new IncrementalSearchEventArgs(true, reverse, findText, found >= 0));
			}

			private int IndexOf(string text, int offset) {
				if (reverse)
					return ((offset < 0) || (text.Length == 0)) ? -1 : text.LastIndexOf(findText, Math.Min(text.Length - 1, offset + findText.Length - 1), StringComparison.OrdinalIgnoreCase);
				return (offset > text.Length) ? -1 : text.IndexOf(findText, offset, StringComparison.OrdinalIgnoreCase);
			}

			void ISmartTagListener.HandleKeyTyping(KeyTypingEventArgs e) {
				Keys key = e.KeyData & Keys.KeyCode;
				if ((key == Keys.ControlKey) || (key == Keys.ShiftKey) || (key == Keys.Menu))
					return;
				if ((e.KeyData == Keys.None) || (e.KeyData == Keys.Back)) {
					if (e.KeyData == Keys.Back)
						findText = findText.Substring(0, Math.Max(0, findText.Length - 1));
					else if (!Char.IsControl(e.KeyChar))
						findText += e.KeyChar;
					this.Find(matchOffset);
					e.Cancel = true;
				}
				else if (!(e.Command is IncrementalSearchCommand)) {
					this.Close();
					e.Cancel = (e.KeyData == Keys.Escape) || (e.KeyData == Keys.Enter);
				}
			}

			/// <summary>
			/// Ends the search.
			/// </summary>
			public void Close() {
				SyntaxEditor syntaxEditor = view.SyntaxEditor;
				syntaxEditor.UnregisterActivationListener(this);
				view.incrementalSearch = null;
				syntaxEditor.Cursor = null;
				syntaxEditor.OnIncrementalSearch(new IncrementalSearchEventArgs(false, reverse, findText, true));
			}

			void ISmartTagListener.HandleLostFocus(EventArgs e) {
				this.Close();
			}

			bool ISmartTagListener.HandleMouseDown(MouseEventArgs e) {
				this.Close();
				return false;
			}

			bool ISmartTagListener.HandleMouseWheel(MouseEventArgs e) {
				return false;
			}

			bool ISmartTagListener.HandlePublishViewMouseHover(EditorViewMouseEventArgs e) {
				return false;
			}

			void ISmartTagListener.HandlePublishSelectionChanged(SelectionEventArgs e) {}

			void ISmartTagListener.OnDocumentTextChanging(DocumentModificationEventArgs e) {
				this.Close();
			}

			void ISmartTagListener.OnSelectedViewChanged(EventArgs e) {
				this.Close();
			}

			bool ISmartTagListener.ShouldCloseOnDeactivate() {
				return true;
			}
		}
	}

	/// <summary>
	/// Starts an incremental search backwards (CTRL+SHIFT+I) or, during one, finds the previous match.
	/// </summary>
	public class ReverseIncrementalSearchCommand : IncrementalSearchCommand {
		/// <summary>
		/// Initializes a new instance of the <c>ReverseIncrementalSearchCommand</c> class.
		/// </summary>
		public ReverseIncrementalSearchCommand() : base(true) {}
	}
}
