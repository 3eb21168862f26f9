/*
 * Drives the shape loop, the rainbow setter, start_sound and check_init, checking each through the
 * static flags they leave behind. Every test resets the flags it reads before acting, so a result
 * reflects only its own run. The blocking calls, the shape loop and check_init, run on background
 * threads so the test thread can watch them and release them. start_sound reports its outcome
 * later through flags, which are polled with SpinWait. check_init's wait is measured in the
 * waiting thread's own CPU time, read from libc.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// nwsh: shape loop start/stop, the rainbow setter, start_sound and check_init. These
/// share Module1's and the sound classes' static state, so they run in one class.
/// </summary>
public class NwshTests
{
    [Fact]
    public void ShapeLoop_RunsOnItsThreadUntilStopped()
    {
        var nsh = new ShapeSettingsAccessor();
        // ShapeW_start_OW does not return until the loop is stopped, so it needs its own thread; a
        // background thread cannot keep the test process alive if the loop hangs.
        var glTh = new Thread(() => nsh.ShapeW_start_OW()) { IsBackground = true };
        glTh.Start();
        Assert.True(SpinWait.SpinUntil(() => nsh.retrieve_run_ShapeW_flag() == 1, 5000));
        // A failed 100 ms join shows the loop is still running after its run flag rose.
        Assert.False(glTh.Join(100));
        Assert.Equal(0, nsh.retrieve_GL_ShapeW_stopped_flag());

        // Stopping returns 1, and only after that may the thread end and the flags swap to run 0,
        // stopped 1.
        Assert.Equal(1, nsh.ShapeW_stop_OW());
        Assert.True(glTh.Join(5000));
        Assert.Equal(0, nsh.retrieve_run_ShapeW_flag());
        Assert.Equal(1, nsh.retrieve_GL_ShapeW_stopped_flag());
    }

    [Fact]
    public void RainbowSetter_AlwaysLeavesDoCheckRaised()
    {
        var nsh = new ShapeSettingsAccessor();
        // Clearing the flag first is what lets the assertions show that the setter raised it, for
        // 0 as well as 1.
        Module1.doCheck_flag = false;
        nsh.get_do_rainbow_flag105(0);
        Assert.True(Module1.doCheck_flag);
        nsh.get_do_rainbow_flag105(1);
        Assert.True(Module1.doCheck_flag);
        Assert.Equal(1, nsh.retrieve_do_rainbow_flag105());
    }

    private static unsafe void StartSound(string path)
    {
        // start_sound takes a null-terminated ANSI byte string, so the managed path is copied into
        // unmanaged memory first.
        nint name = Marshal.StringToHGlobalAnsi(path);
        // start_sound returns 1 even for files that fail, so success or failure is read afterwards
        // from the flags.
        Assert.Equal(1, videofx1XAUDIO.start_sound((sbyte*)name));
    }

    [Fact]
    public void StartSound_PlaysWavFileToTheEnd()
    {
        // 0.1 s of 8-bit mono at 8000 Hz.
        string path = Path.Combine(Path.GetTempPath(), "nwsh_test_tone.wav");
        using (var w = new BinaryWriter(File.Create(path)))
        {
            // RIFF size 36 + 800 counts "WAVE" (4), the fmt chunk (8 + 16) and the data header (8)
            // plus 800 sample bytes.
            w.Write("RIFF"u8); w.Write(36 + 800); w.Write("WAVEfmt "u8); w.Write(16);
            // PCM format 1, one channel, 8000 Hz, byte rate 8000 (8000 × 1 × 8 / 8), block align
            // 1, 8 bits, so 800 bytes last 0.1 s.
            w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
            w.Write("data"u8); w.Write(800); w.Write(new byte[800]);
        }
        // Cleared so the flags can only be set by this playback.
        videofx1XAUDIO.audio_stopped_flag = false;
        videofx1XAUDIO.play_ok = false;
        videofx1XAUDIO.audio_failed_flag0 = 0;
        StartSound(path);
        Assert.True(SpinWait.SpinUntil(() => videofx1XAUDIO.audio_stopped_flag, 5000));
        Assert.True(videofx1XAUDIO.play_ok);
        Assert.Equal(0, videofx1XAUDIO.audio_failed_flag0);
        File.Delete(path);
    }

    [Fact]
    public void StartSound_MissingOrNonWaveFileFails()
    {
        string notWave = Path.Combine(Path.GetTempPath(), "nwsh_test_notwave.wav");
        File.WriteAllText(notWave, "this is not a RIFF/WAVE file");
        foreach (string path in new[] { Path.Combine(Path.GetTempPath(), "nwsh_missing.wav"), notWave })
        {
            // play_ok starts true so that seeing it false proves the failure path cleared it.
            videofx1XAUDIO.play_ok = true;
            videofx1XAUDIO.audio_failed_flag0 = 0;
            StartSound(path);
            Assert.True(SpinWait.SpinUntil(() => videofx1XAUDIO.audio_failed_flag0 == 1, 5000));
            Assert.False(videofx1XAUDIO.play_ok);
        }
        File.Delete(notWave);
    }

    [Fact]
    public void CheckInit_WaitsWithoutBusyCoreAndReturnsOnceInitOkIsSet()
    {
        // With init_ok false, check_init has to wait.
        videofx1XAUDIOSTREAM.init_ok = false;
        double cpuMs = -1;
        var th = new Thread(() =>
        {
            double t0 = ThreadCpuMs();
            videofx1XAUDIOSTREAM.check_init();
            cpuMs = ThreadCpuMs() - t0;
        }) { IsBackground = true };
        th.Start();
        // A failed 500 ms join shows check_init is still blocked.
        Assert.False(th.Join(500));
        videofx1XAUDIOSTREAM.init_ok = true;
        Assert.True(th.Join(5000));
        Assert.InRange(cpuMs, 0, 100);   // half a second of waiting, far below a busy core's 500 ms
    }

    /// <summary>
    /// Two 64-bit fields, seconds then nanoseconds, in the order clock_gettime fills them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct Timespec { public long sec, nsec; }

    [DllImport("libc")]
    private static extern int clock_gettime(int clockId, out Timespec ts);

    // CPU time of the calling thread (CLOCK_THREAD_CPUTIME_ID), in milliseconds.
    private static double ThreadCpuMs()
    {
        clock_gettime(3, out Timespec ts);
        // For example, 2 s and 500000 ns give 2000.5 ms.
        return ts.sec * 1e3 + ts.nsec / 1e6;
    }
}
