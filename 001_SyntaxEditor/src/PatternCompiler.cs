using System;
using System.Collections.Generic;
using System.Text;

using QuaneniaSoftware.SyntaxEditor;

/// <summary>
/// Compiles the text of a pattern into the codes that <see cref="PatternMatcher"/> runs.
/// </summary>
/// <remarks>
/// Supported: literals and escapes (\t \n \r \f \v \e \a \0 \xHH \uHHHH), \w \W \d \D \s \S \b \B \A \z,
/// <c>.</c> (any character but a line break), sets <c>[...]</c> with ranges and <c>^</c>, groups <c>( )</c> and <c>(?: )</c>,
/// <c>|</c>, greedy <c>? * + {n} {n,} {n,m}</c>, <c>^ $</c> (start and end of line), look-ahead <c>(?= )</c> <c>(?! )</c>,
/// look-behind <c>(?&lt;= )</c> <c>(?&lt;! )</c> and ignore-case <c>(?i)</c> <c>(?-i)</c>.
/// Group 0 is the whole match.
/// </remarks>
internal class PatternCompiler
{
	// Node kinds
	private const int Literal = 0;
	private const int Op = 1;
	private const int OpWithOperand = 2;
	private const int Sequence = 3;
	private const int Alternation = 4;
	private const int Group = 5;
	private const int Repeat = 6;
	private const int LookAround = 7;

	/// <summary>
	/// A parsed part of a pattern.
	/// </summary>
	private class Node
	{
		internal int Kind;
		internal int Code;		// op code, or the case flag of a literal
		internal int Operand;	// operand of an op, group ID, or look-around kind (1 = negative, 2 = behind)
		internal string Text;	// literal text
		internal int Min;
		internal int Max;		// -1 for no limit
		internal List<Node> Items = new List<Node>();

		internal Node(int kind, int code)
		{
			Kind = kind;
			Code = code;
		}
	}

	private string pattern;
	private int pos;
	private int caseFlag;
	private int groupCount = 1;
	private List<int> codes = new List<int>();
	private List<string> texts = new List<string>();

	/// <summary>
	/// Compiles a pattern.
	/// </summary>
	/// <param name="pattern">The text of the pattern.</param>
	/// <param name="caseSensitivity">How the case of letters is compared.</param>
	/// <param name="reverse">Whether the pattern is matched backward from the reader's offset.</param>
	/// <returns>A <see cref="PatternMatcher"/> that runs the compiled pattern.</returns>
	/// <exception cref="ArgumentException">The pattern is not valid.</exception>
	internal static PatternMatcher Compile(string pattern, CaseSensitivity caseSensitivity, bool reverse)
	{
		PatternCompiler compiler = new PatternCompiler();
		compiler.pattern = pattern;
		if (caseSensitivity == CaseSensitivity.Insensitive)
			compiler.caseFlag = PatternMatcher.IgnoreCaseFlag;
		else if (caseSensitivity == CaseSensitivity.AutoCorrect)
			compiler.caseFlag = PatternMatcher.CaseCorrectionFlag;

		Node root = compiler.ParseAlternation();
		if (compiler.pos < pattern.Length)
			throw compiler.Error("Too many )'s");

		// A failed match backtracks to the first branch, which jumps to the success code with the offset restored
		List<int> codes = compiler.codes;
		compiler.Add(16, 0);
		codes.Add(22);
		compiler.Emit(root, reverse);
		compiler.Add(23, 0);
		codes[1] = codes.Count;
		codes.Add(29);
		return new PatternMatcher(codes.ToArray(), compiler.texts.ToArray(), reverse, compiler.groupCount);
	}

	/// <summary>
	/// Returns a pattern that matches the text as it is.
	/// </summary>
	/// <param name="text">The text to match.</param>
	/// <returns>The text with a backslash before each character that is not a letter or digit.</returns>
	internal static string Escape(string text)
	{
		StringBuilder pattern = new StringBuilder();
		foreach (char ch in text)
			pattern.Append(char.IsLetterOrDigit(ch) ? "" : "\\").Append(ch);
		return pattern.ToString();
	}

	#region Parse
	private ArgumentException Error(string message)
	{
		return new ArgumentException("Invalid pattern '" + pattern + "' at offset " + pos + ": " + message + ".");
	}

	private bool Skip(string text)
	{
		if (string.CompareOrdinal(pattern, pos, text, 0, text.Length) != 0)
			return false;
		pos += text.Length;
		return true;
	}

	private Node ParseAlternation()
	{
		Node node = new Node(Alternation, 0);
		node.Items.Add(ParseSequence());
		while (Skip("|"))
			node.Items.Add(ParseSequence());
		return (node.Items.Count == 1 ? node.Items[0] : node);
	}

	private Node ParseSequence()
	{
		Node node = new Node(Sequence, 0);
		while ((pos < pattern.Length) && (pattern[pos] != '|') && (pattern[pos] != ')'))
		{
			Node atom = ParseAtom();
			if (atom == null)
				continue;
			atom = ParseQuantifier(atom);

			// Adjacent characters become one string
			Node last = (node.Items.Count > 0 ? node.Items[node.Items.Count - 1] : null);
			if ((atom.Kind == Literal) && (last != null) && (last.Kind == Literal) && (last.Code == atom.Code))
				last.Text += atom.Text;
			else
				node.Items.Add(atom);
		}
		return node;
	}

	private Node ParseAtom()
	{
		char ch = pattern[pos++];
		switch (ch)
		{
			case '(':
				return ParseGroup();
			case '[':
				return ParseSet();
			case '.':
				return new Node(Op, 45);
			case '^':
				return new Node(Op, 7);
			case '$':
				return new Node(Op, 8);
			case '*':
			case '+':
			case '?':
				throw Error("Quantifier '" + ch + "' following nothing");
			case '\\':
				int code = ReadEscape(false);
				if (code < 0)
					return new Node(Op, -code);
				ch = (char) code;
				break;
		}
		Node node = new Node(Literal, caseFlag);
		node.Text = ch.ToString();
		return node;
	}

	/// <summary>
	/// Reads the escape after a backslash.
	/// </summary>
	/// <returns>The character, or the negated op code of a class or assertion.</returns>
	private int ReadEscape(bool inSet)
	{
		if (pos >= pattern.Length)
			throw Error("Illegal \\ at end of pattern");
		char ch = pattern[pos++];
		switch (ch)
		{
			case 'w': return -32;
			case 'W': return -33;
			case 'd': return -38;
			case 'D': return -39;
			case 's': return -46;
			case 'S': return -47;
			case 't': return '\t';
			case 'n': return '\n';
			case 'r': return '\r';
			case 'f': return '\f';
			case 'v': return '\v';
			case 'e': return '\x1b';
			case 'a': return '\a';
			case '0': return '\0';
			case 'x':
			case 'u':
				int length = (ch == 'x' ? 2 : 4);
				int value;
				if ((pos + length > pattern.Length) || !int.TryParse(pattern.Substring(pos, length), System.Globalization.NumberStyles.AllowHexSpecifier, null, out value))
					throw Error("Insufficient hexadecimal digits");
				pos += length;
				return value;
		}
		if (inSet)
			return (ch == 'b' ? '\b' : ch);
		switch (ch)
		{
			case 'b': return -9;
			case 'B': return -10;
			case 'A': return -5;
			case 'z': return -6;
		}
		return ch;
	}

	private Node ParseGroup()
	{
		int oldCaseFlag = caseFlag;
		Node node;
		if (Skip("?i)") || Skip("?-i)"))
		{
			// The option lasts to the end of the enclosing group
			caseFlag = (pattern[pos - 3] == '-' ? 0 : PatternMatcher.IgnoreCaseFlag);
			return null;
		}
		if (Skip("?:"))
			node = ParseAlternation();
		else
		{
			if (Skip("?="))
				node = new Node(LookAround, 0);
			else if (Skip("?!"))
				node = new Node(LookAround, 0) { Operand = 1 };
			else if (Skip("?<="))
				node = new Node(LookAround, 0) { Operand = 2 };
			else if (Skip("?<!"))
				node = new Node(LookAround, 0) { Operand = 3 };
			else
				node = new Node(Group, 0) { Operand = groupCount++ };
			node.Items.Add(ParseAlternation());
		}
		if (!Skip(")"))
			throw Error("Not enough )'s");
		caseFlag = oldCaseFlag;
		return node;
	}

	private Node ParseQuantifier(Node atom)
	{
		if (pos >= pattern.Length)
			return atom;
		int min = 0;
		int max = -1;
		switch (pattern[pos])
		{
			case '*':
				break;
			case '+':
				min = 1;
				break;
			case '?':
				max = 1;
				break;
			case '{':
				// A brace that does not start a valid count is a literal
				int end = pattern.IndexOf('}', pos);
				string count = (end == -1 ? "" : pattern.Substring(pos + 1, end - pos - 1));
				int comma = count.IndexOf(',');
				string low = (comma == -1 ? count : count.Substring(0, comma));
				string high = (comma == -1 ? low : count.Substring(comma + 1));
				if (!IsNumber(low) || ((high.Length > 0) && !IsNumber(high)))
					return atom;
				min = int.Parse(low);
				max = (high.Length == 0 ? -1 : int.Parse(high));
				if ((max != -1) && (max < min))
					throw Error("Illegal {x,y} with x > y");
				pos = end;
				break;
			default:
				return atom;
		}
		pos++;
		Node node = new Node(Repeat, 0);
		node.Min = min;
		node.Max = max;
		node.Items.Add(atom);
		return node;
	}

	private static bool IsNumber(string text)
	{
		foreach (char ch in text)
		{
			if ((ch < '0') || (ch > '9'))
				return false;
		}
		return (text.Length > 0);
	}

	private Node ParseSet()
	{
		bool negate = Skip("^");
		List<int> ranges = new List<int>();
		Node classes = new Node(Alternation, 0);
		for (bool first = true; ; first = false)
		{
			if (pos >= pattern.Length)
				throw Error("Unterminated [] set");
			int low = pattern[pos++];
			if ((low == ']') && !first)
				break;
			if (low == '\\')
			{
				low = ReadEscape(true);
				if (low < 0)
				{
					classes.Items.Add(new Node(Op, -low));
					continue;
				}
			}
			int high = low;
			if ((pos + 1 < pattern.Length) && (pattern[pos] == '-') && (pattern[pos + 1] != ']'))
			{
				pos++;
				high = pattern[pos++];
				if (high == '\\')
					high = ReadEscape(true);
				if (high < low)
					throw Error("[x-y] range in reverse order");
			}
			ranges.Add(low);
			ranges.Add(high);
		}

		// A single excluded character
		if (negate && (classes.Items.Count == 0) && (ranges.Count == 2) && (ranges[0] == ranges[1]))
			return new Node(OpWithOperand, 2 | (caseFlag == 0 ? 0 : PatternMatcher.IgnoreCaseFlag)) { Operand = ranges[0] };

		// The set is written as sorted range boundaries; ignoring case adds the other case of each character
		if (ranges.Count > 0)
		{
			bool[] map = new bool[0x10000];
			for (int i = 0; i < ranges.Count; i += 2)
			{
				for (int ch = ranges[i]; ch <= ranges[i + 1]; ch++)
				{
					map[ch] = true;
					if (caseFlag != 0)
					{
						map[char.ToUpper((char) ch)] = true;
						map[char.ToLower((char) ch)] = true;
					}
				}
			}
			StringBuilder set = new StringBuilder((negate && (classes.Items.Count == 0)) ? "\0\0" : "");
			for (int ch = 0; ch < map.Length; ch++)
			{
				if (map[ch] != ((ch > 0) && map[ch - 1]))
					set.Append((char) ch);
			}
			texts.Add(set.ToString());
			Node setNode = new Node(OpWithOperand, 3) { Operand = texts.Count - 1 };
			if (classes.Items.Count == 0)
				return setNode;
			classes.Items.Add(setNode);
		}
		if (!negate)
			return classes;

		// A negated set with classes is any character that does not start one of them
		Node look = new Node(LookAround, 0) { Operand = 1 };
		look.Items.Add(classes);
		Node node = new Node(Sequence, 0);
		node.Items.Add(look);
		node.Items.Add(new Node(Op, 34));
		return node;
	}
	#endregion

	#region Emit
	private void Add(int code, int operand)
	{
		codes.Add(code);
		codes.Add(operand);
	}

	/// <summary>
	/// Writes the codes of a node; when reverse, the parts of a sequence are matched from last to first.
	/// </summary>
	private void Emit(Node node, bool reverse)
	{
		int start;
		int count = node.Items.Count;
		switch (node.Kind)
		{
			case Literal:
				if (node.Text.Length == 1)
					Add(1 | node.Code, node.Text[0]);
				else
				{
					texts.Add(node.Text);
					Add(4 | node.Code, texts.Count - 1);
				}
				break;
			case Op:
				codes.Add(node.Code);
				break;
			case OpWithOperand:
				Add(node.Code, node.Operand);
				break;
			case Sequence:
				for (int i = 0; i < count; i++)
					Emit(node.Items[reverse ? count - 1 - i : i], reverse);
				break;
			case Alternation:
				// 16 next; first; 28 end; next: 16 next2; second; 28 end; ... last; end:
				List<int> exits = new List<int>();
				for (int i = 0; i < count - 1; i++)
				{
					start = codes.Count;
					Add(16, 0);
					Emit(node.Items[i], reverse);
					exits.Add(codes.Count + 1);
					Add(28, 0);
					codes[start + 1] = codes.Count;
				}
				Emit(node.Items[count - 1], reverse);
				foreach (int exit in exits)
					codes[exit] = codes.Count;
				break;
			case Group:
				codes.Add(22);
				Emit(node.Items[0], reverse);
				Add(23, node.Operand);
				break;
			case Repeat:
				EmitRepeat(node, reverse);
				break;
			case LookAround:
				// Positive: 25 22 body 24 27; negative: 25 16 ok body 26 ok: 27
				bool negative = ((node.Operand & 1) != 0);
				bool behind = ((node.Operand & 2) != 0);
				codes.Add(25);
				start = codes.Count;
				if (negative)
					Add(16, 0);
				else
					codes.Add(22);
				if (behind != reverse)
					codes.Add(behind ? 31 : 30);
				Emit(node.Items[0], behind);
				if (behind != reverse)
					codes.Add(behind ? 30 : 31);
				if (negative)
				{
					codes.Add(26);
					codes[start + 1] = codes.Count;
				}
				else
					codes.Add(24);
				codes.Add(27);
				break;
		}
	}

	private void EmitRepeat(Node node, bool reverse)
	{
		int jump = -1;
		int body;
		if ((node.Min == 0) && (node.Max == 1))
		{
			// 16 end; body; end:
			jump = codes.Count;
			Add(16, 0);
			Emit(node.Items[0], reverse);
			codes[jump + 1] = codes.Count;
		}
		else if ((node.Max == -1) && (node.Min <= 1))
		{
			// *: 21 28 check; body: ...; check: 17 body      +: 22 body: ...; 17 body
			if (node.Min == 0)
			{
				codes.Add(21);
				jump = codes.Count;
				Add(28, 0);
			}
			else
				codes.Add(22);
			body = codes.Count;
			Emit(node.Items[0], reverse);
			if (jump != -1)
				codes[jump + 1] = codes.Count;
			Add(17, body);
		}
		else
		{
			// {n,m}: 18 -n; 28 check; body: ...; check: 20 body m-n  (the count runs from -n)
			Add(18, -node.Min);
			jump = codes.Count;
			Add(28, 0);
			body = codes.Count;
			Emit(node.Items[0], reverse);
			codes[jump + 1] = codes.Count;
			Add(20, body);
			codes.Add(node.Max == -1 ? int.MaxValue : node.Max - node.Min);
		}
	}
	#endregion
}
