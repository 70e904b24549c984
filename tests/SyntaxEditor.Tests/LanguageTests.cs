/*
 * Tests the dynamic syntax language support end to end: a language defined in XML or built in code
 * is attached to a Document, the text is lexed, and the tests read back the tokens, their states,
 * styles and flags. Lex turns a document's tokens into one Key:text string, dropping default
 * tokens, so most assertions compare a single string. LoadDocument always uses the LanguageXml
 * definition, so several tests share its token keys and IDs. Other tests cover saving and
 * reloading a definition, incremental relexing after edits, find and replace, a semantic parse
 * that drives automatic outlining, and the error messages for bad definitions.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using Xunit;

namespace SyntaxEditor.Tests {

	public class LanguageTests {

		/// <summary>
		/// The TokenIDType attribute of the definition names this nested type in the '+' form of a
		/// nested type name, and the loader takes token IDs from its constants, so KeywordToken
		/// gets the value of Keyword.
		/// </summary>
		public class TokenIDs {
			public const int Keyword = 1;
		}

		// The example comes before the states: the states load only if reading the example stops on its own end tag
		const string Head = @"<SyntaxLanguage Key=""Mini"" LanguageDefinitionVersion=""4.0"" TokenIDType=""SyntaxEditor.Tests.LanguageTests+TokenIDs, SyntaxEditor.Tests"" xmlns=""http://QuaneniaSoftware/SyntaxEditor/4.0/LanguageDefinition"">
	<Styles><Style Key=""TextStyle"" ForeColor=""Gray"" Bold=""True""/></Styles>
	<Example>int x;</Example><States>";
		/// <summary>
		/// The state gives every unmatched character the key Text and the ID 9; KeywordToken uses
		/// AutoCorrect, so a differently cased int still matches; the Operator group sets ID 2 and
		/// holds both + and +=, and the expected output lists += as one token and the = of the
		/// nested Assign group under the key Operator.
		/// </summary>
		const string LanguageXml = Head + @"
		<State Key=""DefaultState"" Style=""TextStyle"" TokenKey=""Text"" TokenID=""9"">
			<PatternGroups>
				<Group Token=""KeywordToken"" CaseSensitivity=""AutoCorrect""><Pattern Expression=""int""/><Pattern Expression=""return""/></Group>
				<Group Token=""Operator"" TokenID=""2""><Pattern Expression=""+""/><Pattern Expression=""+=""/><Group Token=""Assign""><Pattern Expression=""=""/></Group></Group>
			</PatternGroups>
			<Scopes/>
		</State>
	</States>
</SyntaxLanguage>";

		/// <summary>
		/// Loading by file name needs the definition on disk, so each call writes it to a new
		/// temporary file and returns its path.
		/// </summary>
		static string WriteFile(string text) {
			string path = Path.GetTempFileName();
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>Returns the tokens other than the default ones as Key:text.</summary>
		static string Lex(Document document) {
			StringBuilder text = new StringBuilder();
			foreach (IToken token in document.Tokens) {
				// Tokens keyed Text (the XML state's TokenKey and the code-built comment state's
				// DefaultTokenKey) and DefaultToken are dropped, so the string lists only pattern
				// and scope matches.
				if ((token.Key != "Text") && (token.Key != "DefaultToken"))
					text.Append(token.Key + ":" + document.GetSubstring(token.StartOffset, token.Length) + " ");
			}
			// Every entry is followed by a space, so the last one is trimmed; a document with no
			// matched tokens gives an empty string.
			return text.ToString().TrimEnd();
		}

		static Document LoadDocument(string text) {
			Document document = new Document();
			// The language is set before the text, so assigning Text lexes with it.
			document.LoadLanguageFromXml(WriteFile(LanguageXml), 0);
			document.Text = text;
			return document;
		}

		[Fact]
		public void LoadsLanguageFromXmlAndLexesItsTokens() {
			// In this text the + and += patterns both start at offset 6 and += is kept; Int
			// matches the keyword group despite its case; x, the semicolon, 1 and the spaces
			// become Text tokens and are left out of Lex.
			Document document = LoadDocument("int x += Int;\nreturn x=1");
			Assert.Equal("KeywordToken:int Operator:+= KeywordToken:Int KeywordToken:return Operator:=", Lex(document));

			// The ID comes from the TokenIDType constant named by the token without its "Token" suffix
			IToken keyword = document.Tokens[0];
			Assert.Equal(1, keyword.ID);
			Assert.Equal("DefaultState", ((DynamicLexicalState)keyword.LexicalState).Key);
			Assert.Equal(Color("Gray"), keyword.HighlightingStyle.ForeColor);
			Assert.Equal(DefaultableBoolean.True, keyword.HighlightingStyle.Bold);
			// Token 1 is the space after int, a Text token that takes the state's TokenID 9.
			Assert.Equal(9, document.Tokens[1].ID);
			// A token's parse data is the pattern that matched it, and its Text is that pattern's
			// expression.
			Assert.Equal("int", ((LexicalPattern)((DynamicToken)keyword).LexicalParseData).Text);

			// A match that differs in case is loose and carries the text that corrects it
			IToken loose = document.Tokens[document.Tokens.IndexOf(9)];
			Assert.True(loose.HasFlag(LexicalParseFlags.LooseMatch));
			Assert.Equal("int", loose.AutoCaseCorrectText);
			// The <Example> text of the definition is kept on the loaded language.
			Assert.Equal("int x;", ((DynamicSyntaxLanguage)document.Language).ExampleText);
		}

		static System.Drawing.Color Color(string name) => System.Drawing.Color.FromName(name);

		[Fact]
		public void RelexesAnInsertIncrementally() {
			// Offsets are a0 \n1 i2 n3 space4 b5 \n6 c7, so IndexOf(7) finds the token of c and
			// inserting t at 4 turns in into int.
			Document document = LoadDocument("a\nin b\nc");
			IToken first = document.Tokens[0];
			IToken last = document.Tokens[document.Tokens.IndexOf(7)];
			document.InsertText(DocumentModificationType.Typing, 4, "t");
			Assert.Equal("KeywordToken:int", Lex(document));
			// The tokens of the lines around the edit are kept, moved
			Assert.Same(first, document.Tokens[0]);
			Assert.Same(last, document.Tokens[document.Tokens.IndexOf(8)]);
			// The c token moved by the one inserted character, from 7 to 8.
			Assert.Equal(8, last.StartOffset);
		}

		[Fact]
		public void LexesScopesAndPatternsOfALanguageBuiltInCode() {
			DynamicSyntaxLanguage language = new DynamicSyntaxLanguage("Code");
			DynamicLexicalState main = new DynamicLexicalState("Main");
			DynamicLexicalState comment = new DynamicLexicalState("Comment");
			language.LexicalStates.Add(main);
			language.LexicalStates.Add(comment);
			main.ChildLexicalStates.Add(comment);
			// The fraction is optional, so both 1.5 and 45 match as one Number each.
			main.LexicalPatternGroups.Add(new LexicalPatternGroup(LexicalPatternType.Regex, "Number", null, @"\d+(?:\.\d+)?", null));
			comment.DefaultTokenKey = "Text";
			DynamicLexicalScope scope = new DynamicLexicalScope();
			comment.LexicalScopes.Add(scope);
			scope.StartLexicalPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, "CommentStart", null, "/*", null);
			scope.EndLexicalPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, "CommentEnd", null, "*/", null);

			Document document = new Document();
			document.Language = language;
			document.Text = "1.5 /* 2\n3 */ 45";
			Assert.Equal("Number:1.5 CommentStart:/* CommentEnd:*/ Number:45", Lex(document));
			// Offset 7 is the 2 inside the comment: its state is Comment, one level below Main.
			IToken inner = document.Tokens[document.Tokens.IndexOf(7)];
			Assert.Same(comment, inner.LexicalState);
			Assert.Equal(1, inner.NestingDepth);
			Assert.True(document.Tokens[2].HasFlag(LexicalParseFlags.ScopeStart));

			// Deleting the end of the scope makes the rest of the text part of it
			document.DeleteText(DocumentModificationType.Typing, 11, 2);
			Assert.Equal("Number:1.5 CommentStart:/*", Lex(document));
		}

		[Fact]
		public void SavesALanguageThatLoadsBack() {
			// LoadFromXml returns the language without any document, and SaveToXml writes it to
			// the stream with the value 77.
			DynamicSyntaxLanguage language = (DynamicSyntaxLanguage)DynamicSyntaxLanguage.LoadFromXml(WriteFile(LanguageXml), 0);
			MemoryStream stream = new MemoryStream();
			language.SaveToXml(stream, 77);
			byte[] data = stream.ToArray();
			// The saved bytes do not contain the root element name as UTF-8 text, so they are not
			// the definition XML as written.
			Assert.DoesNotContain("SyntaxLanguage", Encoding.UTF8.GetString(data));

			Document document = new Document();
			// Reading them back takes the same 77 given when saving; the reloaded language must
			// lex the text to the same tokens, IDs, style and example as the original.
			document.LoadLanguageFromXml(new MemoryStream(data), 77);
			document.Text = "int x += Int;\nreturn x=1";
			Assert.Equal("KeywordToken:int Operator:+= KeywordToken:Int KeywordToken:return Operator:=", Lex(document));
			Assert.Equal(1, document.Tokens[0].ID);
			Assert.Equal(Color("Gray"), document.Tokens[0].HighlightingStyle.ForeColor);
			Assert.Equal("int x;", ((DynamicSyntaxLanguage)document.Language).ExampleText);
		}

		[Fact]
		public void FindsAndReplacesWithPatterns() {
			// Offsets: two at 4-6, the line break at 7, Two at 8-10, three at 12-16, two at 18-20.
			Document document = LoadDocument("one two\nTwo three two");
			FindReplaceOptions options = new FindReplaceOptions();
			options.FindText = @"t(\w)o";
			options.SearchType = FindReplaceSearchType.Pattern;
			options.MatchCase = true;
			// From offset 0 with case matched, t(\w)o first matches two at 4 and captures w as
			// group 1.
			FindReplaceResult result = document.FindReplace.FindNext(options, 0);
			Assert.Equal(4, result.TextRange.StartOffset);
			Assert.Equal("w", result.Groups["1"].Text);
			// Searching on from 7 skips Two for its case and three because its t is followed by
			// hr, not a letter and o, and finds two at 18.
			Assert.Equal(18, document.FindReplace.FindNext(options, result.TextRange.EndOffset).TextRange.StartOffset);
			options.SearchUp = true;
			// Searching up from 18 finds the match at 4; from 4 there is nothing before it and the
			// result is null rather than a wrapped match.
			Assert.Equal(4, document.FindReplace.FindNext(options, 18).TextRange.StartOffset);
			Assert.Null(document.FindReplace.FindNext(options, 4));

			options.MatchCase = false;
			// $1 is the captured letter and $0 the whole match, so two becomes <wtwo>; with case
			// ignored Two matches as well, giving three replacements.
			options.ReplaceText = "<$1$0>";
			Assert.Equal(3, document.FindReplace.ReplaceAll(options).Count);
			Assert.Equal("one <wtwo>\n<wTwo> three <wtwo>", document.GetText(LineTerminator.Newline));
		}

		/// <summary>
		/// As plain text a.b matches a.b, the a.b in a.bc and A.B; matching case drops A.B, whole
		/// words drop a.bc, and as a pattern the dot also matches axb; x* can match empty text, so
		/// its count includes zero-length matches.
		/// </summary>
		[Theory]
		[InlineData("a.b", FindReplaceSearchType.Normal, false, false, 3)]
		[InlineData("a.b", FindReplaceSearchType.Normal, true, false, 2)]
		[InlineData("a.b", FindReplaceSearchType.Normal, false, true, 2)]
		[InlineData("a.b", FindReplaceSearchType.Pattern, false, false, 4)]
		[InlineData("x*", FindReplaceSearchType.Pattern, true, false, 16)]
		public void FindsAllWithTheOptions(string findText, FindReplaceSearchType searchType, bool matchCase, bool matchWholeWord, int count) {
			Document document = new Document();
			document.Text = "a.b a.bc A.B axb";
			FindReplaceOptions options = new FindReplaceOptions();
			options.FindText = findText;
			options.SearchType = searchType;
			options.MatchCase = matchCase;
			options.MatchWholeWord = matchWholeWord;
			Assert.Equal(count, document.FindReplace.FindAll(options).Count);
		}

		/// <summary>
		/// A semantic node that is also its own outlining data: every block is collapsible, shows
		/// its indicator, and uses its own start and end as the outlining range.
		/// </summary>
		class Block : AstNodeBase, ICollapsibleNode, ISemanticParseData {
			public Block(int startOffset, int endOffset) : base(new TextRange(startOffset, endOffset)) {}
			public override int ContextID { get; set; }
			bool ICollapsibleNode.IsCollapsible => true;
			int ICollapsibleNode.StartOffset => this.StartOffset;
			int ICollapsibleNode.EndOffset => this.EndOffset;
			bool IOutliningNodeParseData.IndicatorVisible => true;
			bool IOutliningNodeParseData.IsLanguageTransition => false;
		}

		/// <summary>A language whose semantic parse makes a node for each {...} block.</summary>
		class BlockLanguage : DynamicSyntaxLanguage {
			/// <summary>
			/// The one empty Main state lexes all text as default tokens; outlining is rebuilt
			/// whenever the semantic parse data changes.
			/// </summary>
			public BlockLanguage() : base("Blocks") {
				this.LexicalStates.Add(new DynamicLexicalState("Main"));
				this.AutomaticOutliningBehavior = AutomaticOutliningBehavior.SemanticParseDataChange;
			}
			/// <summary>
			/// The document-level call hands a request to the service, which calls the overload
			/// below; the test polls for the outline because the result may arrive after Text is
			/// set.
			/// </summary>
			public override void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags) =>
				SemanticParserService.Parse(new SemanticParserServiceRequest(this, document, parseTextRange, flags, document));
			public override void PerformSemanticParse(SemanticParserServiceRequest request) {
				string text = request.SourceText;
				// The root spans the whole text, and node always points at the innermost block
				// still open.
				Block node = new Block(0, text.Length);
				for (int offset = 0; offset < text.Length; offset++) {
					if (text[offset] == '{') {
						// A block starts empty at its { and gets its end only at the matching },
						// so an unclosed { keeps an end equal to its start.
						Block child = new Block(offset, offset);
						node.ChildNodes.Add(child, 0);
						node = child;
					}
					else if ((text[offset] == '}') && (node.ParentNode != null)) {
						// A } with no open block is skipped by the parent check, so the root is
						// never closed; otherwise the block ends just after the } and its parent
						// becomes current again.
						node.EndOffset = offset + 1;
						node = (Block)node.ParentNode;
					}
				}
				// RootNode is taken because an unclosed { leaves node pointing inside the tree.
				request.SemanticParseData = (Block)node.RootNode;
			}
		}

		[Fact]
		public void SemanticParseSetsTheDataAndOutlinesTheDocument() {
			Document document = new Document();
			document.Outlining.Mode = OutliningMode.Automatic;
			document.Language = new BlockLanguage();
			// Braces at 2, 5, 7, 10, 14 and 16 give a block 2-11 holding a block 5-8, and a block
			// 14-17; both outer blocks are children of the root.
			document.Text = "a {b {c} d} e {f}";
			OutliningNode root = document.Outlining.RootNode;
			// Up to 200 waits of 25 ms, about five seconds, are allowed for the two top-level
			// nodes to appear.
			for (int i = 0; (i < 200) && (root.Count < 2); i++)
				Thread.Sleep(25);
			Assert.Equal(2, ((Block)document.SemanticParseData).ChildNodeCount);
			Assert.Equal(2, root.Count);
			Assert.Equal(2, root[0].StartOffset);
			Assert.Equal(11, root[0].EndOffset);
			Assert.Equal(5, root[0][0].StartOffset);
			Assert.Equal(14, root[1].StartOffset);
		}

		[Theory]
		[InlineData(@"<State Key=""S""><Foo/></State>", "Line 4, position 19: The <State> element cannot contain a <Foo> element.")]
		[InlineData(@"<State Key=""S""><PatternGroups><Group Token=""K""><Pattern/></Group></PatternGroups></State>", "The <Pattern> element must have a 'Expression' attribute.")]
		[InlineData(@"<State Key=""S""><PatternGroups><Group Token=""K"" TokenID=""x""/></PatternGroups></State>", "The TokenID x of the Token K is not a valid integer value.")]
		[InlineData(@"<State Key=""S"" Style=""Nope""/>", "The highlighting style 'Nope' is not defined.")]
		[InlineData(@"", "The language must have a <State> element.")]
		public void ReportsErrorsInTheDefinition(string state, string message) {
			// The state lands on the fourth line after two tabs, so in the first case position 19
			// is where the name Foo begins after the 15-character <State Key="S">.
			string xml = Head + "\n\t\t" + state + "\n\t</States>\n</SyntaxLanguage>";
			// Every definition error arrives as an ApplicationException, and only part of its
			// message is checked.
			ApplicationException exception = Assert.Throws<ApplicationException>(() => DynamicSyntaxLanguage.LoadFromXml(new MemoryStream(Encoding.UTF8.GetBytes(xml)), 0));
			Assert.Contains(message, exception.Message);
		}

	}

}
