using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Forms;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for settingsWindow.xaml
    /// </summary>
    public partial class settingsWindow : Window
    {

        //--------------------
        private void chromAbb105Btn_Click(object sender, RoutedEventArgs e)
        {
            // Restores the value kept in chrom_abb_value105_org, pushes it to MainWindow.nsh when
            // that exists, and shows it in the text box; the chromAbb105_Sld slider is not moved
            // here, only the text.
            MainWindow.chrom_abb_value105 = MainWindow.chrom_abb_value105_org;
            if (MainWindow.nsh != null) MainWindow.nsh.get_chrom_abb_value105(MainWindow.chrom_abb_value105);
            chromAbb105TxtBx.Text = MainWindow.chrom_abb_value105.ToString();
        }

        //--------------------
        private void saveTexture105Btn_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();

            //start the File Dialog in the same folder as the previously saved texture details file
            if (File.Exists(MainWindow.file_path_name_texture))
            {
                //read the previous file save to extract the file path
                using (BinaryReader Reader = new BinaryReader(File.Open(MainWindow.file_path_name_texture, FileMode.Open)))
                {
                    MainWindow.file_path_texture = Reader.ReadString();
                }
                // Only a non-empty stored path sets InitialDirectory, to the folder part of that
                // path, so a path such as folder\name.gftex makes the dialog open in folder.
                if (MainWindow.file_path_texture.Length > 0)
                {
                    dialog.InitialDirectory = System.IO.Path.GetDirectoryName(MainWindow.file_path_texture);
                }
            }

            // OverwritePrompt asks before replacing an existing file, and RestoreDirectory makes
            // the dialog put the process's current directory back when it closes.
            dialog.OverwritePrompt = true;
            dialog.Filter = "Texture details files *.gftex|*.gftex";
            dialog.Title = "Save texture details";
            dialog.RestoreDirectory = true;
            // The result of ShowDialog is not checked; a cancelled dialog leaves FileName as an
            // empty string, which the two checks below use to skip both writes.
            dialog.ShowDialog();
            // MainWindow.file_name_texture holds the full chosen path here; a successful load
            // later replaces it with just the file name.
            MainWindow.file_name_texture = dialog.FileName;

            //save this filename to read when this Dialog comes up the next time - to start it in this folder
            if (MainWindow.file_name_texture != "")
            {
                // FileMode.Create truncates any earlier content, so the remembered-path file holds
                // only the latest chosen name.
                using (BinaryWriter Writer = new BinaryWriter(File.Open(MainWindow.file_path_name_texture, FileMode.Create)))
                {
                    Writer.Write(MainWindow.file_name_texture);
                }
            }

            if (MainWindow.file_name_texture != "")
            {
                // The live values are first copied into the staging fields, so after a save the
                // staged set matches what was written and an activate without a load would reapply
                // these same values.
                MainWindow.rfri105_file = MainWindow.rfri1051;
                MainWindow.chrom_abb_flag1051 = MainWindow.chrom_abb_flag105;
                MainWindow.chrom_abb_value1051 = MainWindow.chrom_abb_value105;
                MainWindow.texture_choice_flag1051 = MainWindow.texture_choice_flag105;
                MainWindow.texture_choice_flag105_add1 = MainWindow.texture_choice_flag105_add;
                using (BinaryWriter Writer = new BinaryWriter(File.Open(MainWindow.file_name_texture, FileMode.Create)))
                {
                    // The record is a header string, rfri105 as a double, chrom_abb_flag1051, the
                    // chrom_abb value as a double, texture_choice_flag1051,
                    // texture_choice_flag105_file and texture_choice_flag105_add1;
                    // loadTexture105Btn_Click reads them back as string, double and Int32 values
                    // in this order, so types and order here must change together with it.
                    Writer.Write(MainWindow.file_header_texture);
                    Writer.Write((double)MainWindow.rfri105_file);
                    Writer.Write(MainWindow.chrom_abb_flag1051);
                    Writer.Write((double)MainWindow.chrom_abb_value1051);
                    Writer.Write(MainWindow.texture_choice_flag1051);
                    // texture_choice_flag105_file is written directly rather than through a
                    // staging copy like its neighbours.
                    Writer.Write(MainWindow.texture_choice_flag105_file);
                    Writer.Write(MainWindow.texture_choice_flag105_add1);
                }
            }

        }

        //--------------------
        private void loadTexture105Btn_Click(object sender, RoutedEventArgs e)
        {
            // Starts true and is cleared by either error path; it decides which text the label
            // shows at the end.
            bool is_file_ok = true;

            // The starting folder comes from the remembered-path file, read the same way as in
            // saveTexture105Btn_Click.
            OpenFileDialog dialog = new OpenFileDialog();

            //start the File Dialog in the same folder as the previously saved texture details file
            if (File.Exists(MainWindow.file_path_name_texture))
            {
                //read the previous file save to extract the file path
                using (BinaryReader Reader = new BinaryReader(File.Open(MainWindow.file_path_name_texture, FileMode.Open)))
                {
                    MainWindow.file_path_texture = Reader.ReadString();
                }
                if (MainWindow.file_path_texture.Length > 0)
                {
                    dialog.InitialDirectory = System.IO.Path.GetDirectoryName(MainWindow.file_path_texture);
                }
            }

            dialog.Filter = "Texture details files *.gftex|*.gftex";
            dialog.Title = "Load texture details";
            dialog.RestoreDirectory = true;
            // A cancelled dialog leaves FileName empty, which skips both the remembered-path
            // update and the read.
            dialog.ShowDialog();
            MainWindow.file_name_texture = dialog.FileName;

            //save this filename to read when this Dialog comes up the next time - to start it in this folder
            if (MainWindow.file_name_texture != "")
            {
                // The chosen path is stored before the file is opened or checked, so even a file
                // rejected below becomes the next starting folder.
                using (BinaryWriter Writer = new BinaryWriter(File.Open(MainWindow.file_path_name_texture, FileMode.Create)))
                {
                    Writer.Write(MainWindow.file_name_texture);
                }
            }

            if (MainWindow.file_name_texture != "")
            {
                // Everything read goes into the staging fields only; nothing live changes until
                // activateTexture105Btn_Click runs.
                using (BinaryReader Reader = new BinaryReader(File.Open(MainWindow.file_name_texture, FileMode.Open)))
                {
                    string Header;
                    // A file too short to hold a length-prefixed string makes ReadString throw;
                    // the empty header then fails the comparison and takes the incorrect-file
                    // branch.
                    try { Header = Reader.ReadString(); } catch { Header = ""; }
                    if (Header == MainWindow.file_header_texture)
                    {
                        try
                        {
                            // Fields are assigned one by one, so if a read fails partway, the
                            // values read before the failure stay in the staging fields while the
                            // catch reports the error.
                            MainWindow.rfri105_file = (float)Reader.ReadDouble();
                            MainWindow.chrom_abb_flag1051 = Reader.ReadInt32();
                            MainWindow.chrom_abb_value1051 = (float)Reader.ReadDouble();
                            MainWindow.texture_choice_flag1051 = Reader.ReadInt32();
                            MainWindow.texture_choice_flag105_file = Reader.ReadInt32();
                            MainWindow.texture_choice_flag105_add1 = Reader.ReadInt32();
                            // The value just read is also kept in
                            // texture_choice_flag105_file_read, which activateTexture105Btn_Click
                            // copies back into texture_choice_flag105_file.
                            MainWindow.texture_choice_flag105_file_read = MainWindow.texture_choice_flag105_file;
                        }
                        catch
                        {
                            // The error window is modal, so the handler waits for it to close
                            // before marking the file as failed.
                            errorDialogWindow errorWindow = new errorDialogWindow();
                            errorWindow.msgLabel.Text = "Error in file.\r\nPlease choose another.";
                            errorWindow.ShowDialog();
                            is_file_ok = false;
                        }

                    }
                    else
                    {
                        // A header that differs from MainWindow.file_header_texture rejects the
                        // file before any field is read, so no staging value changes on this path.
                        errorDialogWindow errorWindow = new errorDialogWindow();
                        errorWindow.msgLabel.Text = "Incorrect file.\r\nPlease choose another.";
                        errorWindow.ShowDialog();
                        is_file_ok = false;
                    }

                    if (is_file_ok)
                    {
                        // On success MainWindow.file_name_texture is replaced by the bare file
                        // name, e.g. scene.gftex from folder\scene.gftex, which is what the label
                        // shows; the full path was already stored for the next dialog.
                        MainWindow.file_name_texture = System.IO.Path.GetFileName(dialog.FileName);
                        textDetFiles.Content = MainWindow.file_name_texture;
                    }
                    else
                    {
                        // On either failure the label says no file is loaded, though staging
                        // values read before a failed field read remain set.
                        textDetFiles.Content = "No file loaded";
                    }
                }
            }
        }

        //--------------------
        private void activateTexture105Btn_Click(object sender, RoutedEventArgs e)
        {
            // Takes the staged specular value and sends it to MainWindow.nsh as both rfri105 and
            // roughness105_add; each nsh call in this method is skipped when nsh is null, while
            // the MainWindow fields and controls are still updated.
            MainWindow.rfri105 = MainWindow.rfri105_file;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_rfri105(MainWindow.rfri105);
            }

            MainWindow.roughness105_add = MainWindow.rfri105;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_roughness105_add(MainWindow.roughness105_add);
            }
            // The slider coerces the assigned value into its own range, so the text box here shows
            // the slider's value; the last two statements of the method rewrite the text with the
            // raw staged value.
            specularValues105_Sld.Value = MainWindow.rfri105;
            specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();

            // The staged texture choice becomes the live one and is also copied into the _actual
            // and _cur fields, so all three agree after activation.
            MainWindow.texture_choice_flag105 = MainWindow.texture_choice_flag1051;
            MainWindow.texture_choice_flag105_actual = MainWindow.texture_choice_flag105;
            MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
            MainWindow.texture_choice_flag105_file = MainWindow.texture_choice_flag105_file_read;
            // Maps the stored choice to a radio button: 0 to t0, 3 to t2, 4 to t4, 13 to t5, 7 to
            // t7 and 11 to t11; any other value leaves the radio buttons as they are.
            if (MainWindow.texture_choice_flag105_file == 0)
            {
                t0_105RBtn.IsChecked = true;
            }
            else if (MainWindow.texture_choice_flag105_file == 3)
            {
                t2_105RBtn.IsChecked = true;
            }
            else if (MainWindow.texture_choice_flag105_file == 4)
            {
                t4_105RBtn.IsChecked = true;
            }
            else if (MainWindow.texture_choice_flag105_file == 13)
            {
                t5_105RBtn.IsChecked = true;
            }
            else if (MainWindow.texture_choice_flag105_file == 7)
            {
                t7_105RBtn.IsChecked = true;
            }
            else if (MainWindow.texture_choice_flag105_file == 11)
            {
                t11_105RBtn.IsChecked = true;
            }

            if (MainWindow.nsh != null)
            {
                // The file's choice is sent first; the branch below then sends a second value, so
                // the last value nsh receives is either 6 or texture_choice_flag105.
                MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105_file);
            }
            MainWindow.texture_choice_flag105_add = MainWindow.texture_choice_flag105_add1;
            // An add value of 6 overrides the live texture choice with 6 and ticks the enhance
            // box; any other value keeps the staged choice and clears the box. For example, staged
            // choice 4 with add 6 ends with texture_choice_flag105 = 6 while
            // texture_choice_flag105_file stays 4.
            if (MainWindow.texture_choice_flag105_add == 6)
            {
                MainWindow.texture_choice_flag105 = 6;
                if (MainWindow.nsh != null)
                {
                    MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
                }
                texEnhance105ChBx.IsChecked = true;
            }
            else
            {
                if (MainWindow.nsh != null)
                {
                    MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
                }
                texEnhance105ChBx.IsChecked = false;
            }

            MainWindow.chrom_abb_flag105 = MainWindow.chrom_abb_flag1051;
            // Only a flag of exactly 1 ticks the chromAbb105 box; 0 or any other value clears it.
            if (MainWindow.chrom_abb_flag105 == 1)
            {
                chromAbb105ChBx.IsChecked = true;
            }
            else
            {
                chromAbb105ChBx.IsChecked = false;
            }
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_chrom_abb_flag105(MainWindow.chrom_abb_flag105);
            }
            //--------------------
            MainWindow.chrom_abb_value105 = MainWindow.chrom_abb_value1051;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_chrom_abb_value105(MainWindow.chrom_abb_value105);
            }
            // Slider and text box both show the staged value; the slider may coerce it into its
            // range while the text keeps it as stored.
            chromAbb105_Sld.Value = MainWindow.chrom_abb_value105;
            chromAbb105TxtBx.Text = MainWindow.chrom_abb_value105.ToString();

            // The specular slider and text are set once more from rfri105_file, so the text ends
            // as the raw staged value rather than the slider value written earlier.
            specularValues105_Sld.Value = MainWindow.rfri105_file;
            specularValues105TxtBx.Text = MainWindow.rfri105_file.ToString();
        }

        //--------------------
        private void keepRatioRBtn_Checked(object sender, RoutedEventArgs e)
        {
            // Derives the connection count from the inner grid: for n_rows 12 and connectivity 5,
            // (12-2)*(12-2) = 100, divided by 100 and times 5 gives 5, which is then raised to
            // MainWindow.min_num_connections if lower. The (int) cast truncates, so 5.9 would
            // become 5.
            num_connections = (int)((float)(n_rows - 2) * (n_rows - 2) / 100.0f * connectivity);
            if (num_connections < MainWindow.min_num_connections) num_connections = MainWindow.min_num_connections;
            textBox3.Text = num_connections.ToString();
            acceptButton.IsEnabled = true;
            // In keep-ratio mode the count is derived, so its box and the set-minimum button are
            // disabled; changeAnyRBtn_Checked enables them again.
            textBox3.IsEnabled = false;
            MainWindow.keep_ratio_flag = 1;
            setMinNumConnBtn.IsEnabled = false;
        }

        //--------------------
        private void changeAnyRBtn_Checked(object sender, RoutedEventArgs e)
        {
            // Switching to free entry only unlocks the controls and clears keep_ratio_flag; the
            // current num_connections and textBox3 value are kept as they are.
            textBox3.IsEnabled = true;
            MainWindow.keep_ratio_flag = 0;
            setMinNumConnBtn.IsEnabled = true;
        }

        //---------------
        private void matSectChBx_Checked(object sender, RoutedEventArgs e)
        {
            // Only the MainWindow flag is set; no other state changes here.
            MainWindow.matrix_sectioned_flag = 1;
        }

        //---------------
        private void matSectChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.matrix_sectioned_flag = 0;
        }

        //--------------------
        private void resetConnChBx_Checked(object sender, RoutedEventArgs e)
        {
            // The flag is changed and forwarded only when MainWindow.cuO exists; with cuO null,
            // ticking the box leaves reset_conn_flag at its earlier value.
            if (MainWindow.cuO != null)
            {
                MainWindow.reset_conn_flag = 1;
                MainWindow.cuO.get_reset_conn_flag(MainWindow.reset_conn_flag);
            }
        }

        //--------------------
        private void resetConnChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            if (MainWindow.cuO != null)
            {
                MainWindow.reset_conn_flag = 0;
                MainWindow.cuO.get_reset_conn_flag(MainWindow.reset_conn_flag);
            }
        }

        //-----------------
        private void pushAffChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.push_affinity_flag = 1;
        }

        //-----------------
        private void pushAffChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.push_affinity_flag = 0;
        }


        //-----------------
        private void affinityValCopyChBx_Checked(object sender, RoutedEventArgs e)
        {

            // Ticking the copy box selects the second window-affinity radio button and unticking
            // selects the first, so the box decides which of the two is selected.
            AIEngDisplayradioSetWinAffBtn2.IsChecked = true;
        }

        //-----------------
        private void affinityValCopyChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            AIEngDisplayradioSetWinAffBtn1.IsChecked = true;
        }

        //--------------------
        private void setMinMatBtn_Click(object sender, RoutedEventArgs e)
        {
            // Resets the matrix to MainWindow.min_num_matrix_nodes and reruns the same
            // derived-value updates as textBox1's handlers, without the byte-limit check or the
            // snap to a perfect square: with a minimum of 150, n_rows and n_cols become 12 but the
            // box still shows 150.
            long new_total = 0;
            num_matrix_nodes = MainWindow.min_num_matrix_nodes;
            textBox1.Text = num_matrix_nodes.ToString();
            n_rows = (int)Math.Floor(Math.Sqrt(num_matrix_nodes));
            n_cols = n_rows;

            new_total = calc_new_total(n_rows, e_rows, num_connections, node_size, short_size);
            // perc_calc and the colour in rgb_arr are refreshed only when both totals are
            // positive; otherwise the label reuses the previous percentage and colour.
            if (total_bytes > 0)
            {
                if (new_total > 0)
                {
                    rgb_calc(rgb_arr, calc_percent(new_total, total_bytes));
                    perc_calc = calc_percent(new_total, total_bytes);
                }
            }
            // Percentages under 1 show as "< 1" rather than as 0.
            if (perc_calc < 1)
            {
                percLabel_txt.Content = "< 1";
            }
            else
            {
                percLabel_txt.Content = perc_calc.ToString();
            }
            // The label colour comes from rgb_arr, which rgb_calc fills from the same percentage.
            percLabel_txt.Foreground = new SolidColorBrush(Color.FromArgb(255, rgb_arr[0], rgb_arr[1], rgb_arr[2]));

            // In keep-ratio mode the connection count follows the new grid size, using the same
            // formula as keepRatioRBtn_Checked.
            if (MainWindow.keep_ratio_flag == 1)
            {
                //calculate the percentage of inner matrix nodes used for connections
                num_connections = (int)((float)(n_rows - 2) * (n_rows - 2) / 100.0f * connectivity);
                if (num_connections < MainWindow.min_num_connections) num_connections = MainWindow.min_num_connections;
                textBox3.Text = num_connections.ToString();
            }

            //update node region params
            inner_matrix_size = ((n_rows - 2) * (n_cols - 2));
            // inner_matrix_size is (n_rows-2)*(n_cols-2) and output_region_size is n_rows + n_cols
            // - 2: for a 12 by 12 grid these are 100 and 22.
            output_region_size = n_rows + (n_cols - 2);

            // Each input region is a percentage of the inner matrix, kept as a double and shown
            // rounded: 100 inner nodes at 15 percent gives 15.
            input_region1_size_tmp = (double)inner_matrix_size / 100.0 * cur_ir1_perc;
            textBox4.Text = cur_ir1_perc.ToString();
            label6_1_num.Content = input_region1_size_tmp.ToString("0");
            input_region2_size_tmp = (double)inner_matrix_size / 100.0 * (double)cur_ir2_perc;
            textBox5.Text = cur_ir2_perc.ToString();
            label6_2_num.Content = input_region2_size_tmp.ToString("0");
            input_region3_size_tmp = (double)inner_matrix_size / 100.0 * (double)cur_ir3_perc;
            textBox6.Text = cur_ir3_perc.ToString();
            label6_3_num.Content = input_region3_size_tmp.ToString("0");

            // If an output region falls below its required minimum, its percentage is raised to
            // the smallest whole percent that meets it: with 22 output nodes and
            // min_num_shape_params 5, 5 / 0.22 = 22.7 rounds up to 23 percent, giving 5.06, shown
            // as 5.
            output_region1_size_tmp = (double)output_region_size / 100.0 * (double)cur_or1_perc;
            if (output_region1_size_tmp < (double)MainWindow.min_num_shape_params)
            {
                cur_or1_perc = (int)Math.Ceiling((double)MainWindow.min_num_shape_params / ((double)output_region_size / 100.0));
                output_region1_size_tmp = (double)output_region_size / 100.0 * (double)cur_or1_perc;
            }
            textBox7.Text = cur_or1_perc.ToString();
            label7_3_num.Content = output_region1_size_tmp.ToString("0");
            output_region2_size_tmp = (double)output_region_size / 100.0 * (double)cur_or2_perc;
            if (output_region2_size_tmp < (double)MainWindow.min_num_audio_params)
            {
                cur_or2_perc = (int)Math.Ceiling((double)MainWindow.min_num_audio_params / ((double)output_region_size / 100.0));
                output_region2_size_tmp = (double)output_region_size / 100.0 * (double)cur_or2_perc;
            }
            textBox8.Text = cur_or2_perc.ToString();
            label7_2_num.Content = output_region2_size_tmp.ToString("0");

            // The provisional maximum offset is the smallest of the three input region sizes, each
            // truncated to int, minus 3: sizes 30.0, 20.5 and 10.9 give 10 - 3 = 7. Regions
            // smaller than 3 make it negative.
            matrix_node_offset_max_prov = MainWindow.get_min_3((int)input_region1_size_tmp, (int)input_region2_size_tmp, (int)input_region3_size_tmp) - 3;
            label11_3.Content = "Max prov: " + matrix_node_offset_max_prov.ToString();
        }

        //--------------------
        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Marks a pending edit; textBox1_LostFocus and textBox1_KeyDown only recompute when
            // this is set, and clear it afterwards.
            textChanged = true;
        }

        //////////////////////
        /// <summary>
        /// //textbox1 loses focus - process the input
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_LostFocus(object sender, RoutedEventArgs e)
        {
            long new_total = 0;

            // The handler does nothing unless these text boxes and MainWindow.seW are all
            // non-null.
            if (this.textBox1 != null && this.textBox9 != null && this.textBox3 != null && this.textBox10 != null && this.textBox12 != null && MainWindow.seW != null)
            {
                if (textChanged == true)
                {
                    // Any edit processed here clears ok.
                    if (ok == true) ok = false;

                    bool result = false;

                    //grey out restted values untill recalculated with the current variables
                    textBox3.IsEnabled = false;
                    // Dependent boxes and the accept button are disabled while values are
                    // recalculated; the block at the end of the handler enables them again
                    // according to the mode.
                    textBox9.IsEnabled = false;
                    textBox10.IsEnabled = false;
                    textBox12.IsEnabled = false;

                    acceptButton.IsEnabled = false;

                    // settings_saved_flag is set true at the start and becomes false only once the
                    // text parses as an int, whether or not the value is then accepted.
                    MainWindow.settings_saved_flag = true;
                    label3_4.Visibility = Visibility.Hidden;
                    label3_5.Visibility = Visibility.Hidden;

                    // once_flag is set on the first processed edit and never cleared here, so
                    // after that even re-entering the value already in MainWindow.num_matrix_nodes
                    // is processed again.
                    if (textBox1.Text != MainWindow.num_matrix_nodes.ToString() || once_flag == 1)
                    {
                        once_flag = 1;
                        result = int.TryParse(textBox1.Text, out num);
                        if (result)
                        {
                            num_matrix_nodes = num;
                            // Values below the minimum are refused and the box reverts to
                            // MainWindow.num_matrix_nodes; a parse failure reverts the same way.
                            if (num_matrix_nodes >= MainWindow.min_num_matrix_nodes)
                            {
                                // The grid is the largest square that fits: 150 gives floor(sqrt
                                // 150) = 12 rows and 12 columns.
                                n_rows = (int)Math.Floor(Math.Sqrt(num_matrix_nodes));
                                n_cols = n_rows;
                                new_total = calc_new_total(n_rows, e_rows, num_connections, node_size, short_size);
                                // If the estimated byte total for the new grid exceeds
                                // total_bytes, the entry is refused and num_matrix_nodes, n_rows
                                // and n_cols go back to the MainWindow values.
                                if (new_total <= total_bytes)
                                {
                                    // An accepted count is snapped down to the square, so 150 is
                                    // shown as 144.
                                    num_matrix_nodes = n_rows * n_rows;
                                    textBox1.Text = num_matrix_nodes.ToString();
                                    acceptButton.IsEnabled = true;

                                    if (total_bytes > 0)
                                    {
                                        if (new_total > 0)
                                        {
                                            rgb_calc(rgb_arr, calc_percent(new_total, total_bytes));
                                            perc_calc = calc_percent(new_total, total_bytes);
                                        }
                                    }
                                    if (perc_calc < 1)
                                    {
                                        percLabel_txt.Content = "< 1";
                                    }
                                    else
                                    {
                                        percLabel_txt.Content = perc_calc.ToString();
                                    }
                                    percLabel_txt.Foreground = new SolidColorBrush(Color.FromArgb(255, rgb_arr[0], rgb_arr[1], rgb_arr[2]));
                                    textBox1.IsEnabled = true;

                                    //calculate the input and output sizes
                                    inner_matrix_size = ((n_rows - 2) * (n_cols - 2));
                                    output_region_size = n_rows + (n_cols - 2);

                                    input_region1_size_tmp = (double)inner_matrix_size / 100.0 * cur_ir1_perc;
                                    textBox4.Text = cur_ir1_perc.ToString();
                                    label6_1_num.Content = input_region1_size_tmp.ToString("0");
                                    input_region2_size_tmp = (double)inner_matrix_size / 100.0 * (double)cur_ir2_perc;
                                    textBox5.Text = cur_ir2_perc.ToString();
                                    label6_2_num.Content = input_region2_size_tmp.ToString("0");
                                    input_region3_size_tmp = (double)inner_matrix_size / 100.0 * (double)cur_ir3_perc;
                                    textBox6.Text = cur_ir3_perc.ToString();
                                    label6_3_num.Content = input_region3_size_tmp.ToString("0");

                                    output_region1_size_tmp = (double)output_region_size / 100.0 * (double)cur_or1_perc;
                                    if (output_region1_size_tmp < (double)MainWindow.min_num_shape_params)
                                    {
                                        cur_or1_perc = (int)Math.Ceiling((double)MainWindow.min_num_shape_params / ((double)output_region_size / 100.0));
                                        output_region1_size_tmp = (double)output_region_size / 100.0 * (double)cur_or1_perc;
                                    }
                                    textBox7.Text = cur_or1_perc.ToString();
                                    label7_3_num.Content = output_region1_size_tmp.ToString("0");
                                    output_region2_size_tmp = (double)output_region_size / 100.0 * (double)cur_or2_perc;
                                    if (output_region2_size_tmp < (double)MainWindow.min_num_audio_params)
                                    {
                                        cur_or2_perc = (int)Math.Ceiling((double)MainWindow.min_num_audio_params / ((double)output_region_size / 100.0));
                                        output_region2_size_tmp = (double)output_region_size / 100.0 * (double)cur_or2_perc;
                                    }
                                    textBox8.Text = cur_or2_perc.ToString();
                                    label7_2_num.Content = output_region2_size_tmp.ToString("0");

                                    //calculate the new max matrix_node_offset value before proceeding
                                    matrix_node_offset_max_prov = MainWindow.get_min_3((int)input_region1_size_tmp, (int)input_region2_size_tmp, (int)input_region3_size_tmp) - 3;
                                    // textBox11 is refreshed with the current matrix_node_offset,
                                    // which is not changed itself; label11_6 is shown only if that
                                    // offset now exceeds the provisional maximum.
                                    textBox11.Text = matrix_node_offset.ToString();
                                    label11_3.Content = "Max prov: " + matrix_node_offset_max_prov.ToString();
                                    //show the marker when matrix_node_offset is above the provisional max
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

                                    // Keep-ratio mode recalculates the connection count for the
                                    // new grid and copies conn_depth_max from MainWindow; free
                                    // mode leaves num_connections unchanged and unlocks its box.
                                    if (MainWindow.keep_ratio_flag == 1)
                                    {
                                        textBox3.IsEnabled = false;
                                        //calculate the percentage of inner matrix nodes used for connections
                                        num_connections = (int)((float)(n_rows - 2) * (n_rows - 2) / 100.0f * connectivity);
                                        if (num_connections < MainWindow.min_num_connections) num_connections = MainWindow.min_num_connections;
                                        textBox3.Text = num_connections.ToString();
                                        conn_depth_max = MainWindow.conn_depth_max;
                                        label10_3.Content = "Max: " + MainWindow.conn_depth_max.ToString();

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
                                }
                                else
                                {
                                    num_matrix_nodes = MainWindow.num_matrix_nodes; n_rows = MainWindow.n_rows; n_cols = MainWindow.n_cols;
                                    textBox1.Text = MainWindow.num_matrix_nodes.ToString();
                                }
                            }
                            else
                            {
                                num_matrix_nodes = MainWindow.num_matrix_nodes;
                                textBox1.Text = MainWindow.num_matrix_nodes.ToString();
                            }

                            MainWindow.settings_saved_flag = false;
                        }
                        else
                        {
                            textBox1.Text = MainWindow.num_matrix_nodes.ToString();
                        }
                    }

                    //any values which can be brightened, check for brightening here
                    if (MainWindow.keep_ratio_flag == 1)
                    {
                        // This final enable step runs whether the edit was accepted, refused or
                        // unchanged, so the boxes disabled above are restored for the current mode
                        // and the accept button is enabled even after a revert.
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
                // Cleared after the Text assignments above, which can raise TextChanged again, so
                // the next loss of focus only recalculates after a fresh edit.
                textChanged = false;
            }
        }

        //////////////////////
        /// <summary>
        /// //textbox1 - process the input if the return key is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Same processing as textBox1_LostFocus, triggered by the Return key instead of losing
            // focus; that handler's steps and examples apply here unchanged.
            long new_total = 0;

            if (this.textBox1 != null && this.textBox9 != null && this.textBox3 != null && this.textBox10 != null && this.textBox12 != null && MainWindow.seW != null)
            {
                // Both a registered edit and the Return key are needed to recalculate.
                if (textChanged == true && e.Key == Key.Return)
                {
                    if (ok == true) ok = false;

                    //textbox return key was pressed - process the input data
                    bool result = false;

                    //grey out restted values untill recalculated with the current variables
                    textBox3.IsEnabled = false;
                    textBox9.IsEnabled = false;
                    textBox10.IsEnabled = false;
                    textBox12.IsEnabled = false;

                    acceptButton.IsEnabled = false;

                    MainWindow.settings_saved_flag = true;
                    label3_4.Visibility = Visibility.Hidden;
                    label3_5.Visibility = Visibility.Hidden;

                    // Same once_flag rule as in textBox1_LostFocus: after the first processed
                    // edit, an unchanged value is processed too.
                    if (textBox1.Text != MainWindow.num_matrix_nodes.ToString() || once_flag == 1)
                    {
                        once_flag = 1;
                        result = int.TryParse(textBox1.Text, out num);
                        if (result)
                        {
                            num_matrix_nodes = num;
                            if (num_matrix_nodes >= MainWindow.min_num_matrix_nodes)
                            {
                                n_rows = (int)Math.Floor(Math.Sqrt(num_matrix_nodes));
                                n_cols = n_rows;
                                new_total = calc_new_total(n_rows, e_rows, num_connections, node_size, short_size);
                                // A grid whose byte estimate exceeds total_bytes is refused and
                                // the previous MainWindow values are restored.
                                if (new_total <= total_bytes)
                                {
                                    num_matrix_nodes = n_rows * n_rows;
                                    textBox1.Text = num_matrix_nodes.ToString();
                                    acceptButton.IsEnabled = true;

                                    if (total_bytes > 0)
                                    {
                                        if (new_total > 0)
                                        {
                                            rgb_calc(rgb_arr, calc_percent(new_total, total_bytes));
                                            perc_calc = calc_percent(new_total, total_bytes);
                                        }
                                    }
                                    if (perc_calc < 1)
                                    {
                                        percLabel_txt.Content = "< 1";
                                    }
                                    else
                                    {
                                        percLabel_txt.Content = perc_calc.ToString();
                                    }
                                    percLabel_txt.Foreground = new SolidColorBrush(Color.FromArgb(255, rgb_arr[0], rgb_arr[1], rgb_arr[2]));
                                    textBox1.IsEnabled = true;

                                    //calculate the input and output sizes
                                    inner_matrix_size = ((n_rows - 2) * (n_cols - 2));
                                    output_region_size = n_rows + (n_cols - 2);

                                    input_region1_size_tmp = (double)inner_matrix_size / 100.0 * cur_ir1_perc;
                                    textBox4.Text = cur_ir1_perc.ToString();
                                    label6_1_num.Content = input_region1_size_tmp.ToString("0");
                                    input_region2_size_tmp = (double)inner_matrix_size / 100.0 * (double)cur_ir2_perc;
                                    textBox5.Text = cur_ir2_perc.ToString();
                                    label6_2_num.Content = input_region2_size_tmp.ToString("0");
                                    input_region3_size_tmp = (double)inner_matrix_size / 100.0 * (double)cur_ir3_perc;
                                    textBox6.Text = cur_ir3_perc.ToString();
                                    label6_3_num.Content = input_region3_size_tmp.ToString("0");

                                    output_region1_size_tmp = (double)output_region_size / 100.0 * (double)cur_or1_perc;
                                    if (output_region1_size_tmp < (double)MainWindow.min_num_shape_params)
                                    {
                                        cur_or1_perc = (int)Math.Ceiling((double)MainWindow.min_num_shape_params / ((double)output_region_size / 100.0));
                                        output_region1_size_tmp = (double)output_region_size / 100.0 * (double)cur_or1_perc;
                                    }
                                    textBox7.Text = cur_or1_perc.ToString();
                                    label7_3_num.Content = output_region1_size_tmp.ToString("0");
                                    output_region2_size_tmp = (double)output_region_size / 100.0 * (double)cur_or2_perc;
                                    if (output_region2_size_tmp < (double)MainWindow.min_num_audio_params)
                                    {
                                        cur_or2_perc = (int)Math.Ceiling((double)MainWindow.min_num_audio_params / ((double)output_region_size / 100.0));
                                        output_region2_size_tmp = (double)output_region_size / 100.0 * (double)cur_or2_perc;
                                    }
                                    textBox8.Text = cur_or2_perc.ToString();
                                    label7_2_num.Content = output_region2_size_tmp.ToString("0");

                                    //calculate the new max matrix_node_offset value before proceeding
                                    matrix_node_offset_max_prov = MainWindow.get_min_3((int)input_region1_size_tmp, (int)input_region2_size_tmp, (int)input_region3_size_tmp) - 3;
                                    textBox11.Text = matrix_node_offset.ToString();
                                    label11_3.Content = "Max prov: " + matrix_node_offset_max_prov.ToString();
                                    //show the marker when matrix_node_offset is above the provisional max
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

                                    if (MainWindow.keep_ratio_flag == 1)
                                    {
                                        textBox3.IsEnabled = false;
                                        //calculate the percentage of inner matrix nodes used for connections
                                        num_connections = (int)((float)(n_rows - 2) * (n_rows - 2) / 100.0f * connectivity);
                                        if (num_connections < MainWindow.min_num_connections) num_connections = MainWindow.min_num_connections;
                                        textBox3.Text = num_connections.ToString();
                                        conn_depth_max = MainWindow.conn_depth_max;
                                        label10_3.Content = "Max: " + MainWindow.conn_depth_max.ToString();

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
                                }
                                else
                                {
                                    num_matrix_nodes = MainWindow.num_matrix_nodes; n_rows = MainWindow.n_rows; n_cols = MainWindow.n_cols;
                                    textBox1.Text = MainWindow.num_matrix_nodes.ToString();
                                }
                            }
                            else
                            {
                                num_matrix_nodes = MainWindow.num_matrix_nodes;
                                textBox1.Text = MainWindow.num_matrix_nodes.ToString();
                            }

                            MainWindow.settings_saved_flag = false;
                        }
                        else
                        {
                            textBox1.Text = MainWindow.num_matrix_nodes.ToString();
                        }
                    }

                    //any values which can be brightened, check for brightening here
                    if (MainWindow.keep_ratio_flag == 1)
                    {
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
                // This runs for any key once the guards pass, so a key other than Return also
                // clears the pending edit.
                textChanged = false;
            }
        }

        //--------------------
        private void setMinElMatBtn_Click(object sender, RoutedEventArgs e)
        {
            long new_total = 0;
            // Sets the second grid to MainWindow.min_e_rows * min_e_cols nodes and squares it
            // down: for 10 x 12 = 120 nodes, e_rows and e_cols become floor(sqrt 120) = 10.
            num_el_nodes = MainWindow.min_e_rows * MainWindow.min_e_cols;
            e_rows = (int)Math.Floor(Math.Sqrt(num_el_nodes));
            e_cols = e_rows;
            textBox9.Text = num_el_nodes.ToString();
            e_rows = (int)Math.Floor(Math.Sqrt(num_el_nodes));
            // Only when the estimate fits in total_bytes is the count snapped to e_rows squared
            // (120 becomes 100) and the percentage label refreshed; otherwise textBox9 keeps the
            // unsnapped count while e_rows and e_cols already hold the reduced size.
            new_total = calc_new_total(n_rows, e_rows, num_connections, node_size, short_size);
            if (new_total <= total_bytes)
            {
                num_el_nodes = e_rows * e_rows;
                textBox9.Text = num_el_nodes.ToString();
                acceptButton.IsEnabled = true;

                if (total_bytes > 0)
                {
                    if (new_total > 0)
                    {
                        rgb_calc(rgb_arr, calc_percent(new_total, total_bytes));
                        perc_calc = calc_percent(new_total, total_bytes);
                    }
                }
                if (perc_calc < 1)
                {
                    percLabel_txt.Content = "< 1";
                }
                else
                {
                    percLabel_txt.Content = perc_calc.ToString();
                }
                percLabel_txt.Foreground = new SolidColorBrush(Color.FromArgb(255, rgb_arr[0], rgb_arr[1], rgb_arr[2]));
            }
        }

        //--------------------
        private void textBox9_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Sets the same textChanged flag that textBox1's handlers test and clear.
            textChanged = true;
        }
    }
}
