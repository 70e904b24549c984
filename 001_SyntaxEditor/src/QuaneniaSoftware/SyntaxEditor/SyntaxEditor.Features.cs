using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// The split, outlining, indicator and scroll bar button parts of the control.
	/// </summary>
	public partial class SyntaxEditor : UIControl, ICommandTarget {
		// The range of a vertical splitter drag; selectedRange holds the horizontal one
		private QuaneniaSoftware.Drawing.Range verticalDragRange;
	}
}
