#region Imports

using System;
using System.Text;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides helper methods for working with line terminators.
	/// </summary>
	internal class LineTerminatorHelper {

		/// <summary>
		/// Returns the string for the specified line terminator.
		/// </summary>
		/// <param name="lineTerminator">A <see cref="LineTerminator"/> value.</param>
		/// <returns>The characters of the line terminator.</returns>
		internal static string GetLineTerminatorString(LineTerminator lineTerminator) {
			switch (lineTerminator) {
				case LineTerminator.CarriageReturn:
					return "\r";
				case LineTerminator.CarriageReturnNewline:
					return "\r\n";
				default:
					return "\n";
			}
		}

		/// <summary>
		/// Returns the line terminator that first ends a line in the specified text.
		/// </summary>
		/// <param name="text">The text to examine.</param>
		/// <returns>The detected <see cref="LineTerminator"/>; <c>CarriageReturnNewline</c> when the text has no line terminator.</returns>
		internal static LineTerminator Detect(string text) {
			int index = text.IndexOfAny(new char[] { '\r', '\n' });
			if (index == -1)
				return LineTerminator.CarriageReturnNewline;
			if (text[index] == '\n')
				return LineTerminator.Newline;
			return ((index + 1 < text.Length) && (text[index + 1] == '\n')) ? LineTerminator.CarriageReturnNewline : LineTerminator.CarriageReturn;
		}

		/// <summary>
		/// Splits the specified text into lines at any line terminator.
		/// </summary>
		/// <param name="text">The text to split.</param>
		/// <returns>The lines of the text, without their terminators.</returns>
		internal static string[] GetLines(string text) {
			return text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
		}

		/// <summary>
		/// Removes the whitespace at the end of each line of the specified text.
		/// </summary>
		/// <param name="text">The text, whose lines are separated by newline characters.</param>
		/// <returns><b>true</b> if any whitespace was removed; otherwise, <b>false</b>.</returns>
		internal static bool TrimTrailingWhitespace(ref string text) {
			string[] lines = text.Split('\n');
			bool trimmed = false;
			for (int index = 0; index < lines.Length; index++) {
				string line = lines[index].TrimEnd(' ', '\t');
				if (line.Length != lines[index].Length) {
					lines[index] = line;
					trimmed = true;
				}
			}
			if (trimmed)
				text = String.Join("\n", lines);
			return trimmed;
		}

	}
}
