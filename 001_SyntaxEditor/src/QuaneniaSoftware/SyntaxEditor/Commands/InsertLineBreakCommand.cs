namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Breaks the line at the caret (ENTER), replacing the selection. With an <see cref="IndentType"/> of <c>Block</c> the
	/// new line copies the indentation of the broken line; with <c>Smart</c> the SmartIndent event may change it.
	/// </summary>
	public class InsertLineBreakCommand : EditCommand {
		/// <summary>
		/// Breaks the line at the caret of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			SyntaxEditor syntaxEditor = view.SyntaxEditor;
			Document document = syntaxEditor.Document;
			if (!document.Multiline)
				return;

			string indent = string.Empty;
			if (syntaxEditor.IndentType != IndentType.None) {
				int offset = view.Selection.FirstOffset;
				int start = document.Lines[document.Lines.IndexOf(offset)].StartOffset;
				int end = EditorView.SkipBlanks(document, start, offset);
				indent = document.GetSubstring(start, end - start);
				if (syntaxEditor.IndentType == IndentType.Smart) {
					int tabStops = EditorView.GetColumn(document, start, end) / document.TabSize;
					SmartIndentEventArgs e = new SmartIndentEventArgs(tabStops);
					syntaxEditor.HandleSmartIndent(e);
					if (e.IndentAmount != tabStops)
						indent = document.AutoConvertTabsToSpaces ? new string(' ', e.IndentAmount * document.TabSize) : new string('\t', e.IndentAmount);
				}
			}
			view.ReplaceSelectedText(DocumentModificationType.Typing, "\n" + indent, EditorView.EditOptions);
		}
	}
}
