/*
 * Stand-in for the CUDA device query (the native DeviceModule that sysPropOutWrapper wraps).
 * There is no GPU here: call_get_deviceCount offers this machine's CPU as device 0 (count 1)
 * and allocates deviceArray with one int per device; call_get_deviceProps writes each device's
 * property value (its processor count) into the array; delete frees with the same allocator.
 */
using System;
using System.Runtime.InteropServices;

internal static unsafe class DeviceModule
{
    public static int deviceCount;

    public static int* deviceArray;

    public static int error_flag;

    public static void call_get_deviceCount()
    {
        deviceCount = 1;
        deviceArray = (int*)NativeMemory.AllocZeroed((nuint)deviceCount, sizeof(int));
    }

    public static void call_get_deviceProps(int* arr)
    {
        if (arr == null) { return; }
        for (int i = 0; i < deviceCount; i++)
        {
            *(arr + i) = Environment.ProcessorCount;
        }
    }

    public static void delete(void* p, uint size)
    {
        NativeMemory.Free(p);
    }
}
