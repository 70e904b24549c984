namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents a range of integer values, from a minimum to a maximum.
	/// </summary>
	public struct Range {

		private int min;
		private int max;

		/// <summary>
		/// Initializes a new instance of the <see cref="Range"/> structure.
		/// </summary>
		/// <param name="min">The minimum value.</param>
		/// <param name="max">The maximum value.</param>
		public Range(int min, int max) {
			this.min = min;
			this.max = max;
		}

		/// <summary>
		/// Gets the minimum value.
		/// </summary>
		public int Min {
			get { return min; }
		}

		/// <summary>
		/// Gets the maximum value.
		/// </summary>
		public int Max {
			get { return max; }
		}

	}

}
