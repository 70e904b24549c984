#region Imports

using System.Collections;
using System.Windows.Forms;

#endregion

namespace QuaneniaSoftware.WinUICore.Commands {

	/// <summary>
	/// Represents an ordered collection of <see cref="CommandLink"/> objects.
	/// </summary>
	public class CommandLinkCollection : CollectionBase {

		/// <summary>
		/// Initializes a new instance of the <see cref="CommandLinkCollection"/> class.
		/// </summary>
		public CommandLinkCollection() {
		}

		/// <summary>
		/// Gets the <see cref="CommandLink"/> at the specified index.
		/// </summary>
		public CommandLink this[int index] {
			get { return (CommandLink)List[index]; }
		}

		/// <summary>
		/// Adds a <see cref="CommandLink"/> to the end of the collection.
		/// </summary>
		/// <param name="link">The link to add.</param>
		/// <returns>The index of the added link.</returns>
		public int Add(CommandLink link) {
			return List.Add(link);
		}

		/// <summary>
		/// Adds the specified links to the end of the collection, in order.
		/// </summary>
		/// <param name="links">The links to add.</param>
		public void AddRange(CommandLink[] links) {
			foreach (CommandLink link in links)
				List.Add(link);
		}

		/// <summary>
		/// Returns the links whose key binding is triggered by the specified key data, in collection order.
		/// </summary>
		/// <param name="keyData">The key data, a key code combined with modifier flags.</param>
		/// <returns>The applicable links; an empty array when none applies.</returns>
		public CommandLink[] GetApplicableCommandLinks(Keys keyData) {
			ArrayList links = new ArrayList();
			foreach (CommandLink link in List) {
				if (link.KeyBinding.Matches(keyData))
					links.Add(link);
			}
			return (CommandLink[])links.ToArray(typeof(CommandLink));
		}

	}

}
