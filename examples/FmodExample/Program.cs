using System;

namespace FmodExample
{
	/// <summary>
	/// Plays the sound file named on the command line through FMOD.FMOD and prints its figures.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 1) {
				Console.Error.WriteLine("usage: mono FmodExample.exe file.wav");
				return 2;
			}
			using (FMOD.FMOD fmod = new FMOD.FMOD()) {
				fmod.Play(args[0]);
				Console.WriteLine("LengthMs: " + fmod.LengthMs);
				Console.WriteLine("Length1:  " + fmod.Length1);
				Console.WriteLine("Position: " + fmod.Position);
				Console.WriteLine("Volume:   " + fmod.Volume);
				fmod.Stop1();
			}
			return 0;
		}
	}
}
