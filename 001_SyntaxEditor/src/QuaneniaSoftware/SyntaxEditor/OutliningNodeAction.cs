namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Indicates how an outlining node action should be handled.
	/// </summary>
	public enum OutliningNodeAction {
		/// <summary>
		/// No action is handled by the view.
		/// </summary>
		NoChange,
		/// <summary>
		/// An outlining start node is inserted by the view.
		/// </summary>
		Start,
		/// <summary>
		/// An outlining end node is inserted by the view.
		/// </summary>
		End
	}

}
