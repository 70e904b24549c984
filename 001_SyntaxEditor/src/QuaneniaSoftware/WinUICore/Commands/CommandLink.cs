namespace QuaneniaSoftware.WinUICore.Commands {

	/// <summary>
	/// Links a <see cref="Command"/> to the <see cref="KeyBinding"/> that triggers it.
	/// </summary>
	public class CommandLink {

		private Command command;
		private KeyBinding keyBinding;

		/// <summary>
		/// Initializes a new instance of the <see cref="CommandLink"/> class.
		/// </summary>
		/// <param name="command">The command to run.</param>
		/// <param name="keyBinding">The key binding that triggers the command.</param>
		public CommandLink(Command command, KeyBinding keyBinding) {
			this.command = command;
			this.keyBinding = keyBinding;
		}

		/// <summary>
		/// Gets the command to run.
		/// </summary>
		public Command Command {
			get { return command; }
		}

		/// <summary>
		/// Gets the key binding that triggers the command.
		/// </summary>
		public KeyBinding KeyBinding {
			get { return keyBinding; }
		}

	}

}
