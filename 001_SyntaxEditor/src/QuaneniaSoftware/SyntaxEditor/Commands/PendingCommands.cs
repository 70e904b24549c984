// Placeholders until the IntelliPrompt issue lands: the two IntelliPrompt commands that ResetCommandLinks binds to keys.
namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>The IntelliPromptCompleteWord command.</summary>
	public class IntelliPromptCompleteWordCommand : EditCommand {}

	/// <summary>The ShowIntelliPromptParameterInfo command.</summary>
	public class ShowIntelliPromptParameterInfoCommand : EditCommand {}
}
