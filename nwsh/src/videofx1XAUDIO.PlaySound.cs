/*
 * The playback thread that start_sound starts: it reads the RIFF/WAVE file named by wav_file and
 * plays its samples. A missing or unreadable file raises audio_failed_flag0 and clears play_ok;
 * a good one sets play_ok, plays to the end and then raises audio_stopped_flag.
 */
using System;
using System.IO;
using System.Text;

public partial class videofx1XAUDIO
{
    public static unsafe void play_sound()
    {
        byte[] samples = read_wav(new string(wav_file), out int bytesPerSecond);
        if (samples == null)
        {
            audio_failed_flag0 = 1;
            play_ok = false;
            return;
        }
        play_ok = true;
        audio_stopped_flag = false;
        SoundOutput.Play(samples, bytesPerSecond);
        audio_stopped_flag = true;
    }

    /// <summary>
    /// Returns the data chunk of a RIFF/WAVE file and the byte rate from its fmt chunk, or null
    /// when the file is missing, is not RIFF/WAVE, or lacks either chunk.
    /// </summary>
    private static byte[] read_wav(string path, out int bytesPerSecond)
    {
        bytesPerSecond = 0;
        if (!File.Exists(path))
            return null;
        byte[] file = File.ReadAllBytes(path);
        if (file.Length < 12 || Encoding.ASCII.GetString(file, 0, 4) != "RIFF" || Encoding.ASCII.GetString(file, 8, 4) != "WAVE")
            return null;
        byte[] samples = null;
        // Chunks follow the 12-byte header: a 4-byte id, a 4-byte size, then the body padded to an
        // even length.
        for (int pos = 12; pos + 8 <= file.Length; pos += 8 + ((BitConverter.ToInt32(file, pos + 4) + 1) & ~1))
        {
            string id = Encoding.ASCII.GetString(file, pos, 4);
            int size = Math.Min(BitConverter.ToInt32(file, pos + 4), file.Length - pos - 8);
            if (id == "fmt " && size >= 12)
                bytesPerSecond = BitConverter.ToInt32(file, pos + 16);
            else if (id == "data")
                samples = file.AsSpan(pos + 8, size).ToArray();
        }
        return bytesPerSecond > 0 ? samples : null;
    }
}
