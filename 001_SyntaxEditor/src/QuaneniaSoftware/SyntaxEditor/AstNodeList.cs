#region Imports

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the child nodes of an AST node; each child carries the context ID it was added with.
	/// </summary>
	public class AstNodeList : IEnumerable {

		private IAstNode owner;
		private List<IAstNode> nodes = new List<IAstNode>();
		private object syncRoot = new object();

		/// <summary>
		/// Initializes a new instance of the <c>AstNodeList</c> class.
		/// </summary>
		/// <param name="owner">The node that owns the list.</param>
		public AstNodeList(IAstNode owner) {
			this.owner = owner;
		}

		/// <summary>
		/// Adds a node with a context ID and makes the owner its parent.
		/// </summary>
		/// <param name="value">The node.</param>
		/// <param name="contextID">The context ID.</param>
		/// <returns>The index of the node.</returns>
		public int Add(IAstNode value, int contextID) {
			value.ContextID = contextID;
			value.ParentNode = owner;
			nodes.Add(value);
			return nodes.Count - 1;
		}

		/// <summary>
		/// Adds nodes with a context ID.
		/// </summary>
		/// <param name="values">The nodes.</param>
		/// <param name="contextID">The context ID.</param>
		public void AddRange(IAstNode[] values, int contextID) {
			foreach (IAstNode value in values)
				this.Add(value, contextID);
		}

		/// <summary>
		/// Removes the nodes with a context ID.
		/// </summary>
		/// <param name="contextID">The context ID.</param>
		public void Clear(int contextID) => nodes.RemoveAll(node => node.ContextID == contextID);

		/// <summary>
		/// Determines whether the list contains a node.
		/// </summary>
		public bool Contains(IAstNode value) => nodes.Contains(value);

		/// <summary>Gets the number of nodes.</summary>
		public int Count => nodes.Count;

		/// <summary>
		/// Returns the number of nodes with a context ID.
		/// </summary>
		public int GetCount(int contextID) => nodes.FindAll(node => node.ContextID == contextID).Count;

		/// <summary>
		/// Returns an enumerator over the nodes.
		/// </summary>
		public IEnumerator GetEnumerator() => nodes.GetEnumerator();

		/// <summary>
		/// Returns the index of the first node with a context ID.
		/// </summary>
		/// <param name="contextID">The context ID.</param>
		/// <returns>The index, or -1.</returns>
		public int IndexOf(int contextID) => nodes.FindIndex(node => node.ContextID == contextID);

		/// <summary>Gets whether access to the list is synchronized.</summary>
		public bool IsSynchronized => false;

		/// <summary>Gets the node at the specified index.</summary>
		public IAstNode this[int index] => nodes[index];

		/// <summary>Gets the node at the specified index among the nodes with a context ID.</summary>
		public IAstNode this[int index, int contextID] => this.ToArray(contextID)[index];

		/// <summary>
		/// Removes a node.
		/// </summary>
		public void Remove(IAstNode value) => nodes.Remove(value);

		/// <summary>Gets an object that synchronizes access to the list.</summary>
		public object SyncRoot => syncRoot;

		/// <summary>
		/// Copies the nodes with a context ID to an array.
		/// </summary>
		public IAstNode[] ToArray(int contextID) => nodes.FindAll(node => node.ContextID == contextID).ToArray();

	}
}
