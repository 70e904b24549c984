#region Imports

using System.Windows.Forms;

#endregion

namespace QuaneniaSoftware.Products.WinUICore {

	/// <summary>
	/// Provides the cursors of the user interface library.
	/// </summary>
	public class AssemblyResources {

		/// <summary>
		/// Initializes a new instance of the <see cref="AssemblyResources"/> class.
		/// </summary>
		internal AssemblyResources() {
		}

		/// <summary>
		/// Returns a new cursor.
		/// </summary>
		/// <param name="resource">The cursor.</param>
		/// <returns>The new <see cref="Cursor"/>.</returns>
		public Cursor GetCursor(CursorResource resource) {
			return ResourceImages.CreateArrowCursor(true, 0);
		}

	}

}
