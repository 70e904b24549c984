#region Imports

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace QuaneniaSoftware.Products.SyntaxEditor {

	/// <summary>
	/// Provides the icons and cursors of the editor.
	/// </summary>
	public class AssemblyResources {

		/// <summary>
		/// Initializes a new instance of the <see cref="AssemblyResources"/> class.
		/// </summary>
		internal AssemblyResources() {
		}

		/// <summary>
		/// Returns a new icon for a code element: a square in the color of its kind, marked in the color of its access
		/// (private red, internal blue, protected yellow; public unmarked). The caller disposes it.
		/// </summary>
		/// <param name="resource">The icon.</param>
		/// <returns>The new <see cref="Icon"/>.</returns>
		public Icon GetIcon(IconResource resource) {
			string kind = resource.ToString();
			Color mark = Color.Empty;
			if (kind.StartsWith("Private"))
				mark = Color.Firebrick;
			else if (kind.StartsWith("Internal"))
				mark = Color.RoyalBlue;
			else if (kind.StartsWith("Protected"))
				mark = Color.Gold;
			foreach (string access in new string[] { "Private", "Internal", "Protected", "Public" }) {
				if (kind.StartsWith(access))
					kind = kind.Substring(access.Length);
			}
			return ResourceImages.CreateIcon(GetKindColor(kind), mark);
		}

		/// <summary>
		/// Returns the color of a kind of code element.
		/// </summary>
		private static Color GetKindColor(string kind) {
			switch (kind) {
				case "Class":
				case "Structure":
				case "Delegate":
				case "StandardModule":
					return Color.DarkOrange;
				case "Interface":
				case "Enumeration":
				case "EnumerationItem":
					return Color.SteelBlue;
				case "Method":
				case "ExtensionMethod":
				case "Operator":
					return Color.MediumPurple;
				case "Constant":
				case "Field":
				case "Property":
					return Color.Teal;
				case "Event":
				case "Warning":
					return Color.Yellow;
				case "Assembly":
				case "Namespace":
				case "Folder":
					return Color.BurlyWood;
				default:
					return Color.Silver;
			}
		}

		/// <summary>
		/// Returns a new cursor: an arrow with a small triangle that points the way the search runs.
		/// </summary>
		/// <param name="resource">The cursor.</param>
		/// <returns>The new <see cref="Cursor"/>.</returns>
		public Cursor GetCursor(CursorResource resource) {
			return ResourceImages.CreateArrowCursor(false, (resource == CursorResource.IncrementalSearchForward ? 1 : -1));
		}

	}

}
