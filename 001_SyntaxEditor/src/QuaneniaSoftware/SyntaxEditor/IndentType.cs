namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the indentation a <see cref="SyntaxEditor"/> gives a new line when ENTER is pressed.
	/// </summary>
	public enum IndentType {
		/// <summary>The new line starts at column zero.</summary>
		None,
		/// <summary>The new line copies the indentation of the line that was broken.</summary>
		Block,
		/// <summary>The new line copies the indentation of the line that was broken, and the SmartIndent event may change it.</summary>
		Smart
	}
}
