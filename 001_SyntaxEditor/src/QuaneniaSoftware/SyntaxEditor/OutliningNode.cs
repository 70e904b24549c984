#region Imports

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a range of a document that can be collapsed, with its nested nodes.
	/// </summary>
	public class OutliningNode : IEnumerable {

		private Outlining outlining;
		private OutliningNode parentNode;
		private List<OutliningNode> nodes = new List<OutliningNode>();
		private int startOffset;
		private int endOffset;
		private bool expanded = true;

		/// <summary>
		/// Initializes a new instance of the <c>OutliningNode</c> class.
		/// </summary>
		/// <param name="textRange">The range of the node.</param>
		public OutliningNode(TextRange textRange) {
			startOffset = textRange.FirstOffset;
			endOffset = textRange.LastOffset;
		}

		/// <summary>
		/// Adds a child node, in order of start offset.
		/// </summary>
		/// <param name="node">The node to add.</param>
		public void Add(OutliningNode node) {
			int index = 0;
			while ((index < nodes.Count) && (nodes[index].startOffset <= node.startOffset))
				index++;
			nodes.Insert(index, node);
			node.parentNode = this;
			node.SetOutlining(outlining);
		}

		/// <summary>
		/// Determines whether the node contains the offset; its end offset is outside.
		/// </summary>
		/// <param name="offset">The text offset.</param>
		/// <returns><c>true</c> if the node contains the offset; otherwise, <c>false</c>.</returns>
		public bool Contains(int offset) => this.IsRoot || ((offset >= startOffset) && (offset < endOffset));

		/// <summary>Gets the number of child nodes.</summary>
		public int Count => nodes.Count;

		/// <summary>Gets the end offset of the node.</summary>
		public int EndOffset => this.IsRoot ? outlining.Document.Length : endOffset;

		/// <summary>Gets or sets whether the node is expanded; a change raises <see cref="Document.OutliningNodeExpandedChanged"/>.</summary>
		public bool Expanded {
			get => expanded;
			set {
				if (expanded == value)
					return;
				expanded = value;
				if (outlining != null)
					outlining.Document.OnOutliningNodeExpandedChanged(new OutliningNodeEventArgs(this));
			}
		}

		/// <summary>
		/// Returns the innermost node that contains the offset.
		/// </summary>
		/// <param name="offset">The text offset.</param>
		/// <returns>The innermost node, or this node if no child contains the offset.</returns>
		public OutliningNode FindNodeRecursive(int offset) {
			foreach (OutliningNode node in nodes) {
				if (node.Contains(offset))
					return node.FindNodeRecursive(offset);
			}
			return this;
		}

		/// <summary>
		/// Returns an enumerator over the child nodes.
		/// </summary>
		public IEnumerator GetEnumerator() => nodes.GetEnumerator();

		/// <summary>Gets whether an ancestor node is collapsed.</summary>
		public bool HasCollapsedAncestors => (parentNode != null) && ((!parentNode.expanded) || parentNode.HasCollapsedAncestors);

		/// <summary>Gets whether the node is the root node of the outlining.</summary>
		public bool IsRoot => (outlining != null) && (outlining.RootNode == this);

		/// <summary>Gets the child node at the specified index.</summary>
		public OutliningNode this[int index] => nodes[index];

		/// <summary>Gets the parent node.</summary>
		public OutliningNode ParentNode => parentNode;

		/// <summary>Gets the start offset of the node.</summary>
		public int StartOffset => this.IsRoot ? 0 : startOffset;

		/// <summary>
		/// Moves the child nodes with a modification; a node whose text is deleted is removed.
		/// </summary>
		/// <param name="modification">The modification that was applied.</param>
		internal void ApplyModification(DocumentModification modification) {
			for (int i = nodes.Count - 1; i >= 0; i--) {
				OutliningNode node = nodes[i];
				if (node.endOffset < modification.StartOffset)
					continue;
				node.startOffset = modification.MoveOffset(node.startOffset, false);
				node.endOffset = Math.Max(node.startOffset, modification.MoveOffset(node.endOffset, true));
				if (node.endOffset == node.startOffset)
					nodes.RemoveAt(i);
				else
					node.ApplyModification(modification);
			}
		}

		/// <summary>
		/// Removes all child nodes.
		/// </summary>
		internal void Clear() => nodes.Clear();

		/// <summary>
		/// Expands the collapsed nodes that overlap a range.
		/// </summary>
		/// <param name="textRange">The range.</param>
		internal void EnsureVisible(TextRange textRange) {
			foreach (OutliningNode node in nodes) {
				if (node.Overlaps(textRange)) {
					node.Expanded = true;
					node.EnsureVisible(textRange);
				}
			}
		}

		/// <summary>
		/// Determines whether the range overlaps no collapsed node.
		/// </summary>
		/// <param name="textRange">The range.</param>
		/// <returns><c>true</c> if the range is visible; otherwise, <c>false</c>.</returns>
		internal bool IsVisible(TextRange textRange) {
			foreach (OutliningNode node in nodes) {
				if (node.Overlaps(textRange) && ((!node.expanded) || !node.IsVisible(textRange)))
					return false;
			}
			return true;
		}

		private bool Overlaps(TextRange textRange) => (startOffset < textRange.LastOffset) && (textRange.FirstOffset < endOffset);

		internal void SetOutlining(Outlining outlining) {
			this.outlining = outlining;
			foreach (OutliningNode node in nodes)
				node.SetOutlining(outlining);
		}

	}
}
