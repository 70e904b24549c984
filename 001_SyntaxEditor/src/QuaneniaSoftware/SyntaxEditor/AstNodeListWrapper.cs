using System;
using System.Collections;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>Wraps a context-specific section of <see cref="IAstNodeList"/>.</summary>
	public class AstNodeListWrapper : IAstNodeList {
		private int contextID;
		private IAstNode parentNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="AstNodeListWrapper"/> class.
		/// </summary>
		/// <param name="parentNode">An <see cref="IAstNode"/> whose child nodes will be wrapped.</param>
		/// <param name="contextID">The context ID for nodes that this wrapper wraps.</param>
		public AstNodeListWrapper(IAstNode parentNode, int contextID) {
			this.parentNode = parentNode;
			this.contextID = contextID;
		}

		/// <summary>
		/// Adds an <see cref="IAstNode"/> to the <see cref="AstNodeListWrapper"/>.
		/// </summary>
		/// <param name="value">An <see cref="IAstNode"/> to add to the <see cref="AstNodeListWrapper"/>.</param>
		/// <returns>The index at which the value has been added.</returns>
		public int Add(IAstNode value) { return this.parentNode.ChildNodes.Add(value, this.contextID); }

		/// <summary>
		/// Adds the elements of an array to the end of the <see cref="AstNodeListWrapper"/>.
		/// </summary>
		/// <param name="values">The array whose elements should be added to the end of the <see cref="AstNodeListWrapper"/>.</param>
		public void AddRange(IAstNode[] values) { this.parentNode.ChildNodes.AddRange(values, this.contextID); }

		/// <summary>
		/// Clears the contents of the <see cref="AstNodeListWrapper"/>.
		/// </summary>
		public void Clear() {
			if (this.parentNode.ChildNodeCount > 0)
				this.parentNode.ChildNodes.Clear(this.contextID);
		}

		/// <summary>
		/// Determines whether the <see cref="AstNodeListWrapper"/> contains a specific value.
		/// </summary>
		/// <param name="value">An <see cref="IAstNode"/> to locate in the <see cref="AstNodeListWrapper"/>.</param>
		/// <returns><c>true</c> if the <see cref="AstNodeListWrapper"/> contains the specified value; otherwise, 
		/// <c>false</c>.</returns>
		public bool Contains(IAstNode value) {
			if (this.parentNode.ChildNodeCount > 0) {
				if (value.ContextID == this.contextID)
					return this.parentNode.ChildNodes.Contains(value);
			}

			return false;
		}

		/// <summary>
		/// Copies the entire <see cref="AstNodeListWrapper"/> to a compatible one-dimensional 
		/// <see cref="Array"/>, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the
		/// elements copied from <see cref="AstNodeListWrapper"/>.</param>
		/// <param name="arrayIndex">The zero-based index in the target array where copying
		/// begins.</param>
		public void CopyTo(Array array, int arrayIndex) {
			IAstNode[] nodes = this.ToArray();
			Array.Copy(nodes, 0, array, arrayIndex, nodes.Length);
		}

		/// <summary>
		/// Gets the total number of elements contained in the 
		/// <see cref="AstNodeListWrapper"/>.
		/// </summary>
		/// <returns>The total number of elements contained in the <see cref="AstNodeListWrapper"/>.</returns>
		public int Count {
			get { 
				if (this.parentNode.ChildNodeCount > 0)
					return this.parentNode.ChildNodes.GetCount(this.contextID);
				
				return 0;
			}
		}

		/// <summary>
		/// Returns an enumerator that iterates through the elements of the 
		/// <see cref="AstNodeListWrapper"/>.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> for the <see cref="AstNodeListWrapper"/>.</returns>
		public IEnumerator GetEnumerator() {
			IAstNode[] nodes = this.ToArray();
			return nodes.GetEnumerator();
		}

		/// <summary>
		/// Determines the index of a specific value in the <see cref="AstNodeListWrapper"/>.
		/// </summary>
		/// <param name="value">The value to locate in the <see cref="AstNodeListWrapper"/>.</param>
		/// <returns>The index of value if found in the list; otherwise, -1.</returns>
		public int IndexOf(IAstNode value) {
			if (this.parentNode.ChildNodeCount > 0) {
				if (value.ContextID == this.contextID) {
					IAstNode[] nodes = this.ToArray();
					return Array.IndexOf(nodes, value);
				}
			}

			return -1;
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="AstNodeListWrapper"/> has a fixed size.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		public bool IsFixedSize {
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="AstNodeListWrapper"/> is read-only.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		public bool IsReadOnly {
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether access to the <see cref="AstNodeListWrapper"/> is 
		/// synchronized (thread safe).
		/// </summary>
		/// <returns><c>true</c> if access to the <see cref="AstNodeListWrapper"/> is synchronized 
		/// (thread safe); otherwise, <c>false</c>.</returns>
		public bool IsSynchronized {
			get { 
				if (this.parentNode.ChildNodeCount > 0)
					return this.parentNode.ChildNodes.IsSynchronized;

				return false;
			}
		}

		/// <summary>
		/// Gets the <see cref="IAstNode"/> whose child nodes are being wrapped.
		/// </summary>
		/// <value>The child node wrapper's parent node.</value>
		public IAstNode ParentNode {
			get { return this.parentNode; }
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="AstNodeListWrapper"/>.
		/// </summary>
		/// <param name="value">The <see cref="IAstNode"/> to remove from the <see cref="AstNodeListWrapper"/>.</param>
		public void Remove(IAstNode value) {
			if (this.parentNode.ChildNodeCount > 0) {
				if (value.ContextID == this.contextID)
					this.parentNode.ChildNodes.Remove(value);
			}
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the 
		/// <see cref="AstNodeListWrapper"/>.
		/// </summary>
		/// <returns>An object that can be used to synchronize access to the 
		/// <see cref="AstNodeListWrapper"/>.</returns>
		public object SyncRoot {
			get { return this.parentNode.ChildNodes.SyncRoot; }
		}

		/// <summary>
		/// Gets the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to get.</param>
		/// <returns>The element at the specified index.</returns>
		public IAstNode this[int index] {
			get {
				if (this.parentNode.ChildNodeCount > 0)
					return this.parentNode.ChildNodes[index, this.contextID];
				
				return null;
			}
		}

		/// <summary>
		/// Copies the elements of the <see cref="AstNodeListWrapper"/> to a new array.
		/// </summary>
		/// <returns>An array containing copies of the elements of the <see cref="AstNodeListWrapper"/>.</returns>
		public IAstNode[] ToArray() {
			if (this.parentNode.ChildNodeCount > 0)
				return this.parentNode.ChildNodes.ToArray(this.contextID);

			return new IAstNode[] {};
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
		public override string ToString() {
			StringBuilder builder = new StringBuilder(); 
			if (this.parentNode.ChildNodeCount > 0) {
				builder.Append("[");
			
				IAstNode[] nodes = this.parentNode.ChildNodes.ToArray(this.contextID);
				for (int i = 0; i < nodes.Length; i++) {
					if (i > 3) {
						builder.Append(", ...");
						break;
					}
					if (i > 0)
						builder.Append(", ");
					builder.Append(nodes[i].ToString());
				}

				builder.Append("]");
			}

			return builder.ToString();
		}
	}

}
