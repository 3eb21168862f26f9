/*
 * Plain stand-in for the Win32 and C runtime functions that Module1's helpers call: extern
 * declarations of the system DLLs' entry points (user32 for keys, metrics and window controls,
 * the C runtime for FILE buffering and putback), nothing more.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    [DllImport("user32.dll")]
    internal static extern short GetAsyncKeyState(int vKey);

    [DllImport("user32.dll")]
    internal static extern int GetSystemMetrics(int nIndex);

    [DllImport("user32.dll")]
    internal unsafe static extern int GetWindowLongW(HWND__* hWnd, int nIndex);

    [DllImport("user32.dll")]
    internal unsafe static extern int SetWindowLongW(HWND__* hWnd, int nIndex, int dwNewLong);

    [DllImport("user32.dll")]
    internal unsafe static extern nint GetSystemMenu(HWND__* hWnd, int bRevert);

    [DllImport("user32.dll")]
    internal static extern int EnableMenuItem(nint hMenu, uint uIDEnableItem, uint uEnable);

    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    internal unsafe static extern int setvbuf(_iobuf* stream, sbyte* buffer, int mode, nuint size);

    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    internal unsafe static extern int ungetc(int c, _iobuf* stream);

    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    internal unsafe static extern void _lock_file(_iobuf* stream);

    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    internal unsafe static extern void _unlock_file(_iobuf* stream);
}
