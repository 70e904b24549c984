namespace QuaneniaSoftware.ComponentModel {

	/// <summary>
	/// Provides the user interface and error message strings.
	/// </summary>
	internal class SR {

		/// <summary>
		/// Returns the string with the specified name, with the arguments put into its placeholders.
		/// </summary>
		/// <param name="name">The name of the string.</param>
		/// <param name="args">The values for the placeholders <c>{0}</c>, <c>{1}</c>, ...</param>
		/// <returns>The string; the name itself when there is no string of that name.</returns>
		internal static string GetString(string name, params object[] args) {
			string text;
			switch (name) {
				case "CtlCmUndo": text = "&Undo"; break;
				case "CtlCmRedo": text = "&Redo"; break;
				case "CtlCmCut": text = "Cu&t"; break;
				case "CtlCmCopy": text = "&Copy"; break;
				case "CtlCmPaste": text = "&Paste"; break;
				case "CtlCmDelete": text = "&Delete"; break;
				case "CtlCmSelectAll": text = "Select &All"; break;
				case "CommonNotRelevant": text = "The operation is not available with the current settings."; break;
				case "Global.ArgumentArrayLengthMismatch": text = "The arrays '{0}' and '{1}' must have the same length."; break;
				case "Global.ArgumentMustBeGreaterThanOrEqualTo0Error": text = "The argument must be greater than or equal to 0."; break;
				case "IntelliPrompt.NoItemsInListMembers": text = "There are no items in the member list."; break;
				case "SyntaxEditor.AstNodeStateFormat": text = "[{0}-{1}] {2}"; break;
				case "SyntaxEditor.InfiniteNodeParentError": text = "A node cannot be its own parent: {0}."; break;
				default: return name;
			}
			return (args.Length > 0 ? string.Format(text, args) : text);
		}

	}

}
