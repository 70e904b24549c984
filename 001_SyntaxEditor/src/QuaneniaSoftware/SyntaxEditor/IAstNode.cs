#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the members of a node of an abstract syntax tree.
	/// </summary>
	public interface IAstNode {

		/// <summary>Gets the count of immediate child nodes.</summary>
		int ChildNodeCount { get; }

		/// <summary>Gets the immediate child nodes.</summary>
		AstNodeList ChildNodes { get; }

		/// <summary>
		/// Determines whether the node contains an offset.
		/// </summary>
		/// <param name="offset">The offset.</param>
		/// <returns><c>true</c> if the node contains the offset; otherwise, <c>false</c>.</returns>
		bool Contains(int offset);

		/// <summary>Gets or sets the context ID of the node.</summary>
		int ContextID { get; set; }

		/// <summary>Gets a value to display for the node.</summary>
		string DisplayText { get; }

		/// <summary>Gets or sets the end offset.</summary>
		int EndOffset { get; set; }

		/// <summary>
		/// Returns the nearest ancestor node of a type.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The ancestor, or <c>null</c>.</returns>
		IAstNode FindAncestor(Type type);

		/// <summary>
		/// Returns the innermost descendant node of a type at an offset.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="offset">The offset.</param>
		/// <returns>The descendant, or <c>null</c>.</returns>
		IAstNode FindDescendant(Type type, int offset);

		/// <summary>
		/// Returns the innermost descendant node at an offset.
		/// </summary>
		/// <param name="offset">The offset.</param>
		/// <returns>The descendant, or <c>null</c>.</returns>
		IAstNode FindNodeRecursive(int offset);

		/// <summary>Gets the zero-based index of the image displayed for the node.</summary>
		int ImageIndex { get; }

		/// <summary>
		/// Determines whether the node intersects an offset, its end offset included.
		/// </summary>
		/// <param name="offset">The offset.</param>
		/// <returns><c>true</c> if the node intersects the offset; otherwise, <c>false</c>.</returns>
		bool IntersectsWith(int offset);

		/// <summary>Gets whether the node is the root of a nested language.</summary>
		bool IsLanguageRoot { get; }

		/// <summary>Gets a key for the node.</summary>
		string Key { get; }

		/// <summary>Gets the language transitions within the node.</summary>
		IAstNodeList LanguageTransitions { get; }

		/// <summary>Gets the length.</summary>
		int Length { get; }

		/// <summary>Gets the offset to navigate to for the node.</summary>
		int NavigationOffset { get; }

		/// <summary>Gets or sets the parent node.</summary>
		IAstNode ParentNode { get; set; }

		/// <summary>Gets the root node of the tree.</summary>
		IAstNode RootNode { get; }

		/// <summary>Gets or sets the start offset.</summary>
		int StartOffset { get; set; }

		/// <summary>Gets or sets the range of the node.</summary>
		TextRange TextRange { get; set; }

		/// <summary>
		/// Returns a string that shows the node and its descendants.
		/// </summary>
		/// <returns>The string.</returns>
		string ToStringTree();

	}
}
