namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Provides the members of a factory that creates the shared renderer for a renderer type of <see cref="UIRendererManager"/>.
	/// </summary>
	public interface IUIRendererFactory {

		/// <summary>
		/// Creates a renderer.
		/// </summary>
		/// <returns>The new renderer.</returns>
		IUIRenderer CreateRenderer();

	}

}
