using System;
using System.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides access to the IntelliPrompt popups of a <see cref="SyntaxEditor"/>.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class IntelliPrompt : IDisposable {
		private SyntaxEditor syntaxEditor;
		private IntelliPromptMemberList memberList;
		private IntelliPromptSmartTag smartTag;

		/// <summary>
		/// Initializes a new instance of the <c>IntelliPrompt</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that shows the popups.</param>
		public IntelliPrompt(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
			memberList = new IntelliPromptMemberList(this);
			smartTag = new IntelliPromptSmartTag(this);
		}

		/// <summary>
		/// Gets the <see cref="SyntaxEditor"/> that shows the popups.
		/// </summary>
		[Browsable(false)]
		public SyntaxEditor SyntaxEditor {
			get { return syntaxEditor; }
		}

		/// <summary>
		/// Gets the member list popup.
		/// </summary>
		[Browsable(false)]
		public IntelliPromptMemberList MemberList {
			get { return memberList; }
		}

		/// <summary>
		/// Gets the smart tag popup.
		/// </summary>
		[Browsable(false)]
		public IntelliPromptSmartTag SmartTag {
			get { return smartTag; }
		}

		/// <summary>
		/// Closes every open popup.
		/// </summary>
		public void CloseAll() {
			if (memberList.Visible)
				memberList.Abort();
			if (smartTag.Visible)
				smartTag.Hide();
		}

		/// <summary>
		/// Lets the popups follow a change of the selected view.
		/// </summary>
		internal void OnSelectedViewChanged() {}

		/// <summary>
		/// Lets the popups follow a change of the selection or a scroll of the selected view.
		/// </summary>
		internal void PublishSelectionChanged() {}

		/// <summary>
		/// Lets the popups follow a move or resize of the editor.
		/// </summary>
		internal void UpdatePosition() {}

		/// <summary>
		/// Releases the popups.
		/// </summary>
		public void Dispose() {
			memberList.Dispose();
			smartTag.Dispose();
		}
	}
}
