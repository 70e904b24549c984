using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the blinking caret of a <see cref="SyntaxEditor"/>, which the selected view paints at the end of its
	/// selection: a thin bar, or an underscore in overwrite mode.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Caret {
		private SyntaxEditor syntaxEditor;
		private Rectangle bounds;
		private bool visible;
		private bool blinkOn;
		private bool overwriteMode;

		/// <summary>
		/// Initializes a new instance of the <c>Caret</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that owns the caret.</param>
		public Caret(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
		}

		/// <summary>
		/// Gets the bounds of the caret, in client coordinates.
		/// </summary>
		[Browsable(false)]
		public Rectangle Bounds {
			get { return bounds; }
		}

		/// <summary>
		/// Gets the offset of the caret in the selected view.
		/// </summary>
		[Browsable(false)]
		public int Offset {
			get { return syntaxEditor.SelectedView.Selection.EndOffset; }
		}

		/// <summary>
		/// Gets or sets whether typed characters replace the characters after the caret.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool OverwriteMode {
			get { return overwriteMode; }
			set {
				overwriteMode = value;
				if (syntaxEditor.SelectedView != null)
					syntaxEditor.SelectedView.Selection.UpdateCaret(false);
			}
		}

		/// <summary>
		/// Gets whether the caret is shown.
		/// </summary>
		[Browsable(false)]
		public bool Visible {
			get { return visible; }
		}

		/// <summary>
		/// Returns whether a caret has the same settings; a caret has no settings that the designer writes, so any two are equal.
		/// </summary>
		public bool Equals(Caret caret) {
			return (caret != null);
		}

		/// <summary>
		/// Shows the caret and starts its blinking over.
		/// </summary>
		public void Reset() {
			visible = true;
			blinkOn = true;
			this.Invalidate();
			if (SystemInformation.CaretBlinkTime > 0)
				syntaxEditor.ScheduleRefreshWithDelay(0, SystemInformation.CaretBlinkTime);
		}

		/// <summary>
		/// Shows or hides the caret.
		/// </summary>
		public void SetVisible(bool visible) {
			if (visible)
				this.Reset();
			else {
				this.visible = false;
				syntaxEditor.CancelRefresh(0);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets whether the caret is painted at this moment of its blinking.
		/// </summary>
		internal bool IsPainted {
			get { return visible && blinkOn; }
		}

		/// <summary>
		/// Moves the caret to new bounds.
		/// </summary>
		internal void SetBounds(Rectangle bounds) {
			if (this.bounds == bounds)
				return;
			this.Invalidate();
			this.bounds = bounds;
			this.Invalidate();
			syntaxEditor.UpdateCaretPosition();
		}

		/// <summary>
		/// Toggles the blink phase; the refresh scheduler calls this after each blink interval.
		/// </summary>
		internal void HandleScheduledRefresh(SyntaxEditor editor) {
			if (!visible)
				return;
			blinkOn = !blinkOn;
			this.Invalidate();
			editor.ScheduleRefresh(0);
		}

		private void Invalidate() {
			if (!bounds.IsEmpty)
				syntaxEditor.Invalidate(bounds);
		}
	}
}
