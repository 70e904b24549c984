// Placeholders until the commands issue lands: the edit commands that ResetCommandLinks binds to keys, beyond typing,
// ENTER, BACKSPACE, DELETE and the four arrow keys. Each runs nothing yet; the commands issue gives each its own file.
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>The OpenLineAbove command.</summary>
	public class OpenLineAboveCommand : EditCommand {}

	/// <summary>The OpenLineBelow command.</summary>
	public class OpenLineBelowCommand : EditCommand {}

	/// <summary>The DeleteLine command.</summary>
	public class DeleteLineCommand : EditCommand {}

	/// <summary>The DeleteToNextWord command.</summary>
	public class DeleteToNextWordCommand : EditCommand {}

	/// <summary>The BackspaceToPreviousWord command.</summary>
	public class BackspaceToPreviousWordCommand : EditCommand {}

	/// <summary>The TransposeCharacters command.</summary>
	public class TransposeCharactersCommand : EditCommand {}

	/// <summary>The TransposeWords command.</summary>
	public class TransposeWordsCommand : EditCommand {}

	/// <summary>The TransposeLines command.</summary>
	public class TransposeLinesCommand : EditCommand {}

	/// <summary>The ToggleOverwriteMode command.</summary>
	public class ToggleOverwriteModeCommand : EditCommand {}

	/// <summary>The CopyToClipboard command.</summary>
	public class CopyToClipboardCommand : EditCommand {}

	/// <summary>The CutToClipboard command.</summary>
	public class CutToClipboardCommand : EditCommand {}

	/// <summary>The CutLineToClipboard command.</summary>
	public class CutLineToClipboardCommand : EditCommand {}

	/// <summary>The PasteFromClipboard command.</summary>
	public class PasteFromClipboardCommand : EditCommand {}

	/// <summary>The Undo command.</summary>
	public class UndoCommand : EditCommand {}

	/// <summary>The Redo command.</summary>
	public class RedoCommand : EditCommand {}

	/// <summary>The MoveToPreviousWord command.</summary>
	public class MoveToPreviousWordCommand : EditCommand {}

	/// <summary>The MoveToNextWord command.</summary>
	public class MoveToNextWordCommand : EditCommand {}

	/// <summary>The MoveToLineStart command.</summary>
	public class MoveToLineStartCommand : EditCommand {}

	/// <summary>The MoveToLineEnd command.</summary>
	public class MoveToLineEndCommand : EditCommand {}

	/// <summary>The MoveToDocumentStart command.</summary>
	public class MoveToDocumentStartCommand : EditCommand {}

	/// <summary>The MoveToDocumentEnd command.</summary>
	public class MoveToDocumentEndCommand : EditCommand {}

	/// <summary>The MovePageUp command.</summary>
	public class MovePageUpCommand : EditCommand {}

	/// <summary>The MovePageDown command.</summary>
	public class MovePageDownCommand : EditCommand {}

	/// <summary>The MoveToVisibleTop command.</summary>
	public class MoveToVisibleTopCommand : EditCommand {}

	/// <summary>The MoveToVisibleBottom command.</summary>
	public class MoveToVisibleBottomCommand : EditCommand {}

	/// <summary>The MoveToMatchingBracket command.</summary>
	public class MoveToMatchingBracketCommand : EditCommand {}

	/// <summary>The ScrollDown command.</summary>
	public class ScrollDownCommand : EditCommand {}

	/// <summary>The ScrollUp command.</summary>
	public class ScrollUpCommand : EditCommand {}

	/// <summary>The SelectDown command.</summary>
	public class SelectDownCommand : EditCommand {}

	/// <summary>The SelectUp command.</summary>
	public class SelectUpCommand : EditCommand {}

	/// <summary>The SelectLeft command.</summary>
	public class SelectLeftCommand : EditCommand {}

	/// <summary>The SelectRight command.</summary>
	public class SelectRightCommand : EditCommand {}

	/// <summary>The SelectToPreviousWord command.</summary>
	public class SelectToPreviousWordCommand : EditCommand {}

	/// <summary>The SelectToNextWord command.</summary>
	public class SelectToNextWordCommand : EditCommand {}

	/// <summary>The SelectToLineStart command.</summary>
	public class SelectToLineStartCommand : EditCommand {}

	/// <summary>The SelectToLineEnd command.</summary>
	public class SelectToLineEndCommand : EditCommand {}

	/// <summary>The SelectToDocumentStart command.</summary>
	public class SelectToDocumentStartCommand : EditCommand {}

	/// <summary>The SelectToDocumentEnd command.</summary>
	public class SelectToDocumentEndCommand : EditCommand {}

	/// <summary>The SelectPageUp command.</summary>
	public class SelectPageUpCommand : EditCommand {}

	/// <summary>The SelectPageDown command.</summary>
	public class SelectPageDownCommand : EditCommand {}

	/// <summary>The SelectToVisibleTop command.</summary>
	public class SelectToVisibleTopCommand : EditCommand {}

	/// <summary>The SelectToVisibleBottom command.</summary>
	public class SelectToVisibleBottomCommand : EditCommand {}

	/// <summary>The SelectAll command.</summary>
	public class SelectAllCommand : EditCommand {}

	/// <summary>The SelectWord command.</summary>
	public class SelectWordCommand : EditCommand {}

	/// <summary>The SelectToMatchingBracket command.</summary>
	public class SelectToMatchingBracketCommand : EditCommand {}

	/// <summary>The SelectBlockDown command.</summary>
	public class SelectBlockDownCommand : EditCommand {}

	/// <summary>The SelectBlockUp command.</summary>
	public class SelectBlockUpCommand : EditCommand {}

	/// <summary>The SelectBlockLeft command.</summary>
	public class SelectBlockLeftCommand : EditCommand {}

	/// <summary>The SelectBlockRight command.</summary>
	public class SelectBlockRightCommand : EditCommand {}

	/// <summary>The SelectBlockToPreviousWord command.</summary>
	public class SelectBlockToPreviousWordCommand : EditCommand {}

	/// <summary>The SelectBlockToNextWord command.</summary>
	public class SelectBlockToNextWordCommand : EditCommand {}

	/// <summary>The CollapseSelection command.</summary>
	public class CollapseSelectionCommand : EditCommand {}

	/// <summary>The CodeBlockSelectionContract command.</summary>
	public class CodeBlockSelectionContractCommand : EditCommand {}

	/// <summary>The CodeBlockSelectionExpand command.</summary>
	public class CodeBlockSelectionExpandCommand : EditCommand {}

	/// <summary>The IntelliPromptCompleteWord command.</summary>
	public class IntelliPromptCompleteWordCommand : EditCommand {}

	/// <summary>The ShowIntelliPromptParameterInfo command.</summary>
	public class ShowIntelliPromptParameterInfoCommand : EditCommand {}

	/// <summary>The IncrementalSearch command.</summary>
	public class IncrementalSearchCommand : EditCommand {}

	/// <summary>The ReverseIncrementalSearch command.</summary>
	public class ReverseIncrementalSearchCommand : EditCommand {}

	/// <summary>The Indent command.</summary>
	public class IndentCommand : EditCommand {
		/// <summary>Initializes a new instance; the default key bindings pass <c>true</c>.</summary>
		public IndentCommand(bool option) {}
	}

	/// <summary>The Outdent command.</summary>
	public class OutdentCommand : EditCommand {
		/// <summary>Initializes a new instance; the default key bindings pass <c>true</c>.</summary>
		public OutdentCommand(bool option) {}
	}

	/// <summary>The ChangeCharacterCasing command.</summary>
	public class ChangeCharacterCasingCommand : EditCommand {
		/// <summary>Initializes a new instance for the casing to change the selection to.</summary>
		public ChangeCharacterCasingCommand(CharacterCasing casing) {}
	}
}
