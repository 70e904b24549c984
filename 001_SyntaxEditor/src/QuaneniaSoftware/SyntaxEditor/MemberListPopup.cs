#region Imports

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// The member list popup: it holds the list box and the description tip of the selected item, and when hidden with
	/// <see cref="DialogResult"/> OK it inserts the selected item.
	/// </summary>
	internal class MemberListPopup : IntelliPromptPopup {
		private int borderWidth;
		private ParameterInfoPopup descriptionTip;
		private DialogResult dialogResult = DialogResult.None;
		private IntelliPromptMemberListBox listBox = new IntelliPromptMemberListBox();
		private MemberListPopupOwner owner;

		/// <summary>
		/// Initializes a new instance of the <see cref="MemberListPopup"/> class.
		/// </summary>
		/// <param name="intelliPrompt">The <see cref="IntelliPrompt"/> that owns the popup.</param>
		/// <param name="owner">The <see cref="MemberListPopupOwner"/> that completes the list.</param>
		/// <param name="borderWidth">The width of the border around the list box, in pixels.</param>
		internal MemberListPopup(IntelliPrompt intelliPrompt, MemberListPopupOwner owner, int borderWidth) : base(intelliPrompt) {
			this.owner = owner;
			this.borderWidth = borderWidth;
			this.BackColor = SystemColors.Control;
			this.listBox.IntegralHeight = false;
			this.listBox.Sorted = true;
			this.listBox.SelectedIndexChanged += new EventHandler(this.listBox_SelectedIndexChanged);
			this.listBox.Click += new EventHandler(this.listBox_Click);
			this.listBox.DoubleClick += new EventHandler(this.listBox_DoubleClick);
			this.Controls.Add(this.listBox);
			this.descriptionTip = new ParameterInfoPopup(intelliPrompt);

			// Start at the size of ten rows, so the list scrolls sensibly to a selection made before the first sizing
			this.Size = new Size(200, 10 * this.listBox.ItemHeight + 2 * borderWidth + 4);
		}

		/// <summary>
		/// Returns whether a screen point is over the popup or its description tip.
		/// </summary>
		/// <param name="point">The point, in screen coordinates.</param>
		/// <returns><c>true</c> if the point is over the popup or its description tip; otherwise, <c>false</c>.</returns>
		internal bool ContainsScreenPoint(Point point) {
			return (this.Visible && this.Bounds.Contains(point)) || (this.descriptionTip.Visible && this.descriptionTip.Bounds.Contains(point));
		}

		/// <summary>
		/// Gets or sets how the list was closed: OK inserts the selected item when the popup is hidden.
		/// </summary>
		internal DialogResult DialogResult {
			get { return this.dialogResult; }
			set { this.dialogResult = value; }
		}

		/// <summary>
		/// Releases the list box and the description tip.
		/// </summary>
		/// <param name="disposing">Whether managed resources are released.</param>
		protected override void Dispose(bool disposing) {
			if (disposing)
				this.descriptionTip.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns the font of the description tip.
		/// </summary>
		/// <returns>The <see cref="Font"/> of the description tip.</returns>
		internal Font GetDescriptionTipFont() {
			return this.descriptionTip.Font;
		}

		/// <summary>
		/// Returns the list box that holds the items.
		/// </summary>
		/// <returns>The <see cref="IntelliPromptMemberListBox"/>.</returns>
		internal IntelliPromptMemberListBox GetListBox() {
			return this.listBox;
		}

		/// <summary>
		/// Hides the popup and its description tip; with <see cref="DialogResult"/> OK, the owner inserts the selected item.
		/// </summary>
		internal override void HidePopup() {
			if (this.descriptionTip.Visible)
				this.descriptionTip.HidePopup();
			base.HidePopup();
			this.owner.OnClosed(this.dialogResult == DialogResult.OK);
		}

		private void listBox_Click(object sender, EventArgs e) {
			if (this.owner.MemberList.CompleteOnSingleClickEnabled)
				this.owner.MemberList.Complete();
			this.IntelliPrompt.SyntaxEditor.Focus();
		}

		private void listBox_DoubleClick(object sender, EventArgs e) {
			this.owner.MemberList.Complete();
			this.IntelliPrompt.SyntaxEditor.Focus();
		}

		private void listBox_SelectedIndexChanged(object sender, EventArgs e) {
			this.IntelliPrompt.SyntaxEditor.OnIntelliPromptMemberListSelectedItemChanged(EventArgs.Empty);
			this.UpdateDescriptionTip();
		}

		/// <summary>
		/// Fits the list box inside the border.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			this.listBox.Bounds = new Rectangle(this.borderWidth, this.borderWidth, this.Width - 2 * this.borderWidth, this.Height - 2 * this.borderWidth);
		}

		/// <summary>
		/// Shows the description tip when the popup is shown.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnVisibleChanged(EventArgs e) {
			base.OnVisibleChanged(e);
			if (this.Visible)
				this.UpdateDescriptionTip();
		}

		/// <summary>
		/// Refreshes the popup after a virtual selection became a real one.
		/// </summary>
		internal void RefreshSelection() {
			this.UpdateDescriptionTip();
		}

		/// <summary>
		/// Sets the font of the description tip.
		/// </summary>
		/// <param name="font">The <see cref="Font"/> of the description tip.</param>
		internal void SetDescriptionTipFont(Font font) {
			this.descriptionTip.Font = font;
		}

		/// <summary>
		/// Sets whether the popup and its description tip cast a drop shadow.
		/// </summary>
		/// <param name="value">Whether a drop shadow is cast.</param>
		internal void SetDropShadowEnabled(bool value) {
			this.DropShadowEnabled = value;
			this.descriptionTip.DropShadowEnabled = value;
		}

		/// <summary>
		/// Shows the description of the really selected item beside the list, first requesting it from the editor when the
		/// item has none; hides the tip when there is nothing to show.
		/// </summary>
		internal void UpdateDescriptionTip() {
			IntelliPromptMemberListItem item = (this.listBox.IsSelectionVirtual ? null : (IntelliPromptMemberListItem)this.listBox.SelectedItem);
			if ((item != null) && (item.Description == null) && (this.Visible))
				this.IntelliPrompt.SyntaxEditor.HandleIntelliPromptMemberListItemDescriptionRequested(EventArgs.Empty);
			if ((item == null) || (!this.Visible) || (string.IsNullOrEmpty(item.Description))) {
				if (this.descriptionTip.Visible)
					this.descriptionTip.HidePopup();
				return;
			}

			Rectangle workingArea = Screen.FromControl(this).WorkingArea;
			this.descriptionTip.SetMaximumWidth(workingArea.Width / 3);
			this.descriptionTip.SetText(item.Description);
			this.descriptionTip.MeasureAndResize();
			Point location = new Point(this.Right + 2, this.listBox.PointToScreen(this.listBox.GetItemRectangle(this.listBox.SelectedIndex).Location).Y);
			if (location.X + this.descriptionTip.Width > workingArea.Right)
				location.X = this.Left - this.descriptionTip.Width - 2;
			this.descriptionTip.Location = location;
			this.descriptionTip.ShowPopup(this.IntelliPrompt.SyntaxEditor, false);
		}
	}

	/// <summary>
	/// Completes an <see cref="IntelliPromptMemberList"/> when its popup closes.
	/// </summary>
	internal class MemberListPopupOwner {
		private IntelliPromptMemberList memberList;

		/// <summary>
		/// Initializes a new instance of the <see cref="MemberListPopupOwner"/> class.
		/// </summary>
		/// <param name="memberList">The <see cref="IntelliPromptMemberList"/> whose popup this owns.</param>
		internal MemberListPopupOwner(IntelliPromptMemberList memberList) {
			this.memberList = memberList;
		}

		/// <summary>
		/// Gets the <see cref="IntelliPromptMemberList"/> whose popup this owns.
		/// </summary>
		internal IntelliPromptMemberList MemberList {
			get { return this.memberList; }
		}

		/// <summary>
		/// Raises the closing event, which may cancel the completion, inserts the selected item if completed, and raises
		/// the closed event, whose <c>Cancel</c> tells whether the list was aborted.
		/// </summary>
		/// <param name="completed">Whether the list was completed rather than aborted.</param>
		internal void OnClosed(bool completed) {
			SyntaxEditor syntaxEditor = this.memberList.IntelliPrompt.SyntaxEditor;
			CancelEventArgs e = new CancelEventArgs(!completed);
			syntaxEditor.HandleIntelliPromptMemberListClosing(e);
			if (!e.Cancel)
				this.memberList.InsertSelectedItem();
			syntaxEditor.HandleIntelliPromptMemberListClosed(e);
		}
	}

}
