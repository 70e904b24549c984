#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.LineTerminator

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the types of line terminators.
	/// </summary>
	public enum LineTerminator {

		/// <summary>Newline (0x0A - LF).</summary>
		Newline				= 0,
		/// <summary>Carriage return (0x0D - CR).</summary>
		CarriageReturn		= 1,
		/// <summary>Carriage return-newline (0x0D 0x0A - CRLF).</summary>
		CarriageReturnNewline	= 2,

	}
}

#endregion
