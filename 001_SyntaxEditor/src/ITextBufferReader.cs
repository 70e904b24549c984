#region Imports

using System;

#endregion

/// <summary>
/// Provides the members of a reader that moves forward and backward over a text buffer.
/// </summary>
public interface ITextBufferReader {

	/// <summary>
	/// Gets or sets the offset of the next character to read.
	/// </summary>
	int Offset { get; set; }

	/// <summary>
	/// Gets the amount to add to <see cref="Offset"/> to get the count of characters before it.
	/// </summary>
	int OffsetDelta { get; }

	/// <summary>
	/// Gets the length of the buffer.
	/// </summary>
	int Length { get; }

	/// <summary>
	/// Gets whether the reader is at the start of the buffer.
	/// </summary>
	bool IsAtStart { get; }

	/// <summary>
	/// Gets whether the reader is at the end of the buffer.
	/// </summary>
	bool IsAtEnd { get; }

	/// <summary>
	/// Returns the character at the offset without moving.
	/// </summary>
	/// <returns>The character at the offset, or '\0' at the end.</returns>
	char Peek();

	/// <summary>
	/// Returns the character before the offset without moving.
	/// </summary>
	/// <returns>The character before the offset, or '\0' at the start.</returns>
	char PeekReverse();

	/// <summary>
	/// Returns the character at the offset and moves past it.
	/// </summary>
	/// <returns>The character that was read, or '\0' at the end.</returns>
	char Read();

	/// <summary>
	/// Moves back one character and returns it.
	/// </summary>
	/// <returns>The character that was read, or '\0' at the start.</returns>
	char ReadReverse();

}
