#region Imports

using System;

#endregion

#region QuaneniaSoftware.SyntaxEditor.IntelliPromptTypeMemberFlags

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents flags to control which members are displayed in a type member list.
	/// </summary>
	[Flags]
	public enum IntelliPromptTypeMemberFlags {

		/// <summary>Only constants are visible.</summary>
		Constants		= 1,
		/// <summary>Only events are visible.</summary>
		Events			= 2,
		/// <summary>Only fields are visible.</summary>
		Fields			= 4,
		/// <summary>Only properties are visible.</summary>
		Properties		= 8,
		/// <summary>Only methods are visible.</summary>
		Methods			= 0x10,
		/// <summary>Only nested types are visible.</summary>
		NestedTypes		= 0x20,
		/// <summary>All member types are visible.</summary>
		AllMemberTypes	= 0x3F,

		/// <summary>Only private members are visible.</summary>
		Private			= 0x100,
		/// <summary>Only assembly (internal) members are visible.</summary>
		Assembly		= 0x200,
		/// <summary>Only family (protected) members are visible.</summary>
		Family			= 0x400,
		/// <summary>Only public members are visible.</summary>
		Public			= 0x800,
		/// <summary>All accesses are visible.</summary>
		AllAccessTypes	= 0xF00,

		/// <summary>Only instance (non-static) members are visible.</summary>
		Instance		= 0x1000,
		/// <summary>Only static (shared) members are visible.</summary>
		Static			= 0x2000,

	}
}

#endregion
