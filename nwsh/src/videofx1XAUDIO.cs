/*
 * Hands a sound file to a background thread for playback and keeps static playback state that
 * every instance shares. start_sound stores the converted name in wav_file before starting the
 * thread, so the name is already in place when play_sound runs.
 */
using System;


public partial class videofx1XAUDIO : System.IDisposable
{
    public static Boolean audio_stopped_flag, 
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
                      play_audio_flag105_1;

    /// <summary>
    /// Only one file name is held, and each start_sound call replaces it.
    /// </summary>
    public static unsafe char* wav_file;
    public static int @out;


    public static unsafe int start_sound(sbyte* sound_file)
    {
        wav_file = Module1.convertToLPCWSTR(sound_file);
        // Returns without waiting for the thread, so the result is 1 whether playback succeeds or
        // not.
        new System.Threading.Thread(new System.Threading.ThreadStart(play_sound)).Start();
        return 1;
    }



     public void Dispose() {  
        Dispose(true);  
        System.GC.SuppressFinalize(this);  
    }  

    private void jumpFromHereEx2() {}
    private void jumpFromHereEx3() {}
    /// <summary>
    /// Releases nothing: a true argument returns at once, and false falls through to the end.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            return;
    }
}
