/*
 * These xUnit tests drive Document through its public members: splitting text into lines and
 * converting between offsets and positions, finding words and tokens, editing with event order,
 * read-only rules and the modified flag, grouping undo steps, loading and saving files, exporting
 * RTF and HTML, counting statistics, trimming, case correction and line and span indicators. The
 * static helpers Doc, Plain and TokenKeys build a document from text and flatten its text or
 * tokens into one string, so each assertion can compare a whole sequence at once. Each test makes
 * its own Document, so no state is shared between tests. The file tests delete their temporary
 * files when they finish.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuaneniaSoftware.SyntaxEditor;
using Xunit;

namespace QuaneniaSoftware.SyntaxEditor.Tests {

	public class DocumentTests {

		/// <summary>
		/// Doc sets Text instead of editing, so the document it returns starts unmodified and has
		/// no undo history, as ReplacingTheTextByCodeLeavesTheDocumentUnmodified asserts.
		/// </summary>
		static Document Doc(string text) {
			Document document = new Document();
			document.Text = text;
			return document;
		}

		/// <summary>
		/// Plain writes every line break as "\n", because Text itself always reports "\r\n".
		/// </summary>
		static string Plain(Document document) => document.GetText(LineTerminator.Newline);

		/// <summary>
		/// TokenKeys writes each token as Key:text and escapes newlines, so the whole token list
		/// fits on one comparable line, for example "Word:int Whitespace: ...".
		/// </summary>
		static string TokenKeys(Document document) => String.Join(" ", document.Tokens.Cast<IToken>().Select(t => t.Key + ":" + document.GetTokenText(t).Replace("\n", "\\n")));

		#region Text, lines, positions, words, tokens

		[Theory]
		[InlineData("\r\n")]
		[InlineData("\n")]
		[InlineData("\r")]
		public void TextIsSplitIntoLinesAtEveryLineTerminator(string terminator) {
			Document document = Doc("first" + terminator + terminator + "third line");

			Assert.Equal(3, document.Lines.Count);
			Assert.Equal(new[] { "first", "", "third line" }, document.Lines.Cast<DocumentLine>().Select(l => l.Text));
			// Length 17 is 5 + 1 + 1 + 10, because each line break counts as one character
			// whatever terminator was read. That makes offset 7 the 't' of "third".
			Assert.Equal(17, document.Length);
			// Text rebuilds the breaks as "\r\n" whatever the input used, while GetText writes the
			// terminator it is given.
			Assert.Equal("first\r\n\r\nthird line", document.Text);
			Assert.Equal("first\r\rthird line", document.GetText(LineTerminator.CarriageReturn));
			Assert.Equal('t', document[7]);
		}

		[Fact]
		public void OffsetsConvertToPositionsAndBack() {
			Document document = Doc("ab\ncdef\ng");

			Assert.Equal(new DocumentPosition(1, 2), document.OffsetToPosition(5));
			Assert.Equal(new DocumentPosition(1, 4), document.OffsetToPosition(7));
			Assert.Equal(new DocumentPosition(2, 0), document.OffsetToPosition(8));
			Assert.Equal(5, document.PositionToOffset(new DocumentPosition(1, 2)));
			// A character column past the line's end is clamped to that line's end, offset 7.
			Assert.Equal(7, document.PositionToOffset(new DocumentPosition(1, 99)));
			// Six characters from offset 3 are "cdef", the break and "g". With no terminator
			// given, the break comes out as "\r\n".
			Assert.Equal("cdef\r\ng", document.GetSubstring(3, 6));
			// The range is given end-first as (5,1) and still yields offsets 1 to 4.
			Assert.Equal("b\ncd", document.GetSubstring(new TextRange(5, 1), LineTerminator.Newline));
		}

		[Theory]
		[InlineData(0, "foo_1")]
		[InlineData(3, "foo_1")]
		[InlineData(5, "  ")]
		[InlineData(7, "+")]
		[InlineData(8, "bar")]
		[InlineData(11, "bar")]
		[InlineData(13, "x")]
		public void WordAtOffsetIsARunOfOneCharacterClass(int offset, string word) {
			// Letters, digits and underscore form one class, spaces form another and '+' stands
			// alone. Offset 11 is the line break and offset 13 is the document end; both return
			// the word that ends there.
			Document document = Doc("foo_1  +bar\nx");

			Assert.Equal(word, document.GetWordText(offset));
			Assert.Equal(word.Length, document.GetWordTextRange(offset).AbsoluteLength);
		}

		[Fact]
		public void PlainTextTokensCoverTheTextAndFollowEdits() {
			Document document = Doc("int x = 10;\nnext");
			// With no language set, tokens are Word, Whitespace, Punctuation and LineTerminator,
			// and "10" counts as a Word. A zero-length DocumentEnd token always closes the list.
			Assert.Equal("Word:int Whitespace:  Word:x Whitespace:  Punctuation:= Whitespace:  Word:10 Punctuation:; LineTerminator:\\n Word:next DocumentEnd:<appended token>",
				TokenKeys(document));
			// Tokens[9] is the "next" token, on a line none of the edits below touch.
			IToken unchanged = document.Tokens[9];

			// The three edits turn "int x = 10;\nnext" into "int xyz  = 10;\nnext", then "xyz  =
			// 10;\nnext", then "xyz\n- = 10;\nnext".
			document.InsertText(DocumentModificationType.Typing, 5, "yz ");
			document.DeleteText(DocumentModificationType.Typing, 0, 4);
			document.ReplaceText(DocumentModificationType.Typing, 3, 1, "\n-");

			// The tokens updated edit by edit must match a fresh parse of the same text in key,
			// start and length.
			Assert.Equal(Doc(Plain(document)).Tokens.Cast<IToken>().Select(t => t.Key + t.StartOffset + "+" + t.Length), document.Tokens.Cast<IToken>().Select(t => t.Key + t.StartOffset + "+" + t.Length));
			// The untouched token is kept as the same object after its offset moved, and it stays
			// just before DocumentEnd.
			Assert.Same(unchanged, document.Tokens[document.Tokens.Count - 2]);
			Assert.Equal("next", document.GetTokenText(unchanged));
			Assert.Same(unchanged, document.GetTokenStream(unchanged).Read());
		}

		#endregion

		#region Editing, events, read-only, modified

		[Fact]
		public void EditsChangeTheTextAndRaiseTheEventsInOrder() {
			Document document = Doc("hello world");
			// Clearing Modified first makes the first edit raise ModifiedChanged.
			document.Modified = false;
			List<string> log = new List<string>();
			// PreTextChanging reports the deleted and inserted text with "\n" breaks. TextChanging
			// still sees the old length, and TextChanged sees the new length and the delta.
			document.PreTextChanging += (s, e) => log.Add("pre " + e.Modification.StartOffset + " '" + e.Modification.DeletedText + "' '" + e.Modification.InsertedText + "'");
			document.TextChanging += (s, e) => log.Add("changing " + document.Length);
			document.TextChanged += (s, e) => log.Add("changed " + document.Length + " " + e.Modification.LengthDelta);
			document.ModifiedChanged += (s, e) => log.Add("modified " + document.Modified);

			Assert.True(document.InsertText(DocumentModificationType.Typing, 5, ","));
			// Over "hello, world", the range 7 to 12 is "world". Replacing it with the 9
			// characters of "there\nall" gives a delta of 4.
			Assert.True(document.ReplaceText(DocumentModificationType.Typing, new TextRange(7, 12), "there\r\nall"));
			Assert.True(document.DeleteText(DocumentModificationType.Typing, 0, 1));
			Assert.True(document.AppendText("!"));

			Assert.Equal("ello, there\r\nall!", document.Text);
			// ModifiedChanged fires only on the first edit, between changing and changed. The
			// lengths run 11, 12, 16, 15, 16, so AppendText inserts at offset 15, the end.
			Assert.Equal(new[] { "pre 5 '' ','", "changing 11", "modified True", "changed 12 1",
				"pre 7 'world' 'there\nall'", "changing 12", "changed 16 4",
				"pre 0 'h' ''", "changing 16", "changed 15 -1",
				"pre 15 '' '!'", "changing 15", "changed 16 1" }, log);
		}

		[Fact]
		public void CancelledPreTextChangingLeavesTheDocumentUntouched() {
			Document document = Doc("abc");
			bool changed = false;
			// A cancel in PreTextChanging makes InsertText return false. It raises no TextChanged,
			// sets no Modified flag and adds no undo step.
			document.PreTextChanging += (s, e) => e.Cancel = true;
			document.TextChanged += (s, e) => changed = true;

			Assert.False(document.InsertText(DocumentModificationType.Typing, 1, "x"));
			Assert.Equal("abc", document.Text);
			Assert.False(changed || document.Modified || document.UndoRedo.CanUndo);
		}

		/// <summary>
		/// A read-only document refuses an edit only when the edit passes CheckReadOnly; with None
		/// the edit goes through.
		/// </summary>
		[Theory]
		[InlineData(true, DocumentModificationOptions.CheckReadOnly, false)]
		[InlineData(true, DocumentModificationOptions.None, true)]
		[InlineData(false, DocumentModificationOptions.CheckReadOnly, true)]
		public void ReadOnlyDocumentRefusesEditsThatCheckIt(bool readOnly, DocumentModificationOptions options, bool applied) {
			Document document = Doc("abc");
			document.ReadOnly = readOnly;

			Assert.Equal(applied, document.InsertText(DocumentModificationType.Typing, 1, "x", options));
			Assert.Equal(applied ? "axbc" : "abc", document.Text);
		}

		[Theory]
		[InlineData(5, 0, false)]
		[InlineData(2, 0, true)]
		[InlineData(7, 0, true)]
		[InlineData(0, 2, true)]
		[InlineData(6, 3, false)]
		[InlineData(0, 9, false)]
		public void ReadOnlySpanRefusesEditsInsideIt(int offset, int length, bool applied) {
			Document document = Doc("abcdefghij");
			// The span TextRange(7,2) is normalized to offsets 2 to 7.
			SpanIndicatorLayer layer = new SpanIndicatorLayer(SpanIndicatorLayer.ReadOnlyRegion, 0);
			document.SpanIndicatorLayers.Add(layer);
			layer.Add(new ReadOnlySpanIndicator(), new TextRange(7, 2));

			// IsTextRangeReadOnly takes start and end, while ReplaceText takes start and length.
			// Touching the span at 2 or 7, or ending at its start, is allowed, but anything
			// reaching inside the span is refused.
			Assert.Equal(!applied, document.IsTextRangeReadOnly(new TextRange(offset, offset + length)));
			Assert.Equal(applied, document.ReplaceText(DocumentModificationType.Typing, offset, length, "#", DocumentModificationOptions.CheckReadOnly));
		}

		[Fact]
		public void ReplacingTheTextByCodeLeavesTheDocumentUnmodified() {
			Document document = new Document();
			int changes = 0;
			document.ModifiedChanged += (s, e) => changes++;

			document.AppendText("x");
			Assert.True(document.Modified);
			// AppendText set Modified (change 1), and setting Text clears it (change 2) and drops
			// the undo history.
			document.Text = "new";
			Assert.False(document.Modified);
			Assert.False(document.UndoRedo.CanUndo);
			Assert.Equal(2, changes);
		}

		[Fact]
		public void TextSettingsShapeTheInsertedText() {
			Document document = new Document();
			document.AutoCharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			// Upper casing and trimming apply when Text is assigned, so "two\t" becomes "TWO".
			document.AutoTrimTrailingWhitespaceOnTextReplacement = true;
			document.Text = "one  \ntwo\t";
			Assert.Equal("ONE\r\nTWO", document.Text);

			// Turning Multiline off keeps only the first line. Appended text is cut at its first
			// break, so "x\ny" adds only "X".
			document.Multiline = false;
			Assert.Equal("ONE", document.Text);
			document.AppendText("x\ny");
			Assert.Equal("ONEX", document.Text);
		}

		#endregion

		#region Undo and redo

		[Fact]
		public void UndoAndRedoRestoreTheTextAndTheSavedState() {
			Document document = Doc("abc");
			List<string> log = new List<string>();
			// Each entry logs ChangeType and ModificationChangeType. The first edit reports
			// UnsavedChanges, and undoing back to the loaded text reports SavedChanges.
			document.UndoRedoStateChanged += (s, e) => log.Add(e.ChangeType + " " + e.ModificationChangeType);

			document.InsertText(DocumentModificationType.Typing, 3, "\n");
			// This delete is not next to the insert, so it becomes its own undo step.
			document.DeleteText(DocumentModificationType.Typing, 0, 2);
			document.UndoRedo.Undo();
			Assert.Equal("abc\r\n", document.Text);
			document.UndoRedo.Undo();
			Assert.Equal("abc", document.Text);
			Assert.False(document.Modified);
			Assert.False(document.UndoRedo.CanUndo);
			document.UndoRedo.Redo();
			Assert.Equal("abc\r\n", document.Text);
			Assert.True(document.Modified && document.UndoRedo.CanRedo);
			Assert.Equal(new[] { "Add UnsavedChanges", "Add None", "Undo None", "Undo SavedChanges", "Redo UnsavedChanges" }, log);

			// Marking the redone state as saved moves the save point, so undoing from it makes the
			// document modified again.
			document.Modified = false;
			document.UndoRedo.Undo();
			Assert.True(document.Modified);
			// A new edit clears the redo stack.
			document.AppendText("z");
			Assert.False(document.UndoRedo.CanRedo);
		}

		[Theory]
		[InlineData("abc", 1)]
		[InlineData("ab\nc", 3)]
		[InlineData("a<b", 3)]
		[InlineData("<<<", 1)]
		[InlineData(">>", 1)]
		public void TypingOfSingleCharactersIsUndoneAsOneStep(string keys, int steps) {
			Document document = Doc("0123456789");
			int offset = 5;
			foreach (char key in keys) {
				// '<' deletes before the caret like Backspace, '>' deletes at the caret, and any
				// other key is typed at the caret, which then moves on. Runs of one kind merge
				// into one step, but a line break splits a run: "ab\nc" takes 3 steps, and so does
				// "a<b".
				if (key == '<')
					document.DeleteText(DocumentModificationType.Typing, --offset, 1);
				else if (key == '>')
					document.DeleteText(DocumentModificationType.Typing, offset, 1);
				else
					document.InsertText(DocumentModificationType.Typing, offset++, key.ToString());
			}

			int count = 0;
			for (; document.UndoRedo.CanUndo; count++)
				document.UndoRedo.Undo();
			Assert.Equal(steps, count);
			Assert.Equal("0123456789", document.Text);
		}

		#endregion

		#region Files and export

		[Theory]
		[InlineData("utf-8", LineTerminator.CarriageReturnNewline, "\r\n")]
		[InlineData("utf-16", LineTerminator.Newline, "\n")]
		[InlineData("utf-16BE", LineTerminator.CarriageReturn, "\r")]
		[InlineData("iso-8859-1", LineTerminator.CarriageReturnNewline, "\r\n")]
		public void SavedFilesUseTheEncodingAndLineTerminatorAndLoadBack(string encodingName, LineTerminator terminator, string terminatorText) {
			Encoding encoding = Encoding.GetEncoding(encodingName);
			// The input mixes "\n" and "\r\n", and both are written with the chosen terminator.
			Document document = Doc("Grüße\nzweite\r\n");
			MemoryStream stream = new MemoryStream();

			document.SaveFile(stream, encoding, terminator);

			// The expected bytes are the encoding's preamble, which is empty for iso-8859-1,
			// followed by the text.
			byte[] expected = encoding.GetPreamble().Concat(encoding.GetBytes("Grüße" + terminatorText + "zweite" + terminatorText)).ToArray();
			Assert.Equal(expected, stream.ToArray());
			Document loaded = new Document();
			// LoadFile returns the terminator found in the stream. The trailing break leaves an
			// empty third line.
			Assert.Equal(terminator, loaded.LoadFile(new MemoryStream(stream.ToArray()), encoding));
			Assert.Equal("Grüße\r\nzweite\r\n", loaded.Text);
			Assert.Equal(3, loaded.Lines.Count);
		}

		[Fact]
		public void FilesLoadAndSaveByPath() {
			string path = Path.GetTempFileName();
			try {
				File.WriteAllBytes(path, Encoding.UTF8.GetBytes("a\nb"));
				Document document = new Document();
				int renamed = 0;
				document.FilenameChanged += (s, e) => renamed++;

				// LoadFile(path) detects UTF-8 and sets Filename. Loading the same path again with
				// an explicit encoding raises no second FilenameChanged.
				Assert.Equal(LineTerminator.Newline, document.LoadFile(path));
				Assert.Equal(path, document.Filename);
				Assert.Equal(LineTerminator.Newline, document.LoadFile(path, Encoding.UTF8));
				Assert.Equal(1, renamed);
				Assert.False(document.Modified);

				document.SaveFile(path, LineTerminator.CarriageReturn);
				Assert.Equal("a\rb", File.ReadAllText(path));
				document.SaveFile(path, Encoding.Unicode, LineTerminator.CarriageReturnNewline);
				// Encoding.Unicode writes the little-endian byte order mark FF FE and two bytes
				// per character, so CR LF becomes 13 0 10 0.
				Assert.Equal(new byte[] { 0xFF, 0xFE, (byte)'a', 0, 13, 0, 10, 0, (byte)'b', 0 }, File.ReadAllBytes(path));
			}
			finally {
				File.Delete(path);
			}
		}

		[Fact]
		public void RtfExportColorsTheTextAndEscapesIt() {
			// Offsets: a 0, { 1, b 2, } 3, backslash 4, break 5, c 6, é 7.
			Document document = Doc("a{b}\\\ncé");
			Font font = new Font(FontFamily.GenericMonospace, 10);

			string rtf = document.GetTextAsRtf(font, LineTerminator.CarriageReturnNewline);

			Assert.Equal(@"{\rtf1\ansi{\fonttbl\f0\fswiss " + font.FontFamily.Name + @";}\colortbl;\red0\green0\blue0;\deflang1033\pard\plain\f0\fs20 \cf1a\{b\}\\\par c\u233?}", rtf);
			// Four characters from offset 3 are "}", the backslash, the break and "c".
			Assert.EndsWith(@"\cf1\}\\\par c}", document.GetSubstringAsRtf(font, 3, 4, LineTerminator.Newline));
			string path = Path.GetTempFileName();
			document.SaveFileAsRtf(path, font, LineTerminator.CarriageReturnNewline);
			Assert.Equal(rtf, File.ReadAllText(path));
			File.Delete(path);
		}

		// A designer's context that drops the editor's text box down and types into it
		class DropDown : ITypeDescriptorContext, IWindowsFormsEditorService {
			public object Instance { get; set; }
			public IContainer Container => null;
			public PropertyDescriptor PropertyDescriptor => null;
			public bool OnComponentChanging() => true;
			public void OnComponentChanged() {}
			/// <summary>
			/// GetService returns this object for every service type, so the type editor finds its
			/// IWindowsFormsEditorService here.
			/// </summary>
			public object GetService(Type serviceType) => this;
			public void CloseDropDown() {}
			/// <summary>
			/// DropDownControl appends "typed" before it returns, so EditValue reads the control's
			/// text with the addition.
			/// </summary>
			public void DropDownControl(Control control) => control.Text += "typed";
			public DialogResult ShowDialog(Form dialog) => DialogResult.None;
		}

		[Fact]
		public void TextPropertyWithNoTextIsEditedInTheDropDown() {
			Document document = new Document();
			DropDown dropDown = new DropDown { Instance = document };
			// The editor comes from the FooterText property's descriptor. Starting from empty
			// text, the value it returns is just "typed".
			UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetProperties(document)["FooterText"].GetEditor(typeof(UITypeEditor));
			Assert.Equal("typed", editor.EditValue(dropDown, dropDown, document.FooterText));
		}

		[Fact]
		public void HtmlExportWritesTheTextInStyledRuns() {
			Document document = Doc("xx < y\nz");

			// The fragment starts at offset 1, skipping the first 'x'. A length of 99 runs on to
			// the end of the text, '<' is written as &lt; and the break is expected as
			// Environment.NewLine.
			string fragment = document.GetSubstringAsHtml(HtmlExportType.InlineFragment, 1, 99, LineTerminator.Newline);
			Assert.Equal("x'StyleBegin'x &lt; y" + Environment.NewLine + "zx'StyleEnd'", fragment);

			string path = Path.GetTempFileName();
			document.SaveFileAsHtml(path, HtmlExportType.ClassBased, LineTerminator.Newline, "T");
			string page = File.ReadAllText(path);
			File.Delete(path);
			// SaveFileAsHtml writes exactly what GetTextAsHtml returns for the same arguments.
			Assert.Equal(document.GetTextAsHtml(HtmlExportType.ClassBased, LineTerminator.Newline, "T"), page);
			Assert.Contains("<x'TitleBegin'>T</x'TitleBegin'>", page);
			Assert.Contains("PlainText95DefaultStylecolor: #000000;", page);
			Assert.Contains("x'StyleBegin'xx &lt; y" + Environment.NewLine + "zx'StyleEnd'", page);
		}

		#endregion

		#region Statistics, trimming, case correction

		[Fact]
		public void StatisticsCountTheLinesWordsAndCharacters() {
			TextStatistics statistics = Doc("one two_2\n\n  three;").GetTextStatistics();

			// The lines hold 9 + 0 + 8 = 17 characters, so breaks are not counted. There are 3
			// whitespace characters and 3 words: one, two_2 and three; ';' is not a word.
			Assert.Equal(new[] { 3, 17, 3, 3, 9 }, new[] { statistics.LineCount, statistics.CharacterCount, statistics.WhitespaceCharacterCount, statistics.WordCount, statistics.LongestLineLength });
		}

		[Fact]
		public void TrailingWhitespaceIsTrimmedAsOneUndoStep() {
			Document document = Doc("a \t\nb  \nc ");

			// Offsets 0 to 7 run through the second line's break at 7, so "c " keeps its space.
			Assert.True(document.TrimTrailingWhitespace(new TextRange(0, 7)));
			Assert.Equal("a\nb\nc ", Plain(document));
			Assert.True(document.TrimTrailingWhitespace());
			// The third call finds nothing to trim and returns false.
			Assert.False(document.TrimTrailingWhitespace());
			Assert.Equal("a\nb\nc", Plain(document));
			// A single Undo restores only the space that the last trim removed.
			document.UndoRedo.Undo();
			Assert.Equal("a\nb\nc ", Plain(document));
		}

		[Fact]
		public void CaseCorrectionRewritesLooselyMatchedTokens() {
			Document document = Doc("select x\nSelect");
			document.Language = new KeywordLanguage();

			// The call with 1, 1 corrects only the second line's "Select", at offsets 9 to 15, and
			// returns that range.
			Assert.Equal(new TextRange(9, 15), document.CaseCorrectText(1, 1));
			Assert.Equal("select x\nSELECT", Plain(document));
			// Enabling AutoCaseCorrectEnabled corrects the loose "select" still in the text, and
			// then each later edit as it arrives.
			document.AutoCaseCorrectEnabled = true;
			Assert.Equal("SELECT x\nSELECT", Plain(document));
			document.AppendText(" sElect");
			Assert.Equal("SELECT x\nSELECT SELECT", Plain(document));
		}

		class KeywordLanguage : SyntaxLanguage {
			public KeywordLanguage() : base("Keywords") {}

			/// <summary>
			/// The parse ignores parseTextRange and always reparses the whole text, reporting the
			/// whole text as the range it parsed.
			/// </summary>
			public override TextRange PerformLexicalParse(Document document, TextRange parseTextRange, ILexicalParseTarget target) {
				string text = Plain(document);
				target.OnPreParse(0);
				for (int offset = 0; offset < text.Length; ) {
					int start = offset++;
					// A run grows only while it started on a letter, so every non-letter becomes
					// its own one-character token.
					while (Char.IsLetter(text[start]) && (offset < text.Length) && Char.IsLetter(text[offset]))
						offset++;
					string word = text.Substring(start, offset - start);
					// A token is loose when it equals SELECT ignoring case but is not already
					// "SELECT".
					target.OnTokenParsed(new KeywordToken(this, start, word.Length, String.Equals(word, "SELECT", StringComparison.OrdinalIgnoreCase) && (word != "SELECT")), word.Length);
				}
				// A zero-length token at the text end closes the token list.
				target.OnTokenParsed(new KeywordToken(this, text.Length, 0, false), 0);
				return new TextRange(0, text.Length);
			}
		}

		class KeywordToken : NonMergableTokenBase {
			SyntaxLanguage language;
			bool loose;

			public KeywordToken(SyntaxLanguage language, int startOffset, int length, bool loose) : base(startOffset, length) {
				this.language = language;
				this.loose = loose;
			}

			public override string AutoCaseCorrectText => "SELECT";
			/// <summary>
			/// Only LooseMatch is ever reported as set, and SetFlag overwrites loose whatever flag
			/// is named. ID follows loose, 1 or 0.
			/// </summary>
			public override bool HasFlag(LexicalParseFlags flag) => loose && (flag == LexicalParseFlags.LooseMatch);
			public override int ID => loose ? 1 : 0;
			public override string Key => null;
			public override SyntaxLanguage Language => language;
			public override void SetFlag(LexicalParseFlags flag, bool setBit) => loose = setBit;
		}

		#endregion

		#region Indicators

		[Fact]
		public void LineIndicatorsAreAddedRemovedAndFound() {
			Document document = Doc("0\n1\n2\n3\n4");
			List<string> log = new List<string>();
			document.IndicatorAdded += (s, e) => log.Add("+" + e.Indicator.Name);
			document.IndicatorRemoved += (s, e) => log.Add("-" + e.Indicator.Name);
			LineIndicator first = new LineIndicator("mark"), second = new LineIndicator("mark"), hidden = new LineIndicator("mark") { CanNavigateTo = false };
			document.LineIndicators.Add(first, 1);
			document.LineIndicators.Add(second, 3);
			document.LineIndicators.Add(hidden, 2);

			Assert.Same(hidden, document.FindNextLineIndicator(1, "mark"));
			Assert.Same(first, document.FindNextLineIndicator(3, "mark"));
			Assert.Same(hidden, document.FindPreviousLineIndicator(3, "mark"));
			Assert.Null(document.FindNextLineIndicator(0, "other"));
			document.LineIndicators.Remove(first);
			Assert.Same(hidden, document.FindNextLineIndicator(4, "mark"));
			Assert.Equal(new[] { "+mark", "+mark", "+mark", "-mark" }, log);
			Assert.Equal(2, document.LineIndicators.Count);
		}

		[Theory]
		[InlineData(0, 0, "x\n", 3)]
		[InlineData(4, 0, "x\ny\n", 4)]
		[InlineData(5, 0, "x\ny", 2)]
		[InlineData(3, 2, "", 1)]
		[InlineData(2, 4, "", 1)]
		[InlineData(6, 3, "", 2)]
		public void LineIndicatorsMoveWithTheirLine(int offset, int length, string text, int line) {
			Document document = Doc("0\n1\n2\n3\n4");
			LineIndicator indicator = new LineIndicator("mark");
			document.LineIndicators.Add(indicator, 2);

			document.ReplaceText(DocumentModificationType.Typing, offset, length, text);

			// The line's number is found from the start offset of the line that the indicator
			// holds.
			Assert.Equal(line, document.Lines.IndexOf(indicator.Line.StartOffset));
			Assert.Contains(indicator, document.Lines[line].LineIndicators);
		}

		[Theory]
		[InlineData(0, 0, "ab", "6-10")]
		[InlineData(4, 0, "ab", "6-10")]
		[InlineData(8, 0, "ab", "4-8")]
		[InlineData(6, 0, "ab", "4-10")]
		[InlineData(2, 4, "", "2-4")]
		[InlineData(5, 2, "xyz", "4-9")]
		[InlineData(6, 4, "q", "4-6")]
		[InlineData(3, 6, "", null)]
		public void SpanIndicatorsMoveAndResizeWithEdits(int offset, int length, string text, string range) {
			Document document = Doc("0123456789");
			SpanIndicatorLayer layer = new SpanIndicatorLayer("test", 1);
			document.SpanIndicatorLayers.Add(layer);
			BreakpointSpanIndicator indicator = new BreakpointSpanIndicator();
			// TextRange(4,8) covers offsets 4 to 8.
			layer.Add(indicator, new TextRange(4, 8));
			List<string> log = new List<string>();
			document.IndicatorResized += (s, e) => log.Add("resized");
			document.IndicatorRemoved += (s, e) => log.Add("removed");

			// Inserting at the span's start shifts it, and inserting at its end does not extend
			// it; only an insert strictly inside grows the span. Deletes clip the span, and
			// deleting all of it, as 3 to 9 does, removes the indicator and clears its Layer.
			document.ReplaceText(DocumentModificationType.Typing, offset, length, text);

			Assert.Equal(range, (indicator.Layer == null) ? null : indicator.TextRange.ToString());
			// A pure move raises no event. A change in length raises one IndicatorResized.
			Assert.Equal((range == null) ? "removed" : (indicator.TextRange.AbsoluteLength != 4) ? "resized" : null, log.SingleOrDefault());
		}

		[Fact]
		public void SpanIndicatorsAreAddedRemovedAndFound() {
			Document document = Doc("0123456789012345");
			List<string> log = new List<string>();
			document.IndicatorAdded += (s, e) => log.Add("+" + ((SpanIndicator)e.Indicator).TextRange);
			document.IndicatorRemoved += (s, e) => log.Add("-" + ((SpanIndicator)e.Indicator).TextRange);
			SpanIndicatorLayer layer = new SpanIndicatorLayer("errors", 1);
			// This indicator sits in the layer before the layer joins the document, so its
			// IndicatorAdded comes when the layer is added.
			layer.Add(new SyntaxErrorSpanIndicator(), new TextRange(12, 10));
			document.SpanIndicatorLayers.Add(layer);
			layer.Add(new SyntaxErrorSpanIndicator(), new TextRange(2, 4));
			layer.Add(new GrammarErrorSpanIndicator(), new TextRange(6, 8));

			// The search takes only indicators with the given name, so the GrammarError span at 6
			// to 8 is passed over. From 10, the next match wraps to 2-4.
			Assert.Equal("10-12", document.FindNextSpanIndicator(layer, 3, SyntaxErrorSpanIndicator.DefaultName).TextRange.ToString());
			Assert.Equal("2-4", document.FindNextSpanIndicator(layer, 10, SyntaxErrorSpanIndicator.DefaultName).TextRange.ToString());
			Assert.Equal("2-4", document.FindPreviousSpanIndicator(layer, 9, SyntaxErrorSpanIndicator.DefaultName).TextRange.ToString());
			// From 3, the backward search wraps past 2-4, which contains offset 3, to 10-12.
			Assert.Equal("10-12", document.FindPreviousSpanIndicator(layer, 3, SyntaxErrorSpanIndicator.DefaultName).TextRange.ToString());
			Assert.Equal("6-8", document.FindNextSpanIndicator(layer, 0, GrammarErrorSpanIndicator.DefaultName).TextRange.ToString());
			// Index 0 is 2-4, the first in start order. Removing the layer raises IndicatorRemoved
			// for each indicator left in it.
			layer.RemoveAt(0);
			document.SpanIndicatorLayers.Remove(layer);

			Assert.Null(document.SpanIndicatorLayers["errors"]);
			Assert.Equal(new[] { "+10-12", "+2-4", "+6-8", "-2-4", "-6-8", "-10-12" }, log);
		}

		#endregion

	}
}
