#region Imports

using System.Drawing;

#endregion

namespace QuaneniaSoftware.Drawing {

	/// <summary>
	/// Represents a color that is built from other colors.
	/// </summary>
	public struct UIColor {

		private Color color;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIColor"/> structure.
		/// </summary>
		/// <param name="color">The color.</param>
		public UIColor(Color color) {
			this.color = color;
		}

		/// <summary>
		/// Returns a mix of two colors, each channel moved from the first color toward the second by the specified amount.
		/// </summary>
		/// <param name="color1">The first color.</param>
		/// <param name="color2">The second color.</param>
		/// <param name="amount">The share of the second color, from 0 (only the first color) to 1 (only the second).</param>
		/// <returns>The mixed color.</returns>
		public static UIColor FromMix(Color color1, Color color2, float amount) {
			return new UIColor(Color.FromArgb(
				Mix(color1.A, color2.A, amount), Mix(color1.R, color2.R, amount), Mix(color1.G, color2.G, amount), Mix(color1.B, color2.B, amount)));
		}

		/// <summary>
		/// Mixes one color channel.
		/// </summary>
		private static int Mix(int value1, int value2, float amount) {
			return (int)System.Math.Round(value1 + (value2 - value1) * amount);
		}

		/// <summary>
		/// Returns the <see cref="Color"/> this object represents.
		/// </summary>
		/// <returns>The <see cref="Color"/>.</returns>
		public Color ToColor() {
			return color;
		}

	}

}
