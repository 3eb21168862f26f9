/*
 * Holds static state that the audio stream shares with its callers: init and stop flags, failure
 * flags for each effect, gain, loop and capture settings. check_init lets a caller hold back until
 * init_ok becomes true, and that is the only ordering the code here imposes. Every field is
 * static, so all instances and threads read and write the same values.
 */
using System;

public class videofx1XAUDIOSTREAM : System.IDisposable
{
    /// <summary>
    /// init_ok starts false, as any static bool does, so check_init blocks until some code sets it
    /// to true.
    /// </summary>
    public static Boolean init_ok, 
                          audio_stopped_flag, 
                          play_ok;

    public static int audio_failed_flag0, 
                      audio_failed_flag1, 
                      audio_failed_flag2, 
                      audio_failed_flag3, 
                      audio_failed_flag4, 
                      audio_failed_flag5, 
                      audio_failed_flag6, 
                      audio_failed_flag7, 
                      audio_failed_flag8, 
                      audio_failed_flag9, 
                      audio_failed_flag10, 
                      audio_failed_flag11, 
                      audio_failed_flag12, 
                      audio_failed_flag13, 
                      audio_failed_flag14, 
                      audio_failed_flag_sphere, 
                      audio_failed_flag_cylinder, 
                      audio_failed_flag_block, 
                      audio_failed_flag_pyramid, 
                      audio_failed_flag_cone, 
                      audio_failed_flag_plane, 
                      audio_failed_flag_spiral, 
                      audio_failed_flag_torus, 
                      play_audio_flag105_1;

    public static unsafe char* wav_file;
    public static int @out,
                      audio_capture_flag;

    public static float audio_gain, 
                        audio_gain_left, 
                        audio_gain_right;

    /// <summary>
    /// These fields are unsigned, so they cannot hold negative counts or sizes.
    /// </summary>
    public static uint audio_loop_count, 
                       audio_capture_array_size, 
                       loop_length;

    /// <summary>
    /// A raw pointer carries no length of its own, and audio_capture_array_size is the only size
    /// kept next to it, so code that reads the buffer must keep the two in step.
    /// </summary>
    public static unsafe float* audio_capture_array;
    public static int item1, 
                      item2;
    public static float item1_fac,
                        item2_fac;



    /// <summary>
    /// Sleeps a millisecond between checks, so waiting keeps no core busy. If init_ok is never set,
    /// the call never returns.
    /// </summary>
    public static void check_init()
    {
        // A volatile read, so that an optimised loop sees init_ok change on another thread.
        while (!System.Threading.Volatile.Read(ref init_ok))
        {
            System.Threading.Thread.Sleep(1);
        }
    }



     public void Dispose() {  
        Dispose(true);  
        System.GC.SuppressFinalize(this);  
    }  

    private void jumpFromHereEx4() {}
    private void jumpFromHereEx5() {}
    /// <summary>
    /// As in the playback class, neither path releases anything.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            return;
    }
}
