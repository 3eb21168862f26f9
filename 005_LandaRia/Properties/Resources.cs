using System.Drawing;

namespace LandaRia.Properties
{
    /// <summary>
    /// Images of the program. AlmenoFractal is the picture the picture box shows while no video
    /// runs; the image is not in the repository, so it is a blank placeholder of the picture box's
    /// size, made once and shared.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap almenoFractal;

        internal static Bitmap AlmenoFractal
        {
            get
            {
                if (almenoFractal == null)
                {
                    almenoFractal = new Bitmap(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT);
                }
                return almenoFractal;
            }
        }
    }
}
