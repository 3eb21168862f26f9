/*
 * Validates the settings window's numeric entries for connection count, connection depth, node
 * offset, value-range end and the first input-region percentage, and drives the node-type display
 * toggles. Each text box follows one pattern: its TextChanged handler raises the shared
 * textChanged flag, and a LostFocus or Return handler then parses the text and checks it against
 * MainWindow limits. The handler either keeps the number or restores MainWindow's value, and then
 * re-enables the other boxes according to MainWindow.keep_ratio_flag. While an entry is processed,
 * MainWindow.settings_saved_flag is true and the accept button is locked. The value-range button,
 * the sliders and the checkboxes write straight into MainWindow fields and, when MainWindow.cuO is
 * set, pass the new value to it; the two set-minimum buttons only fill their own box.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Linq.Expressions;
using System.IO.Ports;
using System.Windows.Controls.Primitives;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for settingsWindow.xaml
    /// </summary>
    public partial class settingsWindow : Window
    {
        /// <summary>
        /// Applies a new connection count when Return is pressed after an edit. The count must
        /// parse, be at least MainWindow.min_num_connections and give a calc_new_total size no
        /// larger than total_bytes. Otherwise num_connections and the box fall back to
        /// MainWindow.num_connections. Any other key only clears textChanged.
        /// </summary>
        private void textBox3_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Nothing happens until every box touched below and MainWindow.seW exist, so calls
            // made while controls are still unassigned are ignored.
            if (textBox1 != null && textBox9 != null && textBox3 != null && textBox10 != null && textBox12 != null && MainWindow.seW != null)
            {
                if (this.textChanged == true && e.Key == System.Windows.Input.Key.Return)
                {
                    // ok is cleared at the start of every entry handler; only a Return in
                    // textBox4_PreviewKeyDown sets it again.
                    if (ok == true)
                    {
                        ok = false;
                    }

                    bool num_connections_test = false;

                    // The other boxes and the accept button are locked while this entry is
                    // checked. textBox3 itself stays enabled, and the block after the checks
                    // decides the final enabled state.
                    textBox1.IsEnabled = false;
                    textBox9.IsEnabled = false;
                    textBox10.IsEnabled = false;
                    textBox12.IsEnabled = false;
                    acceptButton.IsEnabled = false;

                    // The flag stays true unless a number is parsed below, where it is set back to
                    // false whether or not the number was kept.
                    MainWindow.settings_saved_flag = true;

                    label5_4.Visibility = Visibility.Hidden;
                    label5_5.Visibility = Visibility.Hidden;

                    long total_new_tmp = 0;

                    // Checking is skipped when the text equals MainWindow.num_connections, unless
                    // once_flag shows that an entry was already checked. Setting it here makes
                    // every handler that reads once_flag validate from now on.
                    if (textBox3.Text != MainWindow.num_connections.ToString() || once_flag == 1)
                    {
                        once_flag = 1;

                        // On failure TryParse leaves num at 0, but num is only used on the success
                        // branch.
                        num_connections_test = int.TryParse(textBox3.Text, out num);

                        if (num_connections_test == true)
                        {
                            num_connections = num;

                            if (num_connections >= MainWindow.min_num_connections)
                            {
                                // n_rows is the floor of the square root of num_matrix_nodes, e.g.
                                // 1000 nodes give floor(31.62) = 31.
                                n_rows = (int)Math.Floor(Math.Sqrt(num_matrix_nodes));

                                // The size for the new count must not exceed total_bytes for the
                                // count to be kept.
                                total_new_tmp = calc_new_total(n_rows, e_rows, num_connections, node_size, short_size);

                                if (total_new_tmp <= total_bytes)
                                {
                                    textBox3.Text = num_connections.ToString();
                                    acceptButton.IsEnabled = true;

                                    // Percentage and colour are refreshed only when both sizes are
                                    // positive; otherwise perc_calc and rgb_arr keep their
                                    // previous values, and those are what gets shown.
                                    if (total_bytes > 0 && total_new_tmp > 0)
                                    {
                                        rgb_calc(rgb_arr, calc_percent(total_new_tmp, total_bytes));

                                        perc_calc = calc_percent(total_new_tmp, total_bytes);
                                    }

                                    // Percentages below 1 are shown as the text "< 1" rather than
                                    // as a number.
                                    if (perc_calc < 1)
                                    {
                                        percLabel_txt.Content = "< 1";
                                    }
                                    else
                                    {
                                        percLabel_txt.Content = perc_calc.ToString();
                                    }

                                    // rgb_arr supplies red, green and blue in that order, at full
                                    // alpha.
                                    percLabel_txt.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, rgb_arr[0], rgb_arr[1], rgb_arr[2]));

                                    textBox1.IsEnabled = true;
                                    textBox3.IsEnabled = true;
                                    textBox9.IsEnabled = true;
                                    textBox10.IsEnabled = true;
                                    textBox12.IsEnabled = true;
                                }
                                else
                                {
                                    // The new size is too large, so the count reverts to
                                    // MainWindow's value.
                                    num_connections = MainWindow.num_connections;
                                    textBox3.Text = MainWindow.num_connections.ToString();
                                }
                            }
                            else
                            {
                                // The count is below min_num_connections and reverts the same way.
                                num_connections = MainWindow.num_connections;
                                textBox3.Text = MainWindow.num_connections.ToString();
                            }

                            MainWindow.settings_saved_flag = false;
                        }
                        else
                        {
                            // Text that is not an integer is replaced by
                            // MainWindow.num_connections; num_connections itself keeps its earlier
                            // value.
                            textBox3.Text = MainWindow.num_connections.ToString();
                        }
                    }

                    // This closing block overrides the enabled states set in the branches above.
                    // With keep_ratio_flag 1 the connection box textBox3 stays locked; otherwise
                    // every box listed is enabled.
                    if (MainWindow.keep_ratio_flag == 1)
                    {
                        textBox1.IsEnabled = true;
                        textBox3.IsEnabled = false;
                        textBox9.IsEnabled = true;
                        textBox10.IsEnabled = true;
                        textBox12.IsEnabled = true;
                    }
                    else
                    {
                        textBox1.IsEnabled = true;
                        textBox3.IsEnabled = true;
                        textBox9.IsEnabled = true;
                        textBox10.IsEnabled = true;
                        textBox12.IsEnabled = true;
                    }

                    acceptButton.IsEnabled = true;
                }

                // textChanged is shared by all boxes and cleared last, so any TextChanged raised
                // by the Text writes above does not count as a new user edit.
                textChanged = false;
            }
        }

        /// <summary>
        /// Puts MainWindow.conn_depth_min into conn_depth and the depth box without any check. The
        /// value is validated again only when the box later loses focus, or gets Return, while
        /// textChanged is set.
        /// </summary>
        private void setMinTravDepBtn_Click(object sender, RoutedEventArgs e)
        {
            conn_depth = MainWindow.conn_depth_min;
            textBox10.Text = conn_depth.ToString();
        }

        private void textBox10_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Every box's TextChanged handler raises this one flag, and the LostFocus and Return
            // handlers of all boxes test it. An edit in one box therefore makes the next such
            // handler of any box run its checks.
            textChanged = true;
        }

        /// <summary>
        /// Validates a depth typed into textBox10 when the box loses focus after an edit. An
        /// integer of at least MainWindow.conn_depth_min is kept in conn_depth, while a smaller or
        /// unparsable entry is replaced by MainWindow.conn_depth. No upper limit is checked here.
        /// </summary>
        private void textBox10_LostFocus(object sender, RoutedEventArgs e)
        {
            if (textBox1 != null && textBox9 != null && textBox3 != null && textBox10 != null && textBox12 != null && MainWindow.seW != null)
            {
                if (this.textChanged == true)
                {
                    if (ok == true)
                    {
                        ok = false;
                    }

                    bool conn_depth_test = false;

                    // The other boxes and the accept button are locked during the check, while
                    // textBox10 itself stays enabled.
                    textBox1.IsEnabled = false;
                    textBox3.IsEnabled = false;
                    textBox9.IsEnabled = false;
                    textBox12.IsEnabled = false;
                    acceptButton.IsEnabled = false;

                    MainWindow.settings_saved_flag = true;

                    label10_4.Visibility = Visibility.Hidden;
                    label10_5.Visibility = Visibility.Hidden;

                    // As for the connection count, unchanged text is checked only once once_flag
                    // is 1.
                    if (textBox10.Text != MainWindow.conn_depth.ToString() || once_flag == 1)
                    {
                        once_flag = 1;

                        conn_depth_test = int.TryParse(textBox10.Text, out num);

                        if (conn_depth_test == true)
                        {
                            // conn_depth takes the parsed number before the range test; on the
                            // failing branch it is overwritten with MainWindow's value.
                            conn_depth = num;

                            if (conn_depth >= MainWindow.conn_depth_min)
                            {
                                acceptButton.IsEnabled = true;

                                // textBox3 follows keep_ratio_flag here as in the closing block.
                                if (MainWindow.keep_ratio_flag == 1)
                                {
                                    textBox3.IsEnabled = false;
                                }
                                else
                                {
                                    textBox3.IsEnabled = true;
                                }

                                textBox1.IsEnabled = true;
                                textBox9.IsEnabled = true;
                                textBox10.IsEnabled = true;
                                textBox12.IsEnabled = true;
                            }
                            else if (conn_depth < MainWindow.conn_depth_min)
                            {
                                conn_depth = MainWindow.conn_depth;
                                textBox10.Text = MainWindow.conn_depth.ToString();
                            }

                            // Parsing succeeded, so the saved flag is cleared even if the number
                            // was rejected.
                            MainWindow.settings_saved_flag = false;
                        }
                        else
                        {
                            // Unparsable text is overwritten, and conn_depth keeps its previous
                            // value.
                            textBox10.Text = MainWindow.conn_depth.ToString();
                        }
                    }

                    // The final enabled state depends only on keep_ratio_flag, whatever branch ran
                    // above.
                    if (MainWindow.keep_ratio_flag == 1)
                    {
                        textBox1.IsEnabled = true;
                        textBox3.IsEnabled = false;
                        textBox9.IsEnabled = true;
                        textBox10.IsEnabled = true;
                        textBox12.IsEnabled = true;
                    }
                    else
                    {
                        textBox1.IsEnabled = true;
                        textBox3.IsEnabled = true;
                        textBox9.IsEnabled = true;
                        textBox10.IsEnabled = true;
                        textBox12.IsEnabled = true;
                    }

                    acceptButton.IsEnabled = true;
                }

                // Cleared last so that the Text writes above do not leave the flag raised.
                textChanged = false;
            }
        }

        /// <summary>
        /// Runs the same depth checks as textBox10_LostFocus, but only when Return is pressed after
        /// an edit. Any other key only clears textChanged, so an edit followed by a non-Return key
        /// is not checked until the box is edited again.
        /// </summary>
        private void textBox10_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (textBox1 != null && textBox9 != null && textBox3 != null && textBox10 != null && textBox12 != null && MainWindow.seW != null)
            {
                if (this.textChanged == true && e.Key == System.Windows.Input.Key.Return)
                {
                    if (ok == true)
                    {
                        ok = false;
                    }

                    bool conn_depth_test = false;

                    textBox1.IsEnabled = false;
                    textBox3.IsEnabled = false;
                    textBox9.IsEnabled = false;
                    textBox12.IsEnabled = false;
                    acceptButton.IsEnabled = false;

                    MainWindow.settings_saved_flag = true;

                    label10_4.Visibility = Visibility.Hidden;
                    label10_5.Visibility = Visibility.Hidden;

                    // Unchanged text is validated only after once_flag has been set by an earlier
                    // entry.
                    if (textBox10.Text != MainWindow.conn_depth.ToString() || once_flag == 1)
                    {
                        once_flag = 1;

                        conn_depth_test = int.TryParse(textBox10.Text, out num);

                        if (conn_depth_test == true)
                        {
                            conn_depth = num;

                            // Only the lower bound MainWindow.conn_depth_min is enforced.
                            if (conn_depth >= MainWindow.conn_depth_min)
                            {
                                acceptButton.IsEnabled = true;

                                if (MainWindow.keep_ratio_flag == 1)
                                {
                                    textBox3.IsEnabled = false;
                                }
                                else
                                {
                                    textBox3.IsEnabled = true;
                                }

                                textBox1.IsEnabled = true;
                                textBox9.IsEnabled = true;
                                textBox10.IsEnabled = true;
                                textBox12.IsEnabled = true;
                            }
                            else if (conn_depth < MainWindow.conn_depth_min)
                            {
                                conn_depth = MainWindow.conn_depth;
                                textBox10.Text = MainWindow.conn_depth.ToString();
                            }

                            MainWindow.settings_saved_flag = false;
                        }
                        else
                        {
                            textBox10.Text = MainWindow.conn_depth.ToString();
                        }
                    }

                    // Closing block that restores the enabled states regardless of the outcome.
                    if (MainWindow.keep_ratio_flag == 1)
                    {
                        textBox1.IsEnabled = true;
                        textBox3.IsEnabled = false;
                        textBox9.IsEnabled = true;
                        textBox10.IsEnabled = true;
                        textBox12.IsEnabled = true;
                    }
                    else
                    {
                        textBox1.IsEnabled = true;
                        textBox3.IsEnabled = true;
                        textBox9.IsEnabled = true;
                        textBox10.IsEnabled = true;
                        textBox12.IsEnabled = true;
                    }

                    acceptButton.IsEnabled = true;
                }

                textChanged = false;
            }
        }

        /// <summary>
        /// Fills the offset box with MainWindow.matrix_node_offset_min and recomputes the
        /// provisional maximum from the current input-region sizes. The other boxes are re-enabled
        /// and label11_6 hidden only when that minimum fits under the maximum; if it does not, only
        /// the box text and the maximum label change.
        /// </summary>
        private void setMinConnOffsBtn_Click(object sender, RoutedEventArgs e)
        {
            matrix_node_offset = MainWindow.matrix_node_offset_min;
            textBox11.Text = matrix_node_offset.ToString();

            // The provisional maximum is the result of MainWindow.get_min_3 on the three region
            // sizes, each truncated to int, minus 3. A result of 80 gives 77, and a result below 3
            // gives a negative maximum.
            matrix_node_offset_max_prov = MainWindow.get_min_3((int)input_region1_size_tmp, (int)input_region2_size_tmp, (int)input_region3_size_tmp) - 3;
            label11_3.Content = "Max prov: " + matrix_node_offset_max_prov.ToString();

            if (matrix_node_offset <= matrix_node_offset_max_prov)
            {
                textBox11.Text = matrix_node_offset.ToString();
                acceptButton.IsEnabled = true;

                if (MainWindow.keep_ratio_flag == 1)
                {
                    textBox3.IsEnabled = false;
                }
                else
                {
                    textBox3.IsEnabled = true;
                }

                textBox1.IsEnabled = true;
                textBox9.IsEnabled = true;
                textBox10.IsEnabled = true;
                textBox11.IsEnabled = true;
                textBox12.IsEnabled = true;

                label11_6.Foreground = Brushes.LimeGreen;
                label11_6.Visibility = Visibility.Hidden;
            }
        }

        private void textBox11_TextChanged(object sender, TextChangedEventArgs e)
        {
            textChanged = true;
        }

        /// <summary>
        /// Validates the node offset typed into textBox11 after an edit. The number is kept only
        /// between MainWindow.matrix_node_offset_min and the freshly computed provisional maximum.
        /// Outside that range, or when unparsable, MainWindow.matrix_node_offset is restored; e.g.
        /// with a maximum of 77, an entry of 90 reverts and 40 stays.
        /// </summary>
        private void textBox11_LostFocus(object sender, RoutedEventArgs e)
        {
            if (textBox1 != null && textBox9 != null && textBox3 != null && textBox10 != null && textBox11 != null && textBox12 != null && MainWindow.seW != null)
            {
                if (this.textChanged == true)
                {
                    if (ok == true)
                    {
                        ok = false;
                    }

                    bool matrix_node_offset_test = false;

                    // textBox11 stays enabled while the others are locked, and the closing block
                    // below does not change its state.
                    textBox1.IsEnabled = false;
                    textBox3.IsEnabled = false;
                    textBox9.IsEnabled = false;
                    textBox10.IsEnabled = false;
                    textBox12.IsEnabled = false;
                    acceptButton.IsEnabled = false;

                    MainWindow.settings_saved_flag = true;

                    label11_4.Visibility = Visibility.Hidden;
                    label11_5.Visibility = Visibility.Hidden;

                    if (textBox11.Text != MainWindow.matrix_node_offset.ToString() || once_flag == 1)
                    {
                        once_flag = 1;

                        matrix_node_offset_test = int.TryParse(textBox11.Text, out num);

                        if (matrix_node_offset_test == true)
                        {
                            matrix_node_offset = num;

                            // The maximum is recomputed on every entry because the region sizes
                            // change whenever textBox4 applies a new percentage.
                            matrix_node_offset_max_prov = MainWindow.get_min_3((int)input_region1_size_tmp, (int)input_region2_size_tmp, (int)input_region3_size_tmp) - 3;
                            label11_3.Content = "Max prov: " + matrix_node_offset_max_prov.ToString();

                            // Both bounds are inclusive, so an entry equal to the provisional
                            // maximum is accepted.
                            if (matrix_node_offset <= matrix_node_offset_max_prov && matrix_node_offset >= MainWindow.matrix_node_offset_min)
                            {
                                textBox11.Text = matrix_node_offset.ToString();
                                acceptButton.IsEnabled = true;

                                if (MainWindow.keep_ratio_flag == 1)
                                {
                                    textBox3.IsEnabled = false;
                                }
                                else
                                {
                                    textBox3.IsEnabled = true;
                                }

                                textBox1.IsEnabled = true;
                                textBox9.IsEnabled = true;
                                textBox10.IsEnabled = true;
                                textBox11.IsEnabled = true;
                                textBox12.IsEnabled = true;

                                // label11_6 is hidden once the offset fits, and
                                // textBox4_PreviewKeyDown shows it again when a new region size
                                // makes the offset too large.
                                label11_6.Foreground = Brushes.LimeGreen;
                                label11_6.Visibility = Visibility.Hidden;
                            }
                            else if (matrix_node_offset < MainWindow.matrix_node_offset_min)
                            {
                                matrix_node_offset = MainWindow.matrix_node_offset;
                                textBox11.Text = MainWindow.matrix_node_offset.ToString();
                            }
                            else if (matrix_node_offset > matrix_node_offset_max_prov)
                            {
                                matrix_node_offset = MainWindow.matrix_node_offset;
                                textBox11.Text = MainWindow.matrix_node_offset.ToString();
                            }

                            // The saved flag is cleared for any parsed number, whether kept or
                            // rejected.
                            MainWindow.settings_saved_flag = false;
                        }
                        else
                        {
                            textBox11.Text = MainWindow.matrix_node_offset.ToString();
                        }
                    }

                    // The closing block sets the same states as in the other handlers and leaves
                    // textBox11 as set above.
                    if (MainWindow.keep_ratio_flag == 1)
                    {
                        textBox1.IsEnabled = true;
                        textBox3.IsEnabled = false;
                        textBox9.IsEnabled = true;
                        textBox10.IsEnabled = true;
                        textBox12.IsEnabled = true;
                    }
                    else
                    {
                        textBox1.IsEnabled = true;
                        textBox3.IsEnabled = true;
                        textBox9.IsEnabled = true;
                        textBox10.IsEnabled = true;
                        textBox12.IsEnabled = true;
                    }

                    acceptButton.IsEnabled = true;
                }

                textChanged = false;
            }
        }

        /// <summary>
        /// Return-key version of textBox11_LostFocus with the same range rules and
        /// provisional-maximum recalculation. Any other key only clears textChanged.
        /// </summary>
        private void textBox11_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (textBox1 != null && textBox9 != null && textBox3 != null && textBox10 != null && textBox11 != null && textBox12 != null && MainWindow.seW != null)
            {
                if (this.textChanged == true && e.Key == System.Windows.Input.Key.Return)
                {
                    if (ok == true)
                    {
                        ok = false;
                    }

                    bool matrix_node_offset_test = false;

                    textBox1.IsEnabled = false;
                    textBox3.IsEnabled = false;
                    textBox9.IsEnabled = false;
                    textBox10.IsEnabled = false;
                    textBox12.IsEnabled = false;
                    acceptButton.IsEnabled = false;

                    MainWindow.settings_saved_flag = true;

                    label11_4.Visibility = Visibility.Hidden;
                    label11_5.Visibility = Visibility.Hidden;

                    if (textBox11.Text != MainWindow.matrix_node_offset.ToString() || once_flag == 1)
                    {
                        once_flag = 1;

                        matrix_node_offset_test = int.TryParse(textBox11.Text, out num);

                        if (matrix_node_offset_test == true)
                        {
                            matrix_node_offset = num;

                            // The maximum is refreshed from the current region sizes before the
                            // range test.
                            matrix_node_offset_max_prov = MainWindow.get_min_3((int)input_region1_size_tmp, (int)input_region2_size_tmp, (int)input_region3_size_tmp) - 3;
                            label11_3.Content = "Max prov: " + matrix_node_offset_max_prov.ToString();

                            if (matrix_node_offset <= matrix_node_offset_max_prov && matrix_node_offset >= MainWindow.matrix_node_offset_min)
                            {
                                textBox11.Text = matrix_node_offset.ToString();
                                acceptButton.IsEnabled = true;

                                if (MainWindow.keep_ratio_flag == 1)
                                {
                                    textBox3.IsEnabled = false;
                                }
                                else
                                {
                                    textBox3.IsEnabled = true;
                                }

                                textBox1.IsEnabled = true;
                                textBox9.IsEnabled = true;
                                textBox10.IsEnabled = true;
                                textBox11.IsEnabled = true;
                                textBox12.IsEnabled = true;
                                label11_6.Visibility = Visibility.Hidden;
                            }
                            else if (matrix_node_offset < MainWindow.matrix_node_offset_min)
                            {
                                matrix_node_offset = MainWindow.matrix_node_offset;
                                textBox11.Text = MainWindow.matrix_node_offset.ToString();
                            }
                            else if (matrix_node_offset > matrix_node_offset_max_prov)
                            {
                                matrix_node_offset = MainWindow.matrix_node_offset;
                                textBox11.Text = MainWindow.matrix_node_offset.ToString();
                            }

                            MainWindow.settings_saved_flag = false;
                        }
                        else
                        {
                            textBox11.Text = MainWindow.matrix_node_offset.ToString();
                        }
                    }


                    // Final enabled states, independent of whether the offset was kept.
                    if (MainWindow.keep_ratio_flag == 1)
                    {
                        textBox1.IsEnabled = true;
                        textBox3.IsEnabled = false;
                        textBox9.IsEnabled = true;
                        textBox10.IsEnabled = true;
                        textBox12.IsEnabled = true;
                    }
                    else
                    {
                        textBox1.IsEnabled = true;
                        textBox3.IsEnabled = true;
                        textBox9.IsEnabled = true;
                        textBox10.IsEnabled = true;
                        textBox12.IsEnabled = true;
                    }

                    acceptButton.IsEnabled = true;
                }

                textChanged = false;
            }
        }

        /// <summary>
        /// Cycles the value-range end through 127, 255, 32767, 65535 and back to 127 on each click.
        /// The branches are tested in that order, and the first true cast_high_end_state flag
        /// decides the step. Each branch clears its own flag and sets the next one, and also
        /// updates the button caption. If no flag is true, a click changes nothing.
        /// </summary>
        private void set32767Btn_Click(object sender, RoutedEventArgs e)
        {
            if (MainWindow.cast_high_end_state127 == true)
            {
                high_num_end = 255;
                MainWindow.high_num_end = high_num_end;
                // Moving the slider raises nodeValueRange_Sld_ValueChanged, which clamps the
                // value, hands it to MainWindow.cuO and writes it into textBox12. A value above
                // the slider's current Maximum is coerced by WPF, and the handler then stores the
                // coerced number.
                nodeValueRange_Sld.Value = MainWindow.high_num_end;
                MainWindow.cast_high_end_state127 = false;
                MainWindow.cast_high_end_state255 = true;

                set32767Btn.Content = "255";
            }
            else if (MainWindow.cast_high_end_state255 == true)
            {
                high_num_end = 32767;
                MainWindow.high_num_end = high_num_end;
                nodeValueRange_Sld.Value = MainWindow.high_num_end;
                MainWindow.cast_high_end_state255 = false;
                MainWindow.cast_high_end_state32767 = true;

                set32767Btn.Content = "32767";
            }
            else if (MainWindow.cast_high_end_state32767 == true)
            {
                high_num_end = 65535;
                MainWindow.high_num_end = high_num_end;
                nodeValueRange_Sld.Value = MainWindow.high_num_end;
                MainWindow.cast_high_end_state32767 = false;
                MainWindow.cast_high_end_state65535 = true;

                set32767Btn.Content = "65535";
            }
            else if (MainWindow.cast_high_end_state65535 == true)
            {
                high_num_end = 127;
                MainWindow.high_num_end = high_num_end;
                nodeValueRange_Sld.Value = MainWindow.high_num_end;
                MainWindow.cast_high_end_state65535 = false;
                MainWindow.cast_high_end_state127 = true;

                set32767Btn.Content = "127";
            }
        }

        /// <summary>
        /// Takes the slider's value, truncated to int, as the range end, with the slider's bounds
        /// reset on every change to 0 and MainWindow.high_num_end_max. The number is stored both
        /// here and in MainWindow.
        /// </summary>
        private void nodeValueRange_Sld_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider sldr = sender as Slider;

            sldr.Maximum = MainWindow.high_num_end_max;
            sldr.Minimum = 0;
            high_num_end = (int)sldr.Value;

            // Setting Value re-enters this handler, which stores high_num_end_min. high_num_end is
            // not local, so the rest of this outer call also uses the minimum; e.g. with a minimum
            // of 10 and the slider at 3, the value 10 ends up stored.
            if (high_num_end < MainWindow.high_num_end_min)
            {
                sldr.Value = MainWindow.high_num_end_min;
            }

            MainWindow.high_num_end = high_num_end;

            if (MainWindow.cuO != null)
            {
                MainWindow.cuO.get_high(MainWindow.high_num_end);
            }

            // The null check covers calls made before textBox12 exists. The write also raises
            // textBox12_TextChanged, so textChanged becomes true.
            if (textBox12 != null)
            {
                textBox12.Text = high_num_end.ToString();
            }
        }

        private void textBox12_TextChanged(object sender, TextChangedEventArgs e)
        {
            textChanged = true;
        }

        /// <summary>
        /// Validates a range end typed into textBox12 against MainWindow.high_num_end_min and
        /// high_num_end_max, both inclusive. An out-of-range or unparsable entry restores
        /// MainWindow.high_num_end. An accepted number goes only into this window's high_num_end;
        /// MainWindow.high_num_end and the slider are not changed here.
        /// </summary>
        private void textBox12_LostFocus(object sender, RoutedEventArgs e)
        {
            if (textBox1 != null && textBox9 != null && textBox3 != null && textBox10 != null && textBox11 != null && textBox12 != null && MainWindow.seW != null)
            {
                if (this.textChanged == true)
                {
                    if (ok == true)
                    {
                        ok = false;
                    }

                    bool high_num_end_test = false;

                    // textBox12 stays enabled and textBox11 is locked. textBox11 is re-enabled
                    // only in the accepted branch below, since the closing block does not set it.
                    textBox1.IsEnabled = false;
                    textBox3.IsEnabled = false;
                    textBox9.IsEnabled = false;
                    textBox10.IsEnabled = false;
                    textBox11.IsEnabled = false;
                    acceptButton.IsEnabled = false;

                    MainWindow.settings_saved_flag = true;

                    // Unchanged text is checked only once once_flag is 1.
                    if (textBox12.Text != MainWindow.high_num_end.ToString() || once_flag == 1)
                    {
                        once_flag = 1;

                        high_num_end_test = int.TryParse(textBox12.Text, out num);

                        if (high_num_end_test == true)
                        {
                            high_num_end = num;

                            if (high_num_end <= MainWindow.high_num_end_max && high_num_end >= MainWindow.high_num_end_min)
                            {
                                textBox12.Text = high_num_end.ToString();
                                acceptButton.IsEnabled = true;

                                if (MainWindow.keep_ratio_flag == 1)
                                {
                                    textBox3.IsEnabled = false;
                                }
                                else
                                {
                                    textBox3.IsEnabled = true;
                                }

                                textBox1.IsEnabled = true;
                                textBox9.IsEnabled = true;
                                textBox10.IsEnabled = true;
                                textBox11.IsEnabled = true;
                            }
                            else if (high_num_end < MainWindow.high_num_end_min)
                            {
                                high_num_end = MainWindow.high_num_end;
                                textBox12.Text = MainWindow.high_num_end.ToString();
                            }
                            else if (high_num_end > MainWindow.high_num_end_max)
                            {
                                high_num_end = MainWindow.high_num_end;
                                textBox12.Text = MainWindow.high_num_end.ToString();
                            }

                            MainWindow.settings_saved_flag = false;
                        }
                        else
                        {
                            textBox12.Text = MainWindow.high_num_end.ToString();
                        }
                    }

                    // Final enabled states follow keep_ratio_flag, as in the other handlers.
                    if (MainWindow.keep_ratio_flag == 1)
                    {
                        textBox1.IsEnabled = true;
                        textBox3.IsEnabled = false;
                        textBox9.IsEnabled = true;
                        textBox10.IsEnabled = true;
                        textBox12.IsEnabled = true;
                    }
                    else
                    {
                        textBox1.IsEnabled = true;
                        textBox3.IsEnabled = true;
                        textBox9.IsEnabled = true;
                        textBox10.IsEnabled = true;
                        textBox12.IsEnabled = true;
                    }

                    acceptButton.IsEnabled = true;
                }

                textChanged = false;
            }
        }

        /// <summary>
        /// Shows the count from MainWindow.get_num_tree_nodes for the current num_connections and
        /// conn_depth, minus 1, with digit grouping, e.g. 1234567 as 1,234,567 in an English
        /// culture. A result of zero or below is reported as too large to display.
        /// </summary>
        private void treeNodesBtn_Click(object sender, RoutedEventArgs e)
        {
            decimal num_tree_nodes = MainWindow.get_num_tree_nodes(num_connections, conn_depth) - 1;

            if (num_tree_nodes > 0)
            {
                treeNodesLbl.Foreground = Brushes.Black;
                treeNodesLbl.Content = num_tree_nodes.ToString("#,##0");
            }
            else
            {
                treeNodesLbl.Foreground = Brushes.OrangeRed;
                treeNodesLbl.Content = "Number is too large to display!";
            }
        }

        /// <summary>
        /// Turns on the node-type view by setting node_type_flag and copy_type and saving the
        /// current matrix_display_flag in matrix_display_flag_prev so that Unchecked can restore
        /// it. It then switches the display flag to 9, clears node_area_tuned_flag and passes the
        /// flag to MainWindow.cuO when it is set.
        /// </summary>
        private void showNodeTypeChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.node_type_flag = 1;
            MainWindow.copy_type = true;

            MainWindow.matrix_display_flag_prev = MainWindow.matrix_display_flag;
            MainWindow.matrix_display_flag = 9;

            MainWindow.node_area_tuned_flag = false;

            if (MainWindow.cuO != null)
            {
                MainWindow.cuO.get_node_type_flag(MainWindow.node_type_flag);
            }

            // The picture box is stretched, the capture size is set to the picture box size, and
            // the playback rectangle is filled with playbCanvsolidBrush.
            MainWindow.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            MainWindow.WebCamCap.CaptureHeight = MainWindow.pictureBox1.Height;
            MainWindow.WebCamCap.CaptureWidth = MainWindow.pictureBox1.Width;
            MainWindow.playbRect.Fill = MainWindow.playbCanvsolidBrush;
        }

        /// <summary>
        /// Restores the display flag saved by the Checked handler. If that flag is 1, the picture
        /// box shows the AlmenoFractal resource image; otherwise it gets the same stretch,
        /// capture-size and brush setup as on checking.
        /// </summary>
        private void showNodeTypeChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.node_type_flag = 0;
            MainWindow.matrix_display_flag = MainWindow.matrix_display_flag_prev;

            MainWindow.node_area_tuned_flag = false;

            if (MainWindow.cuO != null)
            {
                MainWindow.cuO.get_node_type_flag(MainWindow.node_type_flag);
            }

            if (MainWindow.matrix_display_flag == 1)
            {
                MainWindow.pictureBox1.Image = null;
                MainWindow.pictureBox1.Image = global::LandaRia.Properties.Resources.AlmenoFractal;
            }
            else
            {
                MainWindow.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                MainWindow.WebCamCap.CaptureHeight = MainWindow.pictureBox1.Height;
                MainWindow.WebCamCap.CaptureWidth = MainWindow.pictureBox1.Width;
                MainWindow.playbRect.Fill = MainWindow.playbCanvsolidBrush;
            }
        }

        /// <summary>
        /// Converts the slider percentage into a node count over the (n_rows - 2) squared inner
        /// nodes, rounding up. For example, with n_rows 12 there are 100 inner nodes, and 33.3
        /// gives ceil(33.3) = 34. The slider is held to 1..99 on every change, and the count is
        /// passed to MainWindow.cuO as a uint when it is set.
        /// </summary>
        private void showNodeType_Sld_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider sldr = sender as Slider;
            int num_inner_nodes = (MainWindow.n_rows - 2) * (MainWindow.n_rows - 2);

            sldr.Maximum = 99;
            sldr.Minimum = 1;
            MainWindow.node_number_percentage = sldr.Value;
            MainWindow.node_number = (int)Math.Ceiling(MainWindow.node_number_percentage * (num_inner_nodes / 100.0));

            if (MainWindow.cuO != null)
            {
                MainWindow.cuO.get_node_number((uint)MainWindow.node_number);
            }
        }

        /// <summary>
        /// The reset flag mirrors the checkbox as 1 or 0 and is passed to MainWindow.cuO when it is
        /// set; the Unchecked handler below clears it the same way.
        /// </summary>
        private void resetNodeTypeChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.reset_node_type_flag = 1;

            if (MainWindow.cuO != null)
            {
                MainWindow.cuO.get_reset_node_type_flag(MainWindow.reset_node_type_flag);
            }
        }

        private void resetNodeTypeChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.reset_node_type_flag = 0;

            if (MainWindow.cuO != null)
            {
                MainWindow.cuO.get_reset_node_type_flag(MainWindow.reset_node_type_flag);
            }
        }

        /// <summary>
        /// Handles every key pressed in the first input-region percentage box before the box
        /// processes it, so the text checked is the text as it was before this key. A parsable
        /// value is applied only on Return. It is raised to MainWindow.min_ir1_perc if lower and
        /// cut so the three percentages total at most 100, and then the region sizes, labels and
        /// provisional node-offset maximum are recomputed.
        /// </summary>
        private void textBox4_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Because ok is cleared first, it is true only during the Return keystroke itself.
            if (ok == true)
            {
                ok = false;
            }

            // textBox5, textBox6 and the accept button stay locked after keys other than Return on
            // a parsable value. They also stay locked when the text equals MainWindow.ir1_perc
            // while once_flag is 0. Only the branches below enable them again.
            textBox5.IsEnabled = false;
            textBox6.IsEnabled = false;
            acceptButton.IsEnabled = false;

            MainWindow.settings_saved_flag = true;

            bool set_off = true;

            if (textBox4.Text != MainWindow.ir1_perc.ToString() || once_flag == 1)
            {
                once_flag = 1;

                bool is_num = int.TryParse(textBox4.Text, out num);
                if (is_num == true)
                {
                    if (e.Key == System.Windows.Input.Key.Return)
                    {
                        // Marking Return handled keeps it from reaching the text box and later
                        // KeyDown handlers.
                        e.Handled = true;
                        ok = true;
                    }

                    if (ok == true)
                    {
                        if (num > 0)
                        {
                            // Values of 0 or below skip this branch and go to the restore branch
                            // further down.
                            cur_ir1_perc = num;

                            if (cur_ir1_perc < MainWindow.min_ir1_perc)
                            {
                                cur_ir1_perc = MainWindow.min_ir1_perc;
                            }

                            // For example, with cur_ir2_perc 40 and cur_ir3_perc 30, an entry of
                            // 50 sums to 120, so cur_ir1_perc becomes 100 - 70 = 30.
                            if (cur_ir1_perc + cur_ir2_perc + cur_ir3_perc > 100)
                            {
                                cur_ir1_perc = 100 - (cur_ir2_perc + cur_ir3_perc);

                                set_off = true;
                            }

                            if (set_off == true)
                            {
                                // Region sizes are percentages of an inner matrix of (n_rows - 2)
                                // by (n_cols - 2) nodes. With 12 rows and 12 columns there are 100
                                // inner nodes, and 30 percent gives 30.0, which the "0" format
                                // shows rounded.
                                inner_matrix_size = (n_rows - 2) * (n_cols - 2);

                                input_region1_size_tmp = (inner_matrix_size / 100.0) * cur_ir1_perc;
                                textBox4.Text = cur_ir1_perc.ToString();
                                label6_1_num.Content = input_region1_size_tmp.ToString("0");

                                input_region2_size_tmp = (inner_matrix_size / 100.0) * cur_ir2_perc;
                                textBox5.Text = cur_ir2_perc.ToString();
                                label6_2_num.Content = input_region2_size_tmp.ToString("0");

                                input_region3_size_tmp = (inner_matrix_size / 100.0) * cur_ir3_perc;
                                textBox6.Text = cur_ir3_perc.ToString();
                                label6_3_num.Content = input_region3_size_tmp.ToString("0");

                                // The provisional offset maximum follows the new region sizes, and
                                // label11_6 is shown when the current matrix_node_offset no longer
                                // fits under it.
                                matrix_node_offset_max_prov = MainWindow.get_min_3((int)input_region1_size_tmp, (int)input_region2_size_tmp, (int)input_region3_size_tmp) - 3;
                                label11_3.Content = "Max prov: " + matrix_node_offset_max_prov.ToString();

                                if (matrix_node_offset > matrix_node_offset_max_prov)
                                {
                                    label11_6.Foreground = Brushes.LimeGreen;
                                    label11_6.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    label11_6.Foreground = Brushes.LimeGreen;
                                    label11_6.Visibility = Visibility.Hidden;
                                }

                                label6_4.Visibility = Visibility.Hidden;

                                textBox5.IsEnabled = true;

                                // textBox6 is editable only while MainWindow.keyboard_on_flag is
                                // 1.
                                if (MainWindow.keyboard_on_flag == 1)
                                {
                                    textBox6.IsEnabled = true;
                                }
                                else
                                {
                                    textBox6.IsEnabled = false;
                                }

                                acceptButton.IsEnabled = true;
                            }
                        }
                        else
                        {
                            // A value of 0 or below applies nothing: the three boxes are rewritten
                            // from the current percentages and the controls are unlocked.
                            textBox4.Text = cur_ir1_perc.ToString();
                            textBox5.Text = cur_ir2_perc.ToString();
                            textBox6.Text = cur_ir3_perc.ToString();

                            textBox5.IsEnabled = true;

                            if (MainWindow.keyboard_on_flag == 1)
                            {
                                textBox6.IsEnabled = true;
                            }
                            else
                            {
                                textBox6.IsEnabled = false;
                            }

                            acceptButton.IsEnabled = true;
                        }
                    }

                    // Cleared for any parsable text, including keys other than Return that applied
                    // nothing.
                    MainWindow.settings_saved_flag = false;
                }
                else
                {
                    // For unparsable text only textBox4 and the accept button are enabled. The
                    // text is selected, so a character typed by the key being pressed replaces it.
                    acceptButton.IsEnabled = true;
                    textBox4.IsEnabled = true;
                    textBox5.IsEnabled = false;
                    textBox6.IsEnabled = false;

                    textBox4.SelectAll();
                }
            }
        }
    }
}
