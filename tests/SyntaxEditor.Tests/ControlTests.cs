/*
 * Checks control behaviour beyond the key bindings: overwrite at a line end, caret movement
 * options, mouse selection, painted colours, font width detection and the control's private
 * licence field. The painting test installs a small plain-text language whose capitalised words
 * get a red style, then counts red pixels in the rendered bitmap.
 */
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
			/// <summary>
			/// One shared style: red foreground, no bold or italic setting shown, and an empty
			/// background.
			/// </summary>
			static readonly HighlightingStyle style = new HighlightingStyle("Capital", null, Color.Red, Color.Empty);
			readonly Document document;

			public CapitalWordLanguage(Document document) {
				this.document = document;
			}

			public override HighlightingStyle GetHighlightingStyle(IToken token) {
				// A "Word" token is styled red when the character at its start offset is upper
				// case. Every other token keeps the plain-text style.
				return (token.Key == "Word") && (char.IsUpper(document[token.StartOffset])) ? style : base.GetHighlightingStyle(token);
			}
		}

		[Fact]
		public void OverwriteModeDoesNotReplaceTheLineEnd() {
			using (TestEditor editor = new TestEditor("abc|\nd")) {
				editor.OverwriteMode = true;
				editor.Type("x");
				// The "x" is inserted before the line end rather than replacing it, and
				// Document.Text reports the line end as "\r\n".
				Assert.Equal("abcx\r\nd", editor.Document.Text);
			}
		}

		[Fact]
		public void LeftStaysAtALineStartWhenMovingToThePreviousLineIsOff() {
			using (TestEditor editor = new TestEditor("ab\n|cd")) {
				editor.MoveCaretToPreviousLineAtLineStart = false;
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
				// Offsets count each line end as one character: "first line" plus its end is 11,
				// and column 3 adds 3, giving 14.
				Assert.Equal(14, editor.Caret);
				Assert.True(view.Selection.IsZeroLength);

				Rectangle end = view.GetCharacterBounds(new EditPosition(2, 2));
				editor.Mouse(new Point(character.Left + 1, character.Top + 2), new Point(end.Left + 1, end.Top + 2));
				editor.Release(new Point(end.Left + 1, end.Top + 2));
				Assert.Equal("ond line\r\nth", view.SelectedText);

				editor.Click(new Point(end.Left + 1, end.Top + 2), 2);
				// A double click selects the word under the pointer.
				Assert.Equal("third", view.SelectedText);
			}
		}

		[Fact]
		public void ThePaintedControlShowsATokenInItsStylesColour() {
			using (TestEditor editor = new TestEditor("plain Red plain")) {
				editor.Document.Language = new CapitalWordLanguage(editor.Document);
				EditorView view = editor.SelectedView;
				// Columns 6 to 8 cover "Red", and columns 0 to 4 cover the first "plain".
				Rectangle red = Rectangle.Union(view.GetCharacterBounds(new EditPosition(0, 6)), view.GetCharacterBounds(new EditPosition(0, 8)));
				Rectangle plain = Rectangle.Union(view.GetCharacterBounds(new EditPosition(0, 0)), view.GetCharacterBounds(new EditPosition(0, 4)));
				Func<Color, bool> reddish = c => (c.R > 150) && (c.G < 100) && (c.B < 100);
				using (Bitmap bitmap = editor.Paint()) {
					Assert.True(TestEditor.Count(bitmap, red, reddish) > 5);
					// More than five reddish pixels in "Red" and none in "plain" show that the
					// style reaches the painted output and stays on its own token.
					Assert.Equal(0, TestEditor.Count(bitmap, plain, reddish));
				}
			}
		}

		[Fact]
		public void AProportionalFontIsReportedAsVariableWidth() {
			using (TestEditor editor = new TestEditor("text")) {
				editor.Font = new Font(FontFamily.GenericMonospace, 10);
				// Setting Font updates VariableWidthFont at once: false for the monospace family,
				// true for sans serif.
				Assert.False(editor.VariableWidthFont);
				editor.Font = new Font(FontFamily.GenericSansSerif, 10);
				Assert.True(editor.VariableWidthFont);
			}
		}

		[Fact]
		public void AtRunTimeTheControlHoldsAnInvalidLicence() {
			using (TestEditor editor = new TestEditor("")) {
				// The field is private, so it is read by reflection. The test then asserts that it
				// is set and that its IsValid is false.
				FieldInfo field = typeof(QuaneniaSoftware.SyntaxEditor.SyntaxEditor).GetField("license", BindingFlags.Instance | BindingFlags.NonPublic);
				QuaneniaLicense license = (QuaneniaLicense)field.GetValue(editor);
				Assert.NotNull(license);
				Assert.False(license.IsValid);
			}
		}
	}
}
