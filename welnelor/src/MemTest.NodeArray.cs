namespace welnelor
{
    public partial class MemTest : System.IDisposable
    {
        public int retrieve_node_size_cs()
        {
            return 20;
        }
        public int retrieve_short_size_cs()
        {
            return 2;
        }
        // Allocates mem bytes of NodeObj into Module1.node_array for the memory probe; num_nodes_max
        // is taken as the caller passes it, the size comes from mem alone. A failed allocation
        // leaves node_array null and sets the error flag to 0 instead of throwing, so the caller's
        // probe loop, which swallows exceptions and runs while the flag is 1, stops there.
        public unsafe void create_node_array_cs(uint mem, int num_nodes_max)
        {
            try
            {
                Module1.node_array = (NodeObj*)System.Runtime.InteropServices.NativeMemory.Alloc(mem / (uint)sizeof(NodeObj), (nuint)sizeof(NodeObj));
            }
            catch (System.OutOfMemoryException)
            {
                Module1.node_array = null;
                Module1.error_flag = 0;
            }
        }
        public unsafe void free_node_array_cs()
        {
            NodeObj* t = Module1.node_array;
            if (t != null)
            {
                Module1.delete(t);
                Module1.node_array = null;
            }
        }
        public unsafe void free_node_array(NodeObj** ar)
        {
            NodeObj* t = *ar;
            if (t != null)
            {
                Module1.delete(t);
                *ar = null;
            }
        }
        public void get_error_flag(int flag)
        {
            Module1.error_flag = flag;
        }
        public int retrieve_error_flag()
        {
            return Module1.error_flag;
        }
    }

}
