/*
 * Plain stand-in for the sound output device that play_sound handed its samples to. It "plays" a
 * clip by waiting for its duration, so the caller returns when the sound would have ended.
 */
using System;
using System.Threading;

internal static class SoundOutput
{
    /// <summary>
    /// Waits for the time that samples take at bytesPerSecond (a 1-second clip waits 1 second).
    /// </summary>
    internal static void Play(byte[] samples, int bytesPerSecond)
    {
        Thread.Sleep(TimeSpan.FromSeconds((double)samples.Length / bytesPerSecond));
    }
}
