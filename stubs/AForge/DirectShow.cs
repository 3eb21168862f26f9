// Stand-in for the AForge.Video.DirectShow webcam classes (the AForge library is served by no registry here).
// A plain stand-in webcam: FilterInfoCollection lists one stand-in video input device, and VideoCaptureDevice
// raises NewFrame on its own thread with a generated, moving gradient test picture until SignalToStop/Stop.
// Only the members that LandaRia uses.
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("EF349137-6B26-4A4D-B42B-673B80AE7163");
    }

    public class FilterInfo
    {
        public FilterInfo(string name, string monikerString)
        {
            Name = name;
            MonikerString = monikerString;
        }

        public string Name { get; }
        public string MonikerString { get; }
    }

    /// <summary>The devices of one category; the stand-in has one video input device and nothing else.</summary>
    public class FilterInfoCollection : CollectionBase
    {
        public FilterInfoCollection(Guid category)
        {
            if (category == FilterCategory.VideoInputDevice)
                InnerList.Add(new FilterInfo("Stand-in test picture camera", VideoCaptureDevice.TestPictureMoniker));
        }

        public FilterInfo this[int index] => (FilterInfo)InnerList[index];
    }

    /// <summary>Captures from the device named by its moniker; the stand-in device draws a gradient that
    /// moves a little with every frame, at about 30 frames a second.</summary>
    public class VideoCaptureDevice
    {
        internal const string TestPictureMoniker = "@device:standin:testpicture";
        const int FrameWidth = 320, FrameHeight = 240, FrameIntervalMs = 33;

        readonly string deviceMoniker;
        Thread thread;
        volatile bool stopRequested;

        public VideoCaptureDevice(string deviceMoniker)
        {
            this.deviceMoniker = deviceMoniker;
        }

        public event NewFrameEventHandler NewFrame;

        public bool IsRunning => thread != null && thread.IsAlive;

        public void Start()
        {
            if (IsRunning)
                return;
            if (deviceMoniker != TestPictureMoniker)
                throw new ArgumentException("No video device has the moniker " + deviceMoniker);
            stopRequested = false;
            thread = new Thread(CaptureLoop) { IsBackground = true, Name = "Stand-in webcam" };
            thread.Start();
        }

        /// <summary>Asks the capture thread to end after the frame it is on; does not wait.</summary>
        public void SignalToStop()
        {
            stopRequested = true;
        }

        /// <summary>Ends capture and waits for the capture thread. The wait is bounded, because a NewFrame
        /// handler may itself be waiting on the thread that calls Stop.</summary>
        public void Stop()
        {
            SignalToStop();
            Thread t = thread;
            if (t != null && t != Thread.CurrentThread)
                t.Join(1000);
        }

        void CaptureLoop()
        {
            int[] pixels = new int[FrameWidth * FrameHeight];
            Stopwatch clock = Stopwatch.StartNew();
            while (!stopRequested)
            {
                int shift = (int)(clock.ElapsedMilliseconds / 20);
                for (int y = 0; y < FrameHeight; y++)
                    for (int x = 0; x < FrameWidth; x++)
                    {
                        int r = (x + shift) & 255, g = (y + shift / 2) & 255, b = (x + y - shift) & 255;
                        pixels[y * FrameWidth + x] = unchecked((int)0xFF000000) | (r << 16) | (g << 8) | b;
                    }

                using (Bitmap frame = new Bitmap(FrameWidth, FrameHeight, PixelFormat.Format32bppArgb))
                {
                    BitmapData data = frame.LockBits(new Rectangle(0, 0, FrameWidth, FrameHeight), ImageLockMode.WriteOnly, frame.PixelFormat);
                    for (int y = 0; y < FrameHeight; y++)
                        Marshal.Copy(pixels, y * FrameWidth, data.Scan0 + y * data.Stride, FrameWidth);
                    frame.UnlockBits(data);
                    if (!stopRequested)
                        NewFrame?.Invoke(this, new NewFrameEventArgs(frame));
                }
                Thread.Sleep(FrameIntervalMs);
            }
        }
    }
}
