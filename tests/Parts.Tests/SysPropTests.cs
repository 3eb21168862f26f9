/*
 * Exercises sysPropOutWrapper's device array, error flag and bit printing in a single instance per
 * test. The device array is filled by the count call, then the props call, and it must be freed
 * before disposal.
 */
using System;

namespace Parts.Tests
{
    // DeviceModule's statics are shared: these tests stay in one class so they run one at a time.
    public class SysPropTests
    {
        [Fact]
        public void DeviceArray_CountPropsReadWrite_OutOfRangeAndFree()
        {
            sysPropOutWrapper w = new sysPropOutWrapper();
            w.wrapper_call_get_deviceCount();
            w.wrapper_call_get_deviceProps();
            // After the count and props calls, element 0 holds the processor count.
            Assert.Equal(Environment.ProcessorCount, w.retrieve_from_deviceArray(0));

            w.receive_deviceArray(0, 7);
            w.receive_deviceArray(1, 9);    // index 1 reaches deviceCount: dropped
            Assert.Equal(7, w.retrieve_from_deviceArray(0));
            // The write to index 1 left nothing, and reading it gives 0.
            Assert.Equal(0, w.retrieve_from_deviceArray(1));

            w.get_error_flag(514);
            Assert.Equal(514, w.retrieve_error_flag());

            w.free_deviceArray();
            // After the free, reads give 0, and the second free finds nothing to release.
            Assert.Equal(0, w.retrieve_from_deviceArray(0));
            w.free_deviceArray();
            w.Dispose();
        }

        [Fact]
        public unsafe void BitPrintAndBitShift_WriteBitsHighFirst()
        {
            sysPropOutWrapper w = new sysPropOutWrapper();
            sbyte* buf = stackalloc sbyte[9];   // buf[8] guards the end of an 8-character buffer
            buf[8] = (sbyte)'x';

            w.bit_print(&buf, 5, 8);
            Assert.Equal("00000101x", new string(buf, 0, 9));

            int a = 20;
            // 20 >> 2 = 5, and the buffer then shows 5's bits.
            w.bit_shift(&buf, 8, &a, 2);
            Assert.Equal(5, a);
            Assert.Equal("00000101", new string(buf, 0, 8));

            a = -20;
            // The shift keeps the sign: -20 >> 2 = -5, which in 8-bit two's complement is
            // 11111011.
            w.bit_shift(&buf, 8, &a, 2);
            Assert.Equal(-5, a);
            Assert.Equal("11111011x", new string(buf, 0, 9));
            w.Dispose();
        }
    }
}
