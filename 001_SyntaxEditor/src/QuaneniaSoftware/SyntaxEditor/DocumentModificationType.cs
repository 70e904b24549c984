namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Indicates the kind of action that causes a document modification.
	/// </summary>
	public enum DocumentModificationType {

		/// <summary>Text was typed or set.</summary>
		Typing,
		/// <summary>An IntelliPrompt auto-complete inserted text.</summary>
		AutoComplete,
		/// <summary>An auto-replace entry replaced text.</summary>
		AutoReplace,
		/// <summary>Text was moved or copied by drag and drop.</summary>
		DragAndDrop,
		/// <summary>Trailing whitespace was trimmed.</summary>
		TrimTrailingWhitespace,
		/// <summary>Find and replace replaced text.</summary>
		Replace

	}
}
