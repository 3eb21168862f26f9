using System.Drawing;

namespace LandaRia.Properties
{
    /// <summary>
    /// Images of the program. AlmenoFractal is the picture the picture box shows while no video
    /// runs; the image is not in the repository, so it is a blank placeholder of the picture box's
    /// size, a new one at each get.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap AlmenoFractal
        {
            get
            {
                return new Bitmap(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT);
            }
        }
    }
}
