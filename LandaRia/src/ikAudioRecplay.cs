/*
 * Starts or stops a one-shot buffered recording on recorder0, driven by MainWindow.rec_flag. A
 * flag of 1 starts recording and clears recorded_flag; 0 stops it and sets recorded_flag if
 * stopping throws nothing. startRec runs this on a new thread and waits for it, so the caller
 * blocks until the start or stop call returns.
 */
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
    class ikAudioRecplay
    {
        /// <summary>
        /// True only after a stop that threw no exception; starting a new recording resets it.
        /// </summary>
        public static bool recorded_flag = false;

        public static string rec_sound0 = "recording0";
        public static string rec_sound1 = "recording1";
        public static ISoundEngine engine0 = new ISoundEngine();
        public static IAudioRecorder recorder0 = new IAudioRecorder(engine0);
        public static AudioFormat af0 = new AudioFormat();

        public static int sample_rate = 44100;
        public static int pause = 100;

        public static void startRec()
        {
            Thread recThread = new Thread(startR);
            recThread.Start();
            // Join makes the call synchronous; a rec_flag other than 0 or 1 does nothing.
            recThread.Join();
        }

        static void startR()
        {
            if (MainWindow.rec_flag == 1)
            {
                recorded_flag = false;
                engine0.RemoveAllSoundSources();
                recorder0.StartRecordingBufferedAudio();
                return;
            }
            if (MainWindow.rec_flag == 0)
            {
                try
                {
                    recorder0.StopRecordingAudio();
                    recorded_flag = true;
                }
                catch
                {
                    recorded_flag = false;
                }
            }
        }

        public static void recplay_exit()
        {
            ik_exit();
        }

        public static void ik_exit()
        {
            // Disposes the engine before the recorder that was built on it.
            if (engine0 != null)
                engine0.Dispose();
            if (recorder0 != null)
                recorder0.Dispose();
        }
    }
}
