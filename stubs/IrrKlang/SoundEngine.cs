// Stand-in for the irrKlang sound engine (.NET namespace IrrKlang; the library is served by no registry here).
// A plain stand-in sound device: the engine keeps PCM sound sources and "plays" one by waiting, on a
// background task, for its duration (again and again when looped) until it ends, its source is removed or
// the engine is disposed. Only the members that LandaRia uses.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace IrrKlang
{
    /// <summary>PCM layout of a recording or a sound source. The stand-in device uses 8-bit unsigned
    /// mono samples at 44100 Hz.</summary>
    public class AudioFormat
    {
        internal int SampleRate = 44100;
        internal int ChannelCount = 1;
        internal int BytesPerSample = 1;

        internal int BytesPerSecond => SampleRate * ChannelCount * BytesPerSample;
    }

    public class ISoundSource : IDisposable
    {
        readonly ISoundEngine engine;
        internal readonly byte[] Data;
        internal readonly TimeSpan Duration;

        internal ISoundSource(ISoundEngine engine, byte[] data, AudioFormat format)
        {
            this.engine = engine;
            Data = (byte[])data.Clone();
            Duration = TimeSpan.FromSeconds((double)Data.Length / format.BytesPerSecond);
        }

        /// <summary>Removes the source from its engine and stops the sounds that play it.</summary>
        public void Dispose()
        {
            engine.RemoveSource(this);
        }
    }

    /// <summary>One playing of a sound source.</summary>
    public class ISound
    {
        readonly CancellationTokenSource stop = new CancellationTokenSource();
        internal readonly ISoundSource Source;
        internal Task Playing = Task.CompletedTask;

        internal ISound(ISoundSource source)
        {
            Source = source;
        }

        internal void Play(bool looped)
        {
            CancellationToken token = stop.Token;
            Playing = Task.Run(async () =>
            {
                do
                    await Task.Delay(Source.Duration, token);
                while (looped && Source.Duration > TimeSpan.Zero);
            }, token);
        }

        internal void Stop()
        {
            stop.Cancel();
        }
    }

    /// <summary>Told when a sound stops playing.</summary>
    public interface ISoundStopEventReceiver
    {
        void OnSoundStopped(ISound sound, StopEventCause reason, object userData);
    }

    /// <summary>Why a sound stopped; the stand-in raises no stop events, so it names no causes.</summary>
    public enum StopEventCause
    {
    }

    public class ISoundEngine : IDisposable
    {
        readonly object sync = new object();
        readonly Dictionary<string, ISoundSource> sources = new Dictionary<string, ISoundSource>();
        readonly List<ISound> sounds = new List<ISound>();
        bool disposed;

        internal bool IsDisposed => disposed;

        /// <summary>Registers the samples (copied) under soundName, replacing a source of that name.</summary>
        public ISoundSource AddSoundSourceFromPCMData(byte[] data, string soundName, AudioFormat format)
        {
            ISoundSource source = new ISoundSource(this, data, format);
            lock (sync)
            {
                if (disposed)
                    throw new ObjectDisposedException(nameof(ISoundEngine));
                if (sources.TryGetValue(soundName, out ISoundSource old))
                    StopSounds(old);
                sources[soundName] = source;
            }
            return source;
        }

        /// <summary>Starts playing the source unless startPaused; the stand-in has no sound effects.</summary>
        public ISound Play2D(ISoundSource source, bool playLooped, bool startPaused, bool enableSoundEffects)
        {
            ISound sound = new ISound(source);
            lock (sync)
            {
                if (disposed || !sources.ContainsValue(source))
                    return null;
                sounds.RemoveAll(s => s.Playing.IsCompleted);
                sounds.Add(sound);
                if (!startPaused)
                    sound.Play(playLooped);
            }
            return sound;
        }

        public void RemoveAllSoundSources()
        {
            lock (sync)
            {
                foreach (ISound sound in sounds)
                    sound.Stop();
                sounds.Clear();
                sources.Clear();
            }
        }

        internal void RemoveSource(ISoundSource source)
        {
            lock (sync)
            {
                StopSounds(source);
                foreach (KeyValuePair<string, ISoundSource> entry in new List<KeyValuePair<string, ISoundSource>>(sources))
                    if (entry.Value == source)
                        sources.Remove(entry.Key);
            }
        }

        void StopSounds(ISoundSource source)
        {
            foreach (ISound sound in sounds)
                if (sound.Source == source)
                    sound.Stop();
            sounds.RemoveAll(s => s.Source == source);
        }

        public void Dispose()
        {
            RemoveAllSoundSources();
            lock (sync)
                disposed = true;
        }
    }
}
