namespace QuaneniaSoftware.WinUICore.Commands {

	/// <summary>
	/// The base class of all commands that a <see cref="CommandLink"/> binds to a key and an <see cref="ICommandTarget"/> raises.
	/// </summary>
	public abstract class Command {

		/// <summary>
		/// Initializes a new instance of the <see cref="Command"/> class.
		/// </summary>
		protected Command() {
		}

	}

}
