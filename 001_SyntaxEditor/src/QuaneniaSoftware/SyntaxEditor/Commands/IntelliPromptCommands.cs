using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Completes the word before the caret from the IntelliPrompt member list (CTRL+SPACE): a single matching item is
	/// inserted at once, otherwise the list is shown. Nothing happens while the list holds no items.
	/// </summary>
	public class IntelliPromptCompleteWordCommand : EditCommand {
		/// <summary>
		/// Completes the word at the caret of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			IntelliPromptMemberList memberList = view.SyntaxEditor.IntelliPrompt.MemberList;
			if (memberList.Count <= 0)
				return;
			Document document = view.SyntaxEditor.Document;
			int caret = view.Selection.EndOffset;
			int start = caret;
			while ((start > 0) && ((Char.IsLetterOrDigit(document[start - 1])) || (memberList.AllowedCharacters.Contains(document[start - 1]))))
				start--;
			memberList.CompleteWord(start, caret - start);
		}
	}

	/// <summary>
	/// Shows the IntelliPrompt parameter info at the caret (CTRL+SHIFT+SPACE), when it holds any info.
	/// </summary>
	public class ShowIntelliPromptParameterInfoCommand : EditCommand {
		/// <summary>
		/// Shows the parameter info in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			IntelliPromptParameterInfo parameterInfo = view.SyntaxEditor.IntelliPrompt.ParameterInfo;
			if (parameterInfo.Info.Count > 0)
				parameterInfo.Show(view.Selection.EndOffset);
		}
	}
}
