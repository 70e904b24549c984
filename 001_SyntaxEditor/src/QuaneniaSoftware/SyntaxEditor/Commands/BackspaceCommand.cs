using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Deletes the selection or, with nothing selected, the character before the caret (BACKSPACE).
	/// </summary>
	public class BackspaceCommand : EditCommand {
		/// <summary>
		/// Deletes backwards in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			Selection selection = view.Selection;
			if (!selection.IsZeroLength)
				view.DeleteSelectedText(DocumentModificationType.Typing);
			else if (selection.EndOffset > 0)
				view.SyntaxEditor.Document.DeleteText(DocumentModificationType.Typing, selection.EndOffset - 1, 1, EditorView.EditOptions, new WeakReference(view));
		}
	}
}
