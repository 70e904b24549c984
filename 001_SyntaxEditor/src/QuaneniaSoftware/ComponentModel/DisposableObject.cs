#region Imports

using System;

#endregion

namespace QuaneniaSoftware.ComponentModel {
	/// <summary>
	/// Provides a base implementation of <see cref="IDisposable"/>.
	/// </summary>
	public abstract class DisposableObject : IDisposable {

		private bool isDisposed;

		/// <summary>
		/// Initializes a new instance of the <c>DisposableObject</c> class.
		/// </summary>
		protected DisposableObject() {}

		/// <summary>
		/// Releases the resources used by the object.
		/// </summary>
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the resources used by the object.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing) {
			isDisposed = true;
		}

		/// <summary>
		/// Gets whether the object has been disposed.
		/// </summary>
		public bool IsDisposed => isDisposed;

	}
}
