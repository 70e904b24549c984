#region Imports

using System.Collections;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the members of a list of AST nodes.
	/// </summary>
	public interface IAstNodeList : ICollection {

		/// <summary>
		/// Adds a node.
		/// </summary>
		/// <param name="value">The node.</param>
		/// <returns>The index of the node.</returns>
		int Add(IAstNode value);

		/// <summary>
		/// Adds nodes.
		/// </summary>
		/// <param name="values">The nodes.</param>
		void AddRange(IAstNode[] values);

		/// <summary>
		/// Removes all nodes.
		/// </summary>
		void Clear();

		/// <summary>
		/// Determines whether the list contains a node.
		/// </summary>
		/// <param name="value">The node.</param>
		/// <returns><c>true</c> if the list contains the node; otherwise, <c>false</c>.</returns>
		bool Contains(IAstNode value);

		/// <summary>
		/// Returns the index of a node.
		/// </summary>
		/// <param name="value">The node.</param>
		/// <returns>The index, or -1.</returns>
		int IndexOf(IAstNode value);

		/// <summary>Gets whether the list has a fixed size.</summary>
		bool IsFixedSize { get; }

		/// <summary>Gets whether the list is read-only.</summary>
		bool IsReadOnly { get; }

		/// <summary>Gets the node that owns the list.</summary>
		IAstNode ParentNode { get; }

		/// <summary>
		/// Removes a node.
		/// </summary>
		/// <param name="value">The node.</param>
		void Remove(IAstNode value);

		/// <summary>Gets the node at the specified index.</summary>
		IAstNode this[int index] { get; }

		/// <summary>
		/// Copies the nodes to an array.
		/// </summary>
		/// <returns>The array.</returns>
		IAstNode[] ToArray();

	}
}
