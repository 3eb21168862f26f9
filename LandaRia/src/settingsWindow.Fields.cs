/*
 * Holds the settings window's shared state. This includes the grid size, the input and output
 * region percentages being edited, the region node counts derived from them, offset bounds and
 * temporary flags. Most fields are static, so one set of values is shared by every instance of the
 * window and lasts for the life of the process. The key and slider handlers in the other part read
 * and rewrite these fields each time a value is committed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using Microsoft.Win32;
using System.Timers;
using System.Windows.Threading;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for settingsWindow.xaml
    /// </summary>
    public partial class settingsWindow : Window
    {
        /// <summary>
        /// Grid size in nodes; the region handlers take (n_rows - 2) * (n_cols - 2) as the inner
        /// matrix and n_rows + (n_cols - 2) as the output border.
        /// </summary>
        public static int n_rows;
        public static int n_cols;

        public static int e_rows;
        public static int e_cols;

        public static int num_matrix_nodes;
        /// <summary>
        /// Recomputed by the input-region handlers; e.g. a 10 x 12 grid gives 8 * 10 = 80 inner
        /// nodes.
        /// </summary>
        public static int inner_matrix_size;
        public static int num_el_nodes;

        // save current values to reset on closing window without accept
        public static int cur_ir1_perc;
        public static int cur_ir2_perc;
        public static int cur_ir3_perc;
        public static int cur_or1_perc;
        public static int cur_or2_perc;
        public static double n_rows_tmp;
        public static int input_region_size;
        public static int output_region_size;
        /// <summary>
        /// Region sizes in nodes, kept fractional and shown rounded with format "0"; each is the
        /// region's base size divided by 100 times its percentage.
        /// </summary>
        public static double input_region1_size_tmp;
        public static double input_region2_size_tmp;
        public static double input_region3_size_tmp;
        public static double output_region1_size_tmp;
        public static double output_region2_size_tmp;

        public static float connectivity;

        public static int num_connections;

        /// <summary>
        /// Smallest of the three input region sizes minus 3; a matrix_node_offset above it makes
        /// label11_6 visible.
        /// </summary>
        public static int matrix_node_offset_max_prov;
        public static int matrix_node_offset_min;

        public static int low_num_end;
        public static int high_num_end;

        public static long total_bytes;

        public static int node_size;
        public static int short_size;

        public static byte[] rgb_arr;

        public static int perc_calc;

        /// <summary>
        /// num holds the last value parsed from a region box; ok marks that Return was pressed on
        /// the current key.
        /// </summary>
        int num = 0;
        bool ok = false;
        bool textChanged;

        public static int right_shift; // this is bit shift for display so as to simplify computation, set to 7 for 25b values, 9 for 27b values

        public static int randomise_cylinder105_flag_tmp = 0;
        public static int randomise_block105_flag_tmp = 0;
        public static int randomise_cone105_flag_tmp = 0;
        public static int randomise_plane105_tmp = 0;
        public static int randomise_sphere105_tmp = 0;
        public static int randomise_helix105_tmp = 0;
        public static int randomise_pyramid105_tmp = 0;
        public static int torusknotdynamic_factor105_flag_tmp = 0;
        public static int trefoilknotdynamic_factor105_flag_tmp = 0;
        public static int flower0knotdynamic_factor105_flag_tmp = 0;
        public static int flower1knotdynamic_factor105_flag_tmp = 0;

    }
}
