/*
 * Tests the pattern compiler and matcher one construct at a time. Run compiles a pattern, matches
 * it once at an offset through a reader over a StringBuilder, and takes the matched text from how
 * far the reader moved, so null means no match and an empty string a zero-length match. The last
 * test calls the matcher directly to read group offsets, loose matches under case correction and a
 * reverse pattern.
 */
using System;
using System.Text;
using QuaneniaSoftware.SyntaxEditor;
using Xunit;

namespace SyntaxEditor.Tests {

	public class PatternTests {

		/// <summary>Compiles a pattern, matches it at the offset, and returns the matched text or null.</summary>
		static string Run(string pattern, string text, int offset = 0, CaseSensitivity caseSensitivity = CaseSensitivity.Sensitive) {
			// The third argument is false here; the reverse case below passes true.
			PatternMatcher matcher = PatternCompiler.Compile(pattern, caseSensitivity, false);
			// The reader starts at offset and, after a match, is left at the end of the match.
			StringBuilderTextBufferReader reader = new StringBuilderTextBufferReader(new StringBuilder(text), 0, offset);
			int[] groups;
			if (matcher.MatchWithGroups(reader, out groups) == MatchType.NoMatch)
				return null;
			// Suited only to forward patterns, since a reverse match leaves the reader before
			// offset.
			return text.Substring(offset, reader.Offset - offset);
		}

		/// <summary>
		/// a{x shows that a { with no count after it is a literal; . stops at a line break; a ]
		/// first in a set and a - last are literals; a{2,3}a backtracks to two a's to leave one for
		/// the final a; (a|)* must not loop on its empty alternative.
		/// </summary>
		[Theory]
		// literals and escapes
		[InlineData("abc", "abcd", 0, "abc")]
		[InlineData("abc", "abd", 0, null)]
		[InlineData(@"a\.b", "a.b", 0, "a.b")]
		[InlineData(@"a\.b", "axb", 0, null)]
		[InlineData(@"\t\x41\u0042\n", "\tAB\n", 0, "\tAB\n")]
		[InlineData("a{x", "a{x", 0, "a{x")]
		// classes and dot
		[InlineData(@"\w+", "ab_1 c", 0, "ab_1")]
		[InlineData(@"\W", "a", 0, null)]
		[InlineData(@"\d+", "123x", 0, "123")]
		[InlineData(@"\D", "1", 0, null)]
		[InlineData(@"\s+", " \t\nx", 0, " \t\n")]
		[InlineData(@"\S+", "ab cd", 0, "ab")]
		[InlineData(".+", "ab\ncd", 0, "ab")]
		[InlineData("a.", "a", 0, null)]
		// sets
		[InlineData("[a-c]+", "abcd", 0, "abc")]
		[InlineData("[^a-c]+", "xyza", 0, "xyz")]
		[InlineData("[^\"]*", "ab\"c", 0, "ab")]
		[InlineData(@"[\d_]+", "1_2a", 0, "1_2")]
		[InlineData(@"[^\s,]+", "ab,c", 0, "ab")]
		[InlineData(@"a[^\s]", "a", 0, null)]
		[InlineData("[]a-]+", "]a-b", 0, "]a-")]
		// groups, alternation, quantifiers with backtracking
		[InlineData("(ab)+", "ababa", 0, "abab")]
		[InlineData("a(b|c)d", "acd", 0, "acd")]
		[InlineData("a(b|c)d", "aed", 0, null)]
		[InlineData("(?:a|ab)c", "abc", 0, "abc")]
		[InlineData("ab?c", "ac", 0, "ac")]
		[InlineData("ab?c", "abc", 0, "abc")]
		[InlineData("a*ab", "aaab", 0, "aaab")]
		[InlineData("a+", "b", 0, null)]
		[InlineData("(a|)*b", "aab", 0, "aab")]
		[InlineData("a{2,3}", "aaaa", 0, "aaa")]
		[InlineData("a{2,3}a", "aaa", 0, "aaa")]
		[InlineData("a{2,3}", "ab", 0, null)]
		[InlineData("(?:ab){2}c", "ababc", 0, "ababc")]
		[InlineData("a{2,}", "aaaaab", 0, "aaaaa")]
		// anchors and word boundaries
		[InlineData("^cd", "ab\ncd", 3, "cd")]
		[InlineData("^b", "ab", 1, null)]
		[InlineData("ab$", "ab\ncd", 0, "ab")]
		[InlineData("a$", "ab", 0, null)]
		[InlineData(@"a\z", "a\n", 0, null)]
		[InlineData(@"\bab\b", "ab", 0, "ab")]
		[InlineData(@"ab\b", "abc", 0, null)]
		[InlineData(@"\b ", " a", 0, null)]
		[InlineData(@"\B ", " a", 0, " ")]
		// look-ahead and look-behind
		[InlineData("a(?=b)", "ab", 0, "a")]
		[InlineData("a(?=b)", "ac", 0, null)]
		[InlineData("a(?!b)", "ac", 0, "a")]
		[InlineData("a(?!b)", "ab", 0, null)]
		[InlineData("(?<=ab)c", "abc", 2, "c")]
		[InlineData("(?<=a)b", "cb", 1, null)]
		[InlineData("(?<!a)b", "cb", 1, "b")]
		[InlineData("(?<!a)b", "ab", 1, null)]
		[InlineData("(?<=a$)\n", "a\nb", 1, "\n")]
		// ignore case inline
		[InlineData("(?i)ab", "AB", 0, "AB")]
		[InlineData("a(?i)b", "AB", 0, null)]
		public void MatchesEachConstruct(string pattern, string text, int offset, string expected) {
			// ^ and $ match at line breaks but \z only at the very end; \b and \B compare the
			// characters on both sides; look-behind cases start past 0 so there is text behind
			// them; (?i) applies only from where it stands, so a(?i)b fails on AB.
			Assert.Equal(expected, Run(pattern, text, offset));
		}

		/// <summary>
		/// Ignoring case also covers set ranges and negated sets, so [^a] rejects A; (?-i) turns
		/// case matching back on for what follows it.
		/// </summary>
		[Theory]
		[InlineData("abc", "aBC", "aBC")]
		[InlineData("[a-c]+", "ABCD", "ABC")]
		[InlineData("[^a]", "A", null)]
		[InlineData("x(?-i)a", "Xa", "Xa")]
		[InlineData("x(?-i)a", "XA", null)]
		public void IgnoresCase(string pattern, string text, string expected) {
			Assert.Equal(expected, Run(pattern, text, 0, CaseSensitivity.Insensitive));
		}

		/// <summary>
		/// Each fails at compile time: unbalanced parentheses or brackets, a quantifier with
		/// nothing before it, a minimum above the maximum, and \x with one hex digit.
		/// </summary>
		[Theory]
		[InlineData("(a")]
		[InlineData("a)")]
		[InlineData("[a")]
		[InlineData("*a")]
		[InlineData("a{3,2}")]
		[InlineData(@"\x4")]
		public void RejectsInvalidPatterns(string pattern) {
			Assert.Throws<ArgumentException>(() => PatternCompiler.Compile(pattern, CaseSensitivity.Sensitive, false));
		}

		[Fact]
		public void ReportsGroupsLooseMatchesAndReverseMatches() {
			PatternMatcher matcher = PatternCompiler.Compile("(a+)(b)?c", CaseSensitivity.Sensitive, false);
			int[] groups;
			Assert.Equal(MatchType.ExactMatch, matcher.MatchWithGroups(new StringBuilderTextBufferReader(new StringBuilder("xaac"), 0, 1), out groups));
			// Groups come as start and end pairs: the whole match 1-4, group 1 at 1-3 for aa, and
			// -1, -1 for the optional b that took no part.
			Assert.Equal(new[] { 1, 4, 1, 3, -1, -1 }, groups);

			// A case-correcting match that differs in case is loose; explicit text is not a pattern
			matcher = PatternCompiler.Compile(PatternCompiler.Escape("a.b"), CaseSensitivity.AutoCorrect, false);
			Assert.Equal(MatchType.LooseMatch, matcher.Match(new StringBuilderTextBufferReader(new StringBuilder("A.b"), 0, 0), false));
			Assert.Equal(MatchType.ExactMatch, matcher.Match(new StringBuilderTextBufferReader(new StringBuilder("a.b"), 0, 0), false));
			Assert.Equal(MatchType.NoMatch, matcher.Match(new StringBuilderTextBufferReader(new StringBuilder("axb"), 0, 0), false));

			// A reverse pattern reads backward from the offset
			StringBuilderTextBufferReader reader = new StringBuilderTextBufferReader(new StringBuilder("x ab"), 0, 4);
			Assert.Equal(MatchType.ExactMatch, PatternCompiler.Compile(@"\sa\w", CaseSensitivity.Sensitive, true).Match(reader, false));
			// The pattern is written in text order but matched from the right: b, then a, then the
			// space at 1, where the reader stops at the start of the match.
			Assert.Equal(1, reader.Offset);
		}

	}

}
