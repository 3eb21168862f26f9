/*
 * Wraps DeviceModule's static state and native calls for managed callers. It triggers the device
 * count and property queries, reads and writes the shared deviceArray by index below deviceCount,
 * and sets or reads the shared error flag. Two helpers write an int's bits as '0' and '1'
 * characters into a caller's sbyte buffer, one of them after an arithmetic right shift.
 * free_deviceArray releases the array through DeviceModule.delete and clears it.
 */
using System;

public class sysPropOutWrapper : IDisposable
{
    public void wrapper_call_get_deviceCount()
    {
        DeviceModule.call_get_deviceCount();
    }

    public unsafe void wrapper_call_get_deviceProps()
    {
        DeviceModule.call_get_deviceProps(DeviceModule.deviceArray);
    }

    public void get_error_flag(int flag)
    {
        DeviceModule.error_flag = flag;
    }

    public int retrieve_error_flag()
    {
        return DeviceModule.error_flag;
    }

    public unsafe void receive_deviceArray(int index, int val)
    {
        // Writes are dropped silently when the array is null or index reaches deviceCount.
        if (DeviceModule.deviceArray != null && index < DeviceModule.deviceCount) { *(DeviceModule.deviceArray + index) = val; }
    }

    public unsafe int retrieve_from_deviceArray(int index)
    {
        int retrieved = 0;
        // Returns 0 for a null array or an index at or past deviceCount, which looks the same as a
        // stored 0.
        if (DeviceModule.deviceArray != null && index < DeviceModule.deviceCount) { retrieved = *(DeviceModule.deviceArray + index); }
         return retrieved;
    }

    public unsafe void bit_print(sbyte**c_arr, int a, int num_bits)
    {
        int i, j;
        sbyte* ptr;
        // Rounds num_bits down to a multiple of 8: 12 gives 8, so threshold is 1 << 7 = 128,
        // because subtraction binds tighter than shift.
        int print_bits = num_bits / 8 * 8;

        int threshold = 1 << print_bits - 1;
        ptr = *c_arr;
        for (j = 0; j < num_bits; j++)
        {
            *(ptr + j) = (sbyte)' ';
        }
        // Each pass tests the bit under threshold, then shifts a left, so a = 5 writes 00000101
        // into the first eight characters.
        for (i = 0; i < print_bits; i++)
        {
            if ((a & threshold) == 0)
            {
                *(ptr + i) = (sbyte)'0';
            }
            else
            {
                *(ptr + i) = (sbyte)'1';
            }

            a = a << 1;
        }
        *c_arr = ptr;
    }

    public unsafe void bit_shift(sbyte** c_arr, int num_bits, int* a, int shift_right)
    {
        int i, j;
        sbyte* ptr;
        int value;

        int print_bits = num_bits / 8 * 8;
        int threshold = 1 << print_bits - 1;
        ptr = *c_arr;
        value = *a;
        // Arithmetic shift, stored back through a before printing: 20 >> 2 gives 5, and negative
        // values keep their sign.
        value = value >> shift_right;
        *a = value;
        for (j = 0; j < num_bits; j++)
        {
            *(ptr + j) = (sbyte)' ';
        }
        for (i = 0; i < print_bits; i++)
        {
            if ((value & threshold) == 0)
            {
                *(ptr + i) = (sbyte)'0';
            }
            else
            {
                *(ptr + i) = (sbyte)'1';
            }

            value = value << 1;
        }
        *c_arr = ptr;
    }

    unsafe public void free_deviceArray()
    {
        if (DeviceModule.deviceArray != null)
        {
            DeviceModule.delete(DeviceModule.deviceArray, 4u);
            DeviceModule.deviceArray = null;
        }
    }

    private void CleanUpManagedResources()
    {
        this.CleanUpUnManagedResources();
    }

    private void CleanUpUnManagedResources()
    {
    }

    // Following code adheres to the Dispose pattern                        

    ~sysPropOutWrapper()
    {
        this.Dispose(false);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.CleanUpManagedResources();
        }
        else
        {
            this.CleanUpUnManagedResources();
        }
    }


    /// <summary>
    /// Both dispose paths end in CleanUpUnManagedResources, and SuppressFinalize skips the
    /// finalizer after an explicit call.
    /// </summary>
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
