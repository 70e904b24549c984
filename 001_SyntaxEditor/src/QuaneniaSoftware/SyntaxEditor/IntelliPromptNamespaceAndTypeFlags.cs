#region Imports

using System;

#endregion

#region QuaneniaSoftware.SyntaxEditor.IntelliPromptNamespaceAndTypeFlags

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents flags to control which namespaces and types of an assembly are displayed in a member list.
	/// </summary>
	[Flags]
	public enum IntelliPromptNamespaceAndTypeFlags {

		/// <summary>Namespaces are visible.</summary>
		Namespaces			= 1,
		/// <summary>Types are visible.</summary>
		Types				= 2,
		/// <summary>Public namespaces and types are visible.</summary>
		Public				= 0x10,
		/// <summary>Non-public namespaces and types are visible.</summary>
		NonPublic			= 0x20,
		/// <summary>The "Attribute" postfix is removed from the names of attribute types.</summary>
		CleanAttributeNames	= 0x100,

	}
}

#endregion
