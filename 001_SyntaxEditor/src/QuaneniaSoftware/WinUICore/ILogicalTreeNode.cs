#region Imports

using System.Collections;

#endregion

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Provides the members of a node in a tree of user interface elements.
	/// </summary>
	public interface ILogicalTreeNode {

		/// <summary>
		/// Gets the child elements of the node.
		/// </summary>
		IList Children { get; }

	}

}
