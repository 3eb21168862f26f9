/*
 * Runs the memory probe's allocate and free steps on MemTest and MatrixNode. Each test sets the
 * error flag, allocates, reads the flag back, then frees twice and disposes.
 */
using welnelor;
using nwpd;

namespace Parts.Tests
{
    // The memory check's two library steps, driven as check_memory drives them.
    public class WelnelorNwpdTests
    {
        [Fact]
        public void MemoryProbe_CreateThenFree_KeepsFlagAndClearsArray()
        {
            MemTest memTestObj = new MemTest();
            memTestObj.get_error_flag(1);
            // 500000 bytes / 20-byte NodeObj gives 25000 nodes; 44100 does not affect the size. A
            // failed allocation would drop the flag to 0.
            memTestObj.create_node_array_cs(500000, 44100);
            Assert.Equal(1, memTestObj.retrieve_error_flag());
            memTestObj.free_node_array_cs();
            // node_array was cleared: a second free finds nothing to release.
            memTestObj.free_node_array_cs();
            Assert.Equal(1, memTestObj.retrieve_error_flag());
            memTestObj.Dispose();
        }

        [Fact]
        public void MatrixTestAllocation_CreateSetsFlag1_FreeTwiceIsHarmless()
        {
            MatrixNode matrixNodeObj = new MatrixNode();
            // The flag starts at 0, so reading 1 afterwards shows the create call set it.
            matrixNodeObj.get_error_flag(0);
            matrixNodeObj.create_node_matrix_cs(30, 30, 10, 10, 1, 32767, 3);
            Assert.Equal(1, matrixNodeObj.retrieve_error_flag());
            matrixNodeObj.free_node_matrix_cs(30, 30, 10);
            matrixNodeObj.free_node_matrix_cs(30, 30, 10);
            matrixNodeObj.Dispose();
        }
    }
}
