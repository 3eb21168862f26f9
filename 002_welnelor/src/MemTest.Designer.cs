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
        public unsafe void free_node_array_cs()
        {
            NodeObj* t = Module1.at;
            if (t != null)
            {
                Module1.delete(t);
                Module1.at = null;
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
            Module1.au = flag;
        }
        public int retrieve_error_flag()
        {
            return Module1.au;
        }
    }

}
