#region Imports

using System;

#endregion

namespace QuaneniaSoftware.ComponentModel {

	/// <summary>
	/// The base class of the exceptions of the libraries.
	/// </summary>
	public class ExceptionBase : Exception {

		/// <summary>
		/// Initializes a new instance of the <see cref="ExceptionBase"/> class.
		/// </summary>
		public ExceptionBase() {
		}

	}

}
