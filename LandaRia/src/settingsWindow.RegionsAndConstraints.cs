/*
 * Edits the input and output region percentages and the shape-generation constraint sliders, radio
 * buttons and reset buttons. Each region box handler locks its sibling boxes and the Accept button
 * while a value is typed and parses the text on every key. Only when Return is pressed does it
 * clamp the value to a minimum and trim another region so the shares total at most 100. It then
 * recomputes node counts from the grid size and unlocks the controls. The handlers share the ok
 * flag, once_flag and MainWindow.settings_saved_flag, and closeButton_Click reads the saved flag
 * to decide whether to ask before closing. The slider and radio handlers write straight into
 * static MainWindow fields and, when MainWindow.cuO exists, pass the new value to it at once.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for settingsWindow.xaml
    /// </summary>
    public partial class settingsWindow : Window
    {
        /// <summary>
        /// Edits the second input region percentage. Every key press enters here, but the body runs
        /// only when the box text differs from MainWindow.ir2_perc or once_flag is already 1. Once
        /// it has run, once_flag stays 1, so later presses are processed even if the text returns
        /// to the stored value.
        /// </summary>
        private void textBox5_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Clears the Return marker left by an earlier key so that only the current key can
            // commit a value.
            if (ok == true)
            {
                ok = false;
            }

            // Locks the other input boxes and Accept while the entry is pending; the commit,
            // reject and non-numeric branches below unlock them again.
            textBox4.IsEnabled = false;
            textBox6.IsEnabled = false;
            acceptButton.IsEnabled = false;

            MainWindow.settings_saved_flag = true; // This flag gives Sure Close a chocie



            bool is_num;

            bool reset_igr = true;

            if (this.textBox5.Text != MainWindow.ir2_perc.ToString() || once_flag == 1)
            {
                once_flag = 1;
                // On failure TryParse leaves num at 0, and the non-numeric branch at the end
                // handles the text.
                is_num = int.TryParse(this.textBox5.Text, out num);

                if (is_num == true)
                {


                    // Return is marked handled so the TextBox does not process it; any other key
                    // only parses the text and leaves the controls locked until a later key.
                    if (e.Key == Key.Return)
                    {
                        e.Handled = true;
                        ok = true;
                    }

                    if (ok == true)        // user has pressed the return or enter key
                    {
                        // Zero or negative entries are not applied; the else branch puts the
                        // current percentages back in the boxes.
                        if (num > 0)
                        {
                            cur_ir2_perc = num;
                            if (cur_ir2_perc < MainWindow.min_ir2_perc)
                            {
                                cur_ir2_perc = MainWindow.min_ir2_perc;
                            }

                            // If the three shares pass 100, region 2 takes what is left, e.g. ir1
                            // = 50, ir3 = 30 and an entry of 40 give 100 - 80 = 20. This runs
                            // after the minimum check, so the trimmed value is the one kept.
                            if ((cur_ir1_perc + cur_ir2_perc + cur_ir3_perc) > 100)
                            {
                                cur_ir2_perc = 100 - (cur_ir1_perc + cur_ir3_perc);
                                reset_igr = true;
                            }

                            if (reset_igr == true)
                            {

                                // Rebuilds all three sizes from the border-free grid, e.g. 20 x 20
                                // gives 18 * 18 = 324 inner nodes, and 20% of that is 64.8, shown
                                // as 65.
                                inner_matrix_size = (n_rows - 2) * (n_cols - 2);

                                input_region1_size_tmp = ((double)inner_matrix_size / 100) * cur_ir1_perc;
                                textBox4.Text = cur_ir1_perc.ToString();
                                label6_1_num.Content = input_region1_size_tmp.ToString("0");

                                input_region2_size_tmp = ((double)inner_matrix_size / 100) * cur_ir2_perc;
                                textBox5.Text = cur_ir2_perc.ToString();
                                label6_2_num.Content = input_region2_size_tmp.ToString("0");

                                input_region3_size_tmp = ((double)inner_matrix_size / 100) * cur_ir3_perc;
                                textBox6.Text = cur_ir3_perc.ToString();
                                label6_3_num.Content = input_region3_size_tmp.ToString("0");

                                // Each size is truncated by the cast (64.8 becomes 64) before the
                                // smallest is taken, and 3 is subtracted to give the bound shown
                                // as "Max prov".
                                matrix_node_offset_max_prov = MainWindow.get_min_3((int)input_region1_size_tmp, (int)input_region2_size_tmp, (int)input_region3_size_tmp) - 3;
                                this.label11_3.Content = "Max prov: " + matrix_node_offset_max_prov.ToString();

                                // label11_6 is shown when the current offset exceeds the new bound
                                // and hidden otherwise; the colour is set to green on both paths.
                                if (matrix_node_offset > matrix_node_offset_max_prov)
                                {
                                    this.label11_6.Foreground = Brushes.LimeGreen;
                                    this.label11_6.Visibility = System.Windows.Visibility.Visible;
                                }
                                else
                                {
                                    this.label11_6.Foreground = Brushes.LimeGreen;
                                    this.label11_6.Visibility = System.Windows.Visibility.Hidden;
                                }

                                this.label6_4.Visibility = System.Windows.Visibility.Hidden;

                                textBox4.IsEnabled = true;

                                // The third box is unlocked only while the keyboard flag is 1,
                                // because a region 3 share of 0 turns that flag off in
                                // textBox6_PreviewKeyDown.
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
                            // Reset... only remove a node if there is a sufficient number 
                            // of nodes in that region

                            textBox4.Text = cur_ir1_perc.ToString();
                            // Restores both boxes from the stored percentages so the rejected
                            // entry is replaced; cur_ir2_perc itself is not changed.
                            textBox5.Text = cur_ir2_perc.ToString();

                            if (MainWindow.keyboard_on_flag == 1)
                            {
                                textBox6.IsEnabled = true;
                            }
                            else
                            {
                                textBox6.IsEnabled = false;
                            }

                            textBox4.IsEnabled = true;
                            acceptButton.IsEnabled = true;
                        }
                    }

                    // Any text that parses as an int, committed or not, ends with the flag false,
                    // so closeButton_Click will then ask before closing; non-numeric text leaves
                    // it true.
                    MainWindow.settings_saved_flag = false;


                }
                else
                {
                    // Non-numeric text leaves Accept and this box usable, keeps the other two
                    // boxes locked and selects the text for retyping.
                    acceptButton.IsEnabled = true;
                    textBox4.IsEnabled = false;
                    textBox5.IsEnabled = true;
                    textBox6.IsEnabled = false;
                    this.textBox5.SelectAll();
                }


            }

        }

        /// <summary>
        /// Edits the third input region percentage with the same gating and trimming as the second.
        /// However, a value of 0 or less does not restore the old value. It sets region 3 to 0,
        /// turns the keyboard off and gives region 1 the remaining share.
        /// </summary>
        private void textBox6_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (ok == true)
            {
                ok = false;
            }

            textBox4.IsEnabled = false;
            textBox5.IsEnabled = false;
            acceptButton.IsEnabled = false;

            MainWindow.settings_saved_flag = true; // This flag gives Sure Close a chocie

            bool is_num;

            bool reset_igr = true;

            if (this.textBox6.Text != MainWindow.ir3_perc.ToString() || once_flag == 1)
            {
                once_flag = 1;
                is_num = int.TryParse(this.textBox6.Text, out num);

                if (is_num == true)
                {

                    if (e.Key == Key.Return)
                    {
                        e.Handled = true;
                        ok = true;
                    }

                    if (ok == true)        // user has pressed the return or enter key
                    {
                        if (num > 0)
                        {
                            cur_ir3_perc = num;
                            // A positive share turns the keyboard flag on and re-enables the main
                            // window's keyboard checkbox, which is found by searching the
                            // application's open windows; if no MainWindow is open, only the flag
                            // changes.
                            MainWindow.keyboard_on_flag = 1;

                            var mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                            if (mainWindow != null)
                            {
                                mainWindow.keyBOnChBx.IsEnabled = true;
                            }

                            if (cur_ir3_perc < MainWindow.min_ir3_perc)
                            {
                                cur_ir3_perc = MainWindow.min_ir3_perc;
                            }

                            // Region 3 takes the remainder when the total passes 100, e.g. ir1 =
                            // 60, ir2 = 30 and an entry of 20 give 10.
                            if ((cur_ir1_perc + cur_ir2_perc + cur_ir3_perc) > 100)
                            {
                                cur_ir3_perc = 100 - (cur_ir1_perc + cur_ir2_perc);
                                reset_igr = true;
                            }

                            if (reset_igr == true)
                            {

                                // Same recomputation as in textBox5_PreviewKeyDown, refreshing all
                                // three boxes, their node labels and the offset bound.
                                inner_matrix_size = (n_rows - 2) * (n_cols - 2);

                                input_region1_size_tmp = ((double)inner_matrix_size / 100) * cur_ir1_perc;
                                textBox4.Text = cur_ir1_perc.ToString();
                                label6_1_num.Content = input_region1_size_tmp.ToString("0");

                                input_region2_size_tmp = ((double)inner_matrix_size / 100) * cur_ir2_perc;
                                textBox5.Text = cur_ir2_perc.ToString();
                                label6_2_num.Content = input_region2_size_tmp.ToString("0");

                                input_region3_size_tmp = ((double)inner_matrix_size / 100) * cur_ir3_perc;
                                textBox6.Text = cur_ir3_perc.ToString();
                                label6_3_num.Content = input_region3_size_tmp.ToString("0");

                                matrix_node_offset_max_prov = MainWindow.get_min_3((int)input_region1_size_tmp, (int)input_region2_size_tmp, (int)input_region3_size_tmp) - 3;
                                this.label11_3.Content = "Max prov: " + matrix_node_offset_max_prov.ToString();

                                if (matrix_node_offset > matrix_node_offset_max_prov)
                                {
                                    this.label11_6.Foreground = Brushes.LimeGreen;
                                    this.label11_6.Visibility = System.Windows.Visibility.Visible;
                                }
                                else
                                {
                                    this.label11_6.Foreground = Brushes.LimeGreen;
                                    this.label11_6.Visibility = System.Windows.Visibility.Hidden;
                                }

                                this.label6_4.Visibility = System.Windows.Visibility.Hidden;

                                textBox4.IsEnabled = true;
                                textBox5.IsEnabled = true;
                                acceptButton.IsEnabled = true;
                            }
                        }
                        else // ir3_perc = 0
                        {
                            // Allow to go to one region with keyboard off

                            MainWindow.keyboard_on_flag = 0;

                            // Any non-positive entry is stored as 0; the main window's checkbox is
                            // left enabled but unchecked to match the keyboard flag.
                            cur_ir3_perc = 0;
                            textBox6.Text = cur_ir3_perc.ToString();
                            // Get a handle on the main window application
                            var mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
                            if (mainWindow != null)
                            {
                                mainWindow.keyBOnChBx.IsEnabled = true;
                                mainWindow.keyBOnChBx.IsChecked = false;
                            }

                            // This only applies when only one input region is used
                            if ((cur_ir1_perc + cur_ir2_perc) < 100)
                            {
                                // Region 1 takes everything region 2 does not use, e.g. ir2 = 30
                                // makes ir1 70.
                                cur_ir1_perc = 100 - cur_ir2_perc;
                                textBox4.Text = cur_ir1_perc.ToString();
                            }

                            // This path uses the inner_matrix_size already stored rather than
                            // recomputing it from the grid.
                            input_region1_size_tmp = ((double)inner_matrix_size / 100) * cur_ir1_perc;
                            textBox4.Text = cur_ir1_perc.ToString();
                            label6_1_num.Content = input_region1_size_tmp.ToString("0");

                            input_region2_size_tmp = ((double)inner_matrix_size / 100) * cur_ir2_perc;
                            textBox5.Text = cur_ir2_perc.ToString();
                            label6_2_num.Content = input_region2_size_tmp.ToString("0");

                            input_region3_size_tmp = ((double)inner_matrix_size / 100) * cur_ir3_perc;
                            textBox6.Text = cur_ir3_perc.ToString();
                            label6_3_num.Content = input_region3_size_tmp.ToString("0");

                            textBox5.Text = cur_ir2_perc.ToString();

                            textBox4.IsEnabled = true;
                            textBox5.IsEnabled = true;

                            acceptButton.IsEnabled = true;
                        }
                    }

                    MainWindow.settings_saved_flag = false;


                }
                else
                {
                    // Non-numeric text locks the other two boxes; this box stays enabled only
                    // while the keyboard flag is 1.
                    acceptButton.IsEnabled = true;
                    textBox4.IsEnabled = false;
                    textBox5.IsEnabled = false;
                    if (MainWindow.keyboard_on_flag == 1)
                    {
                        textBox6.IsEnabled = true;
                    }
                    else
                    {
                        textBox6.IsEnabled = false;
                    }
                    this.textBox6.SelectAll();
                }


            }

        }

        /// <summary>
        /// Edits the first output region percentage. Output sizes are taken from the grid border
        /// n_rows + (n_cols - 2). MainWindow.or3_perc is held fixed here and only regions 1 and 2
        /// are rebalanced.
        /// </summary>
        private void textBox7_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (ok == true)
            {
                ok = false;
            }

            this.textBox8.IsEnabled = false;
            acceptButton.IsEnabled = false;

            MainWindow.settings_saved_flag = true; // This flag gives Sure Close a chocie

            bool is_num;

            bool reset_igr = true;

            if (this.textBox7.Text != MainWindow.or1_perc.ToString() || once_flag == 1)
            {
                once_flag = 1;
                is_num = int.TryParse(this.textBox7.Text, out num);

                if (is_num == true)
                {

                    if (e.Key == Key.Return)
                    {
                        e.Handled = true;
                        ok = true;
                    }

                    if (ok == true)        // user has pressed the return or enter key
                    {
                        if (num > 0)
                        {
                            cur_or1_perc = num;

                            // e.g. 20 rows and 20 columns give 20 + 18 = 38 output nodes.
                            output_region_size = (n_rows) + (n_cols - 2);

                            output_region1_size_tmp = ((double)output_region_size / 100) * cur_or1_perc;

                            // If the share gives fewer nodes than MainWindow.min_num_shape_params,
                            // the percentage is raised to the smallest whole percent that reaches
                            // it. With 38 nodes and a minimum of 5, 5 / 0.38 = 13.16, so 14% gives
                            // 5.32 nodes.
                            if (output_region1_size_tmp < MainWindow.min_num_shape_params)
                            {
                                cur_or1_perc = (int)(Math.Ceiling(MainWindow.min_num_shape_params / ((double)output_region_size / 100)));
                                output_region1_size_tmp = ((double)output_region_size / 100) * (double)cur_or1_perc;
                            }

                            // When the shares pass 100, region 2 gives way first. It is then
                            // raised to its audio minimum in the same way, and if that pushes the
                            // total over 100 again, region 1 is cut back. The audio minimum
                            // therefore outranks the shape minimum.
                            if ((cur_or1_perc + cur_or2_perc + MainWindow.or3_perc) > 100)
                            {
                                cur_or2_perc = 100 - (cur_or1_perc + MainWindow.or3_perc);
                                reset_igr = true;
                            }

                            if (reset_igr == true)
                            {
                                output_region2_size_tmp = ((double)output_region_size / 100) * cur_or2_perc;

                                if (output_region2_size_tmp < MainWindow.min_num_audio_params)
                                {
                                    cur_or2_perc = (int)(Math.Ceiling(MainWindow.min_num_audio_params / ((double)output_region_size / 100)));
                                    output_region2_size_tmp = ((double)output_region_size / 100) * (double)cur_or2_perc;
                                }

                                if ((cur_or1_perc + cur_or2_perc + MainWindow.or3_perc) > 100)
                                {
                                    cur_or1_perc = 100 - (cur_or2_perc + MainWindow.or3_perc);
                                }

                                // Region 1's size is recomputed after the possible cut so its
                                // label matches the final percentage.
                                output_region1_size_tmp = ((double)output_region_size / 100) * cur_or1_perc;
                                textBox7.Text = cur_or1_perc.ToString();
                                this.label7_3_num.Content = output_region1_size_tmp.ToString("0");

                                textBox8.Text = cur_or2_perc.ToString();
                                this.label7_2_num.Content = output_region2_size_tmp.ToString("0");
                                this.label7_4.Visibility = System.Windows.Visibility.Hidden;

                                textBox8.IsEnabled = true;
                                acceptButton.IsEnabled = true;
                            }

                        }
                        else
                        {
                            // A non-positive entry restores both output boxes from the current
                            // values and unlocks the second box and Accept.
                            textBox7.Text = cur_or1_perc.ToString();
                            textBox8.Text = cur_or2_perc.ToString();

                            textBox8.IsEnabled = true;
                            acceptButton.IsEnabled = true;
                        }
                    }

                    MainWindow.settings_saved_flag = false;


                }
                else
                {
                    // Non-numeric text keeps this box and Accept usable, locks the second box and
                    // selects the text.
                    acceptButton.IsEnabled = true;
                    textBox7.IsEnabled = true;
                    textBox8.IsEnabled = false;
                    this.textBox7.SelectAll();
                }


            }

        }

        /// <summary>
        /// Mirror of textBox7_PreviewKeyDown for the second output region. The audio minimum is
        /// applied to region 2 first. Region 1 gives way when the total passes 100 and is raised to
        /// the shape minimum. Region 2 is cut back last if the total is still over 100.
        /// </summary>
        private void textBox8_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (ok == true)
            {
                ok = false;
            }

            textBox7.IsEnabled = false;
            acceptButton.IsEnabled = false;

            MainWindow.settings_saved_flag = true; // This flag gives Sure Close a chocie

            bool is_num;

            bool reset_igr = true;

            if (this.textBox8.Text != MainWindow.or2_perc.ToString() || once_flag == 1)
            {
                once_flag = 1;
                is_num = int.TryParse(this.textBox8.Text, out num);

                if (is_num == true)
                {

                    if (e.Key == Key.Return)
                    {
                        e.Handled = true;
                        ok = true;
                    }

                    if (ok == true)        // user has pressed the return or enter key
                    {
                        if (num > 0)
                        {
                            cur_or2_perc = num;

                            output_region_size = (n_rows) + (n_cols - 2);

                            output_region2_size_tmp = ((double)output_region_size / 100) * cur_or2_perc;

                            if (output_region2_size_tmp < MainWindow.min_num_audio_params)
                            {
                                cur_or2_perc = (int)(Math.Ceiling(MainWindow.min_num_audio_params / ((double)output_region_size / 100)));
                                output_region2_size_tmp = ((double)output_region_size / 100) * (double)cur_or2_perc;
                            }

                            if ((cur_or1_perc + cur_or2_perc + MainWindow.or3_perc) > 100)
                            {
                                cur_or1_perc = 100 - (cur_or2_perc + MainWindow.or3_perc);
                                reset_igr = true;
                            }

                            if (reset_igr == true)
                            {
                                output_region1_size_tmp = ((double)output_region_size / 100) * cur_or1_perc;

                                // Same ceiling rule as for region 1 in textBox7_PreviewKeyDown, so
                                // region 1 may grow back after being trimmed.
                                if (output_region1_size_tmp < MainWindow.min_num_shape_params)
                                {
                                    cur_or1_perc = (int)(Math.Ceiling(MainWindow.min_num_shape_params / ((double)output_region_size / 100)));
                                    output_region1_size_tmp = ((double)output_region_size / 100) * (double)cur_or1_perc;
                                }

                                if ((cur_or1_perc + cur_or2_perc + MainWindow.or3_perc) > 100)
                                {
                                    cur_or2_perc = 100 - (cur_or1_perc + MainWindow.or3_perc);
                                    reset_igr = true;
                                }

                                // Region 2's size is recomputed after the last possible cut so the
                                // label agrees with the box.
                                output_region2_size_tmp = ((double)output_region_size / 100) * cur_or2_perc;
                                textBox7.Text = cur_or1_perc.ToString();
                                this.label7_3_num.Content = output_region1_size_tmp.ToString("0");

                                textBox8.Text = cur_or2_perc.ToString();
                                this.label7_2_num.Content = output_region2_size_tmp.ToString("0");
                                this.label7_4.Visibility = System.Windows.Visibility.Hidden;

                                textBox7.IsEnabled = true;
                                acceptButton.IsEnabled = true;
                            }
                        }
                        else
                        {
                            // A non-positive entry unlocks the first box and restores both values,
                            // while Accept stays disabled from the start of this handler.
                            textBox7.IsEnabled = true;

                            textBox7.Text = cur_or1_perc.ToString();
                            textBox8.Text = cur_or2_perc.ToString();
                        }
                    }

                    MainWindow.settings_saved_flag = false;


                }
                else
                {
                    // Non-numeric text keeps this box and Accept usable, locks the first box and
                    // selects the text.
                    acceptButton.IsEnabled = true;
                    textBox7.IsEnabled = false;
                    textBox8.IsEnabled = true;
                    this.textBox8.SelectAll();
                }


            }

        }

        /* Shape Generation - Shape Parameters */

        /*************************
         * Parameter constraints *
         *************************/

        private void constrainValue105_Sld_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider range is reset to 0..36 on every change, and its value becomes
            // MainWindow.right_shift directly.
            Slider s = sender as Slider;

            s.Maximum = 36;
            s.Minimum = 0;

            MainWindow.right_shift = (int)s.Value;


            // Guards against the text box not yet existing when the event fires.
            if (constrainValue105TxtBx != null)
            {
                // Shifts wider than an int in bits (INT_BYTES * BYTE_SIZE) are shown red and bold.
                // Shifts that are whole multiples of BYTE_SIZE are shown lime, e.g. 0, 8, 16 or 24
                // when BYTE_SIZE is 8.
                if (MainWindow.right_shift > (MainWindow.INT_BYTES * MainWindow.BYTE_SIZE))
                {
                    this.constrainValue105TxtBx.Foreground = new SolidColorBrush(Colors.Red);
                    this.constrainValue105TxtBx.FontWeight = FontWeights.Bold;
                }
                else
                {
                    this.constrainValue105TxtBx.Foreground = new SolidColorBrush(Colors.Black);
                    this.constrainValue105TxtBx.FontWeight = FontWeights.Regular;

                    if (MainWindow.right_shift % MainWindow.BYTE_SIZE == 0)
                    {
                        this.constrainValue105TxtBx.Foreground = new SolidColorBrush(Colors.Lime);
                        this.constrainValue105TxtBx.FontWeight = FontWeights.Bold;
                    }
                }

                constrainValue105TxtBx.Text = MainWindow.right_shift.ToString();

            }
        }

        private void constrainValueReset105Btn_Click(object sender, RoutedEventArgs e)
        {
            // The reset buttons change MainWindow.right_shift and the text box directly, without
            // moving the slider.
            MainWindow.right_shift = MainWindow.right_shift_org;
            constrainValue105TxtBx.Text = MainWindow.right_shift.ToString();
        }

        private void constrainValueResettoFour105Btn_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.right_shift = 4;
            constrainValue105TxtBx.Text = MainWindow.right_shift.ToString();
        }

        private void constrainValueResettoEight105Btn_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.right_shift = 8;
            constrainValue105TxtBx.Text = MainWindow.right_shift.ToString();
        }

        private void constrainValueResettoSixteen105Btn_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.right_shift = 16;
            constrainValue105TxtBx.Text = MainWindow.right_shift.ToString();
        }

        private void constrainValueResettoThirtyTwo105Btn_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.right_shift = 32;
            constrainValue105TxtBx.Text = MainWindow.right_shift.ToString();
        }

        private void d0_105RBtn_Checked(object sender, RoutedEventArgs e)
        {
            // d0 stores 1 and d1 stores 2 in MainWindow.rightleft_flag; nothing is forwarded to
            // cuO here.
            MainWindow.rightleft_flag = 1;   //  Default
        }

        private void d1_105RBtn_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.rightleft_flag = 2;
        }


        private void cl1_RBtn_Checked(object sender, RoutedEventArgs e)
        {
            // Each cast-limit button stores a value from 1 to 4 and, if MainWindow.cuO has been
            // created, passes it on immediately through get_cast_limit_flag.
            MainWindow.cast_limit_flag = 1;   //  Default
            if(MainWindow.cuO != null)
                MainWindow.cuO.get_cast_limit_flag(MainWindow.cast_limit_flag);
        }

        private void cl2_RBtn_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.cast_limit_flag = 2;
            if (MainWindow.cuO != null)
                MainWindow.cuO.get_cast_limit_flag(MainWindow.cast_limit_flag);
        }

        private void cl3_RBtn_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.cast_limit_flag = 3;
            if (MainWindow.cuO != null)
                MainWindow.cuO.get_cast_limit_flag(MainWindow.cast_limit_flag);
        }

        private void cl4_RBtn_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.cast_limit_flag = 4;
            if (MainWindow.cuO != null)
                MainWindow.cuO.get_cast_limit_flag(MainWindow.cast_limit_flag);
        }



        // Input adjust parameters are used to adjust the analog input values

        private void adjustValue105_Sld_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider s = sender as Slider;
            int vl = 0;

            // Range 0..64; a value of 0 is shown red and bold, and the text colour returns to
            // black for any other value.
            s.Maximum = 64;
            s.Minimum = 0;
            vl = (int)s.Value;

            /* Input Adjust Paramters
             * 
             * Force the input adjust parameter to one to avoid division by zero
             */
            
            input_val_fac = vl;
            if (this.adjustValue105TxtBx != null)
            {
                if (vl == 0)
                {
                    adjustValue105TxtBx.Foreground = new SolidColorBrush(Colors.Red);
                    adjustValue105TxtBx.FontWeight = FontWeights.Bold;
                    MainWindow.input_val_fac = 1;
                }
                else
                {
                    adjustValue105TxtBx.Foreground = new SolidColorBrush(Colors.Black);
                    adjustValue105TxtBx.FontWeight = FontWeights.Regular;
                }
            }
            // This final check runs whether or not the text box exists, so slider 0 stores 1 and
            // slider 12 stores 12 in MainWindow.input_val_fac.
            if (input_val_fac == 0)
                MainWindow.input_val_fac = 1;
            else
                MainWindow.input_val_fac = input_val_fac;

        }

        private void adjustValueResettoOne105Btn_Click(object sender, RoutedEventArgs e)
        {
            // Resets the stored factor and its text but leaves the slider where it is.
            MainWindow.input_val_fac = 1;
            adjustValue105TxtBx.Text = MainWindow.input_val_fac.ToString();

        }

        // Min Effective Values

        private void minAffValue_Sld_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            Slider s = sender as Slider;
            int vl = 0;

            // Range 0..100; the value is pushed to cuO when it exists, and the box turns lime at 0
            // and red at 100.
            s.Maximum = 100;
            s.Minimum = 0;
            vl = (int)s.Value;

            MainWindow.min_aff_val = vl;

            if (MainWindow.cuO != null)
                MainWindow.cuO.get_min_aff_val(MainWindow.min_aff_val);

            if (minAffValueTxtBx != null)
            {
                if (vl == 0)
                {
                    minAffValueTxtBx.Foreground = new SolidColorBrush(Colors.Lime);
                    minAffValueTxtBx.FontWeight = FontWeights.Bold;
                }
                else if (vl == 100)
                {
                    minAffValueTxtBx.Foreground = new SolidColorBrush(Colors.Red);
                    minAffValueTxtBx.FontWeight = FontWeights.Bold;
                }
                else
                {
                    minAffValueTxtBx.Foreground = new SolidColorBrush(Colors.Black);
                    minAffValueTxtBx.FontWeight = FontWeights.Regular;
                }
            }
            
        }

        private void IncShapeValues105_Sld_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            Slider s = sender as Slider;
            int vl = 0;

            // Range -10..10; the value is stored as is, and 0 is shown red and bold.
            s.Maximum = 10;
            s.Minimum = -10;
            vl = (int)s.Value;
            MainWindow.shapes_inc_value = vl;
  
            if (vl == 0)
            {
                IncShapeValues105TxtBx.Foreground = new SolidColorBrush(Colors.Red);
                IncShapeValues105TxtBx.FontWeight = FontWeights.Bold;
            }
            else
            {
                IncShapeValues105TxtBx.Foreground = new SolidColorBrush(Colors.Black);
                IncShapeValues105TxtBx.FontWeight = FontWeights.Regular;
            }
        }

        private void IncShapeValuesReset105Btn_Click(object sender, RoutedEventArgs e)
        {
            // Restores shapes_inc_value_org into the field and the text box without moving the
            // slider.
            MainWindow.shapes_inc_value = MainWindow.shapes_inc_value_org;
            IncShapeValues105TxtBx.Text = MainWindow.shapes_inc_value.ToString();
        }


        private void IncShapeValuesAdd105_Sld_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            Slider s = sender as Slider;

            // Range -3..3, stored as a float without rounding; the reset button below moves the
            // slider back to 1, which re-enters this handler.
            s.Minimum = -3;
            s.Maximum = 3;
            MainWindow.shapes_inc_value_fac = (float)s.Value;

        }

        private void IncShapeValuesAddReset105Btn_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.shapes_inc_value_fac = 1;
            IncShapeValuesAdd105_Sld.Value = MainWindow.shapes_inc_value_fac;
        }


        // Shape related settings
        private void audioIncludeChBx_Checked(object sender, RoutedEventArgs e)
        {
            // Checking and unchecking write straight to MainWindow.shape_audio_include_flag.
            MainWindow.shape_audio_include_flag = true;
        }

        private void audioIncludeChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.shape_audio_include_flag = false;
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            // The MainWindow code treats the user query app exit differently

            if (MainWindow.settings_saved_flag == false)
            {
                // An unsaved state opens a modal choice dialog, and the window closes only if
                // choiceDialogWindow.ok_flag is 0 once the dialog returns; any other value keeps
                // the window open.
                choiceDialogWindow cDW = new choiceDialogWindow();
                cDW.label1.Visibility = Visibility.Visible;
                cDW.label1.Foreground = Brushes.OrangeRed;
                cDW.msgLabel.Content = "Values have not been saved.\r\n\n" +
                    "Exit anyway?";

                cDW.ShowDialog();

                if (choiceDialogWindow.ok_flag == 0)
                {
                    // ok_flag is static, so it is written back to 0 before closing.
                    choiceDialogWindow.ok_flag = 0;
                    Close();
                    return;
                }
            }
            else
            {
                Close();
            }

        }
    }
}
