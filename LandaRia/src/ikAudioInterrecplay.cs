/*
 * Runs a background loop that keeps recording short audio clips, optionally keeps a slice of each
 * for the graph window, and plays each clip back through a second engine. recplayInterlace starts
 * the loop on a background thread. startIR then chooses, once, between two modes. One is plain
 * record-and-replay with recorder2 and engine3. The other, using recorder3 and engine5, first
 * mixes each clip with MainWindow's engine output buffer. The loop runs until its stop flag is
 * set, and ik_exit disposes every engine, recorder and sound source the class holds.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using IrrKlang;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Interop;
using Microsoft.Win32;
using System.Windows.Ink;
using System.Windows.Media.Effects;


namespace LandaRia
{
    /// <summary>
    /// All state is static, so the whole program shares one set of engines, recorders and flags,
    /// created when the class is first used.
    /// </summary>
    class ikAudioInterrecplay
    {

        /// <summary>
        /// stop_flag ends the plain loop and stop_flag_plus ends the mixing loop; the background
        /// thread checks the matching flag before every pass.
        /// </summary>
        public static bool stop_flag = false;
        public static bool stop_flag_plus = false;
        /// <summary>
        /// Passed to Play2D as the looping setting for every clip played.
        /// </summary>
        public static bool loop_flag = false;
        public static bool continue_flag = false;
        /// <summary>
        /// Passed to MainWindow.Pause between starting and stopping each recording.
        /// </summary>
        public static int pause = 200;

        static string rec_sound2 = "recording2";
        static string rec_sound3 = "recording3";
        static string rec_sound4 = "recording4";
        /// <summary>
        /// recorder2 records through engine2 and its clips play on engine3; recorder3 records
        /// through engine4 and the mixed clips play on engine5.
        /// </summary>
        public static ISoundEngine engine2 = new ISoundEngine();
        public static IAudioRecorder recorder2 = new IAudioRecorder(engine2);
        public static ISoundEngine engine3 = new ISoundEngine();

        public static ISoundEngine engine4 = new ISoundEngine();
        public static IAudioRecorder recorder3 = new IAudioRecorder(engine4);
        public static ISoundEngine engine5 = new ISoundEngine();

        /// <summary>
        /// Overwritten with the recorder's format on every pass of either loop, and used to play
        /// that pass's data.
        /// </summary>
        public static AudioFormat af3 = new AudioFormat();
        public static ISoundSource soundsource2;
        public static ISoundSource soundsource3;

        /// <summary>
        /// Each array holds the first thirtieth of the latest clip and is filled only while
        /// MainWindow.graphwin_on is set.
        /// </summary>
        public static byte[] sound2Data;
        public static byte[] sound2Data_webc;


        public static void recplayInterlace()
        {
            // Only stop_flag is cleared here; stop_flag_plus keeps whatever value it already has.
            stop_flag = false;
            Thread reThread = new Thread(() => startIR());
            // A background thread does not keep the process alive once the application exits.
            reThread.IsBackground = true;
            reThread.Start();
        }

        

        static void startIR()
        {
            // The mode is chosen once per thread, so changing the flag later does not switch a
            // loop that is already running.
            if (!MainWindow.directsound_plusAIEng_flag)
            {
                while (!stop_flag)
                {
                    try
                    {
                        // Clears the previous pass's sources, then records with
                        // MainWindow.Pause(pause) between start and stop.
                        engine2.RemoveAllSoundSources();
                        recorder2.StartRecordingBufferedAudio();
                        MainWindow.Pause(pause);
                        recorder2.StopRecordingAudio();
                        af3 = recorder2.AudioFormat;
                        
                        if (MainWindow.graphwin_on)
                        {
                            // Uses integer division: a 17640-byte clip keeps 588 bytes for the
                            // graph, and a clip under 30 bytes gives an empty array.
                            sound2Data = new byte[recorder2.RecordedAudioData.Length / 30];
                            Array.Copy(recorder2.RecordedAudioData, sound2Data, recorder2.RecordedAudioData.Length / 30);
                        }
                        // Only the newest clip stays registered on engine3 before it is played.
                        engine3.RemoveAllSoundSources();
                        soundsource2 = engine3.AddSoundSourceFromPCMData(recorder2.RecordedAudioData, rec_sound3, af3);
                        engine3.Play2D(soundsource2, loop_flag, false, false);
                    }
                    catch
                    {
                        // Any exception drops the sources on both engines, and the loop carries on
                        // with the next pass.
                        engine2.RemoveAllSoundSources();
                        engine3.RemoveAllSoundSources();
                    }
                }
                return;
            }
            else // this time recorder3 records from the web cam audio and mixes with AI Engine's audio output.
            {
                // With no engine output to mix, the method returns at once and no loop runs.
                if (MainWindow.audio_out_buffer_byte_webc != null && MainWindow.audio_out_buffer_byte_webc.Length != 0)
                {
                    while (!stop_flag_plus)
                    {
                        try
                        {
                            engine4.RemoveAllSoundSources();
                            recorder3.StartRecordingBufferedAudio();
                            MainWindow.Pause(pause);
                            recorder3.StopRecordingAudio();
                            af3 = recorder3.AudioFormat;

                            int count = 0;
                            // The shorter buffer is reused from its start, so a 1000-byte clip
                            // over a 300-byte buffer adds buffer bytes 0 to 299 three times and
                            // then 0 to 99.
                            if (recorder3.RecordedAudioData.Length > MainWindow.audio_out_buffer_byte_webc.Length)
                            {
                                // add the AI Engine audio output, repeated, to the longer web cam audio
                                for (int i = 0; i < recorder3.RecordedAudioData.Length; i++)
                                {

                                    // The sum is cast to byte and so wraps around: 200 + 100 gives
                                    // 44.
                                    recorder3.RecordedAudioData[i] += MainWindow.audio_out_buffer_byte_webc[count];
                                    count++;
                                    if (count >= MainWindow.audio_out_buffer_byte_webc.Length)
                                    {
                                        count = 0;
                                    }
                                }
                                // The fraction is how many whole buffers fit in the clip; for 1000
                                // and 300 it is 3.
                                MainWindow.audio_matrix_fraction = (int)Math.Floor((double)recorder3.RecordedAudioData.Length / (double)MainWindow.audio_out_buffer_byte_webc.Length);
                                MainWindow.enlarge_byte_arrays_comb(MainWindow.audio_out_buffer_byte_webc, recorder3.RecordedAudioData, MainWindow.audio_matrix_fraction);
                            }
                            // Here the buffer is at least as long as the clip, so 900 over 300
                            // gives a fraction of 3 for reduce_byte_array_audio_comb; this branch
                            // adds no bytes itself.
                            if (recorder3.RecordedAudioData.Length <= MainWindow.audio_out_buffer_byte_webc.Length)
                            {
                                // combine the longer AI Engine audio output with the web cam audio
                                MainWindow.audio_matrix_fraction = (int)Math.Floor((double)MainWindow.audio_out_buffer_byte_webc.Length / (double)recorder3.RecordedAudioData.Length);
                                MainWindow.reduce_byte_array_audio_comb(MainWindow.audio_out_buffer_byte_webc, recorder3.RecordedAudioData, MainWindow.audio_matrix_fraction);
                            }
                            
                            if (MainWindow.graphwin_on)
                            {
                                sound2Data_webc = new byte[recorder3.RecordedAudioData.Length / 30];
                                Array.Copy(recorder3.RecordedAudioData, sound2Data_webc, recorder3.RecordedAudioData.Length / 30);
                            }
                            // The same replace-then-play step as the plain loop, done on engine5
                            // under rec_sound4.
                            engine5.RemoveAllSoundSources();
                            soundsource3 = engine5.AddSoundSourceFromPCMData(recorder3.RecordedAudioData, rec_sound4, af3);
                            engine5.Play2D(soundsource3, loop_flag, false, false);
                        }
                        catch
                        {
                            engine4.RemoveAllSoundSources();
                            engine5.RemoveAllSoundSources();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets both stop flags, then disposes everything through ik_exit.
        /// </summary>
        public static void recplay_exit()
        {
            stop_flag = true;
            stop_flag_plus = true;
            ik_exit();
        }

        public static void ik_exit()
        {
            
            // Each object is checked for null first; the sound sources stay null until a clip has
            // been added.
            if(engine2!=null)
                engine2.Dispose();
            if (engine3 != null)
                engine3.Dispose();
            if (soundsource2 != null)
                soundsource2.Dispose();
            if (recorder2 != null)
            recorder2.Dispose();

            if (engine4 != null)
                engine4.Dispose();
            if (engine5 != null)
                engine5.Dispose();
            if (soundsource3 != null)
                soundsource3.Dispose();
            if (recorder3 != null)
                recorder3.Dispose();
        }
    }

    public class PlayStopEvent : IrrKlang.ISoundStopEventReceiver
    {
        /// <summary>
        /// Sets continue_flag whenever irrKlang reports that a sound this receiver is attached to
        /// has stopped, whatever the reason.
        /// </summary>
        public void OnSoundStopped(ISound sound, StopEventCause reason, object userData)
        {
            ikAudioInterrecplay.continue_flag = true;
        }
    }
}
