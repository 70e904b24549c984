namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Provides the members of a renderer that a <see cref="ScrollBar"/> can use: the scroll bar draws
	/// itself in the system style and repaints when the renderer's properties change.
	/// </summary>
	public interface IScrollBarRenderer : IUIRenderer {
	}

}
