/*
 * Tests the recursive-descent parser generator, which turns a grammar in XML into C# or VB source
 * for a token ID class, a lexical state ID class and the semantic parser. Grammar and Production
 * build the grammar text around fixed tokens A to F and two lexical states, so each test varies
 * only the productions, output language, start production and root attributes. The generated text
 * is checked by substring: the shape of its classes and methods, the first sets shown in each
 * method's remarks, and the InvalidGrammarException messages for broken grammars.
 */
using System;
using QuaneniaSoftware.SyntaxEditor.ParserGenerator;
using Xunit;

namespace SyntaxEditor.Tests {
	public class ParserGeneratorTests {

		/// <summary>
		/// The six tokens are numbered in order from 0, so A is 0 and C is 2.
		/// </summary>
		const string Tokens = "<tokenIds><tokenId>A</tokenId><tokenId>B</tokenId><tokenId>C</tokenId><tokenId>D</tokenId><tokenId>E</tokenId><tokenId>F</tokenId></tokenIds>";

		/// <summary>
		/// The start production's name goes into semanticParserId, and attributes replaces the
		/// whole parserId attribute, so a test can leave it out.
		/// </summary>
		static string Grammar(string productions, string language = "C#", string start = "Start", string attributes = "parserId=\"Calc\"") {
			return "<grammar " + attributes + " parserNamespace=\"CalcParser\" semanticParserNamespace=\"Calc.Parsing\" semanticParserId=\"" + start +
				"\" semanticParserBaseClass=\"CalcTokenID\" semanticParser=\"CalcLexicalStateID\" outputLanguage=\"" + language + "\">" +
				"<usingStatements><using><csharp>System.Text</csharp></using></usingStatements>" + Tokens +
				"<lexicalStates><lexicalState>Default</lexicalState><lexicalState>Comment</lexicalState></lexicalStates><productions>" + productions + "</productions></grammar>";
		}

		/// <summary>
		/// Steps are placed before the implementation code, which is wrapped in CDATA so characters
		/// such as &lt; and &amp; need no escaping; the parameters attribute is written only when
		/// given.
		/// </summary>
		static string Production(string id, string code, string steps = "", string parameters = null) {
			return "<production id=\"" + id + "\"" + (parameters != null ? " parameters=\"" + parameters + "\"" : "") + ">" + steps +
				"<implementationCode><![CDATA[" + code + "]]></implementationCode></production>";
		}

		static RecursiveDescentSemanticParserGeneratorOutput Generate(string grammar) {
			return new RecursiveDescentSemanticParserGenerator().Generate(grammar);
		}

		[Theory]
		[InlineData("C#", "public sealed class CalcTokenID {", "\tpublic const int TOKEN_C = 2;", "\tpublic const int LEXSTATE_Comment = 1;",
			"\tpublic bool Start() {", "\tpublic bool List(int count) {", "while (", "\t\treturn true;\n\t}", "\telse\n")]
		[InlineData("VB", "Public Class CalcTokenID", "\tPublic Const TOKEN_C As Integer = 2", "\tPublic Const LEXSTATE_Comment As Integer = 1",
			"\tPublic Function Start() As Boolean", "\tPublic Function List(int count) As Boolean", "End While", "\t\tReturn True\n\tEnd Function", "\tElse\n")]
		public void Generate_WritesTokenAndLexicalStateClassesAndProductionMethods(string language, string tokenClass, string tokenConst, string stateConst,
			string startMethod, string listMethod, string loop, string methodEnd, string alternativeElse) {
			// Start mixes a token, an optional part and inline code in <% %>; Item holds three
			// alternatives; List takes an int parameter and repeats F Item inside braces.
			RecursiveDescentSemanticParserGeneratorOutput output = Generate(Grammar(
				Production("Start", "Item [ B List ] <% done = {F}; %>") +
				Production("Item", "A | C | D E") +
				Production("List", "Item { F Item } \"// list read\"", "", "int count"), language));

			Assert.Equal(language == "VB" ? RecursiveDescentSemanticParserGeneratorOutputLanguage.VB : RecursiveDescentSemanticParserGeneratorOutputLanguage.CSharp, output.OutputLanguage);
			Assert.Equal("Calc.Parsing", output.SemanticParserNamespace);
			// The imports are System followed by the grammar's one using statement.
			Assert.Equal(new[] { "System", "System.Text" }, new System.Collections.ArrayList(output.ImportedNamespaces).ToArray());
			string tokens = output.TokenIDClassCode.Replace("\r", "");
			Assert.Contains(tokenClass, tokens);
			Assert.Contains(tokenConst, tokens);
			Assert.Contains("GetTokenKey", tokens);
			string states = output.LexicalStateIDClassCode.Replace("\r", "");
			Assert.Contains(language == "VB" ? "Public Class CalcLexicalStateID" : "public sealed class CalcLexicalStateID {", states);
			Assert.Contains(stateConst, states);
			Assert.Contains("GetLexicalStateKey", states);

			string parser = output.SemanticParserCode.Replace("\r", "");
			Assert.Contains(language == "VB" ? "Public Class Calc\n" : "public class Calc : ", parser);
			Assert.Contains("\"Start\"", parser);
			Assert.Contains(startMethod, parser);
			Assert.Contains(listMethod, parser);
			Assert.Contains(loop, parser);
			Assert.Contains(methodEnd, parser);
			Assert.Contains(alternativeElse, parser);
			// The three alternatives of Item give an if, an else if and a final else.
			Assert.Contains(language == "VB" ? "\tElseIf " : "\telse if (", parser);
			// A token in braces becomes its test; the text after it stays
			Assert.Contains("F\";", parser);
			Assert.Contains("// list read", parser);
			// The final else of a choice throws with the next token when no alternative starts
			// there.
			Assert.Contains("UnexpectedTokenException(lexer.Peek())", parser);
			// The phrase appears once for each of the three productions.
			Assert.Equal(3, parser.Split(new[] { "production was matched" }, StringSplitOptions.None).Length - 1);
		}

		[Fact]
		public void Generate_FirstSetsPassNullableProductionsAndSteps() {
			// Start comes before the nullable Prefix it starts with, and Uses before the Reset it refers to
			string parser = Generate(Grammar(
				Production("Start", "Prefix C", "<productionStep><ast>start</ast></productionStep>") +
				Production("Prefix", "[ A ] { B }", "<productionStep><ast>prefix</ast></productionStep>") +
				Production("Uses", "Reset | D") +
				Production("Reset", "Start F", "<productionStep><and/><id>F</id></productionStep>") +
				Production("Wide", "[ Item ] F") +
				Production("Item", "A | B | C | D | E"))).SemanticParserCode.Replace("\r", "");

			// Prefix can match nothing, so Start's first set is A and B from Prefix plus the C
			// after it; each <ast> step shows as a para in the remarks, and Start's remarks carry
			// Prefix's step as well.
			Assert.Contains("Referenced productions: <c>A</c>, <c>B</c>, <c>C</c>.\n\t/// <para>start</para>\n\t/// <para>prefix</para>\n\t/// </remarks>\n\tpublic bool Start()", parser);
			Assert.Contains("Referenced productions: <c>A</c>, <c>B</c>.\n\t/// <para>prefix</para>\n\t/// </remarks>\n\tpublic bool Prefix()", parser);
			Assert.Contains("Referenced productions: <c>F</c>.\n\t/// <para>start</para>", parser);
			// Uses joins D with Reset's set, so it lists D and F.
			Assert.Contains("Referenced productions: <c>D</c>, <c>F</c>.", parser);
			// Item is optional in Wide, so the F after it joins Item's five tokens.
			Assert.Contains("Referenced productions: <c>A</c>, <c>B</c>, <c>C</c>, <c>D</c>, <c>E</c>, <c>F</c>.\n\t/// </remarks>\n\tpublic bool Wide()", parser);
			// The optional Item has more than three starting tokens, so its test is a first set indexed by token ID
			Assert.Contains("FIRST_COLLECTION = {\n\t\t// 0: A B C D E \n\t\tnew System.Collections.BitArray(new bool[] {true, true, true, true, true, false})\n\t};", parser);
		}

		/// <summary>
		/// Without parserId the message names the missing attribute's path; Missing is neither
		/// token nor production; Other names no production; [ A ] can be skipped, so Start can
		/// begin by calling itself; both alternatives of A B | A C start with A; the parenthesis
		/// after A is never closed.
		/// </summary>
		[Theory]
		[InlineData("", "Start", "<production id=\"Start\"><implementationCode>A</implementationCode></production>", "/grammar/@parserId")]
		[InlineData("parserId=\"Calc\"", "Start", "<production id=\"Start\"><implementationCode>A Missing</implementationCode></production>", "'Missing' is neither a production nor a token ID")]
		[InlineData("parserId=\"Calc\"", "Other", "<production id=\"Start\"><implementationCode>A</implementationCode></production>", "start production 'Other'")]
		[InlineData("parserId=\"Calc\"", "Start", "<production id=\"Start\"><implementationCode>[ A ] Start B</implementationCode></production>", "Start")]
		[InlineData("parserId=\"Calc\"", "Start", "<production id=\"Start\"><implementationCode>A B | A C</implementationCode></production>", "Start collision with node: A")]
		[InlineData("parserId=\"Calc\"", "Start", "<production id=\"Start\"><implementationCode>A ( B</implementationCode></production>", "')' was expected")]
		public void Generate_RejectsInvalidGrammars(string attributes, string start, string productions, string message) {
			// The attributes argument replaces parserId, so the first case's empty string drops
			// it.
			InvalidGrammarException exception = Assert.Throws<InvalidGrammarException>(() => Generate(Grammar(productions, "C#", start, attributes)));
			Assert.Contains(message, exception.Message);
		}
	}
}
