using System;
using System.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides access to the IntelliPrompt popups of a <see cref="SyntaxEditor"/>.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class IntelliPrompt : IDisposable {
		private bool dropShadowEnabled = true;
		private SyntaxEditor syntaxEditor;
		private IntelliPromptMemberList memberList;
		private IntelliPromptParameterInfo parameterInfo;
		private IntelliPromptSmartTag smartTag;

		/// <summary>
		/// Initializes a new instance of the <c>IntelliPrompt</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that shows the popups.</param>
		public IntelliPrompt(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
			memberList = new IntelliPromptMemberList(this);
			parameterInfo = new IntelliPromptParameterInfo(this);
			smartTag = new IntelliPromptSmartTag(this);
		}

		/// <summary>
		/// Gets or sets whether the popups cast a drop shadow.
		/// </summary>
		[Category("Appearance"), DefaultValue(true), Description("Whether the IntelliPrompt popups cast a drop shadow.")]
		public bool DropShadowEnabled {
			get { return dropShadowEnabled; }
			set {
				dropShadowEnabled = value;
				memberList.UpdatePopupDropShadow(value);
				parameterInfo.SetDropShadow(value);
				smartTag.SetDropShadow(value);
			}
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
		/// Gets the parameter info tip.
		/// </summary>
		[Browsable(false)]
		public IntelliPromptParameterInfo ParameterInfo {
			get { return parameterInfo; }
		}

		/// <summary>
		/// Gets the smart tags of the document and their popup.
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
			if (parameterInfo.Visible)
				parameterInfo.Hide();
			if (smartTag.Visible)
				smartTag.Hide();
		}

		/// <summary>
		/// Lets the popups follow a change of the selected view; each open popup has already closed itself as a listener of
		/// the editor.
		/// </summary>
		internal void OnSelectedViewChanged() {}

		/// <summary>
		/// Lets the popups follow a change of the selection or a scroll of the selected view.
		/// </summary>
		internal void PublishSelectionChanged() {
			this.UpdatePosition();
		}

		/// <summary>
		/// Lets the popups follow a move or resize of the editor: a visible parameter info tip moves to the start of its
		/// valid range.
		/// </summary>
		internal void UpdatePosition() {
			if ((parameterInfo.Visible) && (!parameterInfo.ValidTextRange.IsDeleted))
				parameterInfo.Show(parameterInfo.ValidTextRange.StartOffset);
		}

		/// <summary>
		/// Releases the popups.
		/// </summary>
		public void Dispose() {
			memberList.Dispose();
			parameterInfo.Dispose();
			smartTag.Dispose();
		}
	}
}
