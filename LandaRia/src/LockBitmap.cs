using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace LandaRia
{
    /// <summary>
    /// Reads pixels of a Bitmap from its locked memory instead of through Bitmap.GetPixel:
    /// LockBits locks the picture as 32-bit ARGB, GetPixel reads one pixel from it, UnlockBits
    /// releases it.
    /// </summary>
    public class LockBitmap
    {
        private readonly Bitmap source;
        private BitmapData bitmapData;

        public LockBitmap(Bitmap source)
        {
            this.source = source;
        }

        public void LockBits()
        {
            bitmapData = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        }

        public Color GetPixel(int x, int y)
        {
            return Color.FromArgb(Marshal.ReadInt32(bitmapData.Scan0, y * bitmapData.Stride + x * 4));
        }

        public void UnlockBits()
        {
            source.UnlockBits(bitmapData);
            bitmapData = null;
        }
    }
}
