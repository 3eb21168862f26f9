/*
 * Restores the matrix and region settings to their stored originals, recomputes the derived sizes
 * and the memory-use percentage, and, when the native object MainWindow.cuO exists, frees and
 * rebuilds the node matrix through it. Most state lives in static fields of MainWindow, with
 * copies in this window's fields. The reset handler writes each value to both, then pushes it into
 * the native side. The order matters: the old matrix is freed with the old dimensions, new sizes
 * are sent, and only then is the matrix created and its error flag read. Static helpers compute
 * the percentage, its red-to-green colour and the byte totals; small handlers cover the Enter key,
 * two hyperlinks and the video format list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Navigation;
using System.Linq;

namespace LandaRia
{
    // Interaction logic for settingsWindow.xaml    
    // Class that performs the operations for the "OCTAM settings" tab of the GUI.
    public partial class settingsWindow : Window
    {
        //Event Handlers

        // Event handler that handles the mouse click on the reset settings button.
        // Asks for confirmation and then calls the DLL function to free up memory before resetting the parameters
        // and the controls.
        void resetButton_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is modal, so the static resetDialogWindow.ok_flag is only read after the
            // user has closed it; a value of 1 means the wipe was confirmed and any other value
            // leaves every setting untouched.
            resetDialogWindow resetWin = new resetDialogWindow();
            resetWin.msgLabel.Content = "Warning:\nAll memory will be wiped!";
            resetWin.ShowDialog();

            if (resetDialogWindow.ok_flag == 1)
            {
                if (MainWindow.cuO != null)
                {
                    // The free call receives the current dimensions before they are overwritten
                    // below, so it must stay ahead of the restore block.
                    MainWindow.cuO.free_node_matrix_dll(MainWindow.n_rows, MainWindow.n_cols, MainWindow.e_rows);
                }
                // Cleared here so the matrix counts as undefined until the native side reports a
                // new one after create_node_matrix_dll.
                MainWindow.matrix_defined = 0;  // Reset matrix_defined flag

                // Each parameter is restored from its original into the MainWindow static and then
                // copied into this window's field of the same name, so both views agree before any
                // size is derived from them.
                MainWindow.n_rows = MainWindow.org_n_rows;
                n_rows = MainWindow.n_rows;
                MainWindow.n_cols = MainWindow.org_n_cols;
                n_cols = MainWindow.n_cols;
                MainWindow.e_rows = MainWindow.org_e_rows;
                e_rows = MainWindow.e_rows;
                MainWindow.e_cols = MainWindow.org_e_cols;
                e_cols = MainWindow.e_cols;
                MainWindow.num_matrix_nodes = MainWindow.org_num_matrix_nodes;
                num_matrix_nodes = MainWindow.num_matrix_nodes;
                MainWindow.num_el_nodes = MainWindow.org_num_el_nodes;
                num_el_nodes = MainWindow.num_el_nodes;
                MainWindow.connectivity = MainWindow.org_connectivity;
                connectivity = MainWindow.connectivity;
                MainWindow.num_connections = MainWindow.org_num_connections;
                num_connections = MainWindow.num_connections;
                MainWindow.matrix_node_offset = MainWindow.matrix_node_offset_org;
                matrix_node_offset = MainWindow.matrix_node_offset;
                // This check runs before matrix_node_offset_max_prov is recomputed, so it compares
                // against the value left from earlier; the same check is repeated further down
                // once the new maximum is known.
                if (matrix_node_offset > matrix_node_offset_max_prov)
                {
                    label11_6.Foreground = Brushes.LimeGreen;
                    label11_6.Visibility = System.Windows.Visibility.Visible;

                }
                else
                {
                    label11_6.Foreground = Brushes.LimeGreen;
                    label11_6.Visibility = System.Windows.Visibility.Hidden;
                }
                MainWindow.repeat_factor = MainWindow.repeat_factor_org;
                repeat_factor = MainWindow.repeat_factor;
                MainWindow.repeat_factor_input = MainWindow.repeat_factor_input_org;
                repeat_factor_input = MainWindow.repeat_factor_input;
                MainWindow.repeat_factor_output = MainWindow.repeat_factor_output_org;
                repeat_factor_output = MainWindow.repeat_factor_output;
                MainWindow.conn_depth = MainWindow.conn_depth_org;
                conn_depth = MainWindow.conn_depth;
                high_num_end = MainWindow.high_num_end_org;
                MainWindow.high_num_end = high_num_end;

                // The range is rebuilt from the original upper end and the unchanged lower end, so
                // it matches the restored high_num_end.
                MainWindow.param_range = MainWindow.high_num_end_org - MainWindow.low_num_end;

                MainWindow.ir1_perc = MainWindow.org_ir1_perc;
                cur_ir1_perc = MainWindow.ir1_perc;
                MainWindow.ir2_perc = MainWindow.org_ir2_perc;
                cur_ir2_perc = MainWindow.ir2_perc;
                MainWindow.ir3_perc = MainWindow.org_ir3_perc;
                cur_ir3_perc = MainWindow.ir3_perc;
                MainWindow.or1_perc = MainWindow.org_or1_perc;
                cur_or1_perc = MainWindow.or1_perc;
                MainWindow.or2_perc = MainWindow.org_or2_perc;
                cur_or2_perc = MainWindow.or2_perc;

                // All region flags go back to fixed defaults rather than to stored originals, and
                // the matching check boxes are set so the controls show the same state.
                MainWindow.input_region1 = 1; // Input region 1 enabled by default. Flag.
                MainWindow.input_region2 = 1; // Input region 2 enabled by default. Flag.
                MainWindow.output_region1 = 1; // Output region 1 enabled by default. Flag.
                MainWindow.output_region2 = 1; // Output region 2 enabled by default. Flag.
                MainWindow.keep_ratio_flag = 1; // Keep in/out ratio for ir1, ir2 and ir3 (input regions) enabled by default. Flag.
                keepRatioRBtn.IsChecked = true;
                MainWindow.matrix_sectioned_flag = 1; // Matrix sectioning enabled by default. Flag.
                matSectChBx.IsChecked = true;
                MainWindow.push_affinity_flag = 0; // Push affinity disabled by default. Flag.
                pushAffChBx.IsChecked = false;

                // The native methods named get_* are given values here, not asked for them; each
                // one hands the restored flag to the native side.
                if (MainWindow.cuO != null) 
                {
                    MainWindow.cuO.get_input_region1(MainWindow.input_region1); // Input region 1 enabled by default. Flag.
                    MainWindow.cuO.get_input_region2(MainWindow.input_region2); // Input region 2 enabled by default. Flag.
                    MainWindow.cuO.get_output_region1(MainWindow.output_region1); // Output region 1 enabled by default. Flag.
                    MainWindow.cuO.get_output_region2(MainWindow.output_region2); // Output region 2 enabled by default. Flag.
                    MainWindow.cuO.get_keep_ratio_flag(MainWindow.keep_ratio_flag); // Keep in/out ratio for ir1, ir2 and ir3 (input regions) enabled by default. Flag.                
                    MainWindow.cuO.get_matrix_sectioned_flag(MainWindow.matrix_sectioned_flag); // Matrix sectioning enabled by default. Flag
                    MainWindow.cuO.get_push_affinity_flag(MainWindow.push_affinity_flag); // Push affinity disabled by default. Flag.
                }

                // The region base size is the row count plus the column count minus two, floored
                // at the configured minimum. For a 10 by 10 matrix it is 10 + 8 = 18.
                MainWindow.input_region_size = (MainWindow.n_rows + (MainWindow.n_cols - 2));
                if (MainWindow.input_region_size < MainWindow.min_input_region_size)
                {
                    MainWindow.input_region_size = MainWindow.min_input_region_size;
                }

                MainWindow.output_region_size = (MainWindow.n_rows + (MainWindow.n_cols - 2));
                if (MainWindow.output_region_size < MainWindow.min_output_region_size)
                {
                    MainWindow.output_region_size = MainWindow.min_output_region_size;
                }

                // Each region size is its percentage of the base size rounded up, so a nonzero
                // share never becomes zero. With a base of 18 and ir1_perc 25: 18 / 100.0 * 25 =
                // 4.5, rounded up to 5. The third output region is fixed at 1.
                MainWindow.input_region1_size = (uint)(Math.Ceiling(MainWindow.input_region_size / 100.0 * MainWindow.ir1_perc));
                MainWindow.input_region2_size = (uint)(Math.Ceiling(MainWindow.input_region_size / 100.0 * MainWindow.ir2_perc));
                MainWindow.input_region3_size = (uint)(Math.Ceiling(MainWindow.input_region_size / 100.0 * MainWindow.ir3_perc));
                MainWindow.output_region1_size = (uint)(Math.Ceiling(MainWindow.output_region_size / 100.0 * MainWindow.or1_perc));
                MainWindow.output_region2_size = (uint)(Math.Ceiling(MainWindow.output_region_size / 100.0 * MainWindow.or2_perc));
                MainWindow.output_region3_size = 1;

                // The inner matrix leaves out the border rows and columns: 10 by 10 gives 8 * 8 =
                // 64 inner nodes. Three entries are reserved per inner node.
                inner_matrix_size = (n_rows - 2) * (n_cols - 2);
                MainWindow.num_innermatrix_nodes = inner_matrix_size;
                MainWindow.innermatrix_array_length = MainWindow.num_innermatrix_nodes * 3;

                output_region_size = (n_rows + (n_cols - 2));


                // The displayed input region counts are percentages of the inner node count, not
                // of the base size used for the MainWindow sizes above. With 64 inner nodes and 25
                // %, the label shows 16.
                input_region1_size_tmp = ((double)inner_matrix_size / 100.0) * cur_ir1_perc;
                textBox4.Text = cur_ir1_perc.ToString();
                label6_1_num.Content = input_region1_size_tmp.ToString("0");

                input_region2_size_tmp = ((double)inner_matrix_size / 100.0) * cur_ir2_perc;
                textBox5.Text = cur_ir2_perc.ToString();
                label6_2_num.Content = input_region2_size_tmp.ToString("0");

                input_region3_size_tmp = ((double)inner_matrix_size / 100.0) * cur_ir3_perc;
                textBox6.Text = cur_ir3_perc.ToString();
                label6_3_num.Content = input_region3_size_tmp.ToString("0");

                output_region1_size_tmp = ((double)output_region_size / 100.0) * cur_or1_perc;
                // If the shape output share falls below the minimum number of shape parameters,
                // the percentage is raised to the smallest whole percent that reaches it. If that
                // minimum were 5 with a base of 18, 20 % gives 3.6, so the percentage becomes
                // ceil(5 / 0.18) = 28, giving 5.04. The raised value is kept in cur_or1_perc and
                // shown in textBox7; MainWindow.or1_perc keeps the restored value.
                if (output_region1_size_tmp < MainWindow.min_num_shape_params)
                {
                    cur_or1_perc = (int)Math.Ceiling(((double)MainWindow.min_num_shape_params) / ((double)output_region_size / 100.0));
                    output_region1_size_tmp = ((double)output_region_size / 100.0) * cur_or1_perc;
                }
                textBox7.Text = cur_or1_perc.ToString();
                label7_3_num.Content = output_region1_size_tmp.ToString("0");

                output_region2_size_tmp = ((double)output_region_size / 100.0) * cur_or2_perc;
                // Same raise as above for the audio output share, checked against the minimum
                // number of audio parameters.
                if (output_region2_size_tmp < MainWindow.min_num_audio_params)
                {
                    cur_or2_perc = (int)Math.Ceiling(((double)MainWindow.min_num_audio_params) / ((double)output_region_size / 100.0));
                    output_region2_size_tmp = ((double)output_region_size / 100.0) * cur_or2_perc;
                }

                textBox8.Text = cur_or2_perc.ToString();
                label7_2_num.Content = output_region2_size_tmp.ToString("0");

                // The provisional maximum offset is what get_min_3 returns for the three truncated
                // input region sizes, minus 3.
                matrix_node_offset_max_prov = MainWindow.get_min_3((int)input_region1_size_tmp, (int)input_region2_size_tmp, (int)input_region3_size_tmp) - 3;
                textBox11.Text = matrix_node_offset.ToString();
                label11_3.Content = "Max prov: " + matrix_node_offset_max_prov.ToString();

                // The offset warning label is shown only when the restored offset exceeds the
                // newly computed provisional maximum.
                if (matrix_node_offset > matrix_node_offset_max_prov)
                {
                    label11_6.Foreground = Brushes.LimeGreen;
                    label11_6.Visibility = System.Windows.Visibility.Visible;

                }
                else
                {
                    label11_6.Foreground = Brushes.LimeGreen;
                    label11_6.Visibility = System.Windows.Visibility.Hidden;
                }

                // Memory size presentation logic
                MainWindow.bmp_out_array1_length = MainWindow.output_region1_size;
                // The buffer lengths follow the region sizes: output region 1 feeds both bitmap
                // output lengths, region 2 the audio buffers, and region 3 the keyboard arrays.
                MainWindow.bmp_out_array1_length_aff = MainWindow.output_region1_size;
                MainWindow.audio_in_buffer_length = MainWindow.input_region2_size;
                MainWindow.audio_out_buffer_length = MainWindow.output_region2_size;
                MainWindow.kb_in_array_length = MainWindow.input_region3_size;
                MainWindow.kb_out_array_length = MainWindow.output_region3_size;
                long cur_total = 0;
                // The row count is rebuilt from the node count on the assumption of a square
                // matrix: 100 nodes gives floor(sqrt(100)) = 10. calc_new_total squares this
                // value.
                n_rows = (int)Math.Floor(Math.Sqrt(num_matrix_nodes));
                cur_total = calc_new_total(n_rows, e_rows, num_connections, node_size, short_size);
                // When either total is zero, the colour array and perc_calc keep their previous
                // values and the label shows the last computed percentage.
                if (total_bytes > 0 && cur_total > 0)
                {
                    rgb_calc(rgb_arr, calc_percent(cur_total, total_bytes));
                    perc_calc = calc_percent(cur_total, total_bytes);
                }
                if (perc_calc < 1)
                {
                    percLabel_txt.Content = "< 1";
                }
                else
                {
                    percLabel_txt.Content = perc_calc.ToString();
                }
                // Alpha is fixed at 255; the three channels come from rgb_calc, so low use shows
                // green and high use shows red.
                percLabel_txt.Foreground = new SolidColorBrush(Color.FromArgb(255, rgb_arr[0], rgb_arr[1], rgb_arr[2]));

                if (MainWindow.cuO != null) // If not null, we are in "production" mode (DLL available)
                {
                    // Set new values in DLL
                    MainWindow.cuO.get_bmp_array_size(MainWindow.input_region1_size); // Array size of what is read by the source.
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

                    // Create new matrix configuration in DLL
                    MainWindow.cuO.create_node_matrix_dll(MainWindow.n_rows, MainWindow.n_cols, MainWindow.e_rows, MainWindow.e_cols, MainWindow.num_connections, MainWindow.conn_depth);
                    // Retrieve error_flag from DLL
                    MainWindow.error_flag = MainWindow.cuO.retrieve_error_flag();

                    // These native error codes all mean the matrix could not be built. They are
                    // shown as a single code, the flag is put back to 1 and the handler stops
                    // before any display update. A value other than these and 1 ends the handler
                    // with no dialog and no update.
                    if (MainWindow.error_flag == 114 || //Kernel error in createInNodes_d function.
                        MainWindow.error_flag == 115 || //Kernel error in createAuxNodes_d function.
                        MainWindow.error_flag == 116 || //Kernel error in createBackConnectors_d function.
                        MainWindow.error_flag == 117 || //Kernel error in createConnectors_d function.
                        MainWindow.error_flag == 118 || //Kernel error in createOutNodes_d function.
                        MainWindow.error_flag == 220 || //Kernel error in identifyBackConnectors_d function.
                        MainWindow.error_flag == 221 || //Kernel error in identifyConnectors_d function.
                        MainWindow.error_flag == 250) //Error allocating unified memory in device.
                    {
                        MainWindow.error_flag = 1008; // Not valid OCTAM matrix!
                        // The main window is found by scanning the application's open windows for
                        // the first MainWindow instance.
                        var mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                        mainWindow.errorDialogWindow_summary(MainWindow.error_flag);
                        MainWindow.error_flag = 1;
                        return;
                    }
                    else if (MainWindow.error_flag == 1) // If flag is 1, a valid matrix was created.
                    {
                        // A success flag alone is not enough: the native side must also report the
                        // matrix as defined before AI setup is allowed.
                        MainWindow.matrix_defined = MainWindow.cuO.retrieve_matrix_defined(); // Retrieve matrix_defined from DLL (Should get a 1 (TRUE) or 0.)
                        if (MainWindow.matrix_defined == 0) // Invalid matrix.
                        {
                            MainWindow.error_flag = 10009; // Couldn’t create OCTAM matrix. Check parameters!
                            var mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                            mainWindow.errorDialogWindow_summary(MainWindow.error_flag);
                            
                            MainWindow.error_flag = 1;
                            MainWindow.aiSetupFlag = false; // Brain niches not able to instantiate.                           
                            return;
                        }
                        else if (MainWindow.matrix_defined == 1)
                        {
                            MainWindow.aiSetupFlag = true; // Brain niches can now be enabled.
                            // The cycle counters on both the native side and MainWindow start
                            // again from zero, because the new matrix has not run any cycles.
                            MainWindow.cuO.get_num_cycles_count(0); // Set num_cycles to zero to start count anew.
                            MainWindow.cycle_complete = 0;
                            MainWindow.matrix_node_count = 0;
                            MainWindow.matrix_row_count = 0;
                            MainWindow.matrix_col_count = 0;
                            MainWindow.settings_saved_flag = true;
                            // A nonzero result from initialise_inout_arrays is added to 1001000 to
                            // make the error code; a result of 3, for example, gives 1001003. In
                            // this branch the flag is not reset to 1 before returning.
                            MainWindow.error_initarr_flag = MainWindow.initialise_inout_arrays();

                            if (MainWindow.error_initarr_flag > 0)
                            {
                                MainWindow.error_flag = 1001000;
                                MainWindow.error_flag += MainWindow.error_initarr_flag;
                                var mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                mainWindow.errorDialogWindow_summary(MainWindow.error_flag);
                                return;
                            }
                            else
                            {
                                // Update display.
                                textBox1.Text = MainWindow.num_matrix_nodes.ToString();
                                textBox9.Text = MainWindow.num_el_nodes.ToString();
                                textBox2.Text = MainWindow.repeat_factor.ToString();
                                textBox21.Text = MainWindow.repeat_factor_input.ToString();
                                textBox22.Text = MainWindow.repeat_factor_output.ToString();
                                textBox10.Text = MainWindow.conn_depth.ToString();
                                textBox3.Text = MainWindow.num_connections.ToString();
                                textBox11.Text = matrix_node_offset.ToString();
                                nodeValueRange_Sld.Value = MainWindow.high_num_end;
                                textBox4.Text = MainWindow.ir1_perc.ToString();
                                textBox5.Text = MainWindow.ir2_perc.ToString();
                                textBox6.Text = MainWindow.ir3_perc.ToString();
                                textBox7.Text = MainWindow.or1_perc.ToString();
                                textBox8.Text = MainWindow.or2_perc.ToString();
                                label10_3.Content = "Max: " + MainWindow.conn_depth_max.ToString();

                                var mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                // The summary joins the nine parameters with hyphens. Over 29
                                // characters it drops to font size 9 so it still fits, otherwise
                                // it uses 11.
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString() + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString() + "-" + repeat_factor_output.ToString() + "-"  + high_num_end.ToString();
                                if (label9_info.Length > 29)
                                {
                                    mainWindow.label9_1.FontSize = 9;
                                }
                                else
                                {

                                    mainWindow.label9_1.FontSize = 11;
                                }
                                mainWindow.label9_1.Content = label9_info;
                                // The product is cast to uint and formatted with thousands
                                // separators: 10000 nodes times 9 gives "90,000".
                                mainWindow.totalNodesNoLabel.Content = ((uint)(num_matrix_nodes * num_el_nodes)).ToString("#,##0");

                                mainWindow.startButton.Content = "Start F5";
                                MainWindow.num_cycles_count = 0;
                                mainWindow.aiengCycleNoLabel.Content = MainWindow.num_cycles_count.ToString("#,##0");
                                Selector.SetIsSelected(octamTab0, true); // Go to OCTAM statistics tab after reset.

                            }
                        }
                    }


                }


            }
        }

        //***

        // Event handler that controls the keypress while keyboard focus is on the gridapp.
        // Specifically we are capturing the Enter key, which sets the ok flag.
        void HandleKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Only the Enter key sets the ok field; other keys leave it as it was, and nothing
            // here clears it.
            if (e.Key == Key.Return)
            {
                ok = true;

            }

        }

        //***

        void almenoLink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The link's absolute URI is passed to the shell, which opens it in the default
            // handler. In .NET Core and later, UseShellExecute defaults to false, so it must be
            // set for a URL to open.
            string uri = e.Uri.AbsoluteUri;
            Process.Start(new ProcessStartInfo(uri) { UseShellExecute = true });
            // Marking the event handled stops the hyperlink from also navigating inside the WPF
            // window.
            e.Handled = true;
        }

        /// <summary>
        /// Works the same way as the handler above for the second hyperlink.
        /// </summary>
        void almenoManualLink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            string uri = e.Uri.AbsoluteUri;
            Process.Start(new ProcessStartInfo(uri) { UseShellExecute = true });
            e.Handled = true;
        }

        //Static Methods

        public static int calc_percent(long part, long whole)
        {
            // When either magnitude is 1 or less, it returns 1 instead of dividing. Otherwise part
            // is divided by one hundredth of whole and truncated: part 500, whole 2000 gives 500 /
            // 20 = 25.
            if ((Math.Abs(whole) > 1) && (Math.Abs(part) > 1))
            {
                return (int)(part / ((double)whole / 100));
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Maps a percentage to a colour that runs from green through yellow to red, with blue
        /// always 0, and writes the three channels into rgb_arr in the order red, green, blue. The
        /// caller supplies an array of at least three bytes.
        /// </summary>
        public static void rgb_calc(byte[] rgb_arr, int perc)
        {
            byte red_byte = 0;
            byte green_byte = 255;
            byte blue_byte = 0;
            int red_green = 510;
            int tmp_calc = 0;
            // The range of 510 covers two 255 steps: red rises over the first half and green falls
            // over the second. Percentage 25 gives (int)(5.1 * 25) = 127.
            tmp_calc = (int)(red_green / 100f * perc);
            // For the first half, green stays full and red equals the scaled value: 25 % gives red
            // 127, green 255.
            if (tmp_calc <= red_green / 2)
            {
                green_byte = 255;
                red_byte = (byte)tmp_calc;
                if (red_byte > 255)
                {
                    red_byte = 255;
                }
            }
            else
            {
                red_byte = 255;
                // For the second half, red is full and green drops from 255. Percentage 75 gives
                // 382, so green = 255 - (382 - 256) = 129. At 100 % green is 1, and above that it
                // is clamped at 0.
                int green_calc = 255 - (tmp_calc - 256);
                if (green_calc < 0)
                {
                    green_calc = 0;
                }
                green_byte = (byte)green_calc;
            }
            rgb_arr[0] = red_byte;
            rgb_arr[1] = green_byte;
            rgb_arr[2] = blue_byte;

        }

        //***

        // Calculates memory consumption in bytes of the "OCTAM matrix" part of OCTAM and returns the total in bytes.
        private uint calc_total_org_node_matrix(int n_rows, int e_rows, int node_size, int short_size)
        {
            // Adds up the byte size of every matrix array using uint arithmetic. As a side effect
            // it overwrites num_matrix_nodes, MainWindow.bmp_out_regionnode_array_length and the
            // num_connections field.
            uint tmp_total = 0;

            // The node storage is node_size bytes per node on an n_rows by n_rows grid, plus
            // short_size for each node times e_rows squared.
            tmp_total = (uint)node_size * (uint)n_rows * (uint)n_rows;
            tmp_total += (uint)(short_size * n_rows * n_rows * e_rows * e_rows);
            num_matrix_nodes = (n_rows * n_rows);
            MainWindow.bmp_out_regionnode_array_length = (uint)num_matrix_nodes;
            // Connections are always derived from connectivity as a percentage of the inner node
            // count, then floored at the minimum. With n_rows 10 and connectivity 50: 64 / 100 *
            // 50 = 32.
            num_connections = (int)((((float)n_rows - 2f) * ((float)n_rows - 2f)) / 100f * connectivity);
            if (num_connections < MainWindow.min_num_connections)
            {
                num_connections = MainWindow.min_num_connections;
            }
            // Two shorts per connection are counted for each of the 2 * n_rows border nodes, then
            // again for each inner node.
            tmp_total += (uint)(short_size * (2 * num_connections * (n_rows * 2)));
            tmp_total += (uint)(short_size * ((2) * (((uint)((float)(n_rows - 2) * (float)(n_rows - 2))) * (uint)num_connections)));
            // The remaining terms are int-sized buffers: the bitmap array times 4 times 3, the
            // region node array, three coordinates per inner node, and three ints per node for the
            // full grid.
            tmp_total += (uint)MainWindow.INT_BYTES * MainWindow.bmp_array_length * 4 * 3;
            tmp_total += (uint)MainWindow.INT_BYTES * MainWindow.bmp_out_regionnode_array_length;
            tmp_total += (uint)(4 * MainWindow.num_innermatrix_nodes * 3); // Inner matrix nodes arrays (x, y, z)
            tmp_total += (uint)(4 * n_rows * n_rows * 3); // Fake matrix for shape recognition anti-local minima (only int values)
            return tmp_total;
        }

        /// <summary>
        /// Computes the same sum as calc_total_org_node_matrix, but in long arithmetic so larger
        /// grids are less likely to wrap around. Because the method is static, the num_matrix_nodes
        /// and connectivity it reads and writes are static fields of this class.
        /// </summary>
        public static long calc_new_total(int n_rows, int e_rows, int num_connections, int node_size, int short_size)
        {
            long tmp_total = 0;

            tmp_total = (long)node_size * n_rows * n_rows;
            tmp_total += (long)short_size * n_rows * n_rows * e_rows * e_rows;
            num_matrix_nodes = (n_rows * n_rows);
            MainWindow.bmp_out_regionnode_array_length = (uint)num_matrix_nodes;
            // The connection count passed in is only replaced by the connectivity-based value when
            // the keep-ratio flag is 1. The change stays local to this call; the minimum is
            // applied in both cases.
            if (MainWindow.keep_ratio_flag == 1) num_connections = (int)((((float)n_rows - 2f) * ((float)n_rows - 2f)) / 100f * connectivity);
            if (num_connections < MainWindow.min_num_connections)
            {
                num_connections = MainWindow.min_num_connections;
            }
            tmp_total += short_size * (2L * num_connections * (n_rows * 2));
            // Part of this term is still computed in int before it is widened to long, unlike the
            // node and grid terms above.
            tmp_total += (long)(short_size * ((2) * (((uint)((float)(n_rows - 2) * (float)(n_rows - 2))) * (long)num_connections)));
            tmp_total += (uint)MainWindow.INT_BYTES * MainWindow.bmp_array_length * 4 * 3;
            tmp_total += (long)MainWindow.INT_BYTES * MainWindow.bmp_out_regionnode_array_length;
            tmp_total += (uint)(4 * MainWindow.num_innermatrix_nodes * 3); // Inner matrix nodes arrays (x, y, z)
            tmp_total += 4L * n_rows * n_rows * 3; // Fake matrix for shape recognition anti-local minima (only int values)
            return tmp_total;
        }

        //***
        //***


        // Event Handlers

        // Event handler for the videoformatCBx which contains a list of the video formats supported.
        private void videoformatCBx_Loaded(object sender, RoutedEventArgs e)
        {

            // Thirteen format labels, left-padded with spaces so the ratios and resolutions line
            // up in the list. The list position is what MainWindow.videoformat_index refers to, so
            // the order must stay as it is.
            List<string> videoFormats2 = new List<string>()
            {
                "        4:3  320x240 ",
                "        4:3  640x480 ",
                "        4:3  800x600 ",
                "        4:3  960x720 ",
                "      4:3  1280x1024 ",
                "      4:3  1600x1200 ",
                "       16:9  640x360 ",
                "       16:9  800x450 ",
                "       16:9  960x540 ",
                "      16:9  1024x576 ",
                "      16:9  1280x720 ",
                " 16:9  1920x1080  HD ",
                " 16:9  2560x1440  2K "
            };



            // The sender is the combo box itself, so the same handler can fill any combo box it is
            // attached to. The stored index then selects the saved format.
            var comboBox = sender as ComboBox;
            comboBox.ItemsSource = videoFormats2;
            comboBox.SelectedIndex = MainWindow.videoformat_index;

        }
    }
}
