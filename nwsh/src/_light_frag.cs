/*
 * A light fragment as the sorting comparers light_frag_first_less and light_frag_second_less read
 * it: two floats, the first at byte offset 0 and the second at byte offset 4.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct _light_frag
{
    internal float first;
    internal float second;
}
