using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the members through which a <see cref="SyntaxEditor"/> passes its input and changes to a registered popup
	/// (see <c>RegisterActivationListener</c>), which may handle them first.
	/// </summary>
	internal interface ISmartTagListener {
		/// <summary>Handles a key about to be typed; setting <c>Cancel</c> stops it.</summary>
		void HandleKeyTyping(KeyTypingEventArgs e);
		/// <summary>Handles the loss of focus by the editor.</summary>
		void HandleLostFocus(EventArgs e);
		/// <summary>Handles a mouse press on the editor; returns whether it was handled.</summary>
		bool HandleMouseDown(MouseEventArgs e);
		/// <summary>Handles a mouse wheel turn on the editor; returns whether it was handled.</summary>
		bool HandleMouseWheel(MouseEventArgs e);
		/// <summary>Handles the mouse hovering over a view; returns whether it was handled.</summary>
		bool HandlePublishViewMouseHover(EditorViewMouseEventArgs e);
		/// <summary>Handles a change of the selection.</summary>
		void HandlePublishSelectionChanged(SelectionEventArgs e);
		/// <summary>Handles a document text change that is about to happen.</summary>
		void OnDocumentTextChanging(DocumentModificationEventArgs e);
		/// <summary>Handles a change of the selected view.</summary>
		void OnSelectedViewChanged(EventArgs e);
		/// <summary>Returns whether the listener closes when the form deactivates.</summary>
		bool ShouldCloseOnDeactivate();
		/// <summary>Closes the listener.</summary>
		void Close();
	}
}
