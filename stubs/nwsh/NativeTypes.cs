/*
 * Plain stand-in for the native types that Module1's helpers were compiled against: the C++
 * standard library (std), the maths library (glm), the GLFW window handle, the Win32 window handle
 * and the C runtime FILE. Each is an opaque block of the size its callers' byte offsets imply;
 * the helpers read and write these blocks only through pointers, so no member is declared.
 */
using System.Runtime.InteropServices;

#pragma warning disable IDE1006, CS8981
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct GLFWwindow { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HWND__ { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct _iobuf { }

namespace glm
{
    /// <summary>Three floats (x, y, z).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct gz { }

    /// <summary>Four floats; vector elements with a 16-byte stride.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct jn { }

    /// <summary>Two floats; vector elements with an 8-byte stride.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct jt { }
}

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Container_base0 { }

    /// <summary>Narrow string: 16-byte buffer or pointer at 0, size at 16, capacity at 20.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct fy { }

    /// <summary>Wide string with the same layout as fy.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct gj { }

    /// <summary>Growable arrays: first at 0, last at 4, end of storage at 8.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct im { }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct jl { }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct jm { }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct js { }

    /// <summary>Stream buffer: get area pointers through fhq..fhu, put area through fht.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 56)]
    internal struct ht { }

    /// <summary>String stream buffer: the stream buffer, the high mark at 56, the mode at 60.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct jh { }

    /// <summary>File stream buffer: conversion facet at 64, putback slot at 68, C file at 80.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 84)]
    internal struct ji
    {
        internal enum _Initfl { _Newfl, _Openfl, _Closefl }
    }

    /// <summary>String stream holding a jh at offset 4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 68)]
    internal struct hj { }

    /// <summary>File stream holding a ji at offset 16.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 100)]
    internal struct hg { }

    /// <summary>File stream whose stream base (ib) lies at offset 120.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 124)]
    internal struct hl { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ib { }

    /// <summary>Random engine state: the word array and the index at 4996.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 5000)]
    internal struct kr { }

    [StructLayout(LayoutKind.Sequential, Size = 5000)]
    internal struct jk { }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct locale { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct hs { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct codecvt_base { }
}
