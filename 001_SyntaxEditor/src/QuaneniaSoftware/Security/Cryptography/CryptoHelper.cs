#region Imports

using System;
using System.Text;

#endregion

namespace QuaneniaSoftware.Security.Cryptography {

	/// <summary>
	/// Encrypts and decrypts strings with a key stream drawn from a seed.
	/// </summary>
	/// <remarks>
	/// The UTF-8 bytes of the text are combined by XOR with bytes of a linear congruential sequence that starts at the
	/// seed, and written as Base64. The same seed decrypts the text again. It hides text; it is not strong encryption.
	/// </remarks>
	public class CryptoHelper {

		/// <summary>
		/// Initializes a new instance of the <see cref="CryptoHelper"/> class.
		/// </summary>
		public CryptoHelper() {
		}

		/// <summary>
		/// Encrypts a string.
		/// </summary>
		/// <param name="text">The text to encrypt.</param>
		/// <param name="seed">The seed of the key stream.</param>
		/// <returns>The encrypted text, in Base64.</returns>
		public string EncryptString(string text, int seed) {
			byte[] data = Encoding.UTF8.GetBytes(text);
			ApplyKeyStream(data, seed);
			return Convert.ToBase64String(data);
		}

		/// <summary>
		/// Decrypts a string that <see cref="EncryptString"/> encrypted with the same seed.
		/// </summary>
		/// <param name="encrypted">The encrypted text, in Base64.</param>
		/// <param name="seed">The seed of the key stream.</param>
		/// <returns>The decrypted text.</returns>
		public string DecryptString(string encrypted, int seed) {
			byte[] data = Convert.FromBase64String(encrypted);
			ApplyKeyStream(data, seed);
			return Encoding.UTF8.GetString(data);
		}

		/// <summary>
		/// Combines the data with the key stream of a seed; applying it twice gives the data back.
		/// </summary>
		internal static void ApplyKeyStream(byte[] data, int seed) {
			uint state = (uint)seed;
			for (int index = 0; index < data.Length; index++) {
				state = unchecked(state * 1103515245u + 12345u);
				data[index] ^= (byte)(state >> 16);
			}
		}

	}

}
