#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Specifies flags that describe a document modification.
	/// </summary>
	[Flags]
	public enum DocumentModificationFlags {

		/// <summary>No flags.</summary>
		None						= 0x00,
		/// <summary>The views keep their selection.</summary>
		RetainSelection				= 0x01,
		/// <summary>The modification replaces the whole text.</summary>
		TextReplacement				= 0x02,
		/// <summary>The whole text is replaced by code, for example by setting <see cref="Document.Text"/>.</summary>
		ProgrammaticTextReplacement	= 0x04

	}
}
