using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the CutCopyDrag event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public delegate void CutCopyDragEventHandler(object sender, CutCopyDragEventArgs e);

	/// <summary>
	/// Provides data for the CutCopyDrag event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public class CutCopyDragEventArgs : EventArgs {
		private CutCopyDragSource source;
		private IDataObject dataObject;

		/// <summary>
		/// Initializes a new instance of the <c>CutCopyDragEventArgs</c> class.
		/// </summary>
		/// <param name="source">The operation that raised the event.</param>
		/// <param name="dataObject">The data that will be placed on the clipboard or dragged.</param>
		public CutCopyDragEventArgs(CutCopyDragSource source, IDataObject dataObject) {
			this.source = source;
			this.dataObject = dataObject;
		}

		/// <summary>
		/// Gets the operation that raised the event.
		/// </summary>
		public CutCopyDragSource Source {
			get { return source; }
		}

		/// <summary>
		/// Gets or sets the data that will be placed on the clipboard or dragged.
		/// </summary>
		public IDataObject DataObject {
			get { return dataObject; }
			set { dataObject = value; }
		}
	}
}
