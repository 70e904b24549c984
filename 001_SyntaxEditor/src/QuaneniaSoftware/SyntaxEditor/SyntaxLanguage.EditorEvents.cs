using System;
using System.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// The part of a language that takes part in editing: its auto-replace entries, the delay of the UserInterfaceUpdate
	/// event, and the handlers a language may override to act on the events of the <see cref="SyntaxEditor"/> it is edited in,
	/// before the editor raises them.
	/// </summary>
	public abstract partial class SyntaxLanguage {
		private AutoReplaceEntryCollection autoReplace = new AutoReplaceEntryCollection();
		private int userInterfaceUpdateDelay = 1000;

		/// <summary>
		/// Gets the auto-replace entries of the language.
		/// </summary>
		public AutoReplaceEntryCollection AutoReplace {
			get { return autoReplace; }
		}

		/// <summary>
		/// Gets or sets the delay, in milliseconds, after a text or semantic parse data change before the UserInterfaceUpdate
		/// event; zero raises it at once.
		/// </summary>
		public int UserInterfaceUpdateDelay {
			get { return userInterfaceUpdateDelay; }
			set { userInterfaceUpdateDelay = value; }
		}

		/// <summary>
		/// Lets the language update the user interface before the editor raises its UserInterfaceUpdate event.
		/// </summary>
		internal void RaiseUserInterfaceUpdate(SyntaxEditor syntaxEditor, EventArgs e) {
			this.OnSyntaxEditorUserInterfaceUpdate(syntaxEditor, e);
		}

		/// <summary>Occurs before the editor raises its UserInterfaceUpdate event.</summary>
		protected virtual void OnSyntaxEditorUserInterfaceUpdate(SyntaxEditor syntaxEditor, EventArgs e) {}

		/// <summary>Occurs before the editor raises its KeyTyping event; setting <c>Cancel</c> drops the key.</summary>
		protected internal virtual void OnSyntaxEditorKeyTyping(SyntaxEditor syntaxEditor, KeyTypingEventArgs e) {}

		/// <summary>Occurs before the editor raises its KeyTyped event.</summary>
		protected internal virtual void OnSyntaxEditorKeyTyped(SyntaxEditor syntaxEditor, KeyTypedEventArgs e) {}

		/// <summary>Occurs before the editor raises its SelectionChanged event.</summary>
		protected internal virtual void OnSyntaxEditorSelectionChanged(SyntaxEditor syntaxEditor, SelectionEventArgs e) {}

		/// <summary>Occurs before the editor raises its SmartIndent event.</summary>
		protected internal virtual void OnSyntaxEditorSmartIndent(SyntaxEditor syntaxEditor, SmartIndentEventArgs e) {}

		/// <summary>Occurs before the editor raises its TriggerActivated event.</summary>
		protected internal virtual void OnSyntaxEditorTriggerActivated(SyntaxEditor syntaxEditor, TriggerEventArgs e) {}

		/// <summary>Occurs before the editor raises its IntelliPromptMemberListClosed event.</summary>
		protected internal virtual void OnSyntaxEditorIntelliPromptMemberListClosed(SyntaxEditor syntaxEditor, CancelEventArgs e) {}

		/// <summary>Occurs before the editor raises its IntelliPromptMemberListClosing event.</summary>
		protected internal virtual void OnSyntaxEditorIntelliPromptMemberListClosing(SyntaxEditor syntaxEditor, CancelEventArgs e) {}

		/// <summary>Occurs before the editor raises its IntelliPromptMemberListItemDescriptionRequested event.</summary>
		protected internal virtual void OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(SyntaxEditor syntaxEditor, EventArgs e) {}

		/// <summary>Occurs before the editor raises its IntelliPromptParameterInfoParameterIndexChanged event.</summary>
		protected internal virtual void OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(SyntaxEditor syntaxEditor, EventArgs e) {}

		/// <summary>Occurs before the editor raises its IntelliPromptParameterInfoSelectedIndexChanged event.</summary>
		protected internal virtual void OnSyntaxEditorIntelliPromptParameterInfoSelectedIndexChanged(SyntaxEditor syntaxEditor, EventArgs e) {}

		/// <summary>Occurs before the editor raises its IntelliPromptTipImageRequested event.</summary>
		protected internal virtual void OnSyntaxEditorIntelliPromptTipImageRequested(SyntaxEditor syntaxEditor, IntelliPromptTipImageRequestedEventArgs e) {}

		/// <summary>Occurs before the editor raises its IntelliPromptTipLinkClick event.</summary>
		protected internal virtual void OnSyntaxEditorIntelliPromptTipLinkClick(SyntaxEditor syntaxEditor, IntelliPromptTipLinkClickEventArgs e) {}

		/// <summary>Occurs before the editor raises its ViewBracketHighlightingUpdate event.</summary>
		protected internal virtual void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e) {}

		/// <summary>Occurs before the editor raises its ViewMouseDown event.</summary>
		protected internal virtual void OnSyntaxEditorViewMouseDown(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e) {}

		/// <summary>Occurs before the editor raises its ViewMouseHover event.</summary>
		protected internal virtual void OnSyntaxEditorViewMouseHover(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e) {}
	}
}
