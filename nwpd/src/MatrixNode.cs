/*
 * Frees a short matrix row by row via Module1.free and clears the caller's pointer; the other
 * methods store and read static Module1 fields shared by all instances. create_node_matrix_cs
 * allocates the node matrix as the app's memory check sizes it, and free_node_matrix_cs frees it.
 */
using System;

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

		// Allocation test of the node matrix: per node an e_rows x e_cols element matrix of shorts
		// with values in [low_num_end, high_num_end], and two shorts (row, col of a source node) per
		// connection. The error flag is 1 on success and 0 when any allocation fails; what was
		// allocated stays for free_node_matrix_cs.
		public unsafe void create_node_matrix_cs(int n_rows, int n_cols, int e_rows, int e_cols, int low_num_end, int high_num_end, int num_connections)
		{
			int num_nodes = n_rows * n_cols;
			Random rnd = new Random();

			Module1.error_flag = 0;
			Module1.node_elements = (short***)Module1.calloc((nuint)num_nodes, (nuint)sizeof(short**));
			Module1.node_connections = (short**)Module1.calloc((nuint)num_nodes, (nuint)sizeof(short*));
			if (Module1.node_elements == null || Module1.node_connections == null)
			{
				return;
			}
			for (int node = 0; node < num_nodes; node++)
			{
				short** ma = (short**)Module1.calloc((nuint)e_rows, (nuint)sizeof(short*));
				Module1.node_elements[node] = ma;
				if (ma == null)
				{
					return;
				}
				for (int row = 0; row < e_rows; row++)
				{
					ma[row] = (short*)Module1.malloc((nuint)e_cols * sizeof(short));
					if (ma[row] == null)
					{
						return;
					}
					for (int col = 0; col < e_cols; col++)
					{
						ma[row][col] = (short)rnd.Next(low_num_end, high_num_end + 1);
					}
				}
				short* conn = (short*)Module1.malloc((nuint)(2 * num_connections) * sizeof(short));
				Module1.node_connections[node] = conn;
				if (conn == null)
				{
					return;
				}
				for (int c = 0; c < num_connections; c++)
				{
					conn[2 * c] = (short)rnd.Next(n_rows);
					conn[2 * c + 1] = (short)rnd.Next(n_cols);
				}
			}
			Module1.error_flag = 1;
		}

		// Frees all that create_node_matrix_cs allocated, also after a failed or partial create,
		// and clears the pointers, so a second call does nothing.
		public unsafe void free_node_matrix_cs(int n_rows, int n_cols, int e_rows)
		{
			int num_nodes = n_rows * n_cols;

			if (Module1.node_elements != null)
			{
				for (int node = 0; node < num_nodes; node++)
				{
					free_element_matrix(&Module1.node_elements[node], e_rows);
				}
				Module1.free(Module1.node_elements);
				Module1.node_elements = null;
			}
			if (Module1.node_connections != null)
			{
				for (int node = 0; node < num_nodes; node++)
				{
					Module1.free(Module1.node_connections[node]);
				}
				Module1.free(Module1.node_connections);
				Module1.node_connections = null;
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

		public void get_intsize(int size)
		{
			Module1.int_size = size;
		}

		public int retrieve_intsize()
		{
			return Module1.int_size;
		}

		public void get_shortsize(int size)
		{
			Module1.short_size = size;
		}

		public int retrieve_shortsize()
		{
			return Module1.short_size;
		}

		public MatrixNode()
		{
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
