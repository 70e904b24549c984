#region Imports

using System.Collections;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the triggers of a <see cref="SyntaxLanguage"/>.
	/// </summary>
	public class TriggerCollection : CollectionBase {

		/// <summary>
		/// Adds a trigger.
		/// </summary>
		/// <param name="trigger">The trigger to add.</param>
		/// <returns>The index of the trigger.</returns>
		public int Add(Trigger trigger) => this.List.Add(trigger);

		/// <summary>
		/// Gets the trigger at an index.
		/// </summary>
		/// <param name="index">The index.</param>
		public Trigger this[int index] => (Trigger)this.List[index];

	}
}
