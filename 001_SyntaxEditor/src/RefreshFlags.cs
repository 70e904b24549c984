#region Imports

using System;

#endregion

/// <summary>
/// Specifies what the views of a document must refresh.  The first four values are the actions that are
/// applied as bits; the next five are single actions; the rest combine the bits.
/// </summary>
[Flags]
public enum RefreshFlags {

	/// <summary>No refresh.</summary>
	None						= 0x0000,
	/// <summary>Invalidates the word wrap state of the display lines.</summary>
	InvalidateWordWrapFlags		= 0x0001,
	/// <summary>Invalidates the renderer and the cached drawing resources.</summary>
	InvalidateRenderer			= 0x0002,
	/// <summary>Recalculates the word wrapping of the display lines.</summary>
	ProcessWordWrap				= 0x0004,
	/// <summary>Invalidates the layout and the painting of the views.</summary>
	InvalidateViewLayout		= 0x0008,

	/// <summary>Suspends painting.</summary>
	SuspendPainting				= 0x0010,
	/// <summary>Resumes painting.</summary>
	ResumePainting				= 0x0020,
	/// <summary>Suspends the selection events of the views.</summary>
	SuspendSelectionEvents		= 0x0040,
	/// <summary>Resumes the selection events of the views.</summary>
	ResumeSelectionEvents		= 0x0080,
	/// <summary>Activates the caret of the views.</summary>
	ActivateCaret				= 0x0100,

	/// <summary>Repaints the views.</summary>
	Paint						= InvalidateViewLayout,
	/// <summary>Repaints the views.</summary>
	Repaint						= InvalidateViewLayout,
	/// <summary>Repaints the caret.</summary>
	Caret						= InvalidateViewLayout,
	/// <summary>Updates the scroll bars.</summary>
	ScrollBars					= InvalidateViewLayout,
	/// <summary>Refreshes a view.</summary>
	View						= InvalidateViewLayout,
	/// <summary>Refreshes all views.</summary>
	Views						= InvalidateViewLayout,
	/// <summary>Redraws the views with a new renderer state.</summary>
	Redraw						= InvalidateRenderer | InvalidateViewLayout,
	/// <summary>Renders the views with a new renderer state.</summary>
	Render						= InvalidateRenderer | InvalidateViewLayout,
	/// <summary>Recalculates the line layout.</summary>
	Layout						= ProcessWordWrap | InvalidateViewLayout,
	/// <summary>Recalculates the line layout.</summary>
	Arrange						= ProcessWordWrap | InvalidateViewLayout,
	/// <summary>Recalculates the line numbers.</summary>
	LineNumbers					= ProcessWordWrap | InvalidateViewLayout,
	/// <summary>Measures the lines again.</summary>
	Measure						= InvalidateWordWrapFlags | ProcessWordWrap | InvalidateViewLayout,
	/// <summary>Recalculates all metrics.</summary>
	Metrics						= InvalidateWordWrapFlags | InvalidateRenderer | ProcessWordWrap | InvalidateViewLayout,
	/// <summary>The font of the editor changed.</summary>
	SyntaxEditorFontChanged		= Metrics,
	/// <summary>Resets the views.</summary>
	Reset						= Metrics,
	/// <summary>Refreshes everything.</summary>
	All							= Metrics,

}
