using System;
using System.IO;
using Xunit;

namespace FMOD.Tests
{
	/// <summary>
	/// Plays WAV files the tests write through FMOD.FMOD and the native stand-in (stubs/fmod).
	/// One class, so the tests run one after another on the one native engine.
	/// </summary>
	public class FmodTests : IDisposable
	{
		readonly string wav = Path.Combine(Path.GetTempPath(), "fmodtest-" + Guid.NewGuid().ToString("N") + ".wav");

		/// <summary>Writes a mono 8-bit PCM WAV of the given length (8000 bytes a second).</summary>
		string WriteWav(int ms) {
			int data = 8 * ms;
			using (BinaryWriter w = new BinaryWriter(File.Create(wav))) {
				w.Write("RIFF".ToCharArray()); w.Write(36 + data); w.Write("WAVE".ToCharArray());
				w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
				w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
				w.Write("data".ToCharArray()); w.Write(data); w.Write(new byte[data]);
			}
			return wav;
		}

		public void Dispose() {
			File.Delete(wav);
		}

		[Fact]
		public void Play_GivesLengthInBytesAndMs() {
			using (FMOD fmod = new FMOD()) {
				fmod.Play(WriteWav(1500));
				Assert.Equal(44 + 12000, fmod.Length1);
				Assert.Equal(1500, fmod.LengthMs);
			}
		}

		[Fact]
		public void Stop1_ClosesTheStreamAndASecondStop1LeavesOtherStreamsAlone() {
			FMOD first = new FMOD(), second = new FMOD();
			first.Play(WriteWav(1000));
			first.Stop1();
			Assert.Equal(0, first.Length1);
			second.Play(wav);
			first.Stop1();
			Assert.Equal(44 + 8000, second.Length1);
			second.Stop1();
		}

		[Fact]
		public void Dispose_StopsAndShutsTheEngine() {
			FMOD fmod = new FMOD();
			fmod.Play(WriteWav(1000));
			fmod.Dispose();
			Assert.Equal(0u, fmod.Position);
			Assert.Equal(0, fmod.Length1);
		}

		[Fact]
		public void Play_MissingFileGivesNoStream() {
			using (FMOD fmod = new FMOD()) {
				fmod.Play(wav + ".missing");
				Assert.Equal(0, fmod.Length1);
				Assert.Equal(0, fmod.LengthMs);
				fmod.Stop1();
			}
		}
	}
}
