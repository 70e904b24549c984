#region Imports

using System;

#endregion

#region QuaneniaSoftware.SyntaxEditor.SemanticParseFlags

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents flags that control the semantic parser.
	/// </summary>
	[Flags]
	public enum SemanticParseFlags {

		None	= 0,
		ProgrammaticTextReplacement	= 1

	}

}

#endregion
