using System;

using QuaneniaSoftware.SyntaxEditor;

/// <summary>
/// Matches compiled patterns against a text buffer reader.
/// </summary>
internal class PatternMatcher
{
	private const int BacktrackFlag = 64;
	private const int BacktrackSecondFlag = 128;
	internal const int IgnoreCaseFlag = 256;
	internal const int CaseCorrectionFlag = 512;

	/// <summary>
	/// The program counter indexes within the pattern codes.
	/// </summary>
	private int pc;   // the program counter

	/// <summary>
	/// The compiled pattern codes.
	/// </summary>
	private int[] codes;    // the pattern codes

	/// <summary>
	/// The start and end offsets of each group.
	/// </summary>
	private int[] group_indexes;   // offsets for groups

	/// <summary>
	/// The IDs of the groups that were accessed.
	/// </summary>
	private int[] group_ids;   // IDs for accessed groups
	private int group_count = 0; // accessed group count

	/// <summary>
	/// The stack of offsets and counters used while matching.
	/// </summary>
	private int[] extents;
	private int extent_count = 0; // extent count

	/// <summary>
	/// The current operation code.
	/// </summary>
	private int currentOp;

	/// <summary>
	/// Indicates whether the reader reads in reverse by default.
	/// </summary>
	private bool isDefaultReverse = false;

	/// <summary>
	/// The reader to match patterns against.
	/// </summary>
	private ITextBufferReader reader;

	/// <summary>
	/// Indicates whether the reader reads in reverse.
	/// </summary>
	private bool readerReverse = false;

	/// <summary>
	/// The pattern texts.
	/// </summary>
	private string[] patternTexts;

	/// <summary>
	/// The backtracking stack.
	/// </summary>
	private int[] backtracks;
	private int backtrack_count = 0;

	/// <summary>
	/// Instantiates an instance of this class.
	/// </summary>
	/// <param name="codes">The patterns opcodes.</param>
	/// <param name="patternTexts">The pattern texts.</param>
	/// <param name="reverse">Whether the reader reads in reverse by default.</param>
	/// <param name="groupCount">The number of groups.</param>
	internal PatternMatcher(int[] codes, string[] patternTexts, bool reverse, int groupCount)
	{
		this.codes = codes;
		this.patternTexts = patternTexts;
		isDefaultReverse = reverse;

		extents = new int[20];
		backtracks = new int[40];
		group_ids = new int[4];

		group_indexes = new int[(groupCount * 2)];
		for (int i = 0; i < group_indexes.Length; i++)
			group_indexes[i] = -1;
	}

	/// <summary>
	/// Adds a group extent.
	/// </summary>
	/// <param name="groupID">The group ID to add.</param>
	/// <param name="start">The start index of the group.</param>
	/// <param name="end">The end index of the group.</param>
	private void AccessGroup(int groupID, int start, int end) 
	{
		// Grow the group stack if necessary
		if (group_count >= group_ids.Length) 
		{
			// Grow by 100%
			int[] newGroups = new int[(2 * group_ids.Length)];
			Array.Copy(group_ids, 0, newGroups, 0, group_count);
			group_ids = newGroups;
		}

		group_indexes[groupID * 2] = start;
		group_indexes[(groupID * 2) + 1] = end;

		// Add the group ID to the group stack
		group_ids[group_count++] = groupID;
	}

	/// <summary>
	/// Removes the extent for a group when backtracking.
	/// </summary>
	private void UnaccessGroup() 
	{
		// Remove the group ID off the stack
		int groupID = group_ids[--group_count];

		group_indexes[groupID * 2] = -1;
		group_indexes[(groupID * 2) + 1] = -1;
	}

	/// <summary>
	/// Returns an operand of the current operation code.
	/// </summary>
	/// <param name="offset">The offset of the operand from the program counter.</param>
	/// <returns>The operand.</returns>
	private int Operand(int offset)
	{
		return codes[pc + offset];
	}

	/// <summary>
	/// Moves the program counter to the specified index.
	/// </summary>
	/// <param name="index">The index to move to.</param>
	private void SetProgramCounter(int index)
	{
		pc = index;
		currentOp = codes[pc];
	}

	internal MatchType Match(ITextBufferReader reader, bool acceptGroupOnlyMatch)
	{
		this.reader = reader;
		this.readerReverse = this.isDefaultReverse;

		int oldOffset = reader.Offset;
		SetProgramCounter(0);

		bool looseMatched = InternalMatch();
		bool groupMatched = (acceptGroupOnlyMatch && group_count > 0);

		this.reader = null;
		extent_count = 0;
		backtrack_count = 0;
		group_count = 0;
		
		if (extents.Length > 20)
			extents = new int[20];
		if (backtracks.Length > 40)
			backtracks = new int[40];
		if (group_ids.Length > 4)
			group_ids = new int[4];
		
		if (reader.Offset != oldOffset || groupMatched)
			return (looseMatched ? MatchType.LooseMatch : MatchType.ExactMatch);
		else
			return MatchType.NoMatch;
	}

	#region Run
	/// <summary>
	/// Runs a match operation.
	/// </summary>
	/// <returns>True if a case-corrected match was used; otherwise, false.</returns>
	private bool InternalMatch()
	{
		bool looseMatched = false;
		while (true)
		{
			bool fail = false;
			int first;
			int second;
			MatchType matchType;
			string characterSet;

			switch (currentOp)
			{
				case 1: // Character
					if (!MatchChar((char) Operand(1)))
						fail = true;
					else
						IncrementProgramCounter(2);
					break;
				case 1 | IgnoreCaseFlag: // Character, ignoring case
					if (!LooseMatchChar((char) Operand(1)))
						fail = true;
					else
						IncrementProgramCounter(2);
					break;
				case 1 | CaseCorrectionFlag: // Character, with case correction
					matchType = MatchCharWithCaseCorrection((char) Operand(1));
					if (matchType == MatchType.NoMatch)
						fail = true;
					else
					{
						if (matchType == MatchType.LooseMatch)
							looseMatched = true;
						IncrementProgramCounter(2);
					}
					break;
				case 2: // Any character but one
					if (!MatchNotChar((char) Operand(1)))
						fail = true;
					else
						IncrementProgramCounter(2);
					break;
				case 2 | IgnoreCaseFlag: // Any character but one, ignoring case
				case 2 | CaseCorrectionFlag:
					if (!LooseMatchNotChar((char) Operand(1)))
						fail = true;
					else
						IncrementProgramCounter(2);
					break;
				case 3: // Character set
					if (!MatchStrSet(patternTexts[Operand(1)]))
						fail = true;
					else
						IncrementProgramCounter(2);
					break;
				case 4: // String
					if (!MatchString(patternTexts[Operand(1)]))
						fail = true;
					else
						IncrementProgramCounter(2);
					break;
				case 4 | IgnoreCaseFlag: // String, ignoring case
					if (!LooseMatchString(patternTexts[Operand(1)]))
						fail = true;
					else
						IncrementProgramCounter(2);
					break;
				case 4 | CaseCorrectionFlag: // String, with case correction
					matchType = MatchStringWithCaseCorrection(patternTexts[Operand(1)]);
					if (matchType == MatchType.NoMatch)
						fail = true;
					else
					{
						if (matchType == MatchType.LooseMatch)
							looseMatched = true;
						IncrementProgramCounter(2);
					}
					break;
				case 5: // Start of text
					if (!reader.IsAtStart)
						fail = true;
					else
						IncrementProgramCounter(1);
					break;
				case 6: // End of text
					if (!reader.IsAtEnd)
						fail = true;
					else
						IncrementProgramCounter(1);
					break;
				case 7: // Start of line
					if (reader.IsAtStart || IsNewLine(reader.PeekReverse()))
						IncrementProgramCounter(1);
					else
						fail = true;
					break;
				case 8: // End of line
					if (reader.IsAtEnd || IsNewLine(reader.Peek()))
						IncrementProgramCounter(1);
					else
						fail = true;
					break;
				case 9: // Word boundary
					if ((!reader.IsAtStart && IsWordChar(reader.PeekReverse())) != (!reader.IsAtEnd && IsWordChar(reader.Peek())))
						IncrementProgramCounter(1);
					else
						fail = true;
					break;
				case 10: // Not a word boundary
					if ((!reader.IsAtStart && IsWordChar(reader.PeekReverse())) != (!reader.IsAtEnd && IsWordChar(reader.Peek())))
						fail = true;
					else
						IncrementProgramCounter(1);
					break;

				// Alternation
				case 16:
					PushBacktrack(reader.Offset);
					IncrementProgramCounter(2);
					break;
				case 16 | BacktrackFlag:
					reader.Offset = PopBacktrack();
					SetProgramCounter(Operand(1));
					break;

				// Unbounded loop
				case 17:
					first = PopExtent();
					if (reader.Offset - first == 0)
					{
						PushBacktrackNegated(first);
						IncrementProgramCounter(2);
					}
					else
					{
						PushBacktrack(first, reader.Offset);
						PushExtent(reader.Offset);
						SetProgramCounter(Operand(1));
					}
					break;
				case 17 | BacktrackFlag:
					first = PopBacktrack();
					second = PopBacktrack();
					PopExtent();
					reader.Offset = first;
					PushBacktrackNegated(second);
					IncrementProgramCounter(2);
					break;
				case 17 | BacktrackSecondFlag:
					PushExtent(PopBacktrack());
					fail = true;
					break;

				// Counted loop setup
				case 18:
					PushExtent(-1, Operand(1));
					PushBacktrack();
					IncrementProgramCounter(2);
					break;
				case 19:
					PushExtent(reader.Offset, Operand(1));
					PushBacktrack();
					IncrementProgramCounter(2);
					break;
				case 18 | BacktrackFlag:
				case 19 | BacktrackFlag:
					PopExtent();
					PopExtent();
					fail = true;
					break;

				// Counted loop
				case 20:
					first = PopExtent();
					second = PopExtent();
					if (first >= Operand(2) || (reader.Offset - second == 0 && first >= 0))
					{
						PushBacktrackNegated(second, first);
						IncrementProgramCounter(3);
					}
					else
					{
						PushBacktrack(second);
						PushExtent(reader.Offset, first + 1);
						SetProgramCounter(Operand(1));
					}
					break;
				case 20 | BacktrackFlag:
					first = PopBacktrack();
					second = PopExtent();
					if (second <= 0)
					{
						PopExtent();
						PushExtent(first, second - 1);
						fail = true;
					}
					else
					{
						reader.Offset = PopExtent();
						PushBacktrackNegated(first, second - 1);
						IncrementProgramCounter(3);
					}
					break;
				case 20 | BacktrackSecondFlag:
					first = PopBacktrack();
					second = PopBacktrack();
					PushExtent(second, first);
					fail = true;
					break;

				// Marks
				case 21:
					PushExtent(-1);
					PushBacktrack();
					IncrementProgramCounter(1);
					break;
				case 22:
					PushExtent(reader.Offset);
					PushBacktrack();
					IncrementProgramCounter(1);
					break;
				case 21 | BacktrackFlag:
				case 22 | BacktrackFlag:
					PopExtent();
					fail = true;
					break;

				// Group capture
				case 23:
					first = PopExtent();
					AccessGroup(Operand(1), first, reader.Offset);
					PushBacktrack(first);
					IncrementProgramCounter(2);
					break;
				case 23 | BacktrackFlag:
					PushExtent(PopBacktrack());
					UnaccessGroup();
					fail = true;
					break;

				// Restore offset
				case 24:
					reader.Offset = PopExtent();
					PushBacktrack(reader.Offset);
					IncrementProgramCounter(1);
					break;
				case 24 | BacktrackFlag:
					PushExtent(PopBacktrack());
					fail = true;
					break;

				// Save stack positions
				case 25:
					PushExtent(backtrack_count, group_count);
					PushBacktrack();
					IncrementProgramCounter(1);
					break;
				case 25 | BacktrackFlag:
					PopExtent();
					PopExtent();
					fail = true;
					break;

				// Discard saved stack positions and fail
				case 26:
					first = PopExtent();
					second = PopExtent();
					while (backtrack_count > second)
						PopBacktrack();
					while (group_count > first)
						UnaccessGroup();
					fail = true;
					break;

				// Discard backtracking down to saved position
				case 27:
					first = PopExtent();
					second = PopExtent();
					while (backtrack_count > second)
						PopBacktrack();
					PushBacktrack(first);
					IncrementProgramCounter(1);
					break;
				case 27 | BacktrackFlag:
					first = PopBacktrack();
					while (group_count > first)
						UnaccessGroup();
					fail = true;
					break;

				case 28: // Jump
					SetProgramCounter(Operand(1));
					break;
				case 29: // Success
					return looseMatched;

				// Reading direction
				case 30:
					readerReverse = false;
					PushBacktrack();
					IncrementProgramCounter(1);
					break;
				case 30 | BacktrackFlag:
					readerReverse = true;
					fail = true;
					break;
				case 31:
					readerReverse = true;
					PushBacktrack();
					IncrementProgramCounter(1);
					break;
				case 31 | BacktrackFlag:
					readerReverse = false;
					fail = true;
					break;

				// Character classes
				case 32: // Word character
					fail = !ConsumeIf(ReaderLength > 0 && IsWordChar(Peek()));
					break;
				case 33: // Non-word character
					fail = !ConsumeIf(ReaderLength > 0 && !IsWordChar(Peek()));
					break;
				case 34: // Any character
					fail = !ConsumeIf(ReaderLength > 0);
					break;
				case 35: // Nothing
					fail = true;
					break;
				case 36: // Letter
					fail = !ConsumeIf(ReaderLength > 0 && char.IsLetter(Peek()));
					break;
				case 37: // Non-letter
					fail = !ConsumeIf(ReaderLength > 0 && !char.IsLetter(Peek()));
					break;
				case 38: // Digit
					fail = !ConsumeIf(ReaderLength > 0 && char.IsDigit(Peek()));
					break;
				case 39: // Non-digit
					fail = !ConsumeIf(ReaderLength > 0 && !char.IsDigit(Peek()));
					break;
				case 40: // Character in set
					if (ReaderLength <= 0)
					{
						fail = true;
						break;
					}
					characterSet = Module.DecryptString("", 16);
					fail = !ConsumeIf(characterSet.IndexOf(Peek().ToString().ToUpper()) != -1);
					break;
				case 41: // Character not in set
					if (ReaderLength <= 0)
					{
						fail = true;
						break;
					}
					characterSet = Module.DecryptString("", 16);
					fail = !ConsumeIf(characterSet.IndexOf(Peek().ToString().ToUpper()) == -1);
					break;
				case 42: // Whitespace other than a line break
					fail = !ConsumeIf(ReaderLength > 0 && char.IsWhiteSpace(Peek()) && !IsNewLine(Peek()));
					break;
				case 43: // Non-whitespace or a line break
					fail = !ConsumeIf(ReaderLength > 0 && (!char.IsWhiteSpace(Peek()) || IsNewLine(Peek())));
					break;
				case 44: // Line break
					fail = !ConsumeIf(ReaderLength > 0 && IsNewLine(Peek()));
					break;
				case 45: // Not a line break
					fail = !ConsumeIf(ReaderLength > 0 && !IsNewLine(Peek()));
					break;
				case 46: // Whitespace
					fail = !ConsumeIf(ReaderLength > 0 && char.IsWhiteSpace(Peek()));
					break;
				case 47: // Non-whitespace
					fail = !ConsumeIf(ReaderLength > 0 && !char.IsWhiteSpace(Peek()));
					break;

				default:
					throw new ApplicationException("Bad opcode-" + currentOp);
			}	// End of switch

			if (fail)
			{
				first = PopBacktrack();
				if (first >= 0)
				{
					pc = first;
					currentOp = codes[pc] | BacktrackFlag;
				}
				else  // Negative is a negated entry for backpedaling
				{
					pc = -first;
					currentOp = codes[pc] | BacktrackSecondFlag;
				}
			}
		}	// End of while true
	}
	#endregion

	#region Single operations
	/// <summary>
	/// Moves the reader past one character in the reading direction.
	/// </summary>
	private void Advance()
	{
		if (readerReverse)
			reader.ReadReverse();
		else
			reader.Read();
	}

	/// <summary>
	/// Returns the next character in the reading direction without moving.
	/// </summary>
	/// <returns>The character at the offset, or the one before it when reading in reverse.</returns>
	private char Peek()
	{
		if (readerReverse)
			return reader.PeekReverse();
		else
			return reader.Peek();
	}

	/// <summary>
	/// Gets the number of characters left to read in the reading direction.
	/// </summary>
	private int ReaderLength
	{
		get
		{
			if (readerReverse)
				return (reader.Offset + reader.OffsetDelta);
			else
				return reader.Length - reader.Offset;
		}
	}

	/// <summary>
	/// Moves the reader and the program counter forward if the condition holds.
	/// </summary>
	/// <param name="condition">Whether the current character matches.</param>
	/// <returns>The condition.</returns>
	private bool ConsumeIf(bool condition)
	{
		if (!condition)
			return false;

		Advance();
		IncrementProgramCounter(1);
		return true;
	}

	/// <summary>
	/// Returns whether a character is a letter, digit or underscore.
	/// </summary>
	private static bool IsWordChar(char ch)
	{
		return (char.IsLetterOrDigit(ch) || ch == '_');
	}

	/// <summary>
	/// Returns whether a character is a line break.
	/// </summary>
	private static bool IsNewLine(char ch)
	{
		switch (ch)
		{
			case '\r':
			case '\n':
			case '\u2028':
			case '\u2029':
				return true;
			default:
				return false;
		}
	}
	#endregion

	#region MatchChar
	private MatchType MatchStringWithCaseCorrection(string search)
	{
		int searchLength = search.Length;
		if (ReaderLength < searchLength)
			return MatchType.NoMatch;

		int oldOffset = reader.Offset;

		bool looseMatch = false;
		if (!readerReverse)
		{
			for (int startMatchIndex = 0; startMatchIndex < searchLength; startMatchIndex++)
			{
				if (reader.Read() != search[startMatchIndex])
				{
					if (char.ToUpper(reader.PeekReverse()) != char.ToUpper(search[startMatchIndex]))
					{
						reader.Offset = oldOffset;
						return MatchType.NoMatch;
					}
					looseMatch = true;
				}
			}
		}
		else
		{
			for (int endMatchIndex = searchLength; endMatchIndex > 0; endMatchIndex--)
			{
				if (reader.ReadReverse() != search[endMatchIndex - 1])
				{
					if (char.ToUpper(reader.Peek()) != char.ToUpper(search[endMatchIndex - 1]))
					{
						reader.Offset = oldOffset;
						return MatchType.NoMatch;
					}
					looseMatch = true;
				}
			}
		}

		return (looseMatch ? MatchType.LooseMatch : MatchType.ExactMatch);
	}

	private bool LooseMatchString(string search)
	{
		int searchLength = search.Length;
		if (ReaderLength < searchLength)
			return false;

		int oldOffset = reader.Offset;

		if (!readerReverse)
		{
			for (int startMatchIndex = 0; startMatchIndex < searchLength; startMatchIndex++)
			{
				if (char.ToUpper(reader.Read()) != char.ToUpper(search[startMatchIndex]))
				{
					reader.Offset = oldOffset;
					return false;
				}
			}
		}
		else
		{
			for (int endMatchIndex = searchLength; endMatchIndex > 0; endMatchIndex--)
			{
				if (char.ToUpper(reader.ReadReverse()) != char.ToUpper(search[endMatchIndex - 1]))
				{
					reader.Offset = oldOffset;
					return false;
				}
			}
		}

		return true;
	}

	private bool MatchString(string search)
	{
		int searchLength = search.Length;
		if (ReaderLength < searchLength)
			return false;

		int oldOffset = reader.Offset;

		if (!readerReverse)
		{
			for (int startMatchIndex = 0; startMatchIndex < searchLength; startMatchIndex++)
			{
				if (reader.Read() != search[startMatchIndex])
				{
					reader.Offset = oldOffset;
					return false;
				}
			}
		}
		else
		{
			for (int endMatchIndex = searchLength; endMatchIndex > 0; endMatchIndex--)
			{
				if (reader.ReadReverse() != search[endMatchIndex - 1])
				{
					reader.Offset = oldOffset;
					return false;
				}
			}
		}

		return true;
	}

	private MatchType MatchCharWithCaseCorrection(char search)
	{
		if (ReaderLength <= 0)
			return MatchType.NoMatch;

		char ch = Peek();
		if (ch == search)
		{
			Advance();
			return MatchType.ExactMatch;
		}
		if (char.ToUpper(ch) == char.ToUpper(search))
		{
			Advance();
			return MatchType.LooseMatch;
		}
		return MatchType.NoMatch;
	}

	private bool LooseMatchChar(char search)
	{
		if (ReaderLength <= 0)
			return false;

		if (char.ToUpper(Peek()) != char.ToUpper(search))
			return false;

		Advance();
		return true;
	}

	private bool MatchChar(char search)
	{
		if (ReaderLength <= 0)
			return false;

		if (Peek() != search)
			return false;

		Advance();
		return true;
	}

	private bool LooseMatchNotChar(char search)
	{
		if (ReaderLength <= 0)
			return false;

		if (char.ToUpper(Peek()) == char.ToUpper(search))
			return false;

		Advance();
		return true;
	}

	private bool MatchNotChar(char search)
	{
		if (ReaderLength <= 0)
			return false;

		if (Peek() == search)
			return false;

		Advance();
		return true;
	}
	#endregion

	#region Strsets
	private bool MatchStrSet(string set)
	{
		if (ReaderLength <= 0)
			return false;

		int low = 0;
		int high = set.Length;
		char ch = Peek();
		while (low != high)
		{
			int middle = (low + high) / 2;
			if (ch >= set[middle])
				low = middle + 1;
			else
				high = middle;
		}

		bool match = ((low & 1) != 0);
		if (set.Length >= 2 && set[0] == '\0' && set[1] == '\0')
			match = !match;

		if (match)
			Advance();
		return match;
	}
	#endregion

	#region Misc
	internal MatchType MatchWithGroups(ITextBufferReader reader, out int [] groupOffsets)
	{
		for (int index = 0; index < group_indexes.Length; index++)
			group_indexes[index] = -1;

		MatchType result = this.Match(reader, true);
		groupOffsets = group_indexes;
		return result;
	}
	#endregion

	#region Stack operations
	/// <summary>
	/// Pops the top value off the extent stack.
	/// </summary>
	/// <returns>The value.</returns>
	private int PopExtent()
	{
		return extents[--extent_count];
	}

	/// <summary>
	/// Gets the current entry from the backtracking stack.
	/// </summary>
	/// <returns>The current backtracking entry.</returns>
	private int PopBacktrack()
	{
		return backtracks[--backtrack_count];
	}

	/// <summary>
	/// Pushes a value onto the extent stack.
	/// </summary>
	/// <param name="value">The value to push.</param>
	private void PushExtent(int value)
	{
		if (extent_count >= extents.Length)
			GrowExtents();

		extents[extent_count++] = value;
	}

	/// <summary>
	/// Pushes two values onto the extent stack.
	/// </summary>
	/// <param name="first">The first value.</param>
	/// <param name="second">The second value, which is popped first.</param>
	private void PushExtent(int first, int second)
	{
		if (extent_count + 1 >= extents.Length)
			GrowExtents();

		extents[extent_count++] = first;
		extents[extent_count++] = second;
	}

	/// <summary>
	/// Pushes the program counter onto the backtracking stack.
	/// </summary>
	private void PushBacktrack()
	{
		if (backtrack_count >= backtracks.Length)
			GrowBacktracks();

		backtracks[backtrack_count++] = pc;
	}

	/// <summary>
	/// Pushes a value and the program counter onto the backtracking stack.
	/// </summary>
	/// <param name="value">The value to push.</param>
	private void PushBacktrack(int value)
	{
		if (backtrack_count + 1 >= backtracks.Length)
			GrowBacktracks();

		backtracks[backtrack_count++] = value;
		backtracks[backtrack_count++] = pc;
	}

	/// <summary>
	/// Pushes two values and the program counter onto the backtracking stack.
	/// </summary>
	/// <param name="first">The first value.</param>
	/// <param name="second">The second value.</param>
	private void PushBacktrack(int first, int second)
	{
		if ((backtrack_count + 2) >= backtracks.Length)
			GrowBacktracks();

		backtracks[backtrack_count++] = first;
		backtracks[backtrack_count++] = second;
		backtracks[backtrack_count++] = pc;
	}

	/// <summary>
	/// Pushes a value and the negated program counter onto the backtracking stack.
	/// </summary>
	/// <param name="value">The value to push.</param>
	private void PushBacktrackNegated(int value)
	{
		if (backtrack_count + 1 >= backtracks.Length)
			GrowBacktracks();

		backtracks[backtrack_count++] = value;
		backtracks[backtrack_count++] = -pc;
	}

	/// <summary>
	/// Pushes two values and the negated program counter onto the backtracking stack.
	/// </summary>
	/// <param name="first">The first value.</param>
	/// <param name="second">The second value.</param>
	private void PushBacktrackNegated(int first, int second)
	{
		if ((backtrack_count + 2) >= backtracks.Length)
			GrowBacktracks();

		backtracks[backtrack_count++] = first;
		backtracks[backtrack_count++] = second;
		backtracks[backtrack_count++] = -pc;
	}

	/// <summary>
	/// Grows the extent stack.
	/// </summary>
	private void GrowExtents()
	{
		int[] newExtents = new int[2 * extents.Length];      // Grow by 100 percent
		Array.Copy(extents, 0, newExtents, 0, extent_count);
		extents = newExtents;
	}

	/// <summary>
	/// Grows the backtracking stack.
	/// </summary>
	private void GrowBacktracks()
	{
		int[] newBacktracks = new int[2 * backtracks.Length];      // Grow by 100 percent
		Array.Copy(backtracks, 0, newBacktracks, 0, backtrack_count);
		backtracks = newBacktracks;
	}

	/// <summary>
	/// Increments the program counter.
	/// </summary>
	/// <param name="count">The number of codes to move past: the op code and its operands.</param>
	private void IncrementProgramCounter(int count)
	{
		SetProgramCounter(pc + count);
	}
	#endregion
}
