#region Imports

using System;
using System.Collections;

#endregion

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Keeps one shared renderer for each renderer type, for as long as controls use it.
	/// </summary>
	public static class UIRendererManager {

		private static Hashtable rendererData = new Hashtable();

		/// <summary>
		/// Registers one more user of a renderer type; the first user registers the factory that creates its renderer.
		/// </summary>
		/// <param name="rendererType">The renderer type, for instance an interface type.</param>
		/// <param name="factory">The factory that creates the renderer when none is registered yet.</param>
		public static void IncrementUsageCount(Type rendererType, IUIRendererFactory factory) {
			lock (rendererData) {
				RendererData data = (RendererData)rendererData[rendererType];
				if (data == null) {
					data = new RendererData(factory);
					rendererData[rendererType] = data;
				}
				data.usageCount++;
			}
		}

		/// <summary>
		/// Unregisters one user of a renderer type; when the last user leaves, the renderer is released.
		/// </summary>
		/// <param name="rendererType">The renderer type.</param>
		public static void DecrementUsageCount(Type rendererType) {
			lock (rendererData) {
				RendererData data = (RendererData)rendererData[rendererType];
				if (data == null)
					return;
				data.usageCount--;
				if (data.usageCount == 0) {
					rendererData.Remove(rendererType);
					data.Release();
				}
			}
		}

		/// <summary>
		/// Returns the data registered for a renderer type.
		/// </summary>
		/// <param name="rendererType">The renderer type.</param>
		/// <returns>The <see cref="RendererData"/>; <c>null</c> when the type has no users.</returns>
		public static RendererData GetRendererData(Type rendererType) {
			lock (rendererData) {
				return (RendererData)rendererData[rendererType];
			}
		}

		#region RendererData

		/// <summary>
		/// Holds the shared renderer of one renderer type.
		/// </summary>
		public class RendererData {

			private IUIRendererFactory factory;
			private IUIRenderer renderer;
			private EventHandler rendererPropertyChangedHandler;
			internal int usageCount;

			/// <summary>
			/// Initializes a new instance of the <see cref="RendererData"/> class.
			/// </summary>
			/// <param name="factory">The factory that creates the renderer.</param>
			internal RendererData(IUIRendererFactory factory) {
				this.factory = factory;
			}

			/// <summary>
			/// Gets the renderer, creating it on first use.
			/// </summary>
			public IUIRenderer Renderer {
				get {
					lock (this) {
						if (renderer == null) {
							renderer = factory.CreateRenderer();
							renderer.PropertyChanged += new EventHandler(this.OnRendererPropertyChanged);
						}
						return renderer;
					}
				}
			}

			/// <summary>
			/// Occurs when a property of the renderer changes.
			/// </summary>
			public event EventHandler RendererPropertyChanged {
				add { lock (this) { rendererPropertyChangedHandler += value; } }
				remove { lock (this) { rendererPropertyChangedHandler -= value; } }
			}

			/// <summary>
			/// Passes a property change of the renderer on to the <see cref="RendererPropertyChanged"/> handlers.
			/// </summary>
			private void OnRendererPropertyChanged(object sender, EventArgs e) {
				EventHandler handler = rendererPropertyChangedHandler;
				if (handler != null)
					handler(sender, e);
			}

			/// <summary>
			/// Unhooks and disposes the renderer after its last user has left.
			/// </summary>
			internal void Release() {
				lock (this) {
					if (renderer == null)
						return;
					renderer.PropertyChanged -= new EventHandler(this.OnRendererPropertyChanged);
					if (renderer is IDisposable)
						((IDisposable)renderer).Dispose();
					renderer = null;
				}
			}

		}

		#endregion

	}

}
