// Placeholders until the IntelliPrompt issue lands: the members of the IntelliPrompt popups that the IntelliPrompt facade
// and the control call, and the event args of the popup tips. The popups themselves (IntelliPromptMemberList.cs,
// IntelliPromptSmartTag.cs, IntelliPromptParameterInfo.cs) and the code snippets replace this file.
using System;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the IntelliPrompt member list popup.
	/// </summary>
	public class IntelliPromptMemberList : DisposableObject {
		internal IntelliPromptMemberList(IntelliPrompt intelliPrompt) {}

		/// <summary>
		/// Gets whether the popup is shown.
		/// </summary>
		public bool Visible {
			get { return false; }
		}

		/// <summary>
		/// Closes the popup without completing a word.
		/// </summary>
		public void Abort() {}
	}

	/// <summary>
	/// Represents the IntelliPrompt smart tag popup.
	/// </summary>
	public class IntelliPromptSmartTag : DisposableObject {
		internal IntelliPromptSmartTag(IntelliPrompt intelliPrompt) {}

		/// <summary>
		/// Gets whether the smart tag is shown.
		/// </summary>
		public bool Visible {
			get { return false; }
		}

		/// <summary>
		/// Gets whether a document modification clears the smart tag.
		/// </summary>
		public bool ClearOnDocumentModification {
			get { return false; }
		}

		/// <summary>
		/// Removes the smart tag.
		/// </summary>
		public void Clear() {}

		/// <summary>
		/// Hides the smart tag popup.
		/// </summary>
		public void Hide() {}
	}

	/// <summary>
	/// Provides data for the IntelliPromptTipImageRequested event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public class IntelliPromptTipImageRequestedEventArgs : EventArgs {}

	/// <summary>
	/// Provides data for the IntelliPromptTipLinkClick event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public class IntelliPromptTipLinkClickEventArgs : EventArgs {}

	/// <summary>
	/// Marks the fields of an active code snippet.
	/// </summary>
	public class CodeSnippetIndicator : SpanIndicator {
		internal CodeSnippetIndicator(string name) : base(name) {}
	}
}
