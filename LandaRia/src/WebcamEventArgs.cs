/*
 * Carries one captured webcam frame to event handlers as EventArgs. It holds the frame image and
 * its ordinal number in plain fields with no checks, so a null image or any ulong value passes
 * through unchanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LandaRia
{
    /// <summary>
    /// Details of a frame captured from the webcam
    /// </summary>
    public class WebcamEventArgs : EventArgs
    {
        private Image m_Image;
        private ulong m_FrameNumber;

        /// <summary>
        /// Creates empty arguments: the image stays null and the frame number stays 0 until the
        /// setters fill them.
        /// </summary>
        public WebcamEventArgs()
        {

        }

        /// <summary>
        /// Captured frame image
        /// </summary>
        public Image WebCamImage
        {
            get { return m_Image; }
            set { m_Image = value; }
        }

        /// <summary>
        /// Ordinal number of the captured frame
        /// </summary>
        public ulong FrameNumber
        {
            get { return m_FrameNumber; }
            set { m_FrameNumber = value; }
        }

    }

}
