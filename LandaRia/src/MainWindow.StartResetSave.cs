/*
 * Runs the main window's start, stop and reset control and its save button, all driven by shared
 * fields of the partial class. startButton_Click checks ai_start_flag to pick one of three
 * branches. A value of 0 starts or resumes the engine on a background thread, 1 stops it, and any
 * other value (2 from resetButton_Click) frees the node matrix, rebuilds it through cuO from the
 * org_ values and refills the settings window seW. Sizes, flags and counts reach cuO through its
 * get_ calls, and cuO's results come back through its retrieve_ calls. saveButton_Click passes a
 * chosen file name and file_header to cuO character by character, has cuO write the engine, then
 * records the name in file_path_name.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;
using System.Windows.Interop;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LandaRia
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Acts as start, stop and reset in one handler. The branch depends on ai_start_flag, and
        /// each branch sets that flag again so the next click takes the right path: start sets 1,
        /// stop sets 0, and reset sets 0.
        /// </summary>
        private void startButton_Click(object sender, RoutedEventArgs e)
        {
            // initialise_inout_arrays runs on every call, reset included; a result above 0 is an
            // error code.
            error_initarr_flag = initialise_inout_arrays();
            if (error_initarr_flag > 0)
            {
                // Array setup errors here are shown offset by 1004000, so a result of 3 shows as
                // 1004003. error_flag then returns to 1, and ai_start_flag 1 sends this same click
                // into the stop branch rather than the start branch, even when resetButton_Click
                // had set it to 2.
                error_flag = 1004000;
                error_flag = error_flag + error_initarr_flag;
                errorDialogWindow_summary(error_flag);
                error_flag = 1;
                ai_start_flag = 1;
            }

            if (ai_start_flag == 0)
            {
                WebCamCap.Stop();

                ik_audio_stop = false;

                playbRect.Fill = playbCanvsolidBrush;

                speakLbl.IsEnabled = false;

                do_speak_flag = true;

                // The engine starts only when cuO reports matrix_defined as 1; any other value
                // leads to the error dialog that asks for a reset or a settings change.
                matrix_defined = cuO.retrieve_matrix_defined();

                if (matrix_defined == 1)
                {
                    // While the engine runs, this button is the stop control, and reset, save and
                    // load are disabled, so none of those paths can be entered from the window
                    // until the engine stops.
                    startButton.Content = "Stop F5";

                    resetButton.IsEnabled = false;

                    saveButton.IsEnabled = false;

                    loadButton.IsEnabled = false;

                    settingsButton.IsEnabled = true;

                    videoOpsChBx.IsEnabled = true;

                    videoOpsChBx.IsChecked = false;
                    audioOpsChBx.IsChecked = false;

                    exit_flag = 0;

                    audio_on_flag = 0;
                    videoOnFlag = false;

                    pictureBox1.Image = null;
                    pictureBox1.Image = Properties.Resources.AlmenoFractal;
                    AIEngDisplayradioBtn1.IsChecked = true;
                    matrix_display_flag = 1;

                    // settings window fields:

                    if (seW != null)
                    {
                        // Settings that shape the matrix are locked for the run, while push
                        // affinity and video format stay editable; the direct record/play boxes
                        // are cleared as well as disabled.
                        seW.keepRatioRBtn.IsEnabled = false;
                        seW.changeAnyRBtn.IsEnabled = false;
                        seW.matSectChBx.IsEnabled = false;
                        seW.pushAffChBx.IsEnabled = true;
                        seW.textBox1.IsEnabled = false;
                        seW.textBox9.IsEnabled = false;
                        seW.textBox3.IsEnabled = false;
                        seW.textBox4.IsEnabled = false;
                        seW.textBox5.IsEnabled = false;
                        seW.textBox6.IsEnabled = false;
                        seW.textBox7.IsEnabled = false;
                        seW.textBox8.IsEnabled = false;
                        seW.textBox10.IsEnabled = false;
                        seW.textBox11.IsEnabled = false;
                        seW.textBox12.IsEnabled = false;
                        seW.nodeValueRange_Sld.IsEnabled = false;
                        seW.acceptButton.IsEnabled = false;
                        seW.resetButton.IsEnabled = false;
                        seW.videoformatCBx.IsEnabled = true;

                        seW.directRecPlayChBx.IsEnabled = false;
                        seW.directRecPlayChBx.IsChecked = false;

                        seW.directRecPlayPlusOutpChBx.IsEnabled = false;
                        seW.directRecPlayPlusOutpChBx.IsChecked = false;

                        seW.AIAudioChBx.IsChecked = false;
                    }


                    ik_audio_stop = true;
                    playbRect.Fill = playbCanvsolidBrush;

                    if (!started_ai_once_flag)
                    {
                        started_ai_once_flag = true;
                    }

                    // ai_start_flag 1 makes the next click take the stop branch. The cycle
                    // counters and exit_flag are cleared, and exit_flag 0 is handed to cuO, before
                    // the engine thread is created.
                    ai_start_flag = 1;
                    stop_flag_triggered = false;
                    random_on_flag = 0;
                    // random_on_flag 0 is forwarded only when nsh exists; the stop branch forwards
                    // 1 the same way.
                    if (nsh != null)
                    {
                        nsh.get_random_on_flag(random_on_flag);
                    }
                    aieng_cycle_error_flag = 0;
                    cycle_complete = 0;
                    exit_flag = 0;
                    cuO.get_exit_flag(exit_flag);
                    radioButton1.IsEnabled = false;
                    labelop2.Visibility = Visibility.Visible;
                    labelop2_1.Visibility = Visibility.Visible;
                    cycletimes_string = "";
                    labelop2_1.Content = "";
                    label9.Visibility = Visibility.Visible;
                    aiengCycleLabel.Visibility = Visibility.Visible;
                    aiengCycleNoLabel.Visibility = Visibility.Visible;
                    // The "#,##0" format groups thousands, so 1234567 shows as 1,234,567 with the
                    // current culture's separator.
                    aiengCycleNoLabel.Content = num_cycles_count.ToString("#,##0");
                    labelop1.Foreground = System.Windows.Media.Brushes.Green;
                    labelop1.Content = "Starting matrix ops ...";
                    labelop1.Visibility = Visibility.Visible;
                    // Pending Windows messages are pumped here so the status label update is
                    // processed before the engine thread is launched.
                    System.Windows.Forms.Application.DoEvents();

                    // Because the thread is marked as a background thread, a running engine thread
                    // does not keep the process alive once the foreground threads end.
                    Thread aiTh = new Thread(() => { run_ai_engine(); });
                    aiTh.IsBackground = true;
                    aiTh.Start();

                    // The stop branch spins until aiRunningFlag reads false, so the flag is raised
                    // only after the thread has started.
                    aiRunningFlag = true;

                    // The watcher runs on a thread-pool thread and busy-waits until exit_flag is
                    // nonzero or the engine thread has ended. Only exit_flag 1 restores the paused
                    // UI. If the thread ends with exit_flag still 0, or with another value, the
                    // watcher returns and leaves the controls as they are.
                    Action myUIChangeButtonClicked = delegate ()
                    {
                        while ((exit_flag == 0) && (aiTh.IsAlive)) ;

                        if (exit_flag == 1)
                        {
                            ai_start_flag = 0;
                            do_speak_flag = false;

                            // WPF controls belong to the UI thread, so the button and settings
                            // changes go through startButton.Dispatcher.Invoke. That call blocks
                            // the watcher until the changes are applied.
                            Action myUIChangeButtonEnable = delegate ()
                            {
                                startButton.Content = "Resume F5";
                                startButton.IsEnabled = true;

                                resetButton.IsEnabled = true;

                                saveButton.IsEnabled = true;

                                loadButton.IsEnabled = true;

                                settingsButton.IsEnabled = true;

                                graphBtn.IsEnabled = true;

                                graphBtn.Content = "Show audio graph";

                                ai_start_flag = 0;

                                if (seW != null)
                                {
                                    seW.keepRatioRBtn.IsEnabled = true;
                                    seW.changeAnyRBtn.IsEnabled = true;
                                    seW.matSectChBx.IsEnabled = true;
                                    seW.pushAffChBx.IsEnabled = true;
                                    seW.textBox1.IsEnabled = true;
                                    seW.textBox9.IsEnabled = true;
                                    // textBox3 is editable only when changeAnyRBtn is checked, and
                                    // textBox6 only when keyboard_on_flag is 1; textBox12 stays
                                    // disabled in every case.
                                    if (seW.changeAnyRBtn.IsChecked == true)
                                    {
                                        seW.textBox3.IsEnabled = true;
                                    }
                                    else
                                    {
                                        seW.textBox3.IsEnabled = false;
                                    }
                                    seW.textBox4.IsEnabled = true;
                                    seW.textBox5.IsEnabled = true;
                                    if (keyboard_on_flag == 1)
                                    {
                                        seW.textBox6.IsEnabled = true;
                                    }
                                    else
                                    {
                                        seW.textBox6.IsEnabled = false;
                                    }
                                    seW.textBox7.IsEnabled = true;
                                    seW.textBox8.IsEnabled = true;
                                    seW.textBox10.IsEnabled = true;
                                    seW.textBox11.IsEnabled = true;
                                    seW.textBox12.IsEnabled = false;
                                    seW.nodeValueRange_Sld.IsEnabled = true;
                                    seW.acceptButton.IsEnabled = true;
                                    seW.resetButton.IsEnabled = true;
                                    seW.videoformatCBx.IsEnabled = true;
                                }
                            };
                            startButton.Dispatcher.Invoke(myUIChangeButtonEnable);
                        }
                    };
                    // Task.Run returns at once, so the click handler finishes and the window keeps
                    // responding while the watcher waits on the engine.
                    Task.Run(myUIChangeButtonClicked);
                }
                else
                {
                    // Shown when cuO reports no defined matrix; nothing is started and
                    // ai_start_flag stays 0.
                    errorDialogWindow errorDialog = new errorDialogWindow();
                    errorDialog.msgLabel.Text = "Error:\r\nAI Engine not set up.\r\nTry Reset or Settings.";
                    errorDialog.ShowDialog();
                }
            }
            else if (ai_start_flag == 1)
            {
                // Stop branch. ai_start_flag goes to 0 first, so the next click resumes through
                // the start branch.
                ai_start_flag = 0;
                startButton.Content = "Resume F5";
                startButton.IsEnabled = true;

                resetButton.IsEnabled = true;

                saveButton.IsEnabled = true;

                loadButton.IsEnabled = true;

                settingsButton.IsEnabled = true;

                labelop1.Foreground = System.Windows.Media.Brushes.Red;
                labelop1.Visibility = Visibility.Visible;
                labelop1.Content = "Stopping matrix ops ...";

                radioButton1.IsEnabled = true;
                audio_on_flag = 0;
                videoOnFlag = false;

                // random_on_flag 1 is the value forwarded to nsh while stopped, the counterpart of
                // the 0 sent on start.
                random_on_flag = 1;
                if (nsh != null)
                {
                    nsh.get_random_on_flag(random_on_flag);
                }

                // Audio is wound down in this order: ikAudioInterrecplay.stop_flag is raised,
                // rec_flag is cleared and startRec is called, and Pause(200) runs before the
                // webcam source is closed.
                ikAudioInterrecplay.stop_flag = true;
                rec_flag = 0;
                ikAudioRecplay.startRec();
                Pause(200);

                WebCamCap.CloseVideoSource();

                videoOpsChBx.IsEnabled = false;
                videoOpsChBx.IsChecked = false;
                audioOpsChBx.IsChecked = false;

                if (seW != null)
                {
                    seW.directRecPlayChBx.IsEnabled = false;
                    seW.directRecPlayChBx.IsChecked = false;

                    seW.directRecPlayPlusOutpChBx.IsEnabled = false;
                    seW.directRecPlayPlusOutpChBx.IsChecked = false;

                    seW.AIAudioChBx.IsChecked = false;
                }

                // exit_flag is 0 only briefly here; it becomes 1 and is handed to cuO only after
                // stop_flag, so cuO is given the stop value before the exit value.
                exit_flag = 0;

                ik_audio_stop = false;

                do_speak_flag = false;

                pictureBox1.Image = null;
                pictureBox1.Image = Properties.Resources.AlmenoFractal;
                AIEngDisplayradioBtn1.IsChecked = true;
                matrix_display_flag = 1;

                labelop2_1.Visibility = Visibility.Visible;
                ikAudio_canceled = true;

                playbRect.Fill = playbCanvsolidBrush;

                // The sp player is stopped only when one exists.
                if (sp != null)
                {
                    sp.Stop();
                }

                stopButton_flag = 1;
                stop_flag_triggered = true;

                stop_flag = 1;
                cuO.get_stop_flag(stop_flag);

                // After stop_flag and exit_flag are handed to cuO, the handler spins on the UI
                // thread until aiRunningFlag reads false. No later step of this branch runs, and
                // the window handles no input, until then.
                exit_flag = 1;
                cuO.get_exit_flag(exit_flag);

                while (aiRunningFlag) ;

                // Re-enables the settings controls under the same rules the watcher uses: textBox3
                // follows changeAnyRBtn, textBox6 follows keyboard_on_flag, and textBox12 stays
                // disabled.
                if (seW != null)
                {
                    seW.keepRatioRBtn.IsEnabled = true;
                    seW.changeAnyRBtn.IsEnabled = true;
                    seW.matSectChBx.IsEnabled = true;
                    seW.pushAffChBx.IsEnabled = true;
                    seW.textBox1.IsEnabled = true;
                    seW.textBox9.IsEnabled = true;
                    if (seW.changeAnyRBtn.IsChecked == true)
                    {
                        seW.textBox3.IsEnabled = true;
                    }
                    else
                    {
                        seW.textBox3.IsEnabled = false;
                    }
                    seW.textBox4.IsEnabled = true;
                    seW.textBox5.IsEnabled = true;
                    if (keyboard_on_flag == 1)
                    {
                        seW.textBox6.IsEnabled = true;
                    }
                    else
                    {
                        seW.textBox6.IsEnabled = false;
                    }
                    seW.textBox7.IsEnabled = true;
                    seW.textBox8.IsEnabled = true;
                    seW.textBox10.IsEnabled = true;
                    seW.textBox11.IsEnabled = true;
                    seW.textBox12.IsEnabled = false;
                    seW.nodeValueRange_Sld.IsEnabled = true;
                    seW.acceptButton.IsEnabled = true;
                    seW.resetButton.IsEnabled = true;
                    seW.videoformatCBx.IsEnabled = true;
                }

                // Engine cycle errors above 1 are reported once after the stop, then cleared.
                // error_flag 1, the value every handler here leaves after reporting, is passed to
                // cuO.
                if (aieng_cycle_error_flag > 1)
                {
                    error_flag = aieng_cycle_error_flag;
                    errorDialogWindow_summary(error_flag);
                    aieng_cycle_error_flag = 0;
                    error_flag = 1;
                    cuO.get_error_flag(error_flag);
                    labelop1.Content = "";
                }
            }
            else
            {
                // Reset branch, reached when ai_start_flag is neither 0 nor 1, for example 2 from
                // resetButton_Click. The display is switched to matrix view before the
                // confirmation dialog opens.
                saveButton.IsEnabled = false;
                AIEngDisplayradioBtn1.IsChecked = true;
                matrix_display_flag = 1;

                resetDialogWindow resetDW = new resetDialogWindow();
                resetDW.msgLabel.Content = "Warning:\nAll memory will be wiped!";
                resetDW.ShowDialog();

                // ok_flag is read from the resetDialogWindow type after the modal dialog closes;
                // only 1 goes on to wipe and rebuild the matrix.
                if (resetDialogWindow.ok_flag == 1)
                {
                    startButton.Content = "Start F5";

                    num_cycles_count = 0;
                    aiengCycleNoLabel.Content = num_cycles_count.ToString("#,##0");

                    // The old matrix is freed with the current n_rows, n_cols and e_rows. This
                    // must happen before those fields are overwritten with the org_ values below,
                    // or the free call would get the new dimensions.
                    if (cuO != null)
                    {
                        cuO.free_node_matrix_dll(n_rows, n_cols, e_rows);
                    }

                    matrix_defined = 0;

                    n_rows = org_n_rows;
                    n_cols = org_n_cols;
                    // The count is (n_rows - 2) squared, so n_rows 10 gives 64, and both inner
                    // array lengths take that value.
                    num_innermatrix_nodes = (n_rows - 2) * (n_rows - 2);

                    innermatrix_array_length = num_innermatrix_nodes;
                    innermatrix_array_length_aff = num_innermatrix_nodes;

                    e_rows = org_e_rows;
                    e_cols = org_e_cols;
                    num_matrix_nodes = org_num_matrix_nodes;
                    num_el_nodes = org_num_el_nodes;

                    connectivity = org_connectivity;
                    num_connections = org_num_connections;
                    matrix_node_offset = matrix_node_offset_org;

                    repeat_factor = repeat_factor_org;
                    repeat_factor_input = repeat_factor_input_org;
                    repeat_factor_output = repeat_factor_output_org;
                    conn_depth = conn_depth_org;

                    high_num_end = high_num_end_org;
                    // param_range is derived from the restored high end, so it must follow the
                    // high_num_end assignment.
                    param_range = high_num_end - low_num_end;

                    ir1_perc = org_ir1_perc;
                    ir2_perc = org_ir2_perc;
                    ir3_perc = org_ir3_perc;

                    or1_perc = org_or1_perc;
                    or2_perc = org_or2_perc;

                    // The region selectors go back to 1, keep ratio and sectioning are turned on,
                    // and push affinity is turned off; the values are then handed to cuO when it
                    // exists.
                    input_region1 = 1;
                    input_region2 = 1;

                    output_region1 = 1;
                    output_region2 = 1;

                    keep_ratio_flag = 1;
                    matrix_sectioned_flag = 1;
                    push_affinity_flag = 0;

                    if (cuO != null)
                    {
                        cuO.get_input_region1(input_region1);
                        cuO.get_input_region2(input_region2);
                        cuO.get_output_region1(output_region1);
                        cuO.get_output_region2(output_region2);
                        cuO.get_keep_ratio_flag(keep_ratio_flag);
                        cuO.get_matrix_sectioned_flag(matrix_sectioned_flag);
                        cuO.get_push_affinity_flag(push_affinity_flag);
                    }

                    // Both region sizes are n_rows + (n_cols - 2), raised to their minimums. A 10
                    // by 10 matrix gives 18 unless the minimum is larger.
                    input_region_size = n_rows + (n_cols - 2);
                    if (input_region_size < min_input_region_size)
                    {
                        input_region_size = min_input_region_size;
                    }
                    output_region_size = n_rows + (n_cols - 2);
                    if (output_region_size < min_output_region_size)
                    {
                        output_region_size = min_output_region_size;
                    }
                    // Each part is the ceiling of its percentage of the region, so the parts can
                    // add up to more than the region. With a size of 18 and 33, 33 and 34 percent,
                    // the sizes are 6, 6 and 7, which sum to 19.
                    input_region1_size = (uint)Math.Ceiling(input_region_size / 100.0 * ir1_perc);
                    input_region2_size = (uint)Math.Ceiling(input_region_size / 100.0 * ir2_perc);
                    input_region3_size = (uint)Math.Ceiling(input_region_size / 100.0 * ir3_perc);

                    output_region1_size = (uint)Math.Ceiling(output_region_size / 100.0 * or1_perc);
                    output_region2_size = (uint)Math.Ceiling(output_region_size / 100.0 * or2_perc);
                    // Output region 3 is fixed at one node whatever the percentages are.
                    output_region3_size = 1;

                    // Buffer lengths copy the region sizes. bmp_out_array1 comes from output
                    // region 1, the audio buffers from region 2 on each side and the kb arrays
                    // from region 3. The regionnode length is n_rows * n_cols, for example 100 for
                    // 10 by 10.
                    bmp_out_array1_length = output_region1_size;
                    bmp_out_array1_length_aff = output_region1_size;
                    audio_in_buffer_length = input_region2_size;
                    audio_out_buffer_length = output_region2_size;
                    kb_in_array_length = input_region3_size;
                    kb_out_array_length = output_region3_size;
                    bmp_out_regionnode_array_length = (uint)(n_rows * n_cols);

                    // All sizes and settings are handed to cuO before create_node_matrix_dll,
                    // which itself receives only the dimensions, the connection count and the
                    // depth.
                    if (cuO != null)
                    {
                        cuO.get_bmp_array_size(input_region1_size);
                        cuO.get_bmp_array1_size(bmp_out_array1_length);
                        cuO.get_bmp_array1_size_aff(bmp_out_array1_length_aff);
                        cuO.get_audio_in_array_size(audio_in_buffer_length);
                        cuO.get_audio_out_array_size(audio_out_buffer_length);
                        cuO.get_input_region1_size(input_region1_size);
                        cuO.get_input_region2_size(input_region2_size);
                        cuO.get_input_region3_size(input_region3_size);
                        cuO.get_output_region1_size(output_region1_size);
                        cuO.get_output_region2_size(output_region2_size);
                        cuO.get_output_region3_size(output_region3_size);
                        cuO.get_ir1_perc(ir1_perc);
                        cuO.get_ir2_perc(ir2_perc);
                        cuO.get_ir3_perc(ir3_perc);
                        cuO.get_num_connections(num_connections);
                        cuO.get_matrix_node_offset(matrix_node_offset);
                        cuO.get_repeatfactor(repeat_factor);
                        cuO.get_repeatfactorinput(repeat_factor_input);
                        cuO.get_repeatfactoroutput(repeat_factor_output);
                        cuO.get_high(high_num_end);
                        cuO.get_bmp_out_regionnode_array_length(bmp_out_regionnode_array_length);
                        cuO.create_node_matrix_dll(n_rows, n_cols, e_rows, e_cols, num_connections, conn_depth);

                        // Each listed code from cuO is reported to the user as 101. Afterwards
                        // error_flag is 1, so setup still goes on to check matrix_defined.
                        error_flag = cuO.retrieve_error_flag();
                        if ( (error_flag == 114) || (error_flag == 115) || (error_flag == 116) 
                             || (error_flag == 117) || (error_flag == 118) 
                             || (error_flag == 220) || (error_flag == 221) || (error_flag == 250) )
                        {
                            error_flag = 101;
                            errorDialogWindow_summary(error_flag);
                            error_flag = 1;
                        }
                    }

                    // Setup continues only for error_flag 1. A cuO code outside the list above and
                    // other than 1 skips it, and with cuO null, error_flag keeps the value it held
                    // before this click.
                    if (error_flag == 1)
                    {
                        // matrix_defined 0 means creation produced no matrix and is reported as
                        // 811; only 1 leads on to the rest of the setup.
                        matrix_defined = cuO.retrieve_matrix_defined();
                        if (matrix_defined == 0)
                        {
                            error_flag = 811;
                            errorDialogWindow_summary(error_flag);
                            error_flag = 1;
                            aiSetupFlag = false;
                        }
                        else if (matrix_defined == 1)
                        {
                            aiSetupFlag = true;
                            // The cycle count passed to cuO and the local node, row and column
                            // counters all restart from 0 for the new matrix.
                            cuO.get_num_cycles_count(0);
                            cycle_complete = 0;
                            matrix_node_count = 0;
                            matrix_row_count = 0;
                            matrix_col_count = 0;
                            settings_saved_flag = true;

                            // The arrays are set up again with the new lengths. Errors here use
                            // the 1005000 offset, which tells them apart from the 1004000 used at
                            // the top of the handler.
                            error_initarr_flag = initialise_inout_arrays();
                            if (error_initarr_flag > 0)
                            {
                                error_flag = 1005000;
                                error_flag = error_flag + error_initarr_flag;
                                errorDialogWindow_summary(error_flag);
                                error_flag = 1;
                            }
                            else
                            {
                                // The settings window's fields show the restored values only when
                                // seW exists; without it, the global labels below are still
                                // updated.
                                if (seW != null)
                                {
                                    seW.textBox1.Text = num_matrix_nodes.ToString();
                                    seW.textBox2.Text = repeat_factor.ToString();
                                    seW.textBox3.Text = num_connections.ToString();
                                    seW.textBox4.Text = ir1_perc.ToString();
                                    seW.textBox5.Text = ir2_perc.ToString();
                                    seW.textBox6.Text = ir3_perc.ToString();
                                    seW.textBox7.Text = or1_perc.ToString();
                                    seW.textBox8.Text = or2_perc.ToString();
                                    seW.textBox9.Text = num_el_nodes.ToString();
                                    seW.textBox10.Text = conn_depth.ToString();
                                    seW.textBox11.Text = matrix_node_offset.ToString();
                                    seW.nodeValueRange_Sld.Value = high_num_end;
                                    seW.textBox21.Text = repeat_factor_input.ToString();
                                    seW.textBox22.Text = repeat_factor_output.ToString();

                                    // The settingsWindow members get the reset values that the
                                    // size, offset and memory calculations below read.
                                    settingsWindow.cur_ir1_perc = ir1_perc;
                                    settingsWindow.cur_ir2_perc = ir2_perc;
                                    settingsWindow.cur_ir3_perc = ir3_perc;
                                    settingsWindow.cur_or1_perc = or1_perc;
                                    settingsWindow.cur_or2_perc = or2_perc;
                                    settingsWindow.n_rows = n_rows;
                                    settingsWindow.n_cols = n_cols;
                                    settingsWindow.e_rows = e_rows;
                                    settingsWindow.e_cols = e_cols;
                                    settingsWindow.num_matrix_nodes = num_matrix_nodes;
                                    settingsWindow.connectivity = connectivity;
                                    settingsWindow.num_connections = num_connections;
                                    settingsWindow.matrix_node_offset = matrix_node_offset;
                                    settingsWindow.conn_depth = conn_depth;
                                    settingsWindow.low_num_end = low_num_end;
                                    settingsWindow.high_num_end = high_num_end;
                                    settingsWindow.total_bytes = total_bytes;
                                    settingsWindow.node_size = node_size;
                                    settingsWindow.short_size = short_size;
                                    settingsWindow.repeat_factor = repeat_factor;
                                    settingsWindow.repeat_factor_input = repeat_factor_input;
                                    settingsWindow.repeat_factor_output = repeat_factor_output;
                                    settingsWindow.n_rows_tmp = n_rows;

                                    // The input previews use the inner area (n_rows - 2) * (n_cols
                                    // - 2), not the n_rows + (n_cols - 2) used for the sizes sent
                                    // to cuO. For 10 by 10 that is 64 here against 18 above, so 25
                                    // percent previews as 16.
                                    int tmp_inner_region_size = (n_rows - 2) * (n_cols - 2);

                                    output_region_size = n_rows + (n_cols - 2);

                                    // input regions:
                                    settingsWindow.input_region1_size_tmp = (tmp_inner_region_size / 100.0) * settingsWindow.cur_ir1_perc;
                                    seW.textBox4.Text = settingsWindow.cur_ir1_perc.ToString();
                                    // The "0" format rounds the preview to a whole number, so 64
                                    // at 33 percent, which is 21.12, shows as 21.
                                    seW.label6_1_num.Content = settingsWindow.input_region1_size_tmp.ToString("0");

                                    settingsWindow.input_region2_size_tmp = (tmp_inner_region_size / 100.0) * settingsWindow.cur_ir2_perc;
                                    seW.textBox5.Text = settingsWindow.cur_ir2_perc.ToString();
                                    seW.label6_2_num.Content = settingsWindow.input_region2_size_tmp.ToString("0");

                                    settingsWindow.input_region3_size_tmp = (tmp_inner_region_size / 100.0) * settingsWindow.cur_ir3_perc;
                                    seW.textBox6.Text = settingsWindow.cur_ir3_perc.ToString();
                                    seW.label6_3_num.Content = settingsWindow.input_region3_size_tmp.ToString("0");

                                    // output regions:
                                    settingsWindow.output_region1_size_tmp = (output_region_size / 100.0) * settingsWindow.cur_or1_perc;
                                    // An output percentage too small for min_num_shape_params is
                                    // raised to the smallest whole percent that reaches it. With a
                                    // size of 18 and a minimum of 6, 6 / 0.18 is 33.33, which
                                    // becomes 34 percent and a preview of 6.12.
                                    if (settingsWindow.output_region1_size_tmp < min_num_shape_params)
                                    {
                                        settingsWindow.cur_or1_perc = (int)Math.Ceiling((min_num_shape_params) / (output_region_size / 100.0));
                                        settingsWindow.output_region1_size_tmp = (output_region_size / 100.0) * settingsWindow.cur_or1_perc;
                                    }
                                    seW.textBox7.Text = settingsWindow.cur_or1_perc.ToString();
                                    seW.label7_3_num.Content = settingsWindow.output_region1_size_tmp.ToString("0");

                                    settingsWindow.output_region2_size_tmp = (output_region_size / 100.0) * settingsWindow.cur_or2_perc;
                                    // The same raise applies to output region 2 against
                                    // min_num_audio_params, and the raised percentage is what
                                    // textBox8 then shows.
                                    if (settingsWindow.output_region2_size_tmp < min_num_audio_params)
                                    {
                                        settingsWindow.cur_or2_perc = (int)Math.Ceiling((min_num_audio_params) / (output_region_size / 100.0));
                                        settingsWindow.output_region2_size_tmp = (output_region_size / 100.0) * settingsWindow.cur_or2_perc;
                                    }
                                    seW.textBox8.Text = settingsWindow.cur_or2_perc.ToString();
                                    seW.label7_2_num.Content = settingsWindow.output_region2_size_tmp.ToString("0");

                                    // matrix offset:
                                    settingsWindow.matrix_node_offset_max_prov = get_min_3((int)settingsWindow.input_region1_size_tmp,
                                                                                            (int)settingsWindow.input_region2_size_tmp,
                                                                                            (int)settingsWindow.input_region3_size_tmp)
                                                                                       - 3;
                                    // The provisional maximum offset is get_min_3 of the three
                                    // input preview sizes, each truncated to int, less 3. If
                                    // get_min_3 gives 16, it is 13, and label11_6 appears only
                                    // when the current offset exceeds it.
                                    seW.textBox11.Text = settingsWindow.matrix_node_offset.ToString();
                                    seW.label11_3.Content = "Max prov: " + settingsWindow.matrix_node_offset_max_prov.ToString();
                                    if (settingsWindow.matrix_node_offset > settingsWindow.matrix_node_offset_max_prov)
                                    {
                                        seW.label11_6.Foreground = System.Windows.Media.Brushes.LimeGreen;
                                        seW.label11_6.Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        seW.label11_6.Foreground = System.Windows.Media.Brushes.LimeGreen;
                                        seW.label11_6.Visibility = Visibility.Hidden;
                                    }

                                    // total memory required:
                                    settingsWindow.new_total_bytes = settingsWindow.calc_new_total(settingsWindow.n_rows, settingsWindow.e_rows, settingsWindow.num_connections, settingsWindow.node_size, settingsWindow.short_size);
                                    // calc_percent compares calc_new_total's result with
                                    // total_bytes. rgb_calc fills rgb_arr with the label colour
                                    // for that percentage, and values under 1 show as "< 1".
                                    settingsWindow.perc_calc = settingsWindow.calc_percent(settingsWindow.new_total_bytes, settingsWindow.total_bytes);
                                    settingsWindow.rgb_calc(settingsWindow.rgb_arr, settingsWindow.perc_calc);

                                    seW.percLabel_txt.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, settingsWindow.rgb_arr[0], settingsWindow.rgb_arr[1], settingsWindow.rgb_arr[2]));
                                    if (settingsWindow.perc_calc < 1)
                                    {
                                        seW.percLabel_txt.Content = "< 1";
                                    }
                                    else
                                    {
                                        seW.percLabel_txt.Content = settingsWindow.perc_calc.ToString();
                                    }

                                    // conn depth:
                                    seW.label10_3.Content = "Max: " + conn_depth_max.ToString();
                                    // conn_depth_max is shown and also copied into settingsWindow
                                    // so its depth limit matches the label.
                                    settingsWindow.conn_depth_max = conn_depth_max;

                                    // other:
                                    seW.keepRatioRBtn.IsChecked = true;
                                    // keepRatioRBtn is checked first and then set again from
                                    // keep_ratio_flag, which reset has just made 1.
                                    if (keep_ratio_flag == 1)
                                    {
                                        seW.keepRatioRBtn.IsChecked = true;
                                    }
                                    else
                                    {
                                        seW.changeAnyRBtn.IsChecked = true;
                                    }

                                    // The sectioning and push affinity boxes mirror the flags that
                                    // were reset and handed to cuO above.
                                    if (matrix_sectioned_flag == 1)
                                    {
                                        seW.matSectChBx.IsChecked = true;
                                    }
                                    else
                                    {
                                        seW.matSectChBx.IsChecked = false;
                                    }

                                    if (push_affinity_flag == 0)
                                    {
                                        seW.pushAffChBx.IsChecked = false;
                                    }
                                    else
                                    {
                                        seW.pushAffChBx.IsChecked = true;
                                    }

                                    // enable the seW fields again:
                                    seW.textBox1.IsEnabled = true;
                                    // textBox3 stays disabled here, in line with keep_ratio_flag
                                    // 1, and textBox6 again follows keyboard_on_flag.
                                    seW.textBox2.IsEnabled = true;
                                    seW.textBox3.IsEnabled = false;
                                    seW.textBox4.IsEnabled = true;
                                    seW.textBox5.IsEnabled = true;
                                    if (keyboard_on_flag == 1)
                                    {
                                        seW.textBox6.IsEnabled = true;
                                    }
                                    else
                                    {
                                        seW.textBox6.IsEnabled = false;
                                    }
                                    seW.textBox7.IsEnabled = true;
                                    seW.textBox8.IsEnabled = true;
                                    seW.textBox9.IsEnabled = true;
                                    seW.textBox10.IsEnabled = true;
                                    seW.textBox11.IsEnabled = true;
                                    seW.textBox12.IsEnabled = false;
                                    seW.nodeValueRange_Sld.IsEnabled = true;
                                    seW.videoformatCBx.IsEnabled = true;

                                    // The warning labels next to the settings fields are hidden,
                                    // since every field now holds a restored value.
                                    seW.label3_4.Visibility = Visibility.Hidden;
                                    seW.label3_5.Visibility = Visibility.Hidden;
                                    seW.label9_4.Visibility = Visibility.Hidden;
                                    seW.label9_5.Visibility = Visibility.Hidden;
                                    seW.label5_4.Visibility = Visibility.Hidden;
                                    seW.label5_5.Visibility = Visibility.Hidden;
                                    seW.label10_4.Visibility = Visibility.Hidden;
                                    seW.label10_5.Visibility = Visibility.Hidden;
                                    seW.label11_4.Visibility = Visibility.Hidden;
                                    seW.label11_5.Visibility = Visibility.Hidden;

                                    seW.acceptButton.IsEnabled = true;
                                }

                                matrixDefLabel.Visibility = Visibility.Visible;
                                totalNodesLabel.Visibility = Visibility.Visible;
                                totalNodesNoLabel.Visibility = Visibility.Visible;
                                // processed_nodes is num_matrix_nodes times num_el_nodes, so 1000
                                // and 25 show as 25,000.
                                processed_nodes = (uint)(num_matrix_nodes * num_el_nodes);
                                totalNodesNoLabel.Content = processed_nodes.ToString("#,##0");
                                label9.Visibility = Visibility.Visible;
                                label9_1.Visibility = Visibility.Visible;
                                // The nine settings are joined with "-", for example
                                // "4096-16-8-3-2-1-1-1-255", which is 23 characters and gets size
                                // 11; above 29 characters the font drops to 9. The same text is
                                // the default name in the save dialog.
                                string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString()
                                    + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString()
                                    + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
                                if (label9_info.Length > 29)
                                {
                                    label9_1.FontSize = 9;
                                }
                                else
                                {
                                    label9_1.FontSize = 11;
                                }
                                label9_1.Content = label9_info;

                                // Runtime state is cleared so the rebuilt matrix waits, stopped,
                                // for the next start click; stop_flag is set locally only and is
                                // not passed to cuO here.
                                listen_flag = false;

                                playbRect.Fill = playbCanvsolidBrush;

                                input_region1 = 1;
                                input_region2 = 1;
                                input_region3 = 1;

                                output_region1 = 1;
                                output_region2 = 1;

                                stop_flag = 1;

                                ai_running = 0;
                                audio_on_flag = 0;
                                do_speak_flag = false;
                            }
                        } // matrix_defined == 1
                    }
                }
                else
                {
                    // When the reset is declined, nothing is wiped and the button offers to
                    // resume.
                    startButton.Content = "Resume F5";
                }

                // Whether or not the reset was confirmed, the next click takes the start branch,
                // and aiRunningFlag is lowered.
                ai_start_flag = 0;
                aiRunningFlag = false;
            }
        } // startButton_Click

        /// <summary>
        /// The reset, save and load buttons show a hand cursor on enter and press and go back to
        /// the arrow on leave.
        /// </summary>
        private void resetButton_MouseEnter(object sender, EventArgs e)
        {
            resetButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void resetButton_MouseLeave(object sender, EventArgs e)
        {
            resetButton.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void resetButton_MouseDown(object sender, EventArgs e)
        {
            resetButton.Cursor = System.Windows.Input.Cursors.Hand;
        }
        /// <summary>
        /// ai_start_flag 2 sends startButton_Click into its reset branch, unless array setup at its
        /// top fails and forces the stop branch. Reset is disabled while the engine runs, so this
        /// path is reached only while the engine is stopped or has not been started.
        /// </summary>
        private void resetButton_Click(object sender, RoutedEventArgs e)
        {
            ai_start_flag = 2;
            startButton_Click(sender, e);
        }

        private void saveButton_MouseEnter(object sender, EventArgs e)
        {
            saveButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void saveButton_MouseLeave(object sender, EventArgs e)
        {
            saveButton.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void saveButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            saveButton.Cursor = System.Windows.Input.Cursors.Hand;
        }
        /// <summary>
        /// Saving needs a defined matrix; otherwise only the "not set up" dialog is shown.
        /// </summary>
        private void saveButton_Click(object sender, RoutedEventArgs e)
        {
            if (matrix_defined == 1)
            {
                int i;
                int ferror_flag;
                System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
                // The default file name is the settings summary held in label9_1, and
                // OverwritePrompt asks before an existing file is replaced.
                saveFileDialog1.FileName = label9_1.Content.ToString();
                saveFileDialog1.OverwritePrompt = true;
                saveFileDialog1.Filter = "AI Engine file *.osai|*.osai";
                saveFileDialog1.Title = "Save an AI Engine File";
                saveFileDialog1.RestoreDirectory = true;

                string aifile_name = "";
                // A cancelled dialog leaves aifile_name empty, so nothing is passed to cuO and
                // nothing is written.
                if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    aifile_name = saveFileDialog1.FileName;
                }

                if (aifile_name != "")
                {
                    // The path and then file_header go to cuO one character at a time with their
                    // index, and this must happen before write_aiengine_dll is called.
                    for (i = 0; i < aifile_name.Length; i++)
                    {
                        cuO.get_aifilename(aifile_name[i], i);
                    }
                    for (i = 0; i < file_header.Length; i++)
                    {
                        cuO.get_aifileheader(file_header[i], i);
                    }
                    cuO.write_aiengine_dll();
                    // ferror_flag 0 means cuO wrote no file, and any other value is treated as
                    // success.
                    ferror_flag = cuO.retrieve_ferror_flag();
                    if (ferror_flag == 0)
                    {
                        errorDialogWindow errorDialog = new errorDialogWindow();
                        errorDialog.msgLabel.Text = "Error:\r\n\r\nNo file was written.";
                        errorDialog.ShowDialog();
                    }
                    else
                    {
                        // FileMode.Create replaces any existing file_path_name.
                        // BinaryWriter.Write(string) stores the chosen path with a length prefix,
                        // so the file holds only the most recently saved engine's path.
                        using (BinaryWriter writer = new BinaryWriter(File.Open(file_path_name, FileMode.Create)))
                        {
                            writer.Write(aifile_name);
                        }
                        errorDialogWindow errorDialog = new errorDialogWindow();
                        errorDialog.msgLabel.Text = "File \r\n" + aifile_name + "\r\n\r\nwritten successfully.";
                        errorDialog.ShowDialog();
                    }
                }
            }
            else
            {
                // Reached when matrix_defined is not 1; no dialog for choosing a file is opened.
                errorDialogWindow errorDialog = new errorDialogWindow();
                errorDialog.msgLabel.Text = "Error:\r\n\r\nAI Engine not set up.";
                errorDialog.ShowDialog();
            }
        }
        /// <summary>
        /// Shows a hand cursor while the pointer is over the load button.
        /// </summary>
        private void loadButton_MouseEnter(object sender, EventArgs e)
        {
            loadButton.Cursor = System.Windows.Input.Cursors.Hand;
        }
    }
} // namespace LandaRia
