#region Imports

using System;
using System.Windows.Forms;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	public partial class Document {

		/// <summary>
		/// Applies a modification to the text buffer, the lines, the tokens, the indicators, the outlining and the undo
		/// history, and raises the text change events.
		/// </summary>
		/// <param name="modification">The modification to apply.</param>
		/// <param name="fromEditAction">Whether an edit action makes the modification; the action then marks its lines.</param>
		/// <returns><c>true</c> if the modification was applied; <c>false</c> if a <see cref="PreTextChanging"/> handler cancelled it.</returns>
		internal bool PerformModification(DocumentModification modification, bool fromEditAction) {
			bool isProgrammatic = modification.HasFlag(DocumentModificationFlags.ProgrammaticTextReplacement);
			if (!undoRedo.IsExecuting) {
				// Apply the text settings to the inserted text
				string text = modification.InsertedText;
				if (autoCharacterCasing != CharacterCasing.Normal)
					text = (autoCharacterCasing == CharacterCasing.Upper) ? text.ToUpper() : text.ToLower();
				if ((!multiline) && (text.IndexOf('\n') != -1))
					text = text.Substring(0, text.IndexOf('\n'));
				if (isProgrammatic && autoTrimTrailingWhitespaceOnTextReplacement)
					LineTerminatorHelper.TrimTrailingWhitespace(ref text);
				modification.InsertedText = text;
			}
			if (isProgrammatic)
				modification.AddFlag(DocumentModificationFlags.TextReplacement);

			DocumentModificationEventArgs e = new DocumentModificationEventArgs(this, modification);
			e.IsProgrammaticTextReplacement = isProgrammatic;
			this.OnPreTextChanging(e);
			if (e.Cancel)
				return false;
			this.OnTextChanging(e);

			int offset = modification.StartOffset;
			TextRange dirtyTextRange = new TextRange(offset, modification.InsertedEndOffset);
			lock (this.SyncRoot) {
				textBuilder.Remove(offset, modification.DeletedText.Length);
				textBuilder.Insert(offset, modification.InsertedText);
				textLength = textBuilder.Length;
				lineCollection.ApplyModification(modification, lineModificationMarkingEnabled && !fromEditAction);
				tokenCollection.ApplyModification(modification);
				spanIndicatorLayerCollection.ApplyModification(modification);
				outlining.ApplyModification(modification);

				// Lex the changed text, or widen the range to lex when parsing resumes
				if (this.ParsingSuspended) {
					if (currentParseTextRange.IsDeleted)
						currentParseTextRange = dirtyTextRange;
					else {
						int pendingEndOffset = modification.MoveOffset(currentParseTextRange.LastOffset, false);
						currentParseTextRange = new TextRange(Math.Min(currentParseTextRange.FirstOffset, offset), Math.Max(pendingEndOffset, dirtyTextRange.EndOffset));
					}
				}
				else if (lexicalParsingEnabled) {
					dirtyTextRange = language.PerformLexicalParse(this, dirtyTextRange, tokenCollection);
					if (autoCaseCorrectEnabled)
						this.CaseCorrectText(lineCollection.IndexOf(dirtyTextRange.FirstOffset), lineCollection.IndexOf(dirtyTextRange.LastOffset));
				}
			}

			// Record the modification
			if (isProgrammatic)
				undoRedo.Clear();
			else if (!undoRedo.IsExecuting)
				undoRedo.Record(modification);
			this.Modified = !isProgrammatic;
			lastModificationTextRange = new TextRange(offset, modification.InsertedEndOffset);

			e.DirtyTextRange = dirtyTextRange;
			this.OnPreTextChanged(e);
			this.OnTextChanged(e);

			if ((!this.ParsingSuspended) && semanticParsingEnabled) {
				language.PerformSemanticParse(this, dirtyTextRange, isProgrammatic ? SemanticParseFlags.ProgrammaticTextReplacement : SemanticParseFlags.None);
				this.PerformAutomaticOutlining(dirtyTextRange, AutomaticOutliningBehavior.PostSemanticParse, modification, isProgrammatic);
			}
			return true;
		}

	}
}
