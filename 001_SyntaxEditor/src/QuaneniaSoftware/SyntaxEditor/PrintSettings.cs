using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the settings and the print document with which a <see cref="SyntaxEditor"/> prints: the document's text in
	/// the colors of its highlighting styles, wrapped at the width of the page's margins.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PrintSettings : IDisposable {
		private SyntaxEditor syntaxEditor;
		private PrintDocument printDocument;
		private DisplayLineCollection displayLines;
		private float characterWidth;
		private float lineHeight;
		private int linesPerPage;
		private int lineIndex;
		private int lastLineIndex;

		/// <summary>
		/// Initializes a new instance of the <c>PrintSettings</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that prints.</param>
		public PrintSettings(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
		}

		/// <summary>
		/// Gets the document the print, print preview and page setup dialogs use; it is made when first asked for, as making
		/// one looks the printers up.
		/// </summary>
		[Browsable(false)]
		public PrintDocument PrintDocument {
			get {
				if (printDocument == null) {
					printDocument = new PrintDocument();
					printDocument.BeginPrint += new PrintEventHandler(this.OnBeginPrint);
					printDocument.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
				}
				return printDocument;
			}
		}

		/// <summary>
		/// Gets the number of pages the whole document prints on, with the default page settings of the print document.
		/// </summary>
		[Browsable(false)]
		public int TotalPageCount {
			get {
				PageSettings page = this.PrintDocument.DefaultPageSettings;
				Margins margins = page.Margins;
				Size size = page.Landscape ? new Size(page.PaperSize.Height, page.PaperSize.Width) : new Size(page.PaperSize.Width, page.PaperSize.Height);
				this.LayOut(Rectangle.FromLTRB(margins.Left, margins.Top, size.Width - margins.Right, size.Height - margins.Bottom));
				return Math.Max(1, (displayLines.Count + linesPerPage - 1) / linesPerPage);
			}
		}

		/// <summary>
		/// Returns whether other settings equal these; there are no settings the designer writes, so any two are equal.
		/// </summary>
		public bool Equals(PrintSettings settings) {
			return (settings != null);
		}

		/// <summary>
		/// Lays the document out for pages whose area inside the margins has a size, in hundredths of an inch: its lines
		/// wrapped at that width, and as many on a page as fit in that height.
		/// </summary>
		private void LayOut(Rectangle marginBounds) {
			EditorCoordinator cache = syntaxEditor.RenderingCache;
			lineHeight = syntaxEditor.Font.GetHeight(100f);
			characterWidth = cache.ExactCharacterWidth * lineHeight / cache.LineHeight;
			if (displayLines == null)
				displayLines = new DisplayLineCollection(syntaxEditor, true);
			int columns = Math.Max(1, (int)(marginBounds.Width / characterWidth));
			displayLines.SetWrapWidth(columns * cache.CharacterWidth);
			displayLines.Rebuild();
			linesPerPage = Math.Max(1, (int)(marginBounds.Height / lineHeight));
		}

		/// <summary>
		/// Starts a print job; the document is laid out on its first page.
		/// </summary>
		private void OnBeginPrint(object sender, PrintEventArgs e) {
			lineIndex = -1;
		}

		/// <summary>
		/// Lays the document out for the pages' margin bounds and picks the lines to print: all, those of the chosen pages, or
		/// those of the selection.
		/// </summary>
		private void BeginPages(Rectangle marginBounds) {
			this.LayOut(marginBounds);
			PrinterSettings printer = printDocument.PrinterSettings;
			lineIndex = 0;
			lastLineIndex = displayLines.Count - 1;
			if (printer.PrintRange == PrintRange.SomePages) {
				lineIndex = (Math.Max(1, printer.FromPage) - 1) * linesPerPage;
				lastLineIndex = Math.Min(lastLineIndex, printer.ToPage * linesPerPage - 1);
			}
			else if ((printer.PrintRange == PrintRange.Selection) && (syntaxEditor.SelectedView != null)) {
				Selection selection = syntaxEditor.SelectedView.Selection;
				lineIndex = displayLines.IndexOf(selection.FirstOffset);
				lastLineIndex = displayLines.IndexOf(selection.LastOffset);
			}
		}

		/// <summary>
		/// Prints the lines that fit on one page, each token in the colors and font of its highlighting style. A character is
		/// drawn at the origin of a transform moved to its place, as Mono takes the point text is drawn at in device units,
		/// whatever the page unit (on PostScript pages 100/72 of the place, off the page it is counted on), but moves the
		/// transform in page units, as for fills.
		/// </summary>
		private void OnPrintPage(object sender, PrintPageEventArgs e) {
			Document document = syntaxEditor.Document;
			StringBuilder text = document.GetCoreTextBuffer();
			TokenCollection tokens = document.Tokens;
			HighlightingStyleResolver resolver = new HighlightingStyleResolver(syntaxEditor.Font, Color.White);
			if (lineIndex < 0)
				this.BeginPages(e.MarginBounds);
			float y = e.MarginBounds.Top;
			for (int count = 0; (count < linesPerPage) && (lineIndex <= lastLineIndex); count++, lineIndex++, y += lineHeight) {
				int end = displayLines.GetEndOffset(lineIndex);
				int column = 0;
				for (int offset = displayLines.GetStartOffset(lineIndex); offset < end; offset++) {
					IToken token = tokens.GetTokenAtOffset(offset);
					resolver.Reset((token != null) ? ((token.Language != null) ? token.Language : document.Language).GetHighlightingStyle(token) : null);
					float x = e.MarginBounds.Left + column * characterWidth;
					column = EditorView.GetNextColumn(document, text[offset], column);
					if (resolver.BackColor != Color.White) {
						using (SolidBrush brush = new SolidBrush(resolver.BackColor))
							e.Graphics.FillRectangle(brush, x, y, (column * characterWidth) + e.MarginBounds.Left - x, lineHeight);
					}
					if (!char.IsWhiteSpace(text[offset])) {
						e.Graphics.TranslateTransform(x, y);
						using (SolidBrush brush = new SolidBrush(resolver.ForeColor))
							e.Graphics.DrawString(text[offset].ToString(), resolver.Font, brush, 0, 0, StringFormat.GenericTypographic);
						e.Graphics.TranslateTransform(-x, -y);
					}
				}
			}
			e.HasMorePages = (lineIndex <= lastLineIndex);
		}

		/// <summary>
		/// Releases the print document.
		/// </summary>
		public void Dispose() {
			if (printDocument != null)
				printDocument.Dispose();
		}
	}
}
