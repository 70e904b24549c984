using System;
using QuaneniaSoftware.SyntaxEditor;

namespace SyntaxEditorExample {
	/// <summary>
	/// Shows the IntelliPrompt popups in the example: a typed '.' lists the members of <see cref="Console"/>, a typed '('
	/// shows the parameter info of <c>Console.WriteLine</c> (Up/Down pick an overload), and the first word <c>Console</c> carries a
	/// smart tag that is shown when the caret enters it; clicking the tag selects the word.
	/// </summary>
	internal static class IntelliPromptDemo {
		internal static void Attach(SyntaxEditor editor) {
			IntelliPrompt intelliPrompt = editor.IntelliPrompt;
			intelliPrompt.MemberList.ImageList = SyntaxEditor.ReflectionImageList;
			intelliPrompt.MemberList.AddReflectionForTypeMembers(typeof(Console), IntelliPromptTypeMemberFlags.AllMemberTypes | IntelliPromptTypeMemberFlags.Public | IntelliPromptTypeMemberFlags.Static);
			intelliPrompt.ParameterInfo.Info.Add("void Console.WriteLine(string value)");
			intelliPrompt.ParameterInfo.Info.Add("void Console.WriteLine(string format, object arg0)");
			SmartTag smartTag = new SmartTag();
			int console = editor.Document.Text.Replace("\r", "").IndexOf("Console");
			if (console != -1)
				intelliPrompt.SmartTag.Add(smartTag, new TextRange(console, console + "Console".Length));

			editor.KeyTyped += (sender, e) => {
				int offset = editor.Caret.Offset;
				if (e.KeyChar == '.')
					intelliPrompt.MemberList.Show();
				else if (e.KeyChar == '(') {
					intelliPrompt.ParameterInfo.ValidTextRange = new TextRange(offset, offset);
					intelliPrompt.ParameterInfo.Show(offset - 1);
				}
			};
			editor.SelectionChanged += (sender, e) => {
				SpanIndicatorLayer layer = editor.Document.SpanIndicatorLayers["SmartTags"];
				if ((layer == null) || (layer.Count == 0) || (intelliPrompt.SmartTag.Visible))
					return;
				TextRange range = layer[0].TextRange;
				if ((range.StartOffset < editor.Caret.Offset) && (editor.Caret.Offset < range.EndOffset))
					intelliPrompt.SmartTag.Show(range.StartOffset, smartTag);
			};
			editor.IntelliPromptSmartTagClicked += (sender, e) => {
				TextRange range = editor.Document.SpanIndicatorLayers["SmartTags"][0].TextRange;
				editor.SelectedView.Selection.SelectRange(range.StartOffset, range.EndOffset - range.StartOffset);
			};
		}
	}
}
