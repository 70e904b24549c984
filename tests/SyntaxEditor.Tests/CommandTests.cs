/*
 * Exercises the editor's default key bindings and events by building an editor from a marked
 * string, sending keys, characters, mouse drags or window messages to it, and comparing the
 * resulting text and selection. In the marked strings, | is the caret and ^ is the other end of
 * the selection, as the Shift cases show: Shift+Right turns "ab|cd" into "ab^c|d". Most cases go
 * through Run, which disposes the editor afterwards, so no case sees another's text or undo
 * history. The tests that use the clipboard share the one system clipboard, so each one sets or
 * reads it within its own steps.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using Xunit;

namespace SyntaxEditor.Tests {

	// Not run beside other tests (xunit.runner.json): Mono's clipboard round trip through X stalls while other threads drive windows.
	/// <summary>The default key bindings, sent as keys through the control's own key handlers.</summary>
	public class CommandTests {

		/// <summary>
		/// Builds a fresh editor from the marked text, sends the keys in order and returns the
		/// marked result; the using block disposes the editor even when an assertion later fails.
		/// </summary>
		static string Run(string marked, params Keys[] keys) {
			using (TestEditor editor = new TestEditor(marked)) {
				editor.Press(keys);
				return editor.Marked;
			}
		}

		/// <summary>
		/// Keys is a flags enum, so a modifier joins a key code with |, as in Ctrl | Shift |
		/// Keys.L.
		/// </summary>
		const Keys Ctrl = Keys.Control, Shift = Keys.Shift, Alt = Keys.Alt;

		[Theory]
		// ENTER breaks the line and keeps its indentation; BACKSPACE and DELETE join lines and do nothing at the document ends
		[InlineData("\ta|b", Keys.Enter, "\ta\n\t|b")]
		[InlineData("a|b", Shift | Keys.Enter, "a\n|b")]
		[InlineData("ab|", Keys.Back, "a|")]
		[InlineData("a\n|b", Keys.Back, "a|b")]
		[InlineData("|ab", Keys.Back, "|ab")]
		[InlineData("|ab", Keys.Delete, "|b")]
		[InlineData("a|\nb", Keys.Delete, "a|b")]
		[InlineData("ab|", Keys.Delete, "ab|")]
		[InlineData("a|bc^d", Keys.Back, "a|d")]
		[InlineData("a|bc^d", Keys.Delete, "a|d")]
		[InlineData("  a|b", Ctrl | Keys.Enter, "  |\n  ab")]
		[InlineData("  a|b\nc", Ctrl | Shift | Keys.Enter, "  ab\n  |\nc")]
		[InlineData("a\nb|b\nc", Ctrl | Shift | Keys.L, "a\n|c")]
		[InlineData("a\nb^b\nc|c", Ctrl | Shift | Keys.L, "a|")]
		[InlineData("a |foo.bar", Ctrl | Keys.Delete, "a |.bar")]
		[InlineData("a foo  |bar", Ctrl | Keys.Back, "a |bar")]
		[InlineData("a|b", Keys.Tab, "a\t|b")]
		[InlineData("^a\nb|\n", Keys.Tab, "^\ta\n\tb|\n")]
		[InlineData("\t|a", Shift | Keys.Tab, "|a")]
		[InlineData("^\ta\n  b\nc|", Shift | Keys.Tab, "^a\nb\nc|")]
		[InlineData("ab\t|c", Shift | Keys.Tab, "ab|c")]
		[InlineData("x^ab|c", Ctrl | Shift | Keys.U, "x^AB|c")]
		[InlineData("X|ABC", Ctrl | Keys.U, "Xa|BC")]
		[InlineData("ab|cd", Ctrl | Keys.T, "acb|d")]
		[InlineData("abc|\nd", Ctrl | Keys.T, "acb|\nd")]
		[InlineData("one |two, three", Ctrl | Shift | Keys.T, "one three, two|")]
		[InlineData("a1\nb|2\nc3", Ctrl | Alt | Shift | Keys.T, "a1\nc3\nb|2")]
		public void EditKeysDoWhatTheirNamesSay(string marked, Keys key, string expected) {
			// Ctrl+T swaps the characters on either side of the caret ("ab|cd" gives "acb|d"). At
			// a line end it swaps the two characters before the caret instead ("abc|" gives
			// "acb|"), so the line break is never moved.
			Assert.Equal(expected, Run(marked, key));
		}

		[Theory]
		[InlineData("foo.bar(1)  |baz", Ctrl | Keys.Left, "foo.bar(1|)  baz")]
		[InlineData("foo.bar(1|)  baz", Ctrl | Keys.Left, "foo.bar(|1)  baz")]
		[InlineData("foo.b|ar", Ctrl | Keys.Left, "foo.|bar")]
		[InlineData("foo.b|ar", Ctrl | Keys.Right, "foo.bar|")]
		[InlineData("fo|o.bar", Ctrl | Keys.Right, "foo|.bar")]
		[InlineData("foo|  bar", Ctrl | Keys.Right, "foo  |bar")]
		[InlineData("ab|\n  cd", Ctrl | Keys.Right, "ab\n|  cd")]
		[InlineData("ab\n|cd", Ctrl | Keys.Left, "ab|\ncd")]
		[InlineData("under_score9| x", Ctrl | Keys.Left, "|under_score9 x")]
		public void WordMovesStopAtTheLanguagesWordBoundaries(string marked, Keys key, string expected) {
			// Punctuation runs and whitespace runs are stops of their own, while letters, digits
			// and underscores form one word: "under_score9" is crossed in a single Ctrl+Left. A
			// line break also counts as a stop.
			Assert.Equal(expected, Run(marked, key));
		}

		[Theory]
		// the arrows move across line ends, collapse a selection to its end and keep the column on vertical moves
		[InlineData("a|b\ncd", Keys.Right, "ab|\ncd")]
		[InlineData("ab|\ncd", Keys.Right, "ab\n|cd")]
		[InlineData("ab\n|cd", Keys.Left, "ab|\ncd")]
		[InlineData("|ab\ncd", Keys.Left, "|ab\ncd")]
		[InlineData("a|bc^d", Keys.Left, "a|bcd")]
		[InlineData("a|bc^d", Keys.Right, "abc|d")]
		[InlineData("ab|c\nd\nefg", Keys.Down, "abc\nd|\nefg")]
		[InlineData("abc\nef|g", Keys.Up, "ab|c\nefg")]
		[InlineData("a|bc\nefg", Keys.Up, "a|bc\nefg")]
		[InlineData("  ab|c", Keys.Home, "  |abc")]
		[InlineData("  |abc", Keys.Home, "|  abc")]
		[InlineData("a|bc\nd", Keys.End, "abc|\nd")]
		[InlineData("a\nb|c", Ctrl | Keys.Home, "|a\nbc")]
		[InlineData("a|\nbc", Ctrl | Keys.End, "a\nbc|")]
		[InlineData("f|(a[0], (b))", Ctrl | Keys.OemCloseBrackets, "f(a[0], (b)|)")]
		[InlineData("f(a[0], (b)|)", Ctrl | Keys.OemCloseBrackets, "f|(a[0], (b))")]
		[InlineData("f(|a[0], (b))", Ctrl | Keys.OemCloseBrackets, "f(a[0], (b))|")]
		[InlineData("f(a|b", Ctrl | Keys.OemCloseBrackets, "f(a|b")]
		public void MoveKeysDoWhatTheirNamesSay(string marked, Keys key, string expected) {
			// Ctrl+] jumps between matching brackets. From before "(" it goes past the matching
			// ")", and from before ")" it goes back to "(". From inside a pair it goes past the
			// enclosing ")". With an unmatched "(" it leaves the caret where it is.
			Assert.Equal(expected, Run(marked, key));
		}

		[Fact]
		public void VerticalMovesKeepTheColumnPastAShortLine() {
			// Line "d" has only one column, yet the second Down returns to column 2 on "efg", so
			// the wanted column outlives the short line.
			Assert.Equal("abc\nd\nef|g", Run("ab|c\nd\nefg", Keys.Down, Keys.Down));
		}

		[Fact]
		public void PageAndVisibleLineKeysMoveByTheLinesTheViewShows() {
			// Joining 100 null strings with "\n" gives 99 line breaks, and Replace puts an "x"
			// before each one, so the document has 99 "x" lines plus an empty last line, with the
			// caret at offset 0.
			using (TestEditor editor = new TestEditor("|" + String.Join("\n", new string[100]).Replace("\n", "x\n"))) {
				int page = editor.SelectedView.PageLineCount;
				Assert.InRange(page, 5, 30);
				editor.Press(Keys.PageDown);
				Assert.Equal(page, editor.Document.Lines.IndexOf(editor.Selection.EndOffset));
				Assert.Equal(page, editor.SelectedView.FirstVisibleDisplayLineIndex);
				editor.Press(Ctrl | Keys.PageDown);
				// Ctrl+PageDown goes to the last visible line. The view starts at line page and
				// shows page lines, so that is line page + page - 1.
				Assert.Equal(2 * page - 1, editor.Document.Lines.IndexOf(editor.Selection.EndOffset));
				editor.Press(Ctrl | Keys.PageUp, Ctrl | Keys.Up);
				// Ctrl+PageUp returns the caret to the first visible line, and Ctrl+Up scrolls the
				// view one line without moving the caret.
				Assert.Equal(page - 1, editor.SelectedView.FirstVisibleDisplayLineIndex);
				editor.Press(Ctrl | Keys.Down, Ctrl | Keys.Down);
				Assert.Equal(page + 1, editor.SelectedView.FirstVisibleDisplayLineIndex);
				// Scrolling down twice leaves the caret's line above the view, so the caret is
				// pulled to the new first visible line, page + 1.
				Assert.Equal(page + 1, editor.Document.Lines.IndexOf(editor.Selection.EndOffset));
				editor.Press(Shift | Keys.PageUp);
				Assert.Equal(1, editor.Document.Lines.IndexOf(editor.Selection.EndOffset));
				Assert.Equal(editor.Document.Lines[page + 1].StartOffset, editor.Selection.StartOffset);
			}
		}

		[Theory]
		[InlineData("ab|cd\nef", Shift | Keys.Right, "ab^c|d\nef")]
		[InlineData("ab|cd\nef", Shift | Keys.Left, "a|b^cd\nef")]
		[InlineData("ab|cd\nef", Shift | Keys.Down, "ab^cd\nef|")]
		[InlineData("ab\nc|d", Shift | Keys.Up, "a|b\nc^d")]
		[InlineData("foo |bar baz", Ctrl | Shift | Keys.Right, "foo ^bar |baz")]
		[InlineData("  a|b", Shift | Keys.Home, "  |a^b")]
		[InlineData("a|b\nc", Shift | Keys.End, "a^b|\nc")]
		[InlineData("a|b\nc", Ctrl | Shift | Keys.End, "a^b\nc|")]
		[InlineData("a\nb|c", Ctrl | Shift | Keys.Home, "|a\nb^c")]
		[InlineData("a|b\nc", Ctrl | Keys.A, "^ab\nc|")]
		[InlineData("x fo|o.bar", Ctrl | Shift | Keys.W, "x ^foo|.bar")]
		[InlineData("a^bc|d", Keys.Escape, "abc|d")]
		[InlineData("x|(a)y", Ctrl | Shift | Keys.OemCloseBrackets, "x^(a)|y")]
		[InlineData("f(a, b|c)", Ctrl | Keys.Add, "f(a, ^bc|)")]
		[InlineData("f(a, ^bc|)", Ctrl | Keys.Add, "f(^a, bc|)")]
		[InlineData("f(^a, bc|)", Ctrl | Keys.Add, "f^(a, bc)|")]
		[InlineData("f^(a, bc)|", Ctrl | Keys.Add, "^f(a, bc)|")]
		public void SelectKeysDoWhatTheirNamesSay(string marked, Keys key, string expected) {
			// Repeated Ctrl+Add widens the selection in steps: the word, the argument list's
			// contents, the brackets with their contents, and then the whole expression with its
			// name.
			Assert.Equal(expected, Run(marked, key));
		}

		[Fact]
		public void CodeBlockContractGoesBackThroughTheExpansionsAndTypesNoSign() {
			using (TestEditor editor = new TestEditor("f(a, b|c)")) {
				// Each chord is followed by the '+' or '-' character it would type. The final text
				// holds neither sign, and the selection is back to the plain caret.
				editor.Press(Ctrl | Keys.Add, '+');
				editor.Press(Ctrl | Keys.Add, '+');
				editor.Press(Ctrl | Keys.Subtract, '-');
				editor.Press(Ctrl | Keys.Subtract, '-');
				Assert.Equal("f(a, b|c)", editor.Marked);
			}
		}

		[Fact]
		public void BlockSelectionCoversColumnsAndItsEditsActOnEachLine() {
			using (TestEditor editor = new TestEditor("ab|cd\nx\nefgh\nijkl")) {
				editor.Press(Alt | Shift | Keys.Down, Alt | Shift | Keys.Down, Alt | Shift | Keys.Right);
				Assert.Equal(SelectionModes.Block, editor.Selection.Mode);
				// Line "x" ends before column 2, so its part of the block is empty; the selected
				// lines are joined with "\r\n".
				Assert.Equal("c\r\n\r\ng", editor.SelectedView.SelectedText);
				editor.Press(Alt | Shift | Keys.Right);
				Assert.Equal("cd\r\n\r\ngh", editor.SelectedView.SelectedText);
				editor.Press(Ctrl | Shift | Keys.U);
				Assert.Equal("abCD\nx\nefGH\nijkl", editor.Document.GetText(LineTerminator.Newline));
				Assert.Equal("CD\r\n\r\nGH", editor.SelectedView.SelectedText);
				// Ctrl+C keeps the block on the clipboard for the paste below, and Delete removes
				// only the selected columns from each line.
				editor.Press(Ctrl | Keys.C, Keys.Delete);
				Assert.Equal("ab\nx\nef\nijkl", editor.Document.GetText(LineTerminator.Newline));
				// Only the Delete is undone, so the upper-case text returns.
				editor.Press(Ctrl | Keys.Z);
				Assert.Equal("abCD\nx\nefGH\nijkl", editor.Document.GetText(LineTerminator.Newline));
				// A block pastes as a block: each line at the caret's column on its own line, short lines padded
				editor.Set("ab\nx\n|ef");
				editor.Press(Keys.Up, Keys.Up, Keys.End, Ctrl | Keys.V);
				Assert.Equal("abCD\nx \nefGH", editor.Document.GetText(LineTerminator.Newline));
				editor.Set("a|b");
				// Two presses reach column 3, past the end of "ab", and typing replaces the
				// block's "b" with "X".
				editor.Press(Alt | Shift | Keys.Right, Alt | Shift | Keys.Right);
				editor.Type("X");
				Assert.Equal("aX|", editor.Marked);
			}
		}

		[Fact]
		public void ClipboardKeysRoundTripTheText() {
			using (TestEditor editor = new TestEditor("^one| two\nthree")) {
				editor.Press(Ctrl | Keys.C);
				Assert.Equal("one", Clipboard.GetText());
				editor.Press(Ctrl | Keys.End, Ctrl | Keys.V);
				Assert.Equal("one two\nthreeone|", editor.Marked);
				// Ctrl+Home then Shift+Right selects just the first "o", which Ctrl+X cuts.
				editor.Press(Ctrl | Keys.Home, Shift | Keys.Right, Ctrl | Keys.X);
				Assert.Equal("o", Clipboard.GetText());
				Assert.Equal("|ne two\nthreeone", editor.Marked);
				editor.Press(Ctrl | Keys.L);
				// Ctrl+L cuts the whole line with its line end, and the clipboard gets that line
				// end as "\r\n" although the document was written with "\n".
				Assert.Equal("ne two\r\n", Clipboard.GetText());
				editor.Press(Keys.End, Shift | Keys.Insert);
				// End puts the caret at the end of "threeone", and Shift+Insert pastes the cut
				// line there.
				Assert.Equal("threeonene two\n|", editor.Marked);
				// Nothing selected: the caret's line is copied
				editor.Press(Ctrl | Keys.Home, Ctrl | Keys.Insert);
				Assert.Equal("threeonene two\r\n", Clipboard.GetText());
			}
		}

		[Fact]
		public void TypingReplacesTheSelection() {
			using (TestEditor editor = new TestEditor("a|bc^d")) {
				editor.Type("X");
				Assert.Equal("aX|d", editor.Marked);
			}
		}

		[Fact]
		public void TypingIsUndoneAsOneStepAndRedoneAgain() {
			using (TestEditor editor = new TestEditor("|")) {
				editor.Type("abc");
				editor.Press(Keys.Enter);
				editor.Type("de");
				editor.Press(Keys.Left);
				editor.Type("x");
				Assert.Equal("abc\ndx|e", editor.Marked);
				// Each run of typed characters and each Enter is one undo step, and moving the
				// caret ends a run, so "x" is undone alone.
				editor.Press(Ctrl | Keys.Z);
				Assert.Equal("abc\nd|e", editor.Marked);
				editor.Press(Ctrl | Keys.Z);
				Assert.Equal("abc\n|", editor.Marked);
				editor.Press(Ctrl | Keys.Z, Ctrl | Keys.Z);
				Assert.Equal("|", editor.Marked);
				// Ctrl+Y and Ctrl+Shift+Z each redo one step: "abc", then the line break.
				editor.Press(Ctrl | Keys.Y, Ctrl | Shift | Keys.Z);
				Assert.Equal("abc\n|", editor.Marked);
				editor.Press(Keys.Back, Ctrl | Keys.Z);
				// Backspace joins the lines and its undo restores the break, so one step undoes
				// one deletion.
				Assert.Equal("abc\n|", editor.Marked);
			}
		}

		[Theory]
		[InlineData(0, "worldhello |")]
		[InlineData(8, "hello worldhello |")]
		public void DroppingDraggedTextMovesItOrCopiesItWithControl(int keyState, string expected) {
			using (TestEditor editor = new TestEditor("^hello |world")) {
				// Builds the editor's own non-public drag payload by reflection, carrying the
				// document's Guid and the selection's ranges. This marks the drop as coming from
				// the same document.
				Type dragType = typeof(Document).Assembly.GetType("QuaneniaSoftware.SyntaxEditor.DragDataObject");
				object dragData = Activator.CreateInstance(dragType, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null,
					new object[] { editor.Document.Guid, editor.Selection.EditPositionRange, editor.Selection.TextRange }, null);
				DataObject data = new DataObject(DataFormats.UnicodeText, "hello ");
				data.SetData(dragType.FullName, false, dragData);
				// The drop lands just inside the character bounds at column 11, the end of "hello
				// world". A keyState of 8 is the Ctrl flag of a drag's key state, so "hello " is
				// copied; with 0 it is moved.
				editor.Drag(data, editor.SelectedView.GetCharacterBounds(new EditPosition(0, 11)).Location + new Size(1, 1), keyState);
				// Only the ^ is removed before comparing, because after the drop the inserted text
				// is selected.
				Assert.Equal(expected, editor.Marked.Replace("^", ""));
				editor.Press(Ctrl | Keys.Z);
				// One undo reverts the whole move or copy.
				Assert.Equal("hello world", editor.Document.Text);
			}
		}

		[Fact]
		public void TextDroppedFromElsewhereIsInsertedAfterThePasteDragDropEvent() {
			using (TestEditor editor = new TestEditor("ab|")) {
				editor.PasteDragDrop += delegate(object sender, PasteDragDropEventArgs e) { if (e.Text != null) e.Text = e.Text.ToUpper(); };
				// Text from outside the document goes through PasteDragDrop before insertion, so
				// the handler's upper-casing reaches the document. The drop point at column 1 puts
				// "XY" between "a" and "b".
				editor.Drag(new DataObject(DataFormats.UnicodeText, "xy"), editor.SelectedView.GetCharacterBounds(new EditPosition(0, 1)).Location, 0);
				Assert.Equal("aXY|b", editor.Marked);
			}
		}

		[Theory]
		[InlineData(Keys.Delete)]
		[InlineData(Keys.Back)]
		[InlineData(Ctrl | Keys.X)]
		[InlineData(Ctrl | Keys.V)]
		[InlineData(Ctrl | Keys.L)]
		[InlineData(Keys.Tab)]
		[InlineData(Ctrl | Keys.T)]
		[InlineData(Ctrl | Keys.U)]
		[InlineData(Ctrl | Shift | Keys.L)]
		[InlineData(Ctrl | Keys.Enter)]
		[InlineData(Ctrl | Keys.Z)]
		public void ReadOnlyTextRefusesEveryEdit(Keys key) {
			using (TestEditor editor = new TestEditor("a^bc|d")) {
				// Typing "!" replaces "bc", which leaves an undo step for Ctrl+Z to refuse.
				// Setting the clipboard gives Ctrl+V something to paste.
				editor.Type("!");
				Clipboard.SetText("pasted");
				editor.Document.ReadOnly = true;
				editor.Press(key);
				editor.Type("x");
				// Neither the key nor the typed "x" changes the text once ReadOnly is set.
				Assert.Equal("a!d", editor.Document.GetText(LineTerminator.Newline));
			}
		}

		[Fact]
		public void DeleteOnReadOnlyTextLeavesTheCaret() {
			using (TestEditor editor = new TestEditor("ab|c")) {
				editor.Document.ReadOnly = true;
				editor.Press(Keys.Delete);
				Assert.Equal("ab|c", editor.Marked);
			}
		}

		[Fact]
		public void KeyEventsSeeAndMaySwapOrCancelTheCommand() {
			using (TestEditor editor = new TestEditor("ab|")) {
				string seen = "";
				editor.KeyTyping += delegate(object sender, KeyTypingEventArgs e) {
					// 'q' is cancelled before it runs, and Backspace is swapped for a select-all
					// command.
					if (e.KeyChar == 'q')
						e.Cancel = true;
					else if (e.KeyData == Keys.Back)
						e.Command = new QuaneniaSoftware.SyntaxEditor.Commands.SelectAllCommand();
				};
				editor.KeyTyped += delegate(object sender, KeyTypedEventArgs e) { seen += e.Command.GetType().Name + " "; };
				editor.Type("qz");
				editor.Press(Keys.Back);
				Assert.Equal("^abz|", editor.Marked);
				// KeyTyped reports only the commands that ran: the cancelled 'q' is absent and the
				// swapped command shows under its new type.
				Assert.Equal("TypingCommand SelectAllCommand ", seen);
			}
		}

		[Fact]
		public void TypedTriggerCharactersPerformAutoReplaceAndActivateKeyPressTriggers() {
			using (TestEditor editor = new TestEditor("|")) {
				// Loads a minimal language with the single state "S", so the first token's lexical
				// state is one the triggers can be limited to.
				editor.Document.LoadLanguageFromXml(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(
					@"<SyntaxLanguage Key=""T"" LanguageDefinitionVersion=""4.0"" xmlns=""http://QuaneniaSoftware/SyntaxEditor/4.0/LanguageDefinition""><States><State Key=""S""/></States></SyntaxLanguage>")), 0);
				ILexicalState state = editor.Document.Tokens[0].LexicalState;
				AutoReplaceTrigger autoReplace = new AutoReplaceTrigger("Space", new CharClass(' '));
				KeyPressTrigger keyPress = new KeyPressTrigger("Dot", false, '.');
				autoReplace.ValidLexicalStates.Add(state);
				keyPress.ValidLexicalStates.Add(state);
				editor.Document.Language.Triggers.Add(autoReplace);
				editor.Document.Language.Triggers.Add(keyPress);
				editor.AutoReplace.Add(new AutoReplaceEntry("teh", "the"));
				editor.AutoReplace.Add(new AutoReplaceEntry("(c)", "\u00a9"));
				string seen = "";
				editor.TriggerActivated += delegate(object sender, TriggerEventArgs e) { seen += e.Trigger.Key + " "; };
				// Cancelling the key press for "(c)" keeps that space out of the text, so "©" runs
				// straight into the following "teh".
				editor.AutoReplacePerforming += delegate(object sender, AutoReplaceEventArgs e) { e.CancelKeyPress = (e.AutoReplaceEntry.FindText == "(c)"); };
				editor.AutoReplacePerformed += delegate(object sender, AutoReplaceEventArgs e) { seen += e.AutoReplaceEntry.ReplaceText + " "; };
				editor.Type("teh x. tehx (c) teh");
				// "tehx" is not an entry and stays, and the final "teh" has no space after it, so
				// it is not replaced.
				Assert.Equal("the x. tehx \u00a9teh|", editor.Marked);
				Assert.Equal("Space the Dot Space \u00a9 ", seen);
				// The replacement is an undo step of its own
				editor.Press(Ctrl | Keys.Z, Ctrl | Keys.Z);
				// The first undo removes the last "teh" and the second restores "(c)".
				Assert.Equal("the x. tehx (c)", editor.Document.Text);
			}
		}

		[Fact]
		public void InsertTogglesOverwriteModeAndTypingThenReplaces() {
			using (TestEditor editor = new TestEditor("|abc")) {
				int changes = 0;
				editor.OverwriteModeChanged += delegate { changes++; };
				editor.Press(Keys.Insert);
				editor.Type("XY");
				editor.Press(Keys.Insert);
				editor.Type("Z");
				// "XY" overwrites "ab", the second Insert switches back to inserting, and "Z" goes
				// in before "c". Each toggle raises OverwriteModeChanged once.
				Assert.Equal("XYZ|c", editor.Marked);
				Assert.Equal(2, changes);
			}
		}

		[Fact]
		public void SmartIndentAndSelectionChangedFollowTheKeys() {
			using (TestEditor editor = new TestEditor("\tif|")) {
				int selectionChanges = 0;
				editor.IndentType = IndentType.Smart;
				editor.SmartIndent += delegate(object sender, SmartIndentEventArgs e) { e.IndentAmount++; };
				editor.SelectionChanged += delegate { selectionChanges++; };
				editor.Press(Keys.Enter);
				// The handler adds one level to the indent smart indent computes, so the new line
				// starts with two tabs.
				Assert.Equal("\tif\n\t\t|", editor.Marked);
				editor.Press(Keys.Home);
				// Each of the two keys changed the selection once.
				Assert.Equal(2, selectionChanges);
			}
		}

		[Fact]
		public void IncrementalSearchSelectsMatchesAsCharactersAreTyped() {
			using (TestEditor editor = new TestEditor("|Abc abd\nabd ab")) {
				string events = "";
				editor.IncrementalSearch += delegate(object sender, IncrementalSearchEventArgs e) { events += (e.Active ? "" : "end ") + e.FindText + (e.Found ? " " : "? "); };
				editor.Press(Ctrl | Keys.I);
				editor.Type("ab");
				// Matching ignores case, so "ab" first finds "Ab".
				Assert.Equal("^Ab|c abd\nabd ab", editor.Marked);
				editor.Type("d");
				Assert.Equal("Abc ^abd|\nabd ab", editor.Marked);
				// a modifier key pressed alone goes on with the search
				editor.Press(Keys.ControlKey | Ctrl, Ctrl | Keys.I);
				Assert.Equal("Abc abd\n^abd| ab", editor.Marked);
				editor.Press(Keys.ShiftKey | Ctrl | Shift, Ctrl | Shift | Keys.I);
				Assert.Equal("Abc |abd^\nabd ab", editor.Marked);
				editor.Press(Keys.Back, Keys.ShiftKey | Shift);
				editor.Type("X");
				editor.Press(Keys.Escape, Keys.Right);
				// Backspace shortens the search to "ab", which selects "ab" at column 4. "X" finds
				// no match and keeps that selection, Escape ends the search, and Right collapses
				// the selection to its end.
				Assert.Equal("Abc ab|d\nabd ab", editor.Marked);
				// The events hold one entry per change: FindText followed by "?" when nothing was
				// found, and prefixed with "end" when the search stops.
				Assert.Equal(" a ab abd abd abd ab abX? end abX ", events);
			}
		}

		[Fact]
		public void IntelliPromptKeysCompleteTheWordAndShowParameterInfo() {
			using (TestEditor editor = new TestEditor("x ga|")) {
				editor.Press(Ctrl | Keys.Space);
				// Ctrl+Space changes nothing while the member list is empty.
				Assert.Equal("x ga|", editor.Marked);
				editor.IntelliPrompt.MemberList.AddRange(new[] { new IntelliPromptMemberListItem("Gamma", 0), new IntelliPromptMemberListItem("Beta", 0) });
				editor.Press(Ctrl | Keys.Space);
				// With items present, "ga" is completed to "Gamma", the one item it begins,
				// ignoring case.
				Assert.Equal("x Gamma|", editor.Marked);
				editor.Press(Ctrl | Shift | Keys.Space);
				// Parameter info stays hidden while it has no entries.
				Assert.False(editor.IntelliPrompt.ParameterInfo.Visible);
				editor.IntelliPrompt.ParameterInfo.Info.Add("Gamma(int a)");
				editor.Press(Ctrl | Shift | Keys.Space);
				Assert.True(editor.IntelliPrompt.ParameterInfo.Visible);
			}
		}

		[Fact]
		public void MacroRecordingPlaysBackTheRecordedKeys() {
			using (TestEditor editor = new TestEditor("|a\nb\nc")) {
				int stateChanges = 0;
				editor.MacroRecordingStateChanged += delegate { stateChanges++; };
				editor.MacroRecording.Record();
				editor.Press(Keys.Home);
				editor.Type("-");
				editor.MacroRecording.Pause();
				editor.Press(Keys.Down);
				editor.MacroRecording.Resume();
				editor.MacroRecording.Stop();
				// The Down sent while paused is not recorded, so playback repeats only Home and
				// "-" on the caret's current line.
				editor.MacroRecording.Play();
				Assert.Equal("-a\n-|b\nc", editor.Marked);
				// Record, Pause, Resume and Stop each raise the event once.
				Assert.Equal(4, stateChanges);
			}
		}

		[Fact]
		public void ContextMenuOffersTheEditsTheSelectionAllows() {
			using (TestEditor editor = new TestEditor("a^b|c")) {
				// Typing "x" over "b" leaves an undo step, which the enabled states depend on.
				editor.Type("x");
				ContextMenu menu = editor.GetDefaultContextMenu();
				Assert.Equal(new[] { true, false, true, true, true }, new[] { menu.MenuItems[0].Enabled, menu.MenuItems[1].Enabled, menu.MenuItems[3].Enabled, menu.MenuItems[4].Enabled, menu.MenuItems[6].Enabled });
				menu.MenuItems[0].PerformClick();
				// Clicking item 0 reverts the typing, back to "abc".
				Assert.Equal("abc", editor.Document.GetText(LineTerminator.Newline));
				editor.Document.ReadOnly = true;
				menu = editor.GetDefaultContextMenu();
				Assert.False(menu.MenuItems[3].Enabled || menu.MenuItems[0].Enabled || menu.MenuItems[6].Enabled);
				// WM_CONTEXTMENU raises ContextMenuRequested; with the default menu off nothing is shown
				bool requested = false;
				editor.DefaultContextMenuEnabled = false;
				editor.ContextMenuRequested += delegate { requested = true; };
				// The message is sent straight to the editor's handler, with -1 as lParam, which
				// the Win32 convention uses for a menu asked for from the keyboard.
				editor.Menu(Message.Create(editor.Handle, 0x007B, editor.Handle, new IntPtr(-1)));
				Assert.True(requested);
			}
		}
	}
}
