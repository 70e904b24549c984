#region Imports

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the tokens of a <see cref="Document"/>, in order and without gaps; it receives the tokens of
	/// each lexical parse and keeps the tokens that did not change.
	/// </summary>
	public class TokenCollection : ILexicalParseTarget, IEnumerable {

		private Document document;
		private List<IToken> tokens = new List<IToken>();
		private List<IToken> deletedTokens = new List<IToken>();
		private int parseIndex;

		/// <summary>
		/// Initializes a new instance of the <c>TokenCollection</c> class.
		/// </summary>
		/// <param name="document">The document that owns the tokens.</param>
		public TokenCollection(Document document) {
			this.document = document;
		}

		/// <summary>
		/// Removes all tokens.
		/// </summary>
		public void Clear() => tokens.Clear();

		/// <summary>Gets the number of tokens.</summary>
		public int Count => tokens.Count;

		/// <summary>Gets the tokens the last lexical parse removed, if <see cref="Document.DeletedTokenTrackingEnabled"/> is set.</summary>
		public IToken[] DeletedTokens => deletedTokens.ToArray();

		/// <summary>
		/// Returns an enumerator over the tokens.
		/// </summary>
		public IEnumerator GetEnumerator() => tokens.GetEnumerator();

		/// <summary>
		/// Returns the token that contains the offset.
		/// </summary>
		/// <param name="offset">The text offset.</param>
		/// <returns>The token, or <c>null</c> if there is none.</returns>
		public IToken GetTokenAtOffset(int offset) {
			int index = this.IndexOf(offset);
			return (index == -1) ? null : tokens[index];
		}

		/// <summary>
		/// Returns the end offset of the token at the specified index.
		/// </summary>
		public int GetTokenEndOffset(int index) => tokens[index].StartOffset + tokens[index].Length;

		/// <summary>
		/// Returns the length of the token at the specified index.
		/// </summary>
		public int GetTokenLength(int index) => tokens[index].Length;

		/// <summary>
		/// Returns the range of the token at the specified index.
		/// </summary>
		public TextRange GetTokenTextRange(int index) => new TextRange(tokens[index].StartOffset, this.GetTokenEndOffset(index));

		/// <summary>
		/// Returns the index of the token that contains the offset.
		/// </summary>
		/// <param name="offset">The text offset.</param>
		/// <returns>The index of the token; the last token also contains its end offset; -1 if there is none.</returns>
		public int IndexOf(int offset) {
			int index = this.GetLastIndexStartingAt(offset);
			if ((index != -1) && ((offset < this.GetTokenEndOffset(index)) || ((index == tokens.Count - 1) && (offset == this.GetTokenEndOffset(index)))))
				return index;
			return -1;
		}

		/// <summary>Gets the token at the specified index.</summary>
		public IToken this[int index] => tokens[index];

		/// <summary>
		/// Moves the tokens with a modification: the tokens that the changed text touches become one token, which
		/// the next lexical parse replaces, and the tokens after it are shifted.
		/// </summary>
		/// <param name="modification">The modification that was applied.</param>
		internal void ApplyModification(DocumentModification modification) {
			if (tokens.Count == 0)
				return;
			int first = Math.Max(0, this.GetLastIndexStartingAt(modification.StartOffset)), last = first;
			while ((last + 1 < tokens.Count) && (tokens[last + 1].StartOffset < modification.DeletedEndOffset))
				last++;
			int endOffset = Math.Max(this.GetTokenEndOffset(last), modification.DeletedEndOffset) + modification.LengthDelta;
			tokens.RemoveRange(first + 1, last - first);
			tokens[first].Length = endOffset - tokens[first].StartOffset;
			for (int i = first + 1; i < tokens.Count; i++)
				tokens[i].StartOffset += modification.LengthDelta;
		}

		private int GetLastIndexStartingAt(int offset) {
			int low = 0, high = tokens.Count;
			while (low < high) {
				int middle = (low + high) / 2;
				if (tokens[middle].StartOffset <= offset)
					low = middle + 1;
				else
					high = middle;
			}
			return low - 1;
		}

		private static bool IsSameToken(IToken oldToken, IToken token, int length) => (oldToken.GetType() == token.GetType()) &&
			(oldToken.StartOffset == token.StartOffset) && (oldToken.Length == length) && (oldToken.ID == token.ID) && (oldToken.Key == token.Key) &&
			(oldToken.Language == token.Language) && (oldToken.LexicalState == token.LexicalState) && (oldToken.LexicalScope == token.LexicalScope) &&
			(oldToken.NestingDepth == token.NestingDepth) && (oldToken.HasFlag(LexicalParseFlags.LooseMatch) == token.HasFlag(LexicalParseFlags.LooseMatch));

		private void RemoveTokenAt(int index) {
			if (document.DeletedTokenTrackingEnabled)
				deletedTokens.Add(tokens[index]);
			tokens.RemoveAt(index);
		}

		#region ILexicalParseTarget Members

		void ILexicalParseTarget.OnPreParse(int startOffset) {
			deletedTokens.Clear();
			parseIndex = this.GetLastIndexStartingAt(startOffset - 1) + 1;

			// A token reaching into the parsed text ends where the parse starts
			if ((parseIndex > 0) && (this.GetTokenEndOffset(parseIndex - 1) > startOffset))
				tokens[parseIndex - 1].Length = startOffset - tokens[parseIndex - 1].StartOffset;
		}

		bool ILexicalParseTarget.OnTokenParsed(IToken token, int length) {
			// The previous token reported again, with a new flag
			if ((parseIndex > 0) && (tokens[parseIndex - 1].StartOffset == token.StartOffset) && (length > 0)) {
				tokens[parseIndex - 1] = token;
				return true;
			}

			bool changed = true;
			if ((parseIndex < tokens.Count) && IsSameToken(tokens[parseIndex], token, length)) {
				parseIndex++;
				changed = false;
			}
			else {
				while ((parseIndex < tokens.Count) && ((tokens[parseIndex].StartOffset < token.StartOffset + length) || (tokens[parseIndex].StartOffset == token.StartOffset)))
					this.RemoveTokenAt(parseIndex);
				tokens.Insert(parseIndex++, token);
			}

			// Nothing follows the document end token
			if (length == 0) {
				while (parseIndex < tokens.Count)
					this.RemoveTokenAt(parseIndex);
			}
			return changed;
		}

		void ILexicalParseTarget.OnPostParse() {}

		#endregion

	}
}
