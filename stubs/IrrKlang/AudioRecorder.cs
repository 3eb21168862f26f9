// Stand-in for the irrKlang audio recorder (.NET namespace IrrKlang; the library is served by no registry here).
// A plain stand-in microphone: between StartRecordingBufferedAudio and StopRecordingAudio it "records" a
// 440 Hz tone, and on stop hands back, as RecordedAudioData, the 8-bit samples for the time it was recording.
// Only the members that LandaRia uses.
using System;
using System.Diagnostics;

namespace IrrKlang
{
    public class IAudioRecorder : IDisposable
    {
        const double ToneHz = 440.0;

        readonly ISoundEngine engine;
        readonly AudioFormat format = new AudioFormat();
        readonly Stopwatch clock = new Stopwatch();
        long samplesMade; // keeps the tone's phase running on from one recording to the next
        bool disposed;

        public IAudioRecorder(ISoundEngine engine)
        {
            this.engine = engine;
        }

        public AudioFormat AudioFormat => format;

        /// <summary>The samples of the last finished recording (null before the first); the array is the
        /// recorder's own, and the caller may change it.</summary>
        public byte[] RecordedAudioData { get; private set; }

        public bool StartRecordingBufferedAudio()
        {
            if (disposed || engine.IsDisposed || clock.IsRunning)
                return false;
            clock.Restart();
            return true;
        }

        public void StopRecordingAudio()
        {
            if (!clock.IsRunning)
                return;
            clock.Stop();
            int count = (int)(clock.Elapsed.TotalSeconds * format.SampleRate) * format.ChannelCount;
            byte[] samples = new byte[count];
            for (int i = 0; i < count; i++)
            {
                double t = (double)(samplesMade + i / format.ChannelCount) / format.SampleRate;
                samples[i] = (byte)(128 + 100 * Math.Sin(2 * Math.PI * ToneHz * t));
            }
            samplesMade += count / format.ChannelCount;
            RecordedAudioData = samples;
        }

        public void Dispose()
        {
            clock.Stop();
            disposed = true;
        }
    }
}
