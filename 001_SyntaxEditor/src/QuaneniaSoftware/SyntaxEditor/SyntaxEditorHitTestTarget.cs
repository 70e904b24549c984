namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the results of a syntax editor hit test.
	/// </summary>
	public enum SyntaxEditorHitTestTarget {
		Unknown,
		HorizontalSplitter,
		VerticalSplitter,
		FourWaySplitter,
		HorizontalSplitButton,
		VerticalSplitButton,
		HorizontalScrollBar,
		VerticalScrollBar,
		ScrollBarBlock,
		EditorViewButtonLink,
		IndicatorMargin,
		LineNumberMargin,
		UserMargin,
		SelectionMargin,
		TextArea,
		WordWrapMargin,
		SelectionMarginOutliningNodeIndicatorBox,
		EditorViewHorizontalScrollBar,
		EditorViewVerticalScrollBar
	}

}
