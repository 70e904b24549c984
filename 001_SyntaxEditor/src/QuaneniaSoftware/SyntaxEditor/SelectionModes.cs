#region Imports

using System;
using System.ComponentModel;
using System.Drawing.Design;

using QuaneniaSoftware.ComponentModel.Design;

#endregion

#region QuaneniaSoftware.SyntaxEditor.SelectionModes

namespace QuaneniaSoftware.SyntaxEditor
{

	/// <summary>
	/// Represents the selection modes that a <see cref="SyntaxEditor">SyntaxEditor</see> supports.
	/// </summary>
	[Flags]
	[Editor(typeof(FlagEnumEditor), typeof(UITypeEditor))]
	public enum SelectionModes
	{

		/// <summary>
		/// Disables selection within the editor.
		/// </summary>
		None = 0,

		/// <summary>
		/// Enables a continuous stream of selection where the positions of the selection are a simple range of offsets within the view.
		/// </summary>
		/// <remarks>
		/// Most word processors typically support this type of selection.
		/// </remarks>
		ContinuousStream = 1,

		/// <summary>
		/// Enables selection in a block (also known as rectangular) fashion where the corners of the selection are defined by two line/character positions within the view.
		/// </summary>
		Block = 2

	}

}

#endregion
