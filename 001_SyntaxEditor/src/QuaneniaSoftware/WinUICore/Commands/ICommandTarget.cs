namespace QuaneniaSoftware.WinUICore.Commands {

	/// <summary>
	/// Provides the members of an object that can receive and run commands.
	/// </summary>
	public interface ICommandTarget {

		/// <summary>
		/// Raises the specified command on this target.
		/// </summary>
		/// <param name="command">The <see cref="Command"/> to raise.</param>
		/// <returns><c>true</c> if the command was handled; otherwise, <c>false</c>.</returns>
		bool RaiseCommand(Command command);

	}

}
