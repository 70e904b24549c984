namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the available behaviors for scroll bars and whether they are visible or not.
	/// </summary>
	public enum ScrollBarType
	{

		/// <summary>Horizontal and vertical scroll bars are displayed and are position-aware, meaning they disappear when they are not needed.</summary>
		Both,

		/// <summary>Horizontal and vertical scroll bars are shown and are not position-aware.</summary>
		ForcedBoth,

		/// <summary>Horizontal scroll bar is shown and is not position-aware; vertical scroll bar is disabled.</summary>
		ForcedHorizontal,

		/// <summary>Vertical scroll bar is shown and is not position-aware; horizontal scroll bar is disabled.</summary>
		ForcedVertical,

		/// <summary>Horizontal scroll bar is displayed and is position-aware, meaning it disappears when it is not needed; vertical scroll bar is disabled.</summary>
		Horizontal,

		/// <summary>Vertical scroll bar is displayed and is position-aware, meaning it disappears when it is not needed; horizontal scroll bar is disabled.</summary>
		Vertical,

		/// <summary>Both scroll bars are hidden.</summary>
		None

	}

}
