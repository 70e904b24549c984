#region Imports

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// The smart tag popup: a small button that shows the active smart tag's image and a drop-down arrow; a click on it
	/// raises the editor's <c>IntelliPromptSmartTagClicked</c> event.
	/// </summary>
	internal class SmartTagPopup : IntelliPromptPopup {

		/// <summary>
		/// Initializes a new instance of the <see cref="SmartTagPopup"/> class.
		/// </summary>
		/// <param name="intelliPrompt">The <see cref="IntelliPrompt"/> that owns the popup.</param>
		internal SmartTagPopup(IntelliPrompt intelliPrompt) : base(intelliPrompt) {
			this.BackColor = SystemColors.Control;
			this.Size = new Size(28, 20);
		}

		/// <summary>
		/// Raises the editor's <c>IntelliPromptSmartTagClicked</c> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnClick(EventArgs e) {
			base.OnClick(e);
			this.IntelliPrompt.SyntaxEditor.OnIntelliPromptSmartTagClicked(EventArgs.Empty);
		}

		/// <summary>
		/// Paints the smart tag's image, or a default glyph, and the drop-down arrow; pressed while its menu is displayed.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e) {
			Graphics g = e.Graphics;
			IntelliPromptSmartTag smartTag = this.IntelliPrompt.SmartTag;
			g.Clear(smartTag.IsPopupDisplayed ? SystemColors.ControlLight : this.BackColor);
			Image image = (smartTag.ActiveSmartTag != null ? smartTag.ActiveSmartTag.Image : null);
			if (image != null)
				g.DrawImage(image, new Rectangle(2, 2, 16, 16));
			else {
				g.FillRectangle(Brushes.RoyalBlue, 4, 5, 11, 9);
				g.FillRectangle(Brushes.White, 6, 7, 7, 1);
				g.FillRectangle(Brushes.White, 6, 9, 7, 1);
				g.FillRectangle(Brushes.White, 6, 11, 5, 1);
			}
			g.FillPolygon(SystemBrushes.ControlText, new Point[] { new Point(this.Width - 8, 9), new Point(this.Width - 3, 9), new Point(this.Width - 6, 12) });
			base.OnPaint(e);
		}

		/// <summary>
		/// Refreshes the popup for the active smart tag and the display state of its menu.
		/// </summary>
		internal void RefreshDisplay() {
			this.Invalidate();
		}
	}

}
