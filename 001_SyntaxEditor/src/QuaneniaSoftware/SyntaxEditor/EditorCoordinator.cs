using System;
using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Caches the font metrics of a <see cref="SyntaxEditor"/> (its rendering cache) and turns document and range changes
	/// into repaints of the editor.
	/// </summary>
	internal class EditorCoordinator : IDisposable {
		private SyntaxEditor syntaxEditor;
		private float characterWidth = 8f;
		private int lineHeight = 16;
		private bool drawsWholeRuns = true;
		private Font digitFont;
		private float digitWidth;

		/// <summary>
		/// Initializes a new instance of the <c>EditorCoordinator</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> whose metrics are cached.</param>
		internal EditorCoordinator(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
		}

		/// <summary>
		/// Gets the width of a character of the editor font, rounded to whole pixels.
		/// </summary>
		internal byte CharacterWidth {
			get { return (byte)Math.Max(1, Math.Min(255, Math.Round(characterWidth))); }
		}

		/// <summary>
		/// Gets the exact width of a character of the editor font, in pixels.
		/// </summary>
		internal float ExactCharacterWidth {
			get { return characterWidth; }
		}

		/// <summary>
		/// Gets whether a run of text may be drawn in one piece: every character of the editor font takes the same width and
		/// no two characters join into a ligature. Otherwise each character is drawn in its own column.
		/// </summary>
		internal bool DrawsWholeRuns {
			get { return drawsWholeRuns; }
		}

		/// <summary>
		/// Gets the height of a line of the editor font, in pixels.
		/// </summary>
		internal int LineHeight {
			get { return lineHeight; }
		}

		/// <summary>
		/// Measures the editor font again when <paramref name="measure"/> is set, and drops the cached digit width.
		/// </summary>
		internal void Initialize(bool measure) {
			if (measure) {
				characterWidth = MeasureCharacterWidth(syntaxEditor.Font, "M");
				lineHeight = syntaxEditor.Font.Height;
				drawsWholeRuns = (Math.Abs(MeasureTextWidth(syntaxEditor.Font, "fiflff") - 6 * characterWidth) < 0.5f);
			}
			this.ClearCache();
		}

		/// <summary>
		/// Drops the cached measurements that depend on settings other than the editor font.
		/// </summary>
		internal void ClearCache() {
			digitFont = null;
		}

		/// <summary>
		/// Returns the width of a digit in a font, used to size the line number margin.
		/// </summary>
		internal float GetDigitWidth(Font font) {
			if (digitFont != font) {
				digitFont = font;
				digitWidth = MeasureCharacterWidth(font, "0");
			}
			return digitWidth;
		}

		/// <summary>
		/// Repaints the editor after its language was reset; <paramref name="invalidate"/> chooses whether to repaint.
		/// </summary>
		internal void Reset(bool invalidate) {
			if (invalidate)
				syntaxEditor.Invalidate();
		}

		/// <summary>
		/// Repaints the views over a range whose display changed.
		/// </summary>
		internal void InvalidateRange(TextRange textRange) {
			syntaxEditor.Invalidate();
		}

		/// <summary>
		/// Repaints the views over the text a document modification changed.
		/// </summary>
		internal void ApplyModification(DocumentModificationEventArgs e) {
			this.InvalidateRange(new TextRange(e.Modification.StartOffset, e.Modification.InsertedEndOffset));
		}

		/// <summary>
		/// Releases the cache.
		/// </summary>
		public void Dispose() {
			digitFont = null;
		}

		private static float MeasureCharacterWidth(Font font, string character) {
			return MeasureTextWidth(font, new string(character[0], 10)) / 10f;
		}

		private static float MeasureTextWidth(Font font, string text) {
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
				return graphics.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic).Width;
		}
	}
}
