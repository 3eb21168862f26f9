/*
 * Implements disposal: Dispose calls the virtual overload with true, then suppresses finalization;
 * the overload here releases nothing.
 */
using System;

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

        protected virtual void Dispose(bool disposing)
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
