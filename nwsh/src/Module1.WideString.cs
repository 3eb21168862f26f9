/*
 * Converts a C string into the wide-character form that the sound code keeps its file name in.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Returns a newly allocated, zero-terminated wide-character copy of str; the caller owns it.
    /// </summary>
    internal unsafe static char* convertToLPCWSTR(sbyte* str) =>
        (char*)Marshal.StringToHGlobalUni(new string(str));
}
