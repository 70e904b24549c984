using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.PlainText;
using Xunit;

namespace SyntaxEditor.Tests {

	public class ControlTests {

		/// <summary>Plain text whose words starting with a capital letter are painted red.</summary>
		class CapitalWordLanguage : PlainTextSyntaxLanguage {
			static readonly HighlightingStyle style = new HighlightingStyle("Capital", null, Color.Red, Color.Empty);
			readonly Document document;

			public CapitalWordLanguage(Document document) {
				this.document = document;
			}

			public override HighlightingStyle GetHighlightingStyle(IToken token) {
				return (token.Key == "Word") && (char.IsUpper(document[token.StartOffset])) ? style : base.GetHighlightingStyle(token);
			}
		}

		// Offsets count a line end as one character, whatever terminator the text was given with
		[Theory]
		// ENTER breaks the line and keeps the indentation of the broken line
		[InlineData("\tab", 2, Keys.Enter, "\ta\r\n\tb", 4)]
		[InlineData("ab", 1, Keys.Shift | Keys.Enter, "a\r\nb", 2)]
		// BACKSPACE deletes before the caret and joins lines; nothing at the document start
		[InlineData("ab", 2, Keys.Back, "a", 1)]
		[InlineData("a\r\nb", 2, Keys.Back, "ab", 1)]
		[InlineData("ab", 0, Keys.Back, "ab", 0)]
		// DELETE deletes after the caret; nothing at the document end
		[InlineData("ab", 0, Keys.Delete, "b", 0)]
		[InlineData("a\r\nb", 1, Keys.Delete, "ab", 1)]
		[InlineData("ab", 2, Keys.Delete, "ab", 2)]
		// the arrows move the caret, across line ends and keeping the column on vertical moves
		[InlineData("ab\r\ncd", 1, Keys.Right, "ab\r\ncd", 2)]
		[InlineData("ab\r\ncd", 2, Keys.Right, "ab\r\ncd", 3)]
		[InlineData("ab\r\ncd", 3, Keys.Left, "ab\r\ncd", 2)]
		[InlineData("ab\r\ncd", 0, Keys.Left, "ab\r\ncd", 0)]
		[InlineData("abc\r\nd\r\nefg", 2, Keys.Down, "abc\r\nd\r\nefg", 5)]
		[InlineData("abc\r\nefg", 6, Keys.Up, "abc\r\nefg", 2)]
		[InlineData("abc\r\nefg", 1, Keys.Up, "abc\r\nefg", 1)]
		public void EditAndMoveKeysDoWhatTheirNamesSay(string text, int caret, Keys key, string expectedText, int expectedCaret) {
			using (TestEditor editor = new TestEditor(text)) {
				editor.Selection.StartOffset = caret;
				editor.Press(key);
				Assert.Equal(expectedText, editor.Document.Text);
				Assert.Equal(expectedCaret, editor.Caret);
			}
		}

		[Fact]
		public void VerticalMovesKeepTheColumnPastAShortLine() {
			using (TestEditor editor = new TestEditor("abc\r\nd\r\nefg")) {
				editor.Selection.StartOffset = 2;
				editor.Press(Keys.Down);
				editor.Press(Keys.Down);
				Assert.Equal(8, editor.Caret);
			}
		}

		[Theory]
		// a selection is replaced by a typed character, and deleted by BACKSPACE and DELETE; LEFT and RIGHT collapse it to an end
		[InlineData(Keys.None, "aXd", 2)]
		[InlineData(Keys.Back, "ad", 1)]
		[InlineData(Keys.Delete, "ad", 1)]
		[InlineData(Keys.Left, "abcd", 1)]
		[InlineData(Keys.Right, "abcd", 3)]
		public void KeysActOnTheSelection(Keys key, string expectedText, int expectedCaret) {
			using (TestEditor editor = new TestEditor("abcd")) {
				editor.Selection.SelectRange(3, -2);
				if (key == Keys.None)
					editor.Type("X");
				else
					editor.Press(key);
				Assert.Equal(expectedText, editor.Document.Text);
				Assert.Equal(expectedCaret, editor.Caret);
				Assert.True(editor.Selection.IsZeroLength);
			}
		}

		[Fact]
		public void OverwriteModeDoesNotReplaceTheLineEnd() {
			using (TestEditor editor = new TestEditor("abc\r\nd")) {
				editor.OverwriteMode = true;
				editor.Selection.StartOffset = 3;
				editor.Type("x");
				Assert.Equal("abcx\r\nd", editor.Document.Text);
			}
		}

		[Fact]
		public void LeftStaysAtALineStartWhenMovingToThePreviousLineIsOff() {
			using (TestEditor editor = new TestEditor("ab\r\ncd")) {
				editor.MoveCaretToPreviousLineAtLineStart = false;
				editor.Selection.StartOffset = 3;
				editor.Press(Keys.Left);
				Assert.Equal(3, editor.Caret);
			}
		}

		[Fact]
		public void AClickPlacesTheCaretAndADragSelects() {
			using (TestEditor editor = new TestEditor("first line\r\nsecond line\r\nthird")) {
				EditorView view = editor.SelectedView;
				Rectangle character = view.GetCharacterBounds(new EditPosition(1, 3));
				editor.Click(new Point(character.Left + 1, character.Top + character.Height / 2));
				Assert.Equal(14, editor.Caret);
				Assert.True(view.Selection.IsZeroLength);

				Rectangle end = view.GetCharacterBounds(new EditPosition(2, 2));
				editor.Mouse(new Point(character.Left + 1, character.Top + 2), new Point(end.Left + 1, end.Top + 2));
				editor.Release(new Point(end.Left + 1, end.Top + 2));
				Assert.Equal("ond line\r\nth", view.SelectedText);

				editor.Click(new Point(end.Left + 1, end.Top + 2), 2);
				Assert.Equal("third", view.SelectedText);
			}
		}

		[Fact]
		public void ThePaintedControlShowsATokenInItsStylesColour() {
			using (TestEditor editor = new TestEditor("plain Red plain")) {
				editor.Document.Language = new CapitalWordLanguage(editor.Document);
				EditorView view = editor.SelectedView;
				Rectangle red = Rectangle.Union(view.GetCharacterBounds(new EditPosition(0, 6)), view.GetCharacterBounds(new EditPosition(0, 8)));
				Rectangle plain = Rectangle.Union(view.GetCharacterBounds(new EditPosition(0, 0)), view.GetCharacterBounds(new EditPosition(0, 4)));
				Func<Color, bool> reddish = c => (c.R > 150) && (c.G < 100) && (c.B < 100);
				using (Bitmap bitmap = editor.Paint()) {
					Assert.True(TestEditor.Count(bitmap, red, reddish) > 5);
					Assert.Equal(0, TestEditor.Count(bitmap, plain, reddish));
				}
			}
		}

		[Fact]
		public void AtRunTimeTheControlHoldsAnInvalidLicence() {
			using (TestEditor editor = new TestEditor("")) {
				FieldInfo field = typeof(QuaneniaSoftware.SyntaxEditor.SyntaxEditor).GetField("license", BindingFlags.Instance | BindingFlags.NonPublic);
				QuaneniaLicense license = (QuaneniaLicense)field.GetValue(editor);
				Assert.NotNull(license);
				Assert.False(license.IsValid);
			}
		}
	}
}
