#region Imports

using System;
using System.Text;

#endregion

/// <summary>
/// Reads forward and backward over the text of a <see cref="StringBuilder"/>.
/// </summary>
public class StringBuilderTextBufferReader : ITextBufferReader {

	private StringBuilder buffer;
	private int offset;
	private int offsetDelta;

	/// <summary>
	/// Initializes a new instance of the <c>StringBuilderTextBufferReader</c> class.
	/// </summary>
	/// <param name="buffer">The buffer to read.</param>
	/// <param name="offsetDelta">The amount to add to an offset to get the count of characters before it.</param>
	/// <param name="offset">The offset at which to start reading.</param>
	public StringBuilderTextBufferReader(StringBuilder buffer, int offsetDelta, int offset) {
		this.buffer = buffer;
		this.offsetDelta = offsetDelta;
		this.offset = offset;
	}

	/// <summary>
	/// Gets or sets the offset of the next character to read.
	/// </summary>
	public int Offset {
		get { return offset; }
		set { offset = value; }
	}

	/// <summary>
	/// Gets the amount to add to <see cref="Offset"/> to get the count of characters before it.
	/// </summary>
	public int OffsetDelta => offsetDelta;

	/// <summary>
	/// Gets the length of the buffer.
	/// </summary>
	public int Length => buffer.Length;

	/// <summary>
	/// Gets whether the reader is at the start of the buffer.
	/// </summary>
	public bool IsAtStart => offset <= 0;

	/// <summary>
	/// Gets whether the reader is at the end of the buffer.
	/// </summary>
	public bool IsAtEnd => offset >= buffer.Length;

	/// <summary>
	/// Returns the character at the offset without moving.
	/// </summary>
	/// <returns>The character at the offset, or '\0' at the end.</returns>
	public char Peek() => (offset < buffer.Length) ? buffer[offset] : '\0';

	/// <summary>
	/// Returns the character before the offset without moving.
	/// </summary>
	/// <returns>The character before the offset, or '\0' at the start.</returns>
	public char PeekReverse() => (offset > 0) ? buffer[offset - 1] : '\0';

	/// <summary>
	/// Returns the character at the offset and moves past it.
	/// </summary>
	/// <returns>The character that was read, or '\0' at the end.</returns>
	public char Read() {
		char ch = this.Peek();
		offset++;
		return ch;
	}

	/// <summary>
	/// Moves back one character and returns it.
	/// </summary>
	/// <returns>The character that was read, or '\0' at the start.</returns>
	public char ReadReverse() {
		char ch = this.PeekReverse();
		offset--;
		return ch;
	}

}
