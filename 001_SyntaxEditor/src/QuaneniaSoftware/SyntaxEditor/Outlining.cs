#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Manages the outlining nodes of a <see cref="Document"/>.
	/// </summary>
	public class Outlining {

		private Document document;
		private OutliningMode mode = OutliningMode.None;
		private OutliningNode rootNode;

		/// <summary>
		/// Initializes a new instance of the <c>Outlining</c> class.
		/// </summary>
		/// <param name="document">The document whose outlining is managed.</param>
		public Outlining(Document document) {
			this.document = document;
			rootNode = new OutliningNode(new TextRange(0));
			rootNode.SetOutlining(this);
		}

		/// <summary>
		/// Removes all outlining nodes.
		/// </summary>
		public void Clear() => rootNode.Clear();

		/// <summary>Gets the document whose outlining is managed.</summary>
		public Document Document => document;

		/// <summary>
		/// Expands the collapsed nodes that hide any of a range.
		/// </summary>
		/// <param name="textRange">The range to show.</param>
		public void EnsureVisible(TextRange textRange) => rootNode.EnsureVisible(textRange);

		/// <summary>Gets or sets the outlining mode.</summary>
		public OutliningMode Mode {
			get => mode;
			set {
				if (mode == value)
					return;
				mode = value;
				document.HandleOutliningModeChanged(EventArgs.Empty);
			}
		}

		/// <summary>Gets the root node, which spans the whole document.</summary>
		public OutliningNode RootNode => rootNode;

		/// <summary>
		/// Determines whether a range is hidden by no collapsed node.
		/// </summary>
		/// <param name="textRange">The range.</param>
		/// <returns><c>true</c> if the range is visible; otherwise, <c>false</c>.</returns>
		public bool VerifyTextRange(TextRange textRange) => rootNode.IsVisible(textRange);

		/// <summary>
		/// Moves the nodes with a modification.
		/// </summary>
		/// <param name="modification">The modification that was applied.</param>
		internal void ApplyModification(DocumentModification modification) => rootNode.ApplyModification(modification);

	}
}
