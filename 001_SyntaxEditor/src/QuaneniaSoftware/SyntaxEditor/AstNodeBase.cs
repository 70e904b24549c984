using System;
using System.Text;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides a base implementation for an AST node.
	/// </summary>
	public abstract class AstNodeBase : IAstNode {
		/// <summary>The context ID for nodes not associated with a language.</summary>
		public const int UnknownContextID = 0;

		/// <summary>The context ID for nodes in the context of a language transition.</summary>
		public const int LanguageTransitionContextID = 1;

		/// <summary>The base context ID for derived classes to use; values less than this are reserved for this class.</summary>
		protected const int ContextIDBase = 5;

		private int endOffset = -2;
		private AstNodeList childNodes;
		private IAstNode parentNode;
		private int startOffset = -1;

		/// <summary>Initializes a new instance of the <see cref="AstNodeBase"/> class.</summary>
		public AstNodeBase() : base() {}

		/// <summary>Initializes a new instance of the <see cref="AstNodeBase"/> class.</summary>
		/// <param name="textRange">A <see cref="TextRange"/> that this node is associated with.</param>
		public AstNodeBase(TextRange textRange) : this() {
			this.TextRange = textRange;
		}

		/// <summary>Appends the current node and its descendants to a builder using indentation.</summary>
		/// <param name="builder">The <see cref="StringBuilder"/> to append to.</param>
		/// <param name="level">The indentation level of the current node.</param>
		private void GetToStringTreeRecursive(StringBuilder builder, int level) {
			if (level > 0)
				builder.Append(new string('\t', level));
			builder.Append(this.ToString());
			builder.Append(Environment.NewLine);
			
			// Output descendant nodes
			if (this.childNodes != null) {
				foreach (IAstNode childNode in this.childNodes) {
					if (childNode is AstNodeBase)
						((AstNodeBase)childNode).GetToStringTreeRecursive(builder, level + 1);
				}
			}
		}

		#region IAstNode Members

		/// <summary>Gets the count of immediate child nodes.</summary>
		/// <value>The count of immediate child nodes.</value>
		public int ChildNodeCount {
			get { 
				if (this.childNodes == null)
					return 0;
				return this.childNodes.Count;
			}
		}

		/// <summary>Gets a collection of immediate child nodes.</summary>
		/// <remarks>Lazily creates a new collection the first time it's accessed.</remarks>
		/// <value>The collection of immediate child nodes.</value>
		public AstNodeList ChildNodes {
			get { 
				if (this.childNodes == null)
					this.childNodes = new AstNodeList(this);
				return this.childNodes;
			}
		}

		/// <summary>Determines whether the node contains a specific offset.</summary>
		/// <param name="offset">The zero-based document offset to locate.</param>
		/// <returns><c>true</c> if the node contains the specified offset; otherwise, 
		/// <c>false</c>.</returns>
		public bool Contains(int offset) {
			if (this.HasStartOffset) {
				if (offset >= this.startOffset) {
					if (this.HasEndOffset) {
						if (offset >= this.endOffset)
							return false;
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>Gets or sets the context ID of the node.</summary>
		/// <value>An <see cref="int"/> that identifies the semantic context of the node.</value>
		public abstract int ContextID { get; set; }
		
		/// <summary>Gets a value to display for the node.</summary>
		/// <value>The value to display for the node.</value>
		public virtual string DisplayText {
			get { return this.GetType().Name; }
		}

		/// <summary>Gets the zero-based end offset.</summary>
		/// <value>The zero-based end offset.</value>
		public int EndOffset {
			get { return this.endOffset; }
			set { this.endOffset = value; }
		}

		/// <summary>Gets an ancestor node of a specific type.</summary>
		/// <param name="type">The type of node to find.</param>
		/// <returns>The ancestor node of the specified type.</returns>
		public IAstNode FindAncestor(Type type) {
			// Go up until the node is of the specific type or until we're at the root
			if (this.parentNode != null) {
				if (type.IsInstanceOfType(this.parentNode))
					return this.parentNode;
				else
					return this.parentNode.FindAncestor(type);
			} else
				return null;
		}

		/// <summary>Finds a descendant node at the target offset that is of a specific type.</summary>
		/// <param name="type">The type of node to find.</param>
		/// <param name="offset">The zero-based document offset to find a node for.</param>
		/// <returns>A descendant node at the specified offset and of the specified type if found; otherwise, <c>null</c>.</returns>
		public IAstNode FindDescendant(Type type, int offset) {
			// Get the node most immediately related to the position
			if (this.childNodes != null) {
				IAstNode node = this.FindNode(offset);
				if (node != null) {
					// Recurse the found node to find a more specific node
					IAstNode foundNode = node.FindDescendant(type, offset);
					if (foundNode != null)
						return foundNode;

					// Check if a valid node was found to return
					if (type.IsInstanceOfType(node))
						return node;
				}
			}

			return null;
		}

		/// <summary>Finds the most immediate child node for a specified context ID.</summary>
		/// <param name="contextID">The context ID of the descendant node to find.</param>
		/// <returns>The child node for the specified context ID; otherwise, <c>null</c>.</returns>
		protected IAstNode GetChildNode(int contextID) {
			if (this.childNodes!= null) {
				int index = this.childNodes.IndexOf(contextID);
				if (index != -1)
					return this.childNodes[index];
			}
			return null;
		}

		/// <summary>Finds the first node encompassing a specific offset.</summary>
		/// <param name="offset">The zero-based document offset to find.</param>
		/// <returns>The first <see cref="IAstNode"/>, or <c>null</c> if none was found.</returns>
		public IAstNode FindNode(int offset) {
			// Check if this node has immediate children
			if (this.childNodes != null) {
				foreach (IAstNode childNode in this.childNodes) {
					if (childNode.Contains(offset))
						return childNode;
				}
			} else
				return null;
			
			return null;
		}

		/// <summary>Finds the most immediate node encompassing a specific offset.</summary>
		/// <param name="offset">The offset to find.</param>
		/// <returns>The most immediate <see cref="IAstNode"/> encompassing a specific offset; otherwise, <c>null</c>.</returns>
		public IAstNode FindNodeRecursive(int offset) {
			// Get the node most immediately related to the position
			if (this.childNodes != null) {
				IAstNode node = this.FindNode(offset);
				if (node != null) {
					// Recurse the found node to find a more specific node
					IAstNode foundNode = node.FindNodeRecursive(offset);
					if (foundNode != null)
						return foundNode;
					else
						return node;
				}
			}

			return null;
		}

		/// <summary>Gets a value indicating whether the node has an end offset that isn't "unbounded."</summary>
		/// <value>If <c>true</c>, the node has an end offset that isn't "unbounded"; otherwise, <c>false</c>.</value>
		public bool HasEndOffset {
			get { return this.endOffset >= this.startOffset; }
		}

		/// <summary>Gets a value indicating whether the node has a start offset that isn't "unbounded."</summary>
		/// <value>If <c>true</c>, the node has an start offset that isn't "unbounded"; otherwise, <c>false</c>.</value>
		public bool HasStartOffset {
			get {
				if (this.startOffset == -1)
					return this.endOffset >= this.startOffset;
				else
					return true;
			}
		}
		
		/// <summary>Gets the zero-based index of the image displayed for the node.</summary>
		/// <value>
		/// The zero-based index of the image displayed for the node.  The default value is <c>-1</c>.
		/// </value>
		public virtual int ImageIndex { get { return -1; } }

		/// <summary>Determines whether the node intersects the specified offset.</summary>
		/// <param name="offset">The zero-based document offset to locate.</param>
		/// <returns><c>true</c> if the node intersects the specified offset; otherwise, <c>false</c>.</returns>
		public bool IntersectsWith(int offset) {
			if (this.HasStartOffset) {
				if (offset >= this.startOffset) {
					if (this.HasEndOffset) {
						if (offset > this.endOffset)
							return false;
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>Gets a value indicating whether this node is the language root when in a nested language.</summary>
		/// <value>If <c>true</c>, this node is the language root when in a nested language; otherwise, <c>false</c>.</value>
		public virtual bool IsLanguageRoot {
			get { return false; }
		}

		/// <summary>Gets a key for the object.</summary>
		/// <value>A <see cref="string"/>.</value>
		/// <remarks>Keys do not need to be unique.</remarks>
		public virtual string Key {
			get { return this.GetType().FullName; }
		}

		/// <summary>Gets a pseudo-collection of language transitions within the context of the <see cref="AstNodeBase"/>.</summary>
		/// <value>A pseudo-collection of language transitions within the context of the <see cref="AstNodeBase"/>.</value>
		public IAstNodeList LanguageTransitions {
			get { return new AstNodeListWrapper(this, LanguageTransitionContextID); }
		}
		
		/// <summary>Gets the length.</summary>
		/// <value>The length.</value>
		public int Length {
			get {
				return Math.Max(0, this.endOffset - this.startOffset);
			}
		}
		
		/// <summary>Gets the zero-based offset of the node for navigation and offset-based node goal areas.</summary>
		/// <value>The zero-based offset of the node for navigation and offset-based node goal areas.</value>
		/// <remarks>For example, a code folding node will typically return the zero-based offset of the header content, while providing its zero-based start and end offsets for the entire section.</remarks>
		public virtual int NavigationOffset { get { return this.startOffset; } }

		/// <summary>Gets or sets the <see cref="IAstNode"/> node's parent.</summary>
		/// <value>The <see cref="AstNodeBase"/> node's parent.</value>
		/// <exception cref="ApplicationException">An attempt was made to set the parent node to itself.</exception>
		public IAstNode ParentNode {
			get { return this.parentNode; }
			set { 
				// Ensure the parent node is not itself
				if (value == this)
					throw new ApplicationException(SR.GetString("SyntaxEditor.InfiniteNodeParentError", this));
				this.parentNode = value;
			}
		}

		/// <summary>Gets the root node of the tree that contains this node.</summary>
		/// <value>The topmost ancestor node, or this node if it has no parent.</value>
		public IAstNode RootNode {
			get {
				IAstNode node = this;
				while (node.ParentNode != null)
					node = node.ParentNode;
				return node;
			}
		}

		/// <summary>Gets or sets the zero-based start offset.</summary>
		/// <value>The zero-based start offset.</value>
		public int StartOffset {
			get { return startOffset; }
			set {
				if (this.HasEndOffset) {
					this.startOffset = value;
				} else {
					this.startOffset = value;
					this.endOffset = this.startOffset - 1;
				}
			}
		}

		/// <summary>Gets or sets the <see cref="TextRange"/>.</summary>
		/// <value>A <see cref="TextRange"/>.</value>
		public TextRange TextRange {
			get { return new TextRange(this.startOffset, this.endOffset); }
			set { 
				if (value.IsDeleted) {
					this.StartOffset = value.StartOffset;
					this.EndOffset = value.StartOffset - 1;
				} else {
					this.StartOffset = value.StartOffset;
					this.EndOffset = value.EndOffset;
				}
			}
		}

		/// <summary>Returns a string that represents the current node and its state.</summary>
		/// <returns>A <see cref="string"/> that represents the current node and its state..</returns>
		public override string ToString() {
			return SR.GetString("SyntaxEditor.AstNodeStateFormat", startOffset, endOffset, this.GetType().Name);
		}

		/// <summary>Returns a string that represents the current node and its descendants using indentation.</summary>
		/// <returns>A <see cref="string"/> that represents the current node and its descendants using indentation.</returns>
		public string ToStringTree() {
			StringBuilder builder = new StringBuilder();
			this.GetToStringTreeRecursive(builder, 0);
			return builder.ToString();
		}
		#endregion
	}

}
