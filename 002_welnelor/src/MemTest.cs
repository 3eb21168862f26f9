/*
 * Implements disposal: Dispose calls the virtual overload with true, then suppresses finalization;
 * the overload here releases nothing.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace welnelor
{
    public partial class MemTest
    {
        private void Reserved1()
        {
        }

        private void Reserved2()
        {
        }

        [HandleProcessCorruptedStateExceptions()]

        protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            // Overrides of the overload can release resources here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
