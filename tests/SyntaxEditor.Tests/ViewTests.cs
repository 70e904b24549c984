/*
 * Tests the editor's views through TestEditor: splitting into two or four views, resetting them,
 * dragging the four-way splitter, word wrap, outlining, indicators, hit testing, virtual space,
 * bracket highlighting and printing. Layouts are checked as exact rectangles in the 400 x 300
 * client area and painting by counting coloured pixels in a rendered bitmap. Points are derived
 * from the views' margin bounds and the rendering cache's character width, so they follow the
 * current font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using Xunit;

namespace SyntaxEditor.Tests {

	public class ViewTests {

		/// <summary>
		/// Horizontally centred and 8 pixels below the top of the area, which falls on the first
		/// text line.
		/// </summary>
		static Point Middle(Rectangle area) => new Point(area.Left + area.Width / 2, area.Top + 8);

		[Fact]
		public void SplitPositionsArrangeTwoAndFourViewsAndRaiseTheSplitEvents() {
			using (TestEditor editor = new TestEditor("text")) {
				List<string> events = new List<string>();
				editor.ViewSplitAdded += (s, e) => events.Add("added " + e.Orientation);
				editor.ViewSplitMoved += (s, e) => events.Add("moved " + e.Orientation);
				editor.ViewSplitRemoved += (s, e) => events.Add("removed " + e.Orientation);

				// The splitter is 5 pixels thick, centred on the split position
				editor.HorizontalSplitPosition = 150;
				Assert.Equal(new[] { new Rectangle(0, 0, 400, 148), new Rectangle(0, 152, 400, 148) }, editor.Views.Cast<EditorView>().Select(v => v.Bounds));
				editor.VerticalSplitPosition = 200;
				Assert.Equal(new[] { new Rectangle(0, 0, 198, 148), new Rectangle(0, 152, 198, 148), new Rectangle(202, 0, 198, 148), new Rectangle(202, 152, 198, 148) },
					editor.Views.Cast<EditorView>().Select(v => v.Bounds).OrderBy(r => r.X).ThenBy(r => r.Y));
				// Each pair of views shares one set of display lines: the top views one, the bottom views another
				EditorView[] views = editor.Views.Cast<EditorView>().OrderBy(v => v.Bounds.Y).ToArray();
				Assert.Same(views[0].DisplayLines, views[1].DisplayLines);
				Assert.NotSame(views[0].DisplayLines, views[2].DisplayLines);

				// Moving a split to another nonzero position raises moved, and setting it to 0
				// removes it, leaving the two views of the vertical split.
				editor.HorizontalSplitPosition = 120;
				editor.HorizontalSplitPosition = 0;
				Assert.Equal(new[] { "added Horizontal", "added Vertical", "moved Horizontal", "removed Horizontal" }, events);
				Assert.Equal(2, editor.Views.Count);
			}
		}

		[Fact]
		public void ResetViewsKeepsTheTopLeftViewAndEndsTheSplits() {
			using (TestEditor editor = new TestEditor("text")) {
				EditorView topLeft = editor.SelectedView;
				editor.HorizontalSplitPosition = 150;
				editor.VerticalSplitPosition = 200;
				// Removing other views leaves the selected view selected
				EditorView bottomLeft = editor.Views.Cast<EditorView>().Single(v => v.Bounds.Location == new Point(0, 152));
				bottomLeft.Focus();
				// Closing the vertical split removes the right-hand views while the focused
				// bottom-left view stays selected.
				editor.VerticalSplitPosition = 0;
				Assert.Same(bottomLeft, editor.SelectedView);
				// ResetViews then ends the horizontal split too and returns to the first view
				// filling the client area.
				editor.ResetViews();
				Assert.Same(topLeft, editor.SelectedView);
				Assert.Same(topLeft, Assert.Single(editor.Views.Cast<EditorView>()));
				Assert.False(editor.HasHorizontalSplit || editor.HasVerticalSplit);
				Assert.Equal(editor.ClientRectangle, topLeft.Bounds);
			}
		}

		[Fact]
		public void AFourWayDragClampsEachSplitToItsOwnRange() {
			using (TestEditor editor = new TestEditor("text")) {
				editor.HorizontalSplitPosition = 150;
				editor.VerticalSplitPosition = 200;
				// Dragged far above the control, the horizontal split stays where half the splitter is still inside
				editor.Mouse(new Point(200, 150), new Point(250, -200));
				// The vertical split follows the pointer to 250, while the horizontal one stops at
				// 3, just over half of the 5-pixel splitter below the top.
				Assert.Equal(3, editor.HorizontalSplitPosition);
				Assert.Equal(250, editor.VerticalSplitPosition);
				Assert.Equal(4, editor.Views.Count);
				// Released that close to the edge, the split closes
				editor.Release(new Point(250, -200));
				Assert.Equal(0, editor.HorizontalSplitPosition);
				Assert.Equal(2, editor.Views.Count);
			}
		}

		[Theory]
		[InlineData(WordWrapType.Character, new[] { "aaa bbb cc", "c ddd" })]
		[InlineData(WordWrapType.Word, new[] { "aaa bbb ", "ccc ddd" })]
		[InlineData(WordWrapType.None, new[] { "aaa bbb ccc ddd" })]
		public void ALongLineWrapsIntoSeveralDisplayLines(WordWrapType type, string[] expected) {
			using (TestEditor editor = new TestEditor("aaa bbb ccc ddd\r\nx")) {
				// At 10 columns character wrap breaks inside ccc, while word wrap breaks after the
				// space before it.
				editor.WordWrapColumnIndex = 10;
				// Laid out first with the other wrap type, at the same width unless the type is None
				editor.WordWrap = (type == WordWrapType.Word) ? WordWrapType.Character : WordWrapType.Word;
				editor.WordWrap = type;
				DisplayLineCollection lines = editor.SelectedView.DisplayLines;
				// The last display line, holding x, is left out; each shown line is its document
				// substring.
				string[] shown = Enumerable.Range(0, lines.Count - 1).Select(i => editor.Document.GetSubstring(lines.GetStartOffset(i), lines.GetEndOffset(i) - lines.GetStartOffset(i))).ToArray();
				Assert.Equal(expected, shown);
				// Right of the wrap column lies the word wrap margin
				Point right = new Point(editor.SelectedView.SelectionMarginBounds.Right + 2 + (int)(12 * editor.RenderingCache.ExactCharacterWidth), 5);
				Assert.Equal(type == WordWrapType.None ? SyntaxEditorHitTestTarget.TextArea : SyntaxEditorHitTestTarget.WordWrapMargin, editor.HitTest(right).Target);
			}
		}

		[Fact]
		public void CollapsingANodeHidesItsLinesAndItsBoxTogglesIt() {
			// Offsets count each line break as one character: { is at 8, the } at 26 and the break
			// after it at 27, so the node covers the block and end begins at 28.
			using (TestEditor editor = new TestEditor("class A {\r\n\tint a;\r\n\tint b;\r\n}\r\nend")) {
				Document document = editor.Document;
				document.Outlining.Mode = OutliningMode.Manual;
				OutliningNode node = new OutliningNode(new TextRange(8, 27));
				document.Outlining.RootNode.Add(node);
				List<bool> changes = new List<bool>();
				editor.DocumentOutliningNodeExpandedChanged += (s, e) => changes.Add(e.OutliningNode.Expanded);
				EditorView view = editor.SelectedView;
				// The caret is put at 12, inside the first int, which the collapse hides.
				view.Selection.StartOffset = 12;

				node.Expanded = false;
				Assert.Equal(2, view.DisplayLines.Count);
				Assert.Equal(28, view.DisplayLines.GetStartOffset(1));
				// The caret does not stay in hidden text
				Assert.Equal(8, view.Selection.EndOffset);

				// The box is in the selection margin on the first line, where the node starts.
				SyntaxEditorHitTestResult box = editor.HitTest(Middle(view.SelectionMarginBounds));
				Assert.Equal(SyntaxEditorHitTestTarget.SelectionMarginOutliningNodeIndicatorBox, box.Target);
				editor.Click(Middle(view.SelectionMarginBounds));
				Assert.True(node.Expanded);
				Assert.Equal(5, view.DisplayLines.Count);
				// Collapsing and expanding each raise the event, in that order.
				Assert.Equal(new[] { false, true }, changes);
				// Outlining switched off with the node collapsed removes the node and shows every line
				node.Expanded = false;
				document.Outlining.Mode = OutliningMode.None;
				Assert.Equal(5, view.DisplayLines.Count);
			}
		}

		/// <summary>A line indicator whose glyph is a green square.</summary>
		class MarkIndicator : LineIndicator {
			public MarkIndicator() : base("Mark") {}
			public override bool HasGlyph => true;
			public override void DrawGlyph(PaintEventArgs e, Rectangle bounds) => e.Graphics.FillRectangle(Brushes.Lime, bounds.Left + 2, bounds.Top + 2, 8, 8);
		}

		[Fact]
		public void IndicatorsPaintOverTheirRangeAndTheirGlyphsInTheIndicatorMargin() {
			using (TestEditor editor = new TestEditor("plain stop plain\r\nsecond")) {
				SpanIndicatorLayer layer = new SpanIndicatorLayer("test", 1);
				editor.Document.SpanIndicatorLayers.Add(layer);
				List<Indicator> added = new List<Indicator>();
				editor.DocumentIndicatorAdded += (s, e) => added.Add(e.Indicator);
				BreakpointSpanIndicator breakpoint = new BreakpointSpanIndicator();
				// The breakpoint covers offsets 6 to 10, the word stop.
				layer.Add(breakpoint, new TextRange(6, 10));
				MarkIndicator mark = new MarkIndicator();
				editor.Document.LineIndicators.Add(mark, 1);
				Assert.Equal(new Indicator[] { breakpoint, mark }, added);

				EditorView view = editor.SelectedView;
				Rectangle stop = Rectangle.Union(view.GetCharacterBounds(new EditPosition(0, 6)), view.GetCharacterBounds(new EditPosition(0, 9)));
				Rectangle plain = Rectangle.Union(view.GetCharacterBounds(new EditPosition(0, 0)), view.GetCharacterBounds(new EditPosition(0, 4)));
				Rectangle margin = new Rectangle(view.IndicatorMarginBounds.Left, stop.Top, view.IndicatorMarginBounds.Width, stop.Height);
				Rectangle secondMargin = new Rectangle(margin.Left, margin.Bottom, margin.Width, margin.Height);
				using (Bitmap bitmap = editor.Paint()) {
					// Over half of stop is red from the breakpoint and none of plain; the first
					// line's margin has reddish glyph pixels and no green, while the second holds
					// the mark's green square, 64 pixels when whole.
					Assert.True(TestEditor.Count(bitmap, stop, c => (c.R > 100) && (c.G < 40) && (c.B < 40)) > stop.Width * stop.Height / 2);
					Assert.Equal(0, TestEditor.Count(bitmap, plain, c => (c.R > 100) && (c.G < 40)));
					Assert.True(TestEditor.Count(bitmap, margin, c => c.R > c.G + 60) > 10);
					Assert.Equal(0, TestEditor.Count(bitmap, margin, c => c.G > c.R + 100));
					Assert.True(TestEditor.Count(bitmap, secondMargin, c => c.G > c.R + 100) > 30);
				}
			}
		}

		[Fact]
		public void HitTestNamesTheMarginTheTextAreaTheScrollBarTheLinkAndTheSplitterUnderAPoint() {
			using (TestEditor editor = new TestEditor("text")) {
				editor.LineNumberMarginVisible = true;
				editor.UserMarginVisible = true;
				EditorViewButtonCommand command = new EditorViewButtonCommand("T", null);
				editor.ScrollBarTopButtons.Add(command);
				EditorView view = editor.SelectedView;
				Assert.Equal(SyntaxEditorHitTestTarget.IndicatorMargin, editor.HitTest(Middle(view.IndicatorMarginBounds)).Target);
				Assert.Equal(SyntaxEditorHitTestTarget.LineNumberMargin, editor.HitTest(Middle(view.LineNumberMarginBounds)).Target);
				Assert.Equal(SyntaxEditorHitTestTarget.UserMargin, editor.HitTest(Middle(view.UserMarginBounds)).Target);
				Assert.Equal(SyntaxEditorHitTestTarget.SelectionMargin, editor.HitTest(Middle(view.SelectionMarginBounds)).Target);
				Assert.Equal(SyntaxEditorHitTestTarget.TextArea, editor.HitTest(Middle(view.TextAreaBounds)).Target);
				// Three pixels in from the right edge, halfway down, lies the vertical scroll bar.
				Assert.Equal(SyntaxEditorHitTestTarget.VerticalScrollBar, editor.HitTest(new Point(view.Bounds.Right - 3, 150)).Target);

				// The link of a top button sits above the vertical scroll bar; a click on it raises ViewButtonLinkClicked
				SyntaxEditorHitTestResult link = editor.HitTest(new Point(view.Bounds.Right - 3, 3));
				Assert.Equal(SyntaxEditorHitTestTarget.EditorViewButtonLink, link.Target);
				EditorViewButtonCommand clicked = null;
				editor.ViewButtonLinkClicked += (s, e) => clicked = e.Link.Command;
				editor.Click(new Point(view.Bounds.Right - 3, 3));
				Assert.Same(command, clicked);

				editor.HorizontalSplitPosition = 150;
				// The point is on the horizontal splitter centred at 150.
				Assert.Equal(SyntaxEditorHitTestTarget.HorizontalSplitter, editor.HitTest(new Point(100, 150)).Target);
			}
		}

		[Theory]
		// A click past a line end or below the last line puts the caret there only with virtual space; typing fills the gap
		[InlineData(true, false, 0, 5, "ab   x\r\ncd")]
		[InlineData(false, false, 0, 5, "abx\r\ncd")]
		[InlineData(true, true, 3, 2, "ab\r\ncd\r\n\r\n  x")]
		[InlineData(false, true, 3, 2, "ab\r\ncd\r\n\r\nx")]
		[InlineData(false, false, 3, 2, "ab\r\ncdx")]
		public void VirtualSpaceTakesTheCaretPastTheText(bool lineEnd, bool documentEnd, int line, int column, string expected) {
			using (TestEditor editor = new TestEditor("ab\r\ncd")) {
				editor.VirtualSpaceAtLineEndEnabled = lineEnd;
				editor.VirtualSpaceAtDocumentEndEnabled = documentEnd;
				EditorView view = editor.SelectedView;
				int height = view.GetCharacterBounds(new EditPosition(0, 0)).Height;
				// The x is column character widths past the text start plus 3 pixels, and the y
				// the middle of the given line.
				Point location = new Point(view.SelectionMarginBounds.Right + 3 + (int)(column * editor.RenderingCache.ExactCharacterWidth), view.TextAreaBounds.Top + line * height + height / 2);
				editor.Click(location);
				// The column is kept only with line-end virtual space; below the text with only
				// document-end space the caret lands at column 0.
				if (lineEnd || documentEnd)
					Assert.Equal(new EditPosition(line, lineEnd ? column : 0), view.Selection.EndEditPosition);
				editor.Type("x");
				Assert.Equal(expected, editor.Document.Text);
			}
		}

		[Theory]
		// An opening bracket after the caret or a closing one before it is highlighted with its match; inclusive adds the others
		[InlineData(1, false, 1, 3)]
		[InlineData(4, false, 3, 1)]
		[InlineData(2, false, -1, -1)]
		[InlineData(2, true, 1, 3)]
		[InlineData(3, true, 3, 1)]
		public void BracketHighlightingFindsTheBracketNextToTheCaretAndItsMatch(int caret, bool inclusive, int bracket, int match) {
			// Offsets: ( at 1, b at 2, ) at 3, and unmatched ( at 5 and 6; at caret 1 the (
			// follows the caret and at 4 the ) precedes it, while at 2 and 3 the bracket is on the
			// other side and is found only when inclusive.
			using (TestEditor editor = new TestEditor("a(b)c((")) {
				int updates = 0;
				editor.ViewBracketHighlightingUpdate += (s, e) => updates++;
				editor.BracketHighlightingInclusive = inclusive;
				editor.BracketHighlightingVisible = true;
				editor.SelectedView.Selection.StartOffset = caret;
				// Moving the caret must raise the update event at least once.
				Assert.True(updates > 0);
				int[] highlighted = Enumerable.Range(0, 7).Where(editor.SelectedView.BracketHighlighting.IsHighlighted).ToArray();
				Assert.Equal((bracket < 0) ? new int[0] : new[] { Math.Min(bracket, match), Math.Max(bracket, match) }, highlighted);
			}
		}

		[Theory]
		// Ten lines fit on a page; a line three page widths long prints on three lines. Drawn in a page unit other than the
		// device's, as on Mono's PostScript pages, a full first page's text still reaches its tenth line and stops at the
		// bottom margin
		[InlineData(100, 0, 10)]
		[InlineData(101, 0, 11)]
		[InlineData(8, 1, 1)]
		[InlineData(9, 1, 2)]
		public void ThePrintDocumentPrintsTheDocumentOnTheExpectedNumberOfPages(int lineCount, int longLines, int expectedPages) {
			// Lines before longLines are 120 x's; the rest are short.
			using (TestEditor editor = new TestEditor(string.Join("\r\n", Enumerable.Range(0, lineCount).Select(i => (i < longLines) ? new string('x', 120) : "line " + i)))) {
				// The line height at 100 dpi is in the hundredths of an inch used by the print
				// margins, and the character width is scaled from the screen by the same ratio.
				float lineHeight = editor.Font.GetHeight(100f);
				float characterWidth = editor.RenderingCache.ExactCharacterWidth * lineHeight / editor.RenderingCache.LineHeight;
				// The margin area is 40 characters wide and 10 lines high, plus one unit each way.
				Rectangle marginBounds = new Rectangle(50, 50, (int)(40 * characterWidth) + 1, (int)(10 * lineHeight) + 1);
				PrintDocument printDocument = editor.PrintSettings.PrintDocument;
				// OnBeginPrint and OnPrintPage are protected, so reflection calls them to print
				// without a printer; begin runs once before the pages.
				MethodInfo beginPrint = typeof(PrintDocument).GetMethod("OnBeginPrint", BindingFlags.Instance | BindingFlags.NonPublic);
				MethodInfo printPage = typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic);
				beginPrint.Invoke(printDocument, new object[] { new PrintEventArgs() });
				int pages = 0;
				using (Bitmap bitmap = new Bitmap(900, 1100))
				using (Graphics graphics = Graphics.FromImage(bitmap)) {
					// With the page unit in points, a coordinate v lands on pixel v times DpiY /
					// 72, the factor the checks call dots.
					graphics.PageUnit = GraphicsUnit.Point;
					float dots = graphics.DpiY / 72;
					PrintPageEventArgs e;
					// Every page draws into the same bitmap, and the loop stops after 100 pages in
					// case HasMorePages stays true.
					do {
						e = new PrintPageEventArgs(graphics, marginBounds, new Rectangle(0, 0, 900, 1100), null);
						printPage.Invoke(printDocument, new object[] { e });
						pages++;
					} while ((e.HasMorePages) && (pages < 100));
					// Something is drawn on the tenth line of the page area, and nothing in the
					// two line heights below its bottom margin.
					Assert.True(TestEditor.Count(bitmap, new Rectangle((int)(50 * dots), (int)((50 + 9 * lineHeight) * dots), (int)(marginBounds.Width * dots), (int)(lineHeight * dots)), c => c.A > 0) > 0);
					Assert.Equal(0, TestEditor.Count(bitmap, new Rectangle(0, (int)(marginBounds.Bottom * dots), 900, (int)(2 * lineHeight * dots)), c => c.A > 0));
				}
				// 100 lines fill 10 pages and one more needs an eleventh; a 120-character line
				// takes three 40-character lines, so 8 lines with one long make 10 and 9 make 11.
				Assert.Equal(expectedPages, pages);
			}
		}
	}
}
