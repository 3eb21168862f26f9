/*
 * The assembly's module state for MemTest: node_array holds the NodeObj array of the current
 * memory probe, error_flag is 1 when all is well, and delete frees what create_node_array_cs
 * allocated, through the same native allocator. NodeObj is the 20-byte matrix node that the probe counts
 * in (retrieve_node_size_cs); its fields are floats and ints, so it has no pointers and the size
 * is the same in 32- and 64-bit processes.
 */
using System.Runtime.InteropServices;

namespace welnelor
{
    [StructLayout(LayoutKind.Sequential)]
    public struct NodeObj
    {
        public float value;
        public float affinity;
        public int type;
        public int region;
        public int first_link;
    }

    internal class Module1
    {
        internal static unsafe NodeObj* node_array;

        internal static int error_flag;

        internal static unsafe void delete(void* p)
        {
            NativeMemory.Free(p);
        }
    }
}
