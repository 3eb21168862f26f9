/*
 * Applies the settings window's pending matrix parameters to the shared MainWindow statics and
 * rebuilds the native node matrix through MainWindow.cuO. Both methods follow one path. They
 * refuse to act while ai_start_flag is nonzero, and they roll back the edits when this window's
 * total_bytes exceeds MainWindow's. Otherwise they free the old matrix, square the dimensions,
 * copy the values and derive the region and buffer sizes. They then push those sizes to cuO,
 * create the matrix and check the returned error_flag and matrix_defined. On success they reset
 * the counters, initialise the in/out arrays, refresh this window and MainWindow's summary labels,
 * and select the first tab. The old matrix must be freed with the previous dimensions, and every
 * cuO size call comes before create_node_matrix_dll.
 */
namespace LandaRia
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Xceed.Wpf.Toolkit;

    public partial class settingsWindow : Window
    {
        /// <summary>
        /// Reaches the full refresh only when ai_start_flag is 0, total_bytes does not exceed
        /// MainWindow.total_bytes, cuO is not null, error_flag comes back as 1 and matrix_defined
        /// comes back as 1. Every other route ends early or falls through with part of the work
        /// done.
        /// </summary>
        private void acceptButton_Click( object sender, RoutedEventArgs e )
        {
            // Any nonzero ai_start_flag goes to the final else, which only shows a message and
            // changes no settings.
            if ( MainWindow.ai_start_flag == 0 )
            {
                // When this window's total_bytes is larger than MainWindow's, the pending edits
                // are discarded. Each local field is overwritten with MainWindow's current value
                // and the text boxes are refilled, and the matrix is neither freed nor rebuilt.
                if ( total_bytes > MainWindow.total_bytes )
                {
                    n_rows = MainWindow.n_rows;
                    n_cols = MainWindow.n_cols;
                    e_rows = MainWindow.e_rows;
                    e_cols = MainWindow.e_cols;
                    num_matrix_nodes = MainWindow.num_matrix_nodes;
                    connectivity = MainWindow.connectivity;
                    num_connections = MainWindow.num_connections;
                    matrix_node_offset = MainWindow.matrix_node_offset;
                    conn_depth = MainWindow.conn_depth;
                    low_num_end = MainWindow.low_num_end;
                    high_num_end = MainWindow.high_num_end;
                    // Recomputed from MainWindow's own bounds: for example, low_num_end 0 and
                    // high_num_end 255 give a param_range of 255.
                    MainWindow.param_range = MainWindow.high_num_end - MainWindow.low_num_end;
                    this.textBox1.Text = MainWindow.num_matrix_nodes.ToString();
                    this.textBox3.Text = MainWindow.num_connections.ToString();
                    this.label10_3.Content = "Max: " + MainWindow.conn_depth_max;
                    this.textBox4.Text = MainWindow.ir1_perc.ToString();
                    this.textBox5.Text = MainWindow.ir2_perc.ToString();
                    this.textBox6.Text = MainWindow.ir3_perc.ToString();
                    this.textBox7.Text = MainWindow.or1_perc.ToString();
                    this.textBox8.Text = MainWindow.or2_perc.ToString();
                    // Even on this rollback path the cycle and position counters are zeroed and
                    // settings_saved_flag is cleared.
                    MainWindow.cycle_complete = 0;
                    MainWindow.matrix_node_count = 0;
                    MainWindow.matrix_row_count = 0;
                    MainWindow.matrix_col_count = 0;
                    MainWindow.settings_saved_flag = false;
                }
                else
                {
                    // Frees the matrix with MainWindow's previous dimensions, so it has to run
                    // before the assignments below overwrite MainWindow.n_rows and e_rows. With
                    // cuO null nothing is freed, but matrix_defined is still cleared.
                    if (MainWindow.cuO != null)
                        MainWindow.cuO.free_node_matrix_dll(MainWindow.n_rows, MainWindow.n_cols, MainWindow.e_rows);
                    MainWindow.matrix_defined = 0;

                    // Forces a square matrix by truncating the node count to a perfect square. For
                    // example, 1000 gives n_rows 31 and num_matrix_nodes 961, while an exact
                    // square such as 1024 stays 1024 with n_rows 32.
                    n_rows = (int)Math.Sqrt(num_matrix_nodes);
                    n_cols = n_rows;
                    num_matrix_nodes = n_rows * n_rows;
                    // The element grid is also made square from e_rows alone, so e_rows 4 gives
                    // e_cols 4 and num_el_nodes 16.
                    e_cols = e_rows;
                    num_el_nodes = e_rows * e_cols;

                    MainWindow.n_rows = n_rows;
                    MainWindow.n_cols = n_cols;
                    // Drops a one-node border on every side: a 31 by 31 matrix has 29 × 29 = 841
                    // inner nodes, and the array length allows three entries per inner node, 2523.
                    MainWindow.num_innermatrix_nodes = (MainWindow.n_rows - 2) * (MainWindow.n_cols - 2);
                    MainWindow.innermatrix_array_length = MainWindow.num_innermatrix_nodes * 3;

                    MainWindow.e_rows = e_rows;
                    MainWindow.e_cols = e_cols;
                    MainWindow.num_matrix_nodes = num_matrix_nodes;
                    MainWindow.num_el_nodes = num_el_nodes;
                    // Copies the local values into the shared statics that the size calculations
                    // below read. In this method the repeat factors are not copied to MainWindow,
                    // although the summary string further down uses the local ones.
                    MainWindow.connectivity = connectivity;
                    MainWindow.num_connections = num_connections;
                    MainWindow.matrix_node_offset = matrix_node_offset;
                    MainWindow.conn_depth = conn_depth;
                    MainWindow.low_num_end = low_num_end;
                    MainWindow.high_num_end = high_num_end;
                    MainWindow.param_range = MainWindow.high_num_end - MainWindow.low_num_end;

                    // Dividing by 100.0 keeps the arithmetic in floating point before rounding up.
                    // With 841 inner nodes and node_number_percentage 10, the result is ceil(84.1)
                    // = 85.
                    MainWindow.node_number = (int)Math.Ceiling(MainWindow.node_number_percentage * (MainWindow.num_innermatrix_nodes / 100.0));

                    // Takes the cur_ percentages as the new region shares; the percentage text
                    // boxes are not read here.
                    MainWindow.ir1_perc = cur_ir1_perc;
                    MainWindow.ir2_perc = cur_ir2_perc;
                    MainWindow.ir3_perc = cur_ir3_perc;
                    MainWindow.or1_perc = cur_or1_perc;
                    MainWindow.or2_perc = cur_or2_perc;

                    // Sets all four region selectors to 1 before they are handed to cuO.
                    MainWindow.input_region1 = 1;
                    MainWindow.input_region2 = 1;
                    MainWindow.output_region1 = 1;
                    MainWindow.output_region2 = 1;

                    // When cuO is null, these calls are skipped, and so are the matrix creation
                    // and everything after it. The MainWindow statics stay updated, but no matrix
                    // is built and the window is not refreshed.
                    if (MainWindow.cuO != null)
                    {
                        MainWindow.cuO.get_input_region1(MainWindow.input_region1);
                        MainWindow.cuO.get_input_region2(MainWindow.input_region2);
                        MainWindow.cuO.get_output_region1(MainWindow.output_region1);
                        MainWindow.cuO.get_output_region2(MainWindow.output_region2);
                        MainWindow.cuO.get_keep_ratio_flag(MainWindow.keep_ratio_flag);
                        MainWindow.cuO.get_matrix_sectioned_flag(MainWindow.matrix_sectioned_flag);
                        MainWindow.cuO.get_keyboard_on_flag(MainWindow.keyboard_on_flag);
                        MainWindow.cuO.get_node_number((uint)MainWindow.node_number);
                    }
                    
                    // Both region sizes come from the matrix edge: 31 + (31 - 2) = 60 for a 31 by
                    // 31 matrix. Each is raised to its configured minimum when it is smaller.
                    MainWindow.input_region_size = MainWindow.n_rows + (MainWindow.n_cols - 2);
                    if (MainWindow.input_region_size < MainWindow.min_input_region_size)
                    {
                        MainWindow.input_region_size = MainWindow.min_input_region_size;
                    }
                    MainWindow.output_region_size = MainWindow.n_rows + (MainWindow.n_cols - 2);
                    if (MainWindow.output_region_size < MainWindow.min_output_region_size)
                    {
                        MainWindow.output_region_size = MainWindow.min_output_region_size;
                    }

                    // Each size is its percentage of the region size, rounded up, so any nonzero
                    // percentage yields at least 1. With a size of 60 and shares of 33, 33 and 34,
                    // the sizes are 20, 20 and 21, which sum to 61, one more than 60.
                    MainWindow.input_region1_size = (uint)Math.Ceiling(((double)MainWindow.input_region_size / 100) * (double)MainWindow.ir1_perc);

                    MainWindow.input_region2_size = (uint)Math.Ceiling(((double)MainWindow.input_region_size / 100) * (double)MainWindow.ir2_perc);

                    MainWindow.input_region3_size = (uint)Math.Ceiling(((double)MainWindow.input_region_size / 100) * (double)MainWindow.ir3_perc);

                    MainWindow.output_region1_size = (uint)Math.Ceiling(((double)MainWindow.output_region_size / 100) * (double)MainWindow.or1_perc);

                    MainWindow.output_region2_size = (uint)Math.Ceiling(((double)MainWindow.output_region_size / 100) * (double)MainWindow.or2_perc);

                    // The third output region is fixed at one element whatever the percentages
                    // are.
                    MainWindow.output_region3_size = 1;

                    // The array lengths mirror the region sizes: output region 1 for both bitmap
                    // output arrays, region 2 for the audio buffers, and region 3 for the keyboard
                    // arrays.
                    MainWindow.bmp_out_array1_length = MainWindow.output_region1_size;
                    MainWindow.bmp_out_array1_length_aff = MainWindow.output_region1_size;
                    MainWindow.audio_in_buffer_length = MainWindow.input_region2_size;
                    MainWindow.audio_out_buffer_length = MainWindow.output_region2_size;
                    MainWindow.kb_in_array_length = MainWindow.input_region3_size;
                    MainWindow.kb_out_array_length = MainWindow.output_region3_size;

                    // One entry per matrix node, for example 961 for a 31 by 31 matrix.
                    MainWindow.bmp_out_regionnode_array_length = (uint)(MainWindow.n_rows * MainWindow.n_cols);

                    if (MainWindow.cuO != null)
                    {
                        // Every size and parameter is sent before create_node_matrix_dll, which
                        // receives only the dimensions, connection count and depth as arguments.
                        MainWindow.cuO.get_bmp_array_size(MainWindow.input_region1_size);
                        MainWindow.cuO.get_bmp_array1_size(MainWindow.bmp_out_array1_length);
                        MainWindow.cuO.get_bmp_array1_size_aff(MainWindow.bmp_out_array1_length_aff);
                        MainWindow.cuO.get_audio_in_array_size(MainWindow.audio_in_buffer_length);
                        MainWindow.cuO.get_audio_out_array_size(MainWindow.audio_out_buffer_length); 
                        MainWindow.cuO.get_input_region1_size(MainWindow.input_region1_size);
                        MainWindow.cuO.get_input_region2_size(MainWindow.input_region2_size);
                        MainWindow.cuO.get_input_region3_size(MainWindow.input_region3_size);
                        MainWindow.cuO.get_output_region1_size(MainWindow.output_region1_size);
                        MainWindow.cuO.get_output_region2_size(MainWindow.output_region2_size);
                        MainWindow.cuO.get_output_region3_size(MainWindow.output_region3_size);
                        MainWindow.cuO.get_ir1_perc(MainWindow.ir1_perc);
                        MainWindow.cuO.get_ir2_perc(MainWindow.ir2_perc);
                        MainWindow.cuO.get_ir3_perc(MainWindow.ir3_perc);
                        MainWindow.cuO.get_num_connections(MainWindow.num_connections);
                        MainWindow.cuO.get_matrix_node_offset(MainWindow.matrix_node_offset);
                        MainWindow.cuO.get_conn_depth(MainWindow.conn_depth);
                        MainWindow.cuO.get_bmp_out_regionnode_array_length(MainWindow.bmp_out_regionnode_array_length);
                        MainWindow.cuO.get_high(MainWindow.high_num_end);
                        MainWindow.cuO.create_node_matrix_dll(MainWindow.n_rows, MainWindow.n_cols, MainWindow.e_rows, MainWindow.e_cols, MainWindow.num_connections, MainWindow.conn_depth);

                        // Reads the native result once after creation. Codes in the list below are
                        // turned into 1008, and 1 goes on to the matrix_defined check. Any other
                        // value ends the method here with the statics updated and nothing shown.
                        MainWindow.error_flag = MainWindow.cuO.retrieve_error_flag();

                        if ( MainWindow.error_flag == 114 
                            || MainWindow.error_flag == 115
                            || MainWindow.error_flag == 116
                            || MainWindow.error_flag == 117
                            || MainWindow.error_flag == 118
                            || MainWindow.error_flag == 220
                            || MainWindow.error_flag == 221
                            || MainWindow.error_flag == 250 )
                        {
                            // Finds the main window as the first MainWindow in the application's
                            // open window list. After it shows the summary for 1008, error_flag is
                            // set back to 1 before returning.
                            MainWindow.error_flag = 1008;
                            MainWindow mainwin = System.Windows.Application.Current.Windows.Cast<Window>( ).FirstOrDefault( window => window is MainWindow ) as MainWindow;
                            mainwin.errorDialogWindow_summary( MainWindow.error_flag );
                            MainWindow.error_flag = 1;
                            return;
                        }
                        if ( MainWindow.error_flag == 1 )
                        {
                            // A matrix_defined of 0 reports 10009 and clears aiSetupFlag, and 1
                            // completes the setup. Any other value leaves the method without
                            // further work.
                            MainWindow.matrix_defined = MainWindow.cuO.retrieve_matrix_defined();

                            if ( MainWindow.matrix_defined == 0 )
                            {
                                MainWindow.error_flag = 10009;
                                MainWindow mainwin = System.Windows.Application.Current.Windows.Cast<Window>( ).FirstOrDefault( window => window is MainWindow ) as MainWindow;
                                mainwin.errorDialogWindow_summary( MainWindow.error_flag );
                                MainWindow.error_flag = 1;
                                MainWindow.aiSetupFlag = false;
                                return;
                            }
                            else if ( MainWindow.matrix_defined == 1 )
                            {
                                // Marks setup as done, resets the native cycle count to 0, zeroes
                                // the local counters and marks the settings saved, all before the
                                // arrays are initialised.
                                MainWindow.aiSetupFlag = true;
                                MainWindow.cuO.get_num_cycles_count( 0 );
                                MainWindow.cycle_complete = 0;
                                MainWindow.matrix_node_count = 0;
                                MainWindow.matrix_row_count = 0;
                                MainWindow.matrix_col_count = 0;
                                MainWindow.settings_saved_flag = true;

                                // A positive return is added to 1001000 to form the reported code,
                                // so 3 gives 1001003. Unlike the two earlier error paths,
                                // error_flag keeps that combined value and aiSetupFlag stays true,
                                // and the refresh below is skipped.
                                MainWindow.error_initarr_flag = MainWindow.initialise_inout_arrays( );
                                if ( MainWindow.error_initarr_flag > 0 )
                                {
                                    MainWindow.error_flag = 1001000;
                                    MainWindow.error_flag += MainWindow.error_initarr_flag;
                                    MainWindow mainwin = System.Windows.Application.Current.Windows.Cast<Window>( ).FirstOrDefault( window => window is MainWindow ) as MainWindow;
                                    mainwin.errorDialogWindow_summary( MainWindow.error_flag );
                                    return;
                                }

                                // Refills the boxes from the values after rounding, so a node
                                // count entered as 1000 reads back as 961.
                                this.textBox1.Text = MainWindow.num_matrix_nodes.ToString( );
                                this.textBox3.Text = MainWindow.num_connections.ToString( );
                                this.textBox11.Text = MainWindow.matrix_node_offset.ToString( );
                                this.textBox12.Text = MainWindow.high_num_end.ToString( );
                                this.textBox4.Text = MainWindow.ir1_perc.ToString( );
                                this.textBox5.Text = MainWindow.ir2_perc.ToString( );
                                this.textBox6.Text = MainWindow.ir3_perc.ToString( );
                                this.textBox7.Text = MainWindow.or1_perc.ToString( );
                                this.textBox8.Text = MainWindow.or2_perc.ToString( );
                                // The input labels show this window's input_region*_size_tmp
                                // fields with no decimals. The output labels show the MainWindow
                                // sizes just computed, with label7_3_num taking region 1 and
                                // label7_2_num taking region 2.
                                this.label6_1_num.Content = input_region1_size_tmp.ToString( "0" );
                                this.label6_2_num.Content = input_region2_size_tmp.ToString( "0" );
                                this.label6_3_num.Content = input_region3_size_tmp.ToString( "0" );
                                this.label7_3_num.Content = MainWindow.output_region1_size.ToString( );
                                this.label7_2_num.Content = MainWindow.output_region2_size.ToString( );
                                this.label10_3.Content = "Max: " + MainWindow.conn_depth_max;

                                MainWindow mainwin2 = System.Windows.Application.Current.Windows.Cast<Window>( ).FirstOrDefault( window => window is MainWindow ) as MainWindow;
                                // Joins nine values with hyphens, so 961 nodes and 16 element
                                // nodes start the string with "961-16-".
                                string label9_info = num_matrix_nodes.ToString( ) + "-" +
                                                          num_el_nodes.ToString( ) + "-" +
                                                          num_connections.ToString( ) + "-" +
                                                          conn_depth.ToString( ) + "-" +
                                                          matrix_node_offset.ToString( ) + "-" +
                                                          repeat_factor.ToString( ) + "-" +
                                                          repeat_factor_input.ToString( ) + "-" +
                                                          repeat_factor_output.ToString( ) + "-" +
                                                          high_num_end.ToString( );
                                // A summary longer than 29 characters is drawn at font size 9, and
                                // a shorter one at 11.
                                if ( label9_info.Length > 29 )
                                    mainwin2.label9_1.FontSize = 9;
                                else
                                    mainwin2.label9_1.FontSize = 11;

                                mainwin2.label9_1.Content = label9_info;
                                // Shows matrix nodes times element nodes with thousands
                                // separators: 961 × 16 = 15376 appears as "15,376".
                                mainwin2.totalNodesNoLabel.Content = ( (uint)( num_matrix_nodes * num_el_nodes ) ).ToString( "#,##0" );
                                mainwin2.startButton.Content = "Start F5";
                                // Resets the cycle count both in the static and on the main
                                // window's label, which then reads "0".
                                MainWindow.num_cycles_count = 0;
                                mainwin2.aiengCycleNoLabel.Content = MainWindow.num_cycles_count.ToString( "#,##0" );

                                // Switches this window back to its first tab once the matrix is
                                // built.
                                octamTab0.IsSelected = true;
                            }
                        }
                    }
                }
            }
            else
            {
                // Show opens the dialog without blocking, so the method returns at once with the
                // settings unchanged.
                errorDialogWindow dialogWindow = new errorDialogWindow();
                dialogWindow.msgLabel.Text = "AI Engine is running.\r\nPlease stop AI Engine.";
                dialogWindow.Show( );
                return;
            }
        }

        /// <summary>
        /// Runs the same accept sequence without event arguments, so other code can call it. It
        /// copies the repeat factors to MainWindow and sends them to cuO, and it sends
        /// push_affinity_flag where the button handler sends keep_ratio_flag. It neither computes
        /// nor sends node_number or bmp_out_regionnode_array_length, and it puts high_num_end on
        /// nodeValueRange_Sld instead of textBox12.
        /// </summary>
        public void acceptBtn_sim()
        {
            if ( MainWindow.ai_start_flag == 0 )
            {
                // The rollback is the same as in the button handler: local fields revert to
                // MainWindow's values and the matrix is left as it is.
                if ( total_bytes > MainWindow.total_bytes )
                {
                    n_rows = MainWindow.n_rows;
                    n_cols = MainWindow.n_cols;
                    e_rows = MainWindow.e_rows;
                    e_cols = MainWindow.e_cols;
                    num_matrix_nodes = MainWindow.num_matrix_nodes;
                    connectivity = MainWindow.connectivity;
                    num_connections = MainWindow.num_connections;
                    matrix_node_offset = MainWindow.matrix_node_offset;
                    conn_depth = MainWindow.conn_depth;
                    low_num_end = MainWindow.low_num_end;
                    high_num_end = MainWindow.high_num_end;
                    MainWindow.param_range = MainWindow.high_num_end - MainWindow.low_num_end;
                    this.textBox1.Text = MainWindow.num_matrix_nodes.ToString();
                    this.textBox3.Text = MainWindow.num_connections.ToString();
                    this.label10_3.Content = "Max: " + MainWindow.conn_depth_max;
                    this.textBox4.Text = MainWindow.ir1_perc.ToString();
                    this.textBox5.Text = MainWindow.ir2_perc.ToString();
                    this.textBox6.Text = MainWindow.ir3_perc.ToString();
                    this.textBox7.Text = MainWindow.or1_perc.ToString();
                    this.textBox8.Text = MainWindow.or2_perc.ToString();
                    // As in the button handler, the counters are zeroed and settings_saved_flag is
                    // cleared on rollback.
                    MainWindow.cycle_complete = 0;
                    MainWindow.matrix_node_count = 0;
                    MainWindow.matrix_row_count = 0;
                    MainWindow.matrix_col_count = 0;
                    MainWindow.settings_saved_flag = false;
                }
                else
                {
                    // Frees the matrix with the old MainWindow dimensions before the assignments
                    // below replace them.
                    if (MainWindow.cuO != null)
                        MainWindow.cuO.free_node_matrix_dll(MainWindow.n_rows, MainWindow.n_cols, MainWindow.e_rows);
                    MainWindow.matrix_defined = 0;

                    // Squares the matrix in the same way: a node count of 1000 becomes 961 with
                    // n_rows 31.
                    n_rows = (int)Math.Sqrt(num_matrix_nodes);
                    n_cols = n_rows;
                    num_matrix_nodes = n_rows * n_rows;
                    e_cols = e_rows;
                    num_el_nodes = e_rows * e_cols;

                    MainWindow.n_rows = n_rows;
                    MainWindow.n_cols = n_cols;
                    // Counts only the nodes inside the one-node border, with three array entries
                    // per inner node.
                    MainWindow.num_innermatrix_nodes = (MainWindow.n_rows - 2) * (MainWindow.n_cols - 2);
                    MainWindow.innermatrix_array_length = MainWindow.num_innermatrix_nodes * 3;

                    MainWindow.e_rows = e_rows;
                    MainWindow.e_cols = e_cols;
                    MainWindow.num_matrix_nodes = num_matrix_nodes;
                    MainWindow.num_el_nodes = num_el_nodes;
                    MainWindow.connectivity = connectivity;
                    MainWindow.num_connections = num_connections;
                    MainWindow.matrix_node_offset = matrix_node_offset;
                    // Unlike the button handler, this method copies the three repeat factors into
                    // MainWindow, and they are sent to cuO further down.
                    MainWindow.repeat_factor = repeat_factor;
                    MainWindow.repeat_factor_input = repeat_factor_input;
                    MainWindow.repeat_factor_output = repeat_factor_output;
                    MainWindow.conn_depth = conn_depth;
                    MainWindow.low_num_end = low_num_end;
                    MainWindow.high_num_end = high_num_end;
                    MainWindow.param_range = MainWindow.high_num_end - MainWindow.low_num_end;

                    // The cur_ percentages become the new region shares.
                    MainWindow.ir1_perc = cur_ir1_perc;
                    MainWindow.ir2_perc = cur_ir2_perc;
                    MainWindow.ir3_perc = cur_ir3_perc;
                    MainWindow.or1_perc = cur_or1_perc;
                    MainWindow.or2_perc = cur_or2_perc;

                    MainWindow.input_region1 = 1;
                    MainWindow.input_region2 = 1;
                    MainWindow.output_region1 = 1;
                    MainWindow.output_region2 = 1;

                    // Sends push_affinity_flag in place of the keep_ratio_flag and node_number
                    // that the button handler sends.
                    if (MainWindow.cuO != null)
                    {
                        MainWindow.cuO.get_input_region1(MainWindow.input_region1);
                        MainWindow.cuO.get_input_region2(MainWindow.input_region2);
                        MainWindow.cuO.get_output_region1(MainWindow.output_region1);
                        MainWindow.cuO.get_output_region2(MainWindow.output_region2);
                        MainWindow.cuO.get_matrix_sectioned_flag(MainWindow.matrix_sectioned_flag);
                        MainWindow.cuO.get_push_affinity_flag(MainWindow.push_affinity_flag);
                        MainWindow.cuO.get_keyboard_on_flag(MainWindow.keyboard_on_flag);
                    }

                    // Region size is n_rows + n_cols - 2, raised to its minimum, for example 60
                    // for a 31 by 31 matrix.
                    MainWindow.input_region_size = MainWindow.n_rows + (MainWindow.n_cols - 2);
                    if (MainWindow.input_region_size < MainWindow.min_input_region_size)
                    {
                        MainWindow.input_region_size = MainWindow.min_input_region_size;
                    }
                    MainWindow.output_region_size = MainWindow.n_rows + (MainWindow.n_cols - 2);
                    if (MainWindow.output_region_size < MainWindow.min_output_region_size)
                    {
                        MainWindow.output_region_size = MainWindow.min_output_region_size;
                    }

                    // Rounds each share up, so 33 percent of 60 gives 20 and 34 percent gives 21.
                    MainWindow.input_region1_size = (uint)Math.Ceiling(((double)MainWindow.input_region_size / 100) * (double)MainWindow.ir1_perc);

                    MainWindow.input_region2_size = (uint)Math.Ceiling(((double)MainWindow.input_region_size / 100) * (double)MainWindow.ir2_perc);

                    MainWindow.input_region3_size = (uint)Math.Ceiling(((double)MainWindow.input_region_size / 100) * (double)MainWindow.ir3_perc);

                    MainWindow.output_region1_size = (uint)Math.Ceiling(((double)MainWindow.output_region_size / 100) * (double)MainWindow.or1_perc);

                    MainWindow.output_region2_size = (uint)Math.Ceiling(((double)MainWindow.output_region_size / 100) * (double)MainWindow.or2_perc);

                    // The third output region is fixed at one element, as in the button handler.
                    MainWindow.output_region3_size = 1;

                    // The buffer lengths follow the regions: region 1 feeds the bitmap outputs,
                    // region 2 the audio buffers and region 3 the keyboard arrays.
                    MainWindow.bmp_out_array1_length = MainWindow.output_region1_size;
                    MainWindow.bmp_out_array1_length_aff = MainWindow.output_region1_size;
                    MainWindow.audio_in_buffer_length = MainWindow.input_region2_size;
                    MainWindow.audio_out_buffer_length = MainWindow.output_region2_size;
                    MainWindow.kb_in_array_length = MainWindow.input_region3_size;
                    MainWindow.kb_out_array_length = MainWindow.output_region3_size;

                    // All values go to cuO before create_node_matrix_dll, with the three repeat
                    // factors added to the list the button handler sends.
                    if (MainWindow.cuO != null)
                    {
                        MainWindow.cuO.get_bmp_array_size(MainWindow.input_region1_size);
                        MainWindow.cuO.get_bmp_array1_size(MainWindow.bmp_out_array1_length);
                        MainWindow.cuO.get_bmp_array1_size_aff(MainWindow.bmp_out_array1_length_aff);
                        MainWindow.cuO.get_audio_in_array_size(MainWindow.audio_in_buffer_length);
                        MainWindow.cuO.get_audio_out_array_size(MainWindow.audio_out_buffer_length);
                        MainWindow.cuO.get_input_region1_size(MainWindow.input_region1_size);
                        MainWindow.cuO.get_input_region2_size(MainWindow.input_region2_size);
                        MainWindow.cuO.get_input_region3_size(MainWindow.input_region3_size);
                        MainWindow.cuO.get_output_region1_size(MainWindow.output_region1_size);
                        MainWindow.cuO.get_output_region2_size(MainWindow.output_region2_size);
                        MainWindow.cuO.get_output_region3_size(MainWindow.output_region3_size);
                        MainWindow.cuO.get_ir1_perc(MainWindow.ir1_perc);
                        MainWindow.cuO.get_ir2_perc(MainWindow.ir2_perc);
                        MainWindow.cuO.get_ir3_perc(MainWindow.ir3_perc);
                        MainWindow.cuO.get_num_connections(MainWindow.num_connections);
                        MainWindow.cuO.get_matrix_node_offset(MainWindow.matrix_node_offset);
                        MainWindow.cuO.get_repeatfactor(MainWindow.repeat_factor);
                        MainWindow.cuO.get_repeatfactorinput(MainWindow.repeat_factor_input);
                        MainWindow.cuO.get_repeatfactoroutput(MainWindow.repeat_factor_output);
                        MainWindow.cuO.get_conn_depth(MainWindow.conn_depth);
                        MainWindow.cuO.get_high(MainWindow.high_num_end);
                        MainWindow.cuO.create_node_matrix_dll(MainWindow.n_rows, MainWindow.n_cols, MainWindow.e_rows, MainWindow.e_cols, MainWindow.num_connections, MainWindow.conn_depth);

                        // The error handling matches the button handler: listed codes become 1008,
                        // 1 continues, and anything else stops here.
                        MainWindow.error_flag = MainWindow.cuO.retrieve_error_flag();

                        if ( MainWindow.error_flag == 114 
                            || MainWindow.error_flag == 115
                            || MainWindow.error_flag == 116
                            || MainWindow.error_flag == 117
                            || MainWindow.error_flag == 118
                            || MainWindow.error_flag == 220
                            || MainWindow.error_flag == 221
                            || MainWindow.error_flag == 250 )
                        {
                            // Reports 1008 through the first open MainWindow and then sets
                            // error_flag back to 1.
                            MainWindow.error_flag = 1008;
                            MainWindow mainwin = System.Windows.Application.Current.Windows.Cast<Window>( ).FirstOrDefault( window => window is MainWindow ) as MainWindow;
                            mainwin.errorDialogWindow_summary( MainWindow.error_flag );
                            MainWindow.error_flag = 1;
                            return;
                        }
                        if ( MainWindow.error_flag == 1 )
                        {
                            // A matrix_defined of 0 reports 10009 and clears aiSetupFlag, 1
                            // finishes the setup, and other values do nothing more.
                            MainWindow.matrix_defined = MainWindow.cuO.retrieve_matrix_defined();

                            if ( MainWindow.matrix_defined == 0 )
                            {
                                MainWindow.error_flag = 10009;
                                MainWindow mainwin = System.Windows.Application.Current.Windows.Cast<Window>( ).FirstOrDefault( window => window is MainWindow ) as MainWindow;
                                mainwin.errorDialogWindow_summary( MainWindow.error_flag );
                                MainWindow.error_flag = 1;
                                MainWindow.aiSetupFlag = false;
                                return;
                            }
                            else if ( MainWindow.matrix_defined == 1 )
                            {
                                // Marks setup done, resets the native and local counters, and
                                // marks the settings saved.
                                MainWindow.aiSetupFlag = true;
                                MainWindow.cuO.get_num_cycles_count( 0 );
                                MainWindow.cycle_complete = 0;
                                MainWindow.matrix_node_count = 0;
                                MainWindow.matrix_row_count = 0;
                                MainWindow.matrix_col_count = 0;
                                MainWindow.settings_saved_flag = true;

                                // A failure code n is reported as 1001000 + n, and error_flag
                                // keeps that value.
                                MainWindow.error_initarr_flag = MainWindow.initialise_inout_arrays( );
                                if ( MainWindow.error_initarr_flag > 0 )
                                {
                                    MainWindow.error_flag = 1001000;
                                    MainWindow.error_flag += MainWindow.error_initarr_flag;
                                    MainWindow mainwin = System.Windows.Application.Current.Windows.Cast<Window>( ).FirstOrDefault( window => window is MainWindow ) as MainWindow;
                                    mainwin.errorDialogWindow_summary( MainWindow.error_flag );
                                    return;
                                }

                                this.textBox1.Text = MainWindow.num_matrix_nodes.ToString( );
                                this.textBox3.Text = MainWindow.num_connections.ToString( );
                                this.textBox11.Text = MainWindow.matrix_node_offset.ToString( );
                                // Here high_num_end goes to the slider rather than to a text box.
                                this.nodeValueRange_Sld.Value = MainWindow.high_num_end;
                                this.textBox4.Text = MainWindow.ir1_perc.ToString( );
                                this.textBox5.Text = MainWindow.ir2_perc.ToString( );
                                this.textBox6.Text = MainWindow.ir3_perc.ToString( );
                                this.textBox7.Text = MainWindow.or1_perc.ToString( );
                                this.textBox8.Text = MainWindow.or2_perc.ToString( );
                                // Input labels come from this window's _tmp fields, and output
                                // labels come from the sizes computed above.
                                this.label6_1_num.Content = input_region1_size_tmp.ToString( "0" );
                                this.label6_2_num.Content = input_region2_size_tmp.ToString( "0" );
                                this.label6_3_num.Content = input_region3_size_tmp.ToString( "0" );
                                this.label7_3_num.Content = MainWindow.output_region1_size.ToString( );
                                this.label7_2_num.Content = MainWindow.output_region2_size.ToString( );
                                this.label10_3.Content = "Max: " + MainWindow.conn_depth_max;

                                MainWindow mainwin2 = System.Windows.Application.Current.Windows.Cast<Window>( ).FirstOrDefault( window => window is MainWindow ) as MainWindow;
                                string label9_info = num_matrix_nodes.ToString( ) + "-" +
                                                          num_el_nodes.ToString( ) + "-" +
                                                          num_connections.ToString( ) + "-" +
                                                          conn_depth.ToString( ) + "-" +
                                                          matrix_node_offset.ToString( ) + "-" +
                                                          repeat_factor.ToString( ) + "-" +
                                                          repeat_factor_input.ToString( ) + "-" +
                                                          repeat_factor_output.ToString( ) + "-" +
                                                          high_num_end.ToString( );
                                // The nine-value summary uses font size 9 when it is longer than
                                // 29 characters, and 11 otherwise.
                                if ( label9_info.Length > 29 )
                                    mainwin2.label9_1.FontSize = 9;
                                else
                                    mainwin2.label9_1.FontSize = 11;

                                mainwin2.label9_1.Content = label9_info;
                                // The total is the product of matrix and element nodes shown with
                                // thousands separators, such as "15,376".
                                mainwin2.totalNodesNoLabel.Content = ( (uint)( num_matrix_nodes * num_el_nodes ) ).ToString( "#,##0" );
                                mainwin2.startButton.Content = "Start F5";
                                MainWindow.num_cycles_count = 0;
                                mainwin2.aiengCycleNoLabel.Content = MainWindow.num_cycles_count.ToString( "#,##0" );

                                // Selects the first tab after a successful rebuild.
                                octamTab0.IsSelected = true;
                            }
                        }
                    }
                }
            }
            else
            {
                // While the engine runs, this method only shows the non-blocking message and
                // returns.
                errorDialogWindow dialogWindow = new errorDialogWindow();
                dialogWindow.msgLabel.Text = "AI Engine is running.\r\nPlease stop AI Engine.";
                dialogWindow.Show( );
                return;
            }
        }
    }
}
