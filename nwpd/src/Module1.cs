/*
 * The assembly's module state for MatrixNode: error_flag (create_node_matrix_cs sets 1 on
 * success), int_size and short_size for callers that set them, and the node
 * matrix of the test allocation lives in node_elements (one short** element matrix per node) and
 * node_connections (one short array per node, two shorts per connection). malloc and calloc
 * return null when the memory is not there, and free releases what they gave, null included.
 */
using System;
using System.Runtime.InteropServices;

namespace nwpd
{
	internal class Module1
	{
		internal static int error_flag;

		internal static int int_size;

		internal static int short_size;

		internal static unsafe short*** node_elements;

		internal static unsafe short** node_connections;

		internal static unsafe void* malloc(nuint size)
		{
			try
			{
				return NativeMemory.Alloc(size);
			}
			catch (OutOfMemoryException)
			{
				return null;
			}
		}

		internal static unsafe void* calloc(nuint count, nuint size)
		{
			try
			{
				return NativeMemory.AllocZeroed(count, size);
			}
			catch (OutOfMemoryException)
			{
				return null;
			}
		}

		internal static unsafe void free(void* p)
		{
			NativeMemory.Free(p);
		}
	}
}
