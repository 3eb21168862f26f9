using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace LandaRia
{
    /// <summary>
    /// Turns a window's placement (show state, minimised and maximised positions, normal bounds)
    /// into a string and back, through Win32 GetWindowPlacement and SetWindowPlacement. The dialogs
    /// keep that string in Properties.Settings when they close and set it again when they open.
    /// </summary>
    public static class WindowPlacement
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public int showCmd;
            public POINT minPosition;
            public POINT maxPosition;
            public RECT normalPosition;
        }

        [DllImport("user32.dll")]
        private static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;

        /// <summary>
        /// "showCmd,minX,minY,maxX,maxY,left,top,right,bottom"; empty when the window has no placement.
        /// </summary>
        public static string GetPlacement(Window window)
        {
            WINDOWPLACEMENT wp = new WINDOWPLACEMENT();
            wp.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
            if (!GetWindowPlacement(new WindowInteropHelper(window).Handle, ref wp))
            {
                return "";
            }
            int[] v = { wp.showCmd, wp.minPosition.X, wp.minPosition.Y, wp.maxPosition.X, wp.maxPosition.Y,
                        wp.normalPosition.Left, wp.normalPosition.Top, wp.normalPosition.Right, wp.normalPosition.Bottom };
            return string.Join(",", Array.ConvertAll(v, i => i.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Applies a string from GetPlacement; an empty or malformed string leaves the window as it
        /// is. A window saved minimised comes back in its normal state.
        /// </summary>
        public static void SetPlacement(Window window, string placement)
        {
            if (string.IsNullOrEmpty(placement))
            {
                return;
            }
            string[] parts = placement.Split(',');
            if (parts.Length != 9)
            {
                return;
            }
            int[] v = new int[9];
            for (int i = 0; i < 9; i++)
            {
                if (!int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out v[i]))
                {
                    return;
                }
            }
            WINDOWPLACEMENT wp = new WINDOWPLACEMENT();
            wp.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
            wp.flags = 0;
            wp.showCmd = (v[0] == SW_SHOWMINIMIZED) ? SW_SHOWNORMAL : v[0];
            wp.minPosition.X = v[1];
            wp.minPosition.Y = v[2];
            wp.maxPosition.X = v[3];
            wp.maxPosition.Y = v[4];
            wp.normalPosition.Left = v[5];
            wp.normalPosition.Top = v[6];
            wp.normalPosition.Right = v[7];
            wp.normalPosition.Bottom = v[8];
            SetWindowPlacement(new WindowInteropHelper(window).Handle, ref wp);
        }
    }
}
