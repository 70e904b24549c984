/*
 * Plays one audio file at a time through the native FMOD stream functions declared below.
 * play_track stops any current stream, initializes the library at 44100 Hz with 32 channels, and
 * pins a zero-terminated copy of the file name. It then opens the stream from that address,
 * releases the pin and starts playback on channel 0. stop_track, and Dispose in part, read the
 * position, stop the stream and close the library. soundHandle is the shared state, and the
 * length, position and stop members pass it straight to native calls, even while it is
 * IntPtr.Zero.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;
using System.Text;
using System.Data;

namespace FMOD
{
    public class FMOD : IDisposable
    {
        private string currentSoundTrack;
        private bool isOnPause;
        private int currentPosition;
        /// <summary>
        /// Set by play_track from the stream open call and reset to IntPtr.Zero by stop_track; the
        /// guards treat a handle as open only when its int value is above zero.
        /// </summary>
        private IntPtr soundHandle;
        private int currentSoundLength;
        /// <summary>
        /// Holds the stream position read just before stop_track or Dispose stops the stream.
        /// </summary>
        private uint uPausePosition;
        /// <summary>
        /// Pins the file name bytes from fmod_getStream until play_track frees it after the stream
        /// is opened.
        /// </summary>
        private GCHandle streamNameHandle;
        [DllImport("fmod.dll", EntryPoint = "FSOUND_Init", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool getfmod_Init(int mixrate, int maxsoftwarechannels, int flags);

        [DllImport("fmod.dll", EntryPoint = "FSOUND_Stream_GetLengthMs", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int getfmod_GetLengthMS(IntPtr fstream);

        [DllImport("fmod.dll", EntryPoint = "FSOUND_Stream_GetLength", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int getfmod_GetLength(IntPtr fstream);

        [DllImport("fmod.dll", EntryPoint = "FSOUND_Stream_GetPosition", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint getfmod_GetPosition(IntPtr fstream);

        [DllImport("fmod.dll", EntryPoint = "FSOUND_Stream_Open", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr getfmod_Open(IntPtr data, int mode, int offset, int length);

        [DllImport("fmod.dll", EntryPoint = "FSOUND_Stream_Play", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int getfmod_Play(int channel, IntPtr fstream);

        [DllImport("fmod.dll", EntryPoint = "FSOUND_Stream_SetPosition", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool getfmod_SetPosition(IntPtr fstream, uint position);

        [DllImport("fmod.dll", EntryPoint = "FSOUND_Stream_Stop", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool getfmod_Stop(IntPtr fstream);

        [DllImport("fmod.dll", EntryPoint = "FSOUND_Close", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern void getfmod_Close();

        [DllImport("fmod.dll", EntryPoint = "FSOUND_Stream_Close", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool getfmod_StreamClose(IntPtr fstream);

        [DllImport("fmod.dll", EntryPoint = "FSOUND_SetSFXMasterVolume", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool getfmod_SetVolume(int volume);

        [DllImport("fmod.dll", EntryPoint = "FSOUND_GetSFXMasterVolume", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int getfmod_GetVolume();

        public FMOD()
        {
            currentSoundTrack = string.Empty;
            isOnPause = false;
            currentPosition = 0;
            soundHandle = IntPtr.Zero;
            currentSoundLength = 0;
        }

        /// <summary>
        /// Stops the stream and closes the library, but leaves soundHandle as it was; any exception
        /// is recorded as the project error and then cleared at once, so nothing is thrown or kept.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                if (((int)soundHandle) > 0)
                {
                    uPausePosition = getfmod_GetPosition(soundHandle);
                    getfmod_Stop(soundHandle);
                    getfmod_Close();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        public void Play(string FileName)
        {
            currentSoundTrack = FileName;
            play_track(0);
        }

        /// <summary>
        /// Mode goes unchanged to the native open call as its mode flags.
        /// </summary>
        public void Play(string FileName, int Mode)
        {
            currentSoundTrack = FileName;
            play_track(Mode);
        }

        public void PlayLoop(string FileName)
        {
            currentSoundTrack = FileName;
            play_track(2);
        }

        public void Stop1()
        {
            stop_track();
        }

        public int Length1
        {
            get
            {
                return getfmod_GetLength(soundHandle);
            }
        }

        public int LengthMs
        {
            get
            {
                return getfmod_GetLengthMS(soundHandle);
            }
        }

        /// <summary>
        /// Reads and writes the position of the current stream through the native calls, with no
        /// check that a stream is open.
        /// </summary>
        public uint Position
        {
            get
            {
                return getfmod_GetPosition(soundHandle);
            }
            set
            {
                getfmod_SetPosition(soundHandle, value);
            }
        }

        public double DLLVersion
        {
            get
            {
                return 1.51;
            }
        }

        /// <summary>
        /// Play a track stream.
        /// </summary>
        /// <param name="mode">stream open mode flags</param>
        private void play_track(int mode)
        {
            // Stopping first closes any earlier stream and the library, so each play starts from a
            // fresh Init with a single open stream.
            stop_track();
            getfmod_Init(44100, 32, 0);
            // Play(string) uses open mode 0 and PlayLoop uses 2.
            soundHandle = getfmod_Open(fmod_getStream(currentSoundTrack), mode, 0, 0);
            // The pinned name is only needed while Open runs, so the pin is released right after
            // it returns and the byte array can be collected.
            if (streamNameHandle.IsAllocated)
            {
                streamNameHandle.Free();
            }
            getfmod_Play(0, soundHandle);
        }

        private void stop_track()
        {
            // A zero handle means nothing was opened or it was already stopped, so repeated calls
            // do nothing.
            if (((int)soundHandle) > 0)
            {
                uPausePosition = getfmod_GetPosition(soundHandle);
                getfmod_Stop(soundHandle);
                getfmod_StreamClose(soundHandle);
                getfmod_Close();
                // Clearing the handle makes later stop_track calls skip the native calls.
                soundHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Gets or sets the library's master sound effects volume; the value is passed through
        /// without range checks.
        /// </summary>
        public int Volume
        {
            get
            {
                return getfmod_GetVolume();
            }
            set
            {
                getfmod_SetVolume(value);
            }
        }

        private IntPtr fmod_getStream(string filename)
        {
            // The native call reads a C string, so a zero byte is appended; for example "a.mp3"
            // becomes six bytes, five characters plus the terminator.
            byte[] filenameBytes = Encoding.Default.GetBytes(filename + '\0');
            // Pinning keeps the garbage collector from moving the array while native code holds
            // its address, and storing the handle in the field lets play_track free it later.
            streamNameHandle = GCHandle.Alloc(filenameBytes, GCHandleType.Pinned);
            return streamNameHandle.AddrOfPinnedObject();
        }

    }
}
