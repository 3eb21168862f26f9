/*
 * Frees a short matrix row by row via Module1.free and clears the caller's pointer; the other
 * methods store and read static Module1 fields shared by all instances.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace nwpd
{
	public class MatrixNode : IDisposable
	{
		public unsafe void free_element_matrix(short*** ma, int rows)
		{
			short** ptr = *ma;
			// Null is skipped, so repeat calls after clearing do nothing.
			if (ptr != null)
			{
				for (int row = 0; row < rows; row++)
				{
					Module1.free(ptr[row]);
				}
				// Rows go first because the row pointers live in this array.
				Module1.free(ptr);
				*ma = null;
			}
		}

		public void get_error_flag(int flag)
		{
			Module1.ao = flag;
		}

		public int retrieve_error_flag()
		{
			return Module1.ao;
		}

		public void get_intsize(int a)
		{
			Module1.an = a;
		}

		public int retrieve_intsize()
		{
			return Module1.an;
		}

		public void get_shortsize(int a)
		{
			Module1.am = a;
		}

		public int retrieve_shortsize()
		{
			return Module1.am;
		}

		public MatrixNode()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
