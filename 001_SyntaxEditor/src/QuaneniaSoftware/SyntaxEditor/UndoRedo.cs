#region Imports

using System;
using System.Collections.Generic;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Records the modifications of a <see cref="Document"/> in steps that can be undone and redone.  Consecutive
	/// typing of single characters, and consecutive deletions of single characters, form one step.
	/// </summary>
	public class UndoRedo : IDisposable {

		private Document document;
		private List<List<DocumentModification>> undoSteps = new List<List<DocumentModification>>();
		private List<List<DocumentModification>> redoSteps = new List<List<DocumentModification>>();
		private int savedStepCount;
		private bool isExecuting;

		/// <summary>
		/// Initializes a new instance of the <c>UndoRedo</c> class.
		/// </summary>
		/// <param name="document">The document whose modifications are recorded.</param>
		public UndoRedo(Document document) {
			this.document = document;
		}

		/// <summary>Gets whether a step can be redone.</summary>
		public bool CanRedo => redoSteps.Count > 0;

		/// <summary>Gets whether a step can be undone.</summary>
		public bool CanUndo => undoSteps.Count > 0;

		/// <summary>
		/// Releases the recorded steps.
		/// </summary>
		public void Dispose() {
			undoSteps.Clear();
			redoSteps.Clear();
		}

		/// <summary>
		/// Redoes the last undone step.
		/// </summary>
		public void Redo() {
			if (!this.CanRedo)
				return;
			bool wasSaved = this.IsSaved;
			List<DocumentModification> step = redoSteps[redoSteps.Count - 1];
			redoSteps.RemoveAt(redoSteps.Count - 1);
			undoSteps.Add(step);
			this.Execute(step, false);
			this.OnStateChanged(UndoRedoStateChangeType.Redo, wasSaved);
		}

		/// <summary>
		/// Undoes the last step.
		/// </summary>
		public void Undo() {
			if (!this.CanUndo)
				return;
			bool wasSaved = this.IsSaved;
			List<DocumentModification> step = undoSteps[undoSteps.Count - 1];
			undoSteps.RemoveAt(undoSteps.Count - 1);
			this.Execute(step, true);
			redoSteps.Add(step);
			this.OnStateChanged(UndoRedoStateChangeType.Undo, wasSaved);
		}

		/// <summary>
		/// Marks the lines of an executed edit action as changed since the last save.
		/// </summary>
		/// <param name="delayUndoGroupingCheck">Whether the action joined the last undo step.</param>
		/// <param name="action">The information of the action.</param>
		internal void MarkModifiedLines(bool delayUndoGroupingCheck, EditAction action) {
			DocumentLineCollection lines = document.Lines;
			int lastIndex = lines.IndexOf(action.Offset + action.Text.Length);
			for (int i = lines.IndexOf(action.Offset); i <= lastIndex; i++)
				lines[i].SelectionMarginMarkColor = DocumentLineCollection.UnsavedMarkColor;
		}

		/// <summary>
		/// Removes all steps.
		/// </summary>
		internal void Clear() {
			undoSteps.Clear();
			redoSteps.Clear();
			savedStepCount = 0;
			document.OnUndoRedoStateChanged(new UndoRedoStateChangedEventArgs(UndoRedoStateChangeType.Clear, UndoableModificationChangeType.None));
		}

		/// <summary>
		/// Records the current step as the saved state; the marks of changed lines turn to the saved color.
		/// </summary>
		internal void ClearModificationState() {
			savedStepCount = undoSteps.Count;
			document.ChangeSelectionMarginMarkColor(DocumentLineCollection.UnsavedMarkColor, DocumentLineCollection.SavedMarkColor);
		}

		/// <summary>Gets whether a step is being undone or redone.</summary>
		internal bool IsExecuting => isExecuting;

		/// <summary>
		/// Records a modification, joining the last step when it continues the typing or deleting of that step.
		/// </summary>
		/// <param name="modification">The modification that was applied.</param>
		internal void Record(DocumentModification modification) {
			bool wasSaved = this.IsSaved;
			redoSteps.Clear();
			if (savedStepCount > undoSteps.Count)
				savedStepCount = -1;
			List<DocumentModification> lastStep = (undoSteps.Count > 0) && (savedStepCount != undoSteps.Count) ? undoSteps[undoSteps.Count - 1] : null;
			if ((lastStep != null) && (modification.JoinsLastUndoStep || IsContinuation(lastStep[lastStep.Count - 1], modification))) {
				lastStep.Add(modification);
				this.OnStateChanged(UndoRedoStateChangeType.AddMerge, wasSaved);
			}
			else {
				undoSteps.Add(new List<DocumentModification>(new DocumentModification[] { modification }));
				this.OnStateChanged(UndoRedoStateChangeType.Add, wasSaved);
			}
		}

		/// <summary>
		/// Removes the marks of changed lines.
		/// </summary>
		internal void ResetModificationMarks() {
			foreach (DocumentLine line in document.Lines)
				line.SelectionMarginMarkColor = System.Drawing.Color.Empty;
		}

		private void Execute(List<DocumentModification> step, bool reverse) {
			isExecuting = true;
			try {
				for (int i = 0; i < step.Count; i++) {
					DocumentModification modification = step[reverse ? step.Count - 1 - i : i];
					modification = reverse ? modification.CreateReverse() : modification.CreateReverse().CreateReverse();
					modification.SelectionRange = new TextRange(modification.InsertedEndOffset);
					document.PerformModification(modification, true);
				}
			}
			finally {
				isExecuting = false;
			}
			document.Modified = !this.IsSaved;
		}

		private static bool IsContinuation(DocumentModification last, DocumentModification modification) {
			if ((last.Type != DocumentModificationType.Typing) || (modification.Type != DocumentModificationType.Typing))
				return false;
			if ((last.DeletedText.Length == 0) && (modification.DeletedText.Length == 0))
				return (modification.StartOffset == last.InsertedEndOffset) && (modification.InsertedText.Length == 1) && (modification.InsertedText != "\n") && (last.InsertedText != "\n");
			if ((last.InsertedText.Length == 0) && (modification.InsertedText.Length == 0) && (modification.DeletedText.Length == 1))
				return (modification.DeletedEndOffset == last.StartOffset) || (modification.StartOffset == last.StartOffset);
			return false;
		}

		private bool IsSaved => undoSteps.Count == savedStepCount;

		private void OnStateChanged(UndoRedoStateChangeType changeType, bool wasSaved) {
			bool isSaved = this.IsSaved;
			document.OnUndoRedoStateChanged(new UndoRedoStateChangedEventArgs(changeType,
				(wasSaved == isSaved) ? UndoableModificationChangeType.None : (isSaved ? UndoableModificationChangeType.SavedChanges : UndoableModificationChangeType.UnsavedChanges)));
		}

	}
}
