/*
 * Static state shared by every settingsWindow instance: default node offset, repeat factors and
 * connection depth, plus limits copied from MainWindow once, when the type is initialized, so
 * later MainWindow changes do not reach these copies.
 */
using System.Windows;
using System.Windows.Controls;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for settingsWindow.xaml
    /// </summary>
    public partial class settingsWindow : Window
    {
        #region Conscts and variables
        
       
        public static int matrix_node_offset = 4;
        public static int matrix_node_offset_max = MainWindow.matrix_node_offset_max;
        public static int repeat_factor = 1;
        public static int repeat_factor_input = 1;
        public static int repeat_factor_output = 1;
        public static int conn_depth = 3;
        public static int conn_depth_max = MainWindow.conn_depth_max;
        public static long new_total_bytes = 0;
        public static int input_val_fac = MainWindow.input_val_fac;
        public static bool setWin_opened = true;
        /// <summary>
        /// Starts at 0; the entry handlers set it to 1, and from then on they validate even
        /// unchanged text.
        /// </summary>
        private static int once_flag = 0;

        public static bool texEnhance105ChBx_ischecked = false;

        #endregion
    }
}
