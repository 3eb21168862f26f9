// Stand-in for the AForge.Video webcam frame event types (the AForge library is served by no registry here).
// Only the members that LandaRia uses: NewFrameEventArgs.Frame and the NewFrameEventHandler delegate.
using System;
using System.Drawing;

namespace AForge.Video
{
    /// <summary>One video frame handed to NewFrame handlers; the frame belongs to the source and is
    /// disposed once the handlers return, so a handler that keeps it makes a copy.</summary>
    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame)
        {
            Frame = frame;
        }

        public Bitmap Frame { get; }
    }

    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);
}
