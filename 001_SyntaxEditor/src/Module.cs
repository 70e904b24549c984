/// <summary>
/// Decodes a string by XORing each character's two bytes with a seed-based running counter, then
/// swapping the bytes.
/// </summary>
internal class Module
{
	internal static string DecryptString(string encrypted, int seed)
	{
		char[] array = encrypted.ToCharArray();
		int num = 548453657 + seed;
		for (int i = 0; i < array.Length; i++)
		{
			byte low = (byte)((array[i] & 255) ^ num++);
			byte high = (byte)((array[i] >> 8) ^ num++);
			array[i] = (char)(low << 8 | high);
		}
		// Interning returns one shared instance for equal decoded results.
		return string.Intern(new string(array));
	}
}
