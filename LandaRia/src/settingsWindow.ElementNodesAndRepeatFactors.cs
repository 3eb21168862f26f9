/*
 * Validates and commits the numbers typed into the settings window's boxes for elementary node
 * count, the three repeat factors and the connection count. Each box has a TextChanged handler
 * that sets the shared textChanged flag, and LostFocus and Return-key handlers that parse the text
 * and test it against a MainWindow minimum. On failure they either restore MainWindow's stored
 * value or clamp to the minimum. Node count and connection edits also recompute a projected byte
 * total with calc_new_total, accept it only if it fits in total_bytes, and refresh the colored
 * percentage label. Repeat factor edits are written straight into MainWindow statics and rebuild
 * the main window's label9_1 summary. The handlers share the fields textChanged, once_flag, ok and
 * num, so a commit only does work after a TextChanged has fired for some box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using System.Windows.Controls;              

namespace LandaRia {
    public partial class settingsWindow : Window {

        /* Number of elementary nodes */

        private void textBox9_LostFocus(object sender, RoutedEventArgs e) {
            // Commits the elementary node count when the box loses focus. The handler does nothing
            // while any of these boxes or MainWindow.seW is still null.
            if (textBox1 != null && textBox9 != null && textBox3 != null && textBox10 != null && textBox12 != null && MainWindow.seW != null) {
                // Only an edit since the last commit triggers validation. textChanged is cleared
                // at the end whether or not this branch ran, so a second LostFocus with no new
                // typing is a no-op.
                if (textChanged) {
                    // Any committed edit clears the shared ok flag before validation starts.
                    if (ok) {
                        ok = false;
                    }

                    Boolean success = false;

                    // The other inputs and the accept button are locked during validation. The
                    // closing enable block below turns them back on along every path through this
                    // branch.
                    textBox1.IsEnabled = false; textBox3.IsEnabled = false; textBox10.IsEnabled = false; textBox12.IsEnabled = false; acceptButton.IsEnabled = false;
                    // settings_saved_flag stays true during validation. It is set back to false
                    // only after a successful parse, so it remains true if the text is unchanged
                    // or unparsable.
                    MainWindow.settings_saved_flag = true;
                    // Hides label9_4 and label9_5 before the new value is evaluated.
                    label9_4.Visibility = System.Windows.Visibility.Hidden; label9_5.Visibility = System.Windows.Visibility.Hidden;

                    // Stays 0 unless the size check below runs, so the percentage update can only
                    // happen on the accepted path.
                    long new_total = 0;
                    // Skips parsing when the text equals MainWindow's stored count, unless
                    // once_flag is 1. No code here sets it back, so after the first real edit
                    // every later commit from any box re-parses even unchanged text.
                    if (textBox9.Text != MainWindow.num_el_nodes.ToString() || once_flag == 1) {
                        once_flag = 1;

                        // TryParse writes into the shared num field. It fails on empty text,
                        // non-digits or values outside the Int32 range, and that case falls to the
                        // revert at the bottom.
                        success = Int32.TryParse(textBox9.Text, out num);

                        if (success) {
                            // Also copies n_rows into n_cols before the range and size checks.
                            num_el_nodes = num; n_cols = n_rows;
                            // Counts below MainWindow.default_num_el_nodes are not clamped. They
                            // fall through to the else branch, which restores the stored count.
                            if (num_el_nodes >= MainWindow.default_num_el_nodes) {
                                // The count is reduced to a square grid side. For example, 50
                                // gives sqrt ≈ 7.07, floored to 7, so the box will show 49.
                                e_rows = (int)Math.Floor(Math.Sqrt(num_el_nodes));
                                // The projected total is built from the current n_rows, the new
                                // e_rows, num_connections, node_size and short_size. A total
                                // exactly equal to total_bytes is still accepted.
                                new_total = calc_new_total(n_rows, e_rows, num_connections, node_size, short_size);
                                if (new_total <= total_bytes) {
                                    // Rewrites the box with the squared count so the text matches
                                    // what will be used. textChanged is cleared after this at the
                                    // end of the handler.
                                    num_el_nodes = e_rows * e_rows;
                                    textBox9.Text = num_el_nodes.ToString();
                                    acceptButton.IsEnabled = true;

                                    // The percentage and color are recomputed only when both
                                    // totals are positive. Otherwise perc_calc and rgb_arr keep
                                    // whatever values an earlier commit left.
                                    if (total_bytes > 0 && new_total > 0) {
                                        // rgb_calc receives rgb_arr, whose first three entries are
                                        // then read as the label's red, green and blue.
                                        rgb_calc(rgb_arr, calc_percent(new_total, total_bytes));
                                        perc_calc = calc_percent(new_total, total_bytes);
                                    }

                                    // Any share below 1, including 0, is shown as "< 1" rather
                                    // than a bare number.
                                    if (perc_calc < 1) {
                                        percLabel_txt.Content = "< 1";
                                    } else {
                                        percLabel_txt.Content = perc_calc.ToString();
                                    }
                                    // Alpha 255 makes the percentage text fully opaque.
                                    percLabel_txt.Foreground = new SolidColorBrush(Color.FromArgb(255, rgb_arr[0], rgb_arr[1], rgb_arr[2]));

                                    // With keep_ratio_flag at 1, the connections box stays
                                    // disabled. The closing block repeats the same rule.
                                    if (MainWindow.keep_ratio_flag == 1) { textBox3.IsEnabled = false; } else { textBox3.IsEnabled = true; }
                                    textBox9.IsEnabled = true; textBox1.IsEnabled = true; textBox10.IsEnabled = true; textBox12.IsEnabled = true;
                                    
                                }
                                else {
                                    // Over budget: both num_el_nodes and e_rows go back to
                                    // MainWindow's values, so the grid side stays consistent with
                                    // the count.
                                    num_el_nodes = MainWindow.num_el_nodes; e_rows = MainWindow.e_rows;
                                    textBox9.Text = MainWindow.num_el_nodes.ToString();
                                }
                            }
                            else {
                                // Below the minimum, only num_el_nodes is restored, since e_rows
                                // was not recomputed on this path.
                                num_el_nodes = MainWindow.num_el_nodes;
                                textBox9.Text = MainWindow.num_el_nodes.ToString();
                            }
                            // Reached after any successful parse, whether the value was accepted
                            // or reverted.
                            MainWindow.settings_saved_flag = false;
                        }
                        else {
                            // Unparsable text is replaced by MainWindow's stored count; the
                            // window's own fields are left as they were.
                            textBox9.Text = MainWindow.num_el_nodes.ToString();
                        }
                    }
                                        
                    // Runs for every edit, accepted or not, so the boxes locked at the start are
                    // re-enabled. The connections box follows keep_ratio_flag.
                    if (MainWindow.keep_ratio_flag == 1) { textBox1.IsEnabled = true; textBox3.IsEnabled = false; textBox9.IsEnabled = true; textBox10.IsEnabled = true; textBox12.IsEnabled = true; }
                    else { textBox1.IsEnabled = true; textBox3.IsEnabled = true; textBox9.IsEnabled = true; textBox10.IsEnabled = true; textBox12.IsEnabled = true; }
                    acceptButton.IsEnabled = true;

                    
                }
                
                // Resets the shared flag even when no edit was pending.
                textChanged = false;
            }
        }

        private void textBox9_KeyDown(object sender, KeyEventArgs e) {
            // The Return-key path for the node count follows the same steps as the focus-loss
            // path.
            if (textBox1 != null && textBox9 != null && textBox3 != null && textBox10 != null && textBox12 != null && MainWindow.seW != null) {
                // The reset at the end sits outside this Return test, so every KeyDown reaching
                // this handler clears textChanged, not only Return.
                if (textChanged && e.Key == Key.Return) {
                    if (ok) {
                        ok = false;
                    }

                    Boolean success = false;

                    textBox1.IsEnabled = false; textBox3.IsEnabled = false; textBox10.IsEnabled = false; textBox12.IsEnabled = false; acceptButton.IsEnabled = false;
                    MainWindow.settings_saved_flag = true;
                    label9_4.Visibility = System.Windows.Visibility.Hidden; label9_5.Visibility = System.Windows.Visibility.Hidden;

                    long new_total = 0;
                    if (textBox9.Text != MainWindow.num_el_nodes.ToString() || once_flag == 1) {
                        once_flag = 1;

                        success = Int32.TryParse(textBox9.Text, out num);

                        if (success) {
                            // Unlike the focus path, n_cols is not touched here.
                            num_el_nodes = num;
                            if (num_el_nodes >= MainWindow.default_num_el_nodes) {
                                // Same square reduction: for example, 200 gives floor(14.14) = 14
                                // and a count of 196.
                                e_rows = (int)Math.Floor(Math.Sqrt(num_el_nodes));
                                new_total = calc_new_total(n_rows, e_rows, num_connections, node_size, short_size);
                                // The same budget rule applies: a total equal to total_bytes
                                // passes, anything larger reverts.
                                if (new_total <= total_bytes) {
                                    num_el_nodes = e_rows * e_rows;
                                    textBox9.Text = num_el_nodes.ToString();
                                    acceptButton.IsEnabled = true;

                                    if (total_bytes > 0 && new_total > 0) {
                                        rgb_calc(rgb_arr, calc_percent(new_total, total_bytes));
                                        perc_calc = calc_percent(new_total, total_bytes);
                                    }

                                    if (perc_calc < 1) {
                                        percLabel_txt.Content = "< 1";
                                    } else {
                                        percLabel_txt.Content = perc_calc.ToString();
                                    }
                                    percLabel_txt.Foreground = new SolidColorBrush(Color.FromArgb(255, rgb_arr[0], rgb_arr[1], rgb_arr[2]));
                                                                        
                                    if (MainWindow.keep_ratio_flag == 1) { textBox3.IsEnabled = false; } else { textBox3.IsEnabled = true; }
                                    textBox9.IsEnabled = true; textBox1.IsEnabled = true; textBox10.IsEnabled = true; textBox12.IsEnabled = true;

                                }
                                else {
                                    // Over budget, both fields go back to MainWindow's values.
                                    num_el_nodes = MainWindow.num_el_nodes; e_rows = MainWindow.e_rows;
                                    textBox9.Text = MainWindow.num_el_nodes.ToString();
                                }
                            }
                            else {
                                num_el_nodes = MainWindow.num_el_nodes;
                                textBox9.Text = MainWindow.num_el_nodes.ToString();
                            }
                            // Cleared after any successful parse, as in the focus path.
                            MainWindow.settings_saved_flag = false;
                        }

                        else {
                            // Unparsable input is replaced by the stored count.
                            textBox9.Text = MainWindow.num_el_nodes.ToString();
                        }
                    }

                    
                    // Always re-enables the locked boxes, keeping the connections box tied to
                    // keep_ratio_flag.
                    if (MainWindow.keep_ratio_flag == 1) { textBox1.IsEnabled = true; textBox3.IsEnabled = false; textBox9.IsEnabled = true; textBox10.IsEnabled = true; textBox12.IsEnabled = true; }
                    else { textBox1.IsEnabled = true; textBox3.IsEnabled = true; textBox9.IsEnabled = true; textBox10.IsEnabled = true; textBox12.IsEnabled = true; }
                    acceptButton.IsEnabled = true;

                    
                }
                           
            
                
                // Clears textChanged for any key, including keys other than Return.
                textChanged = false;
            
            }

        }
                
        /* Repeat factor */

        private void textBox2_TextChanged(object sender, TextChangedEventArgs e) {
            // Marks a pending edit in the single textChanged field that every box in the window
            // shares.
            textChanged = true;
        }

        private void textBox2_LostFocus(object sender, RoutedEventArgs e) {
            // The repeat factor does not enter calc_new_total here, so there is no budget check
            // and no other boxes are locked.
            if (textBox2 != null && MainWindow.seW != null) {
                if (textChanged) {
                    if (ok) {
                        ok = false;
                    }

                    Boolean success = false;

                    MainWindow.settings_saved_flag = true;

                    // Same skip rule as the node count: an unchanged value is ignored unless
                    // once_flag is already 1.
                    if (textBox2.Text != MainWindow.repeat_factor.ToString() || once_flag == 1) {
                        once_flag = 1;

                        // Parses into the shared num field; failure leaves every stored value
                        // untouched.
                        success = Int32.TryParse(textBox2.Text, out num);

                        if (success) {
                            // Unlike the node count, an accepted value is stored in
                            // MainWindow.repeat_factor right away, not only in this window's
                            // field.
                            repeat_factor = num;
                            if (repeat_factor >= MainWindow.min_repeat_factor) {
                                textBox2.Text = repeat_factor.ToString();
                                MainWindow.repeat_factor = repeat_factor;
                                // Finds the first open MainWindow among the application's windows.
                                // If none is open, mw is null and the label access below throws.
                                MainWindow mw = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                // Joins nine current values with hyphens in a fixed order. For
                                // example, 100, 49, 8, 2, 0, 3, 1, 1, 0 gives
                                // "100-49-8-2-0-3-1-1-0", which is 21 characters.
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString() + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString() + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
                                // Summaries longer than 29 characters drop to font size 9 so they
                                // fit; shorter ones use 11. The 21-character example stays at 11.
                                if (label9_info.Length > 29) {
                                    mw.label9_1.FontSize = 9;
                                } else {
                                    mw.label9_1.FontSize = 11;
                                }
                                mw.label9_1.Content = label9_info;
                            }
                            else {
                                // Values below the minimum are clamped up to
                                // MainWindow.min_repeat_factor instead of restoring the previous
                                // value. If that minimum is 1, typing 0 stores 1.
                                repeat_factor = MainWindow.min_repeat_factor;
                                textBox2.Text = repeat_factor.ToString();
                                MainWindow.repeat_factor = repeat_factor;
                                // The clamped value is pushed into the same summary label as an
                                // accepted one.
                                MainWindow mw = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString() + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString() + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
                                if (label9_info.Length > 29) {
                                    mw.label9_1.FontSize = 9;
                                } else {
                                    mw.label9_1.FontSize = 11;
                                }
                                mw.label9_1.Content = label9_info;
                            }
                            // Cleared after any successful parse, whether the value was accepted
                            // or clamped.
                            MainWindow.settings_saved_flag = false;
                        }
                        else {
                            // Unparsable text is left as typed, with the box enabled and fully
                            // selected for retyping. settings_saved_flag stays true and
                            // MainWindow.repeat_factor is unchanged.
                            textBox2.IsEnabled = true;
                            textBox2.SelectAll();
                        }
                    }
                    

                }
                
                // Resets the shared flag even when nothing was pending.
                textChanged = false;
            }
        }

        /// <summary>
        /// Return-key twin of the focus-loss commit for the repeat factor.
        /// </summary>
        private void textBox2_KeyDown(object sender, KeyEventArgs e) {
            if (textBox2 != null && MainWindow.seW != null) {
                // As with the node count, the reset at the end also runs for keys other than
                // Return.
                if (textChanged && e.Key == Key.Return) {
                    if (ok) {
                        ok = false;
                    }

                    Boolean success = false;

                    MainWindow.settings_saved_flag = true;

                    if (textBox2.Text != MainWindow.repeat_factor.ToString() || once_flag == 1) {
                        once_flag = 1;

                        success = Int32.TryParse(textBox2.Text, out num);

                        if (success) {
                            // Accepted values go directly into MainWindow.repeat_factor, as in the
                            // focus path.
                            repeat_factor = num;
                            if (repeat_factor >= MainWindow.min_repeat_factor) {
                                textBox2.Text = repeat_factor.ToString();
                                MainWindow.repeat_factor = repeat_factor;
                                // Assumes a MainWindow is open; with none, mw is null and the
                                // label update throws.
                                MainWindow mw = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString() + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString() + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
                                if (label9_info.Length > 29) {
                                    mw.label9_1.FontSize = 9;
                                } else {
                                    mw.label9_1.FontSize = 11;
                                }
                                mw.label9_1.Content = label9_info;
                            }
                            else {
                                // Below the minimum, the value is clamped to
                                // MainWindow.min_repeat_factor and stored.
                                repeat_factor = MainWindow.min_repeat_factor;
                                textBox2.Text = repeat_factor.ToString();
                                MainWindow.repeat_factor = repeat_factor;
                                MainWindow mw = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString() + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString() + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
                                if (label9_info.Length > 29) {
                                    mw.label9_1.FontSize = 9;
                                } else {
                                    mw.label9_1.FontSize = 11;
                                }
                                mw.label9_1.Content = label9_info;
                            }
                            MainWindow.settings_saved_flag = false;
                        }
                        else {
                            // Parse failure keeps the typed text selected for correction without
                            // touching stored values.
                            textBox2.IsEnabled = true;
                            textBox2.SelectAll();
                        }
                    }
                    

                }

                // Clears textChanged for any key that reaches this handler.
                textChanged = false;
            }
            
        }

        /* Input repeat factor */

        private void textBox21_TextChanged(object sender, TextChangedEventArgs e) {
            // Marks a pending edit for the input repeat factor box in the shared flag.
            textChanged = true;
        }

        private void textBox21_LostFocus(object sender, RoutedEventArgs e) {
            // Same flow as the repeat factor, but reads and writes repeat_factor_input and tests
            // it against min_repeat_factor_input.
            if (textBox21 != null && MainWindow.seW != null) {
                if (textChanged) {
                    if (ok) {
                        ok = false;
                    }

                    Boolean success = false;

                    MainWindow.settings_saved_flag = true;

                    // Compared with MainWindow.repeat_factor_input; an unchanged value is skipped
                    // unless once_flag is 1.
                    if (textBox21.Text != MainWindow.repeat_factor_input.ToString() || once_flag == 1) {
                        once_flag = 1;

                        success = Int32.TryParse(textBox21.Text, out num);

                        if (success) {
                            repeat_factor_input = num;
                            if (repeat_factor_input >= MainWindow.min_repeat_factor_input) {
                                textBox21.Text = repeat_factor_input.ToString();
                                // Stored in the MainWindow static right away, then reflected in
                                // the summary.
                                MainWindow.repeat_factor_input = repeat_factor_input;
                                MainWindow mw = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                // repeat_factor_input is the seventh of the nine hyphen-joined
                                // values.
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString() + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString() + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
                                if (label9_info.Length > 29) {
                                    mw.label9_1.FontSize = 9;
                                } else {
                                    mw.label9_1.FontSize = 11;
                                }
                                mw.label9_1.Content = label9_info;
                            }
                            else {
                                // Clamped up to MainWindow.min_repeat_factor_input when below it,
                                // and stored.
                                repeat_factor_input = MainWindow.min_repeat_factor_input;
                                textBox21.Text = repeat_factor_input.ToString();
                                MainWindow.repeat_factor_input = repeat_factor_input;
                                MainWindow mw = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString() + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString() + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
                                if (label9_info.Length > 29) {
                                    mw.label9_1.FontSize = 9;
                                } else {
                                    mw.label9_1.FontSize = 11;
                                }
                                mw.label9_1.Content = label9_info;
                            }
                            MainWindow.settings_saved_flag = false;
                        }
                        else {
                            // Parse failure leaves the typed text selected and the stored input
                            // factor unchanged.
                            textBox21.IsEnabled = true;
                            textBox21.SelectAll();
                        }
                    }
                    

                }

                // Resets the shared flag after each focus loss.
                textChanged = false;
            }
        }

        private void textBox21_KeyDown(object sender, KeyEventArgs e) {
            if (textBox21 != null && MainWindow.seW != null) {
                // Return-key commit for the input repeat factor; the final reset also runs for
                // other keys.
                if (textChanged && e.Key == Key.Return) {
                    if (ok) {
                        ok = false;
                    }

                    Boolean success = false;

                    MainWindow.settings_saved_flag = true;

                    if (textBox21.Text != MainWindow.repeat_factor_input.ToString() || once_flag == 1) {
                        once_flag = 1;

                        success = Int32.TryParse(textBox21.Text, out num);

                        if (success) {
                            repeat_factor_input = num;
                            // Accepted when at least MainWindow.min_repeat_factor_input.
                            if (repeat_factor_input >= MainWindow.min_repeat_factor_input) {
                                textBox21.Text = repeat_factor_input.ToString();
                                MainWindow.repeat_factor_input = repeat_factor_input;
                                MainWindow mw = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString() + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString() + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
                                if (label9_info.Length > 29) {
                                    mw.label9_1.FontSize = 9;
                                } else {
                                    mw.label9_1.FontSize = 11;
                                }
                                mw.label9_1.Content = label9_info;
                            }
                            else {
                                // Below the minimum, the value is clamped to
                                // MainWindow.min_repeat_factor_input.
                                repeat_factor_input = MainWindow.min_repeat_factor_input;
                                textBox21.Text = repeat_factor_input.ToString();
                                MainWindow.repeat_factor_input = repeat_factor_input;
                                MainWindow mw = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString() + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString() + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
                                if (label9_info.Length > 29) {
                                    mw.label9_1.FontSize = 9;
                                } else {
                                    mw.label9_1.FontSize = 11;
                                }
                                mw.label9_1.Content = label9_info;
                            }
                            MainWindow.settings_saved_flag = false;
                        }
                        else {
                            // Unparsable text is selected for retyping.
                            textBox21.IsEnabled = true;
                            textBox21.SelectAll();
                        }
                    }

                }

                // Clears textChanged for any key reaching this handler.
                textChanged = false;
            }
        }

        /* Output repeat factor */

        private void textBox22_TextChanged(object sender, TextChangedEventArgs e) {
            // Marks a pending edit for the output repeat factor box in the shared flag.
            textChanged = true;
        }

        private void textBox22_LostFocus(object sender, RoutedEventArgs e) {
            // Same flow again, for repeat_factor_output and its minimum min_repeat_factor_output.
            if (textBox22 != null && MainWindow.seW != null) {
                if (textChanged) {
                    if (ok) {
                        ok = false;
                    }

                    Boolean success = false;

                    MainWindow.settings_saved_flag = true;

                    // Compared with MainWindow.repeat_factor_output, so an unchanged value is
                    // ignored until once_flag is 1.
                    if (textBox22.Text != MainWindow.repeat_factor_output.ToString() || once_flag == 1) {
                        once_flag = 1;

                        success = Int32.TryParse(textBox22.Text, out num);

                        if (success) {
                            repeat_factor_output = num;
                            if (repeat_factor_output >= MainWindow.min_repeat_factor_output) {
                                textBox22.Text = repeat_factor_output.ToString();
                                // The accepted output factor is written to MainWindow at once.
                                MainWindow.repeat_factor_output = repeat_factor_output;
                                MainWindow mw = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                // repeat_factor_output is the eighth of the nine hyphen-joined
                                // values.
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString() + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString() + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
                                if (label9_info.Length > 29) {
                                    mw.label9_1.FontSize = 9;
                                } else {
                                    mw.label9_1.FontSize = 11;
                                }
                                mw.label9_1.Content = label9_info;
                            }
                            else {
                                // Clamped up to MainWindow.min_repeat_factor_output when below it,
                                // and stored.
                                repeat_factor_output = MainWindow.min_repeat_factor_output;
                                textBox22.Text = repeat_factor_output.ToString();
                                MainWindow.repeat_factor_output = repeat_factor_output;
                                MainWindow mw = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString() + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString() + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
                                if (label9_info.Length > 29) {
                                    mw.label9_1.FontSize = 9;
                                } else {
                                    mw.label9_1.FontSize = 11;
                                }
                                mw.label9_1.Content = label9_info;
                            }
                            MainWindow.settings_saved_flag = false;
                        }
                        else {
                            // Parse failure keeps the typed text selected for correction without
                            // touching stored values.
                            textBox22.IsEnabled = true;
                            textBox22.SelectAll();
                        }
                    }

                }

                textChanged = false;
            }
        }

        private void textBox22_KeyDown(object sender, KeyEventArgs e) {
            if (textBox22 != null && MainWindow.seW != null) {
                // Return-key commit for the output repeat factor; every key reaching it still
                // clears textChanged.
                if (textChanged && e.Key == Key.Return) {
                    if (ok) {
                        ok = false;
                    }

                    Boolean success = false;

                    MainWindow.settings_saved_flag = true;

                    if (textBox22.Text != MainWindow.repeat_factor_output.ToString() || once_flag == 1) {
                        once_flag = 1;

                        success = Int32.TryParse(textBox22.Text, out num);

                        if (success) {
                            repeat_factor_output = num;
                            // Accepted when at least MainWindow.min_repeat_factor_output.
                            if (repeat_factor_output >= MainWindow.min_repeat_factor_output) {
                                textBox22.Text = repeat_factor_output.ToString();
                                MainWindow.repeat_factor_output = repeat_factor_output;
                                MainWindow mw = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString() + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString() + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
                                if (label9_info.Length > 29) {
                                    mw.label9_1.FontSize = 9;
                                } else {
                                    mw.label9_1.FontSize = 11;
                                }
                                mw.label9_1.Content = label9_info;
                            }
                            else {
                                // Below the minimum, the value is clamped to
                                // MainWindow.min_repeat_factor_output.
                                repeat_factor_output = MainWindow.min_repeat_factor_output;
                                textBox22.Text = repeat_factor_output.ToString();
                                MainWindow.repeat_factor_output = repeat_factor_output;
                                MainWindow mw = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString() + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString() + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
                                if (label9_info.Length > 29) {
                                    mw.label9_1.FontSize = 9;
                                } else {
                                    mw.label9_1.FontSize = 11;
                                }
                                mw.label9_1.Content = label9_info;
                            }
                            MainWindow.settings_saved_flag = false;
                        }
                        else {
                            // Unparsable text is selected for retyping.
                            textBox22.IsEnabled = true;
                            textBox22.SelectAll();
                        }
                    }

                }

                textChanged = false;
            }
        }


        /* Number of connections */

        void setMinNumConnBtn_Click(Object sender, RoutedEventArgs e) {
            // Resets the connection count to MainWindow's minimum with no budget check here.
            // Setting textBox3.Text raises TextChanged, so textChanged becomes true for the next
            // commit.
            num_connections = MainWindow.min_num_connections;
            textBox3.Text = num_connections.ToString();
        }

        private void textBox3_TextChanged(object sender, TextChangedEventArgs e) {
            // Marks a pending connection-count edit in the shared flag.
            textChanged = true;
        }

        private void textBox3_LostFocus(object sender, RoutedEventArgs e) {
            // Commits the connection count on focus loss. Like the node count, the new value must
            // fit in total_bytes or it reverts to MainWindow.num_connections.
            if (textBox1 != null && textBox9 != null && textBox3 != null && textBox10 != null && textBox12 != null && MainWindow.seW != null) {
                if (textChanged) {
                    if (ok) {
                        ok = false;
                    }

                    Boolean success = false;

                    // Locks the other boxes and the accept button but leaves textBox3 itself
                    // enabled.
                    textBox1.IsEnabled = false; textBox9.IsEnabled = false; textBox10.IsEnabled = false; textBox12.IsEnabled = false; acceptButton.IsEnabled = false;
                    MainWindow.settings_saved_flag = true;
                    // Hides label5_4 and label5_5 before the new value is evaluated.
                    label5_4.Visibility = System.Windows.Visibility.Hidden; label5_5.Visibility = System.Windows.Visibility.Hidden;

                    long new_total = 0;
                    // Skips parsing when the text equals the stored connection count, unless
                    // once_flag is 1.
                    if (textBox3.Text != MainWindow.num_connections.ToString() || once_flag == 1) {
                        once_flag = 1;

                        success = Int32.TryParse(textBox3.Text, out num);

                        if (success) {
                            num_connections = num;
                            // Counts below MainWindow.min_num_connections are not clamped; they
                            // revert to the stored count.
                            if (num_connections >= MainWindow.min_num_connections) {
                                // Recomputes the grid side from num_matrix_nodes, for example 120
                                // gives floor(10.95) = 10. The existing e_rows is reused
                                // unchanged.
                                n_rows = (int)Math.Floor(Math.Sqrt(num_matrix_nodes));
                                new_total = calc_new_total(n_rows, e_rows, num_connections, node_size, short_size);

                                // A total equal to total_bytes passes; a larger one restores
                                // MainWindow's count.
                                if (new_total <= total_bytes) {

                                    textBox3.Text = num_connections.ToString();
                                    acceptButton.IsEnabled = true;

                                    // As with the node count, the percentage and color refresh
                                    // only when both totals are positive.
                                    if (total_bytes > 0 && new_total > 0) {
                                        rgb_calc(rgb_arr, calc_percent(new_total, total_bytes));
                                        perc_calc = calc_percent(new_total, total_bytes);
                                    }

                                    if (perc_calc < 1) {
                                        percLabel_txt.Content = "< 1";
                                    } else {
                                        percLabel_txt.Content = perc_calc.ToString();
                                    }
                                    percLabel_txt.Foreground = new SolidColorBrush(Color.FromArgb(255, rgb_arr[0], rgb_arr[1], rgb_arr[2]));
                               
                                    // Enables all five boxes, including textBox3, whatever
                                    // keep_ratio_flag says. The closing block below then reapplies
                                    // that flag.
                                    textBox1.IsEnabled = true; textBox3.IsEnabled = true; textBox9.IsEnabled = true; textBox10.IsEnabled = true; textBox12.IsEnabled = true;
                                }
                                else {
                                    // Over budget: the count and its box return to
                                    // MainWindow.num_connections.
                                    num_connections = MainWindow.num_connections;
                                    textBox3.Text = MainWindow.num_connections.ToString();
                                }
                            }
                            else {
                                // Below the minimum, the same restore applies.
                                num_connections = MainWindow.num_connections;
                                textBox3.Text = MainWindow.num_connections.ToString();
                            }
                            // Cleared after any successful parse, accepted or reverted.
                            MainWindow.settings_saved_flag = false;
                        }

                        else {
                            // Unparsable text is replaced by MainWindow's stored connection count.
                            textBox3.Text = MainWindow.num_connections.ToString();
                        }
                    }

                    
                    // Always runs for an edit, so with keep_ratio_flag at 1 textBox3 ends up
                    // disabled even after this handler accepted a value.
                    if (MainWindow.keep_ratio_flag == 1) { textBox1.IsEnabled = true; textBox3.IsEnabled = false; textBox9.IsEnabled = true; textBox10.IsEnabled = true; textBox12.IsEnabled = true; }
                    else { textBox1.IsEnabled = true; textBox3.IsEnabled = true; textBox9.IsEnabled = true; textBox10.IsEnabled = true; textBox12.IsEnabled = true; }
                    acceptButton.IsEnabled = true;

                    
                }
                
                // Resets the shared flag even when no edit was pending.
                textChanged = false;
            }
        }
               
    }
}
