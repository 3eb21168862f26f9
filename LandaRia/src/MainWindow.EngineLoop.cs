/*
 * Runs the AI engine: it rebuilds the node matrix in cuO, then loops once per cycle, feeding
 * camera frames, recorded audio and the pressed key into cuO, running its matrix steps, reading
 * the output arrays back and turning slices of them into shape and audio parameters for nsh. All
 * data moves through shared MainWindow fields; cuO takes values through get_* calls and returns
 * them through retrieve_* calls. A failing step queues a Click on startButton instead of leaving
 * the loop. OnClosing sets stop_flag_triggered and waits until aiRunningFlag turns false.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;

using Xceed.Wpf.Toolkit;





namespace LandaRia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        //AI engine code

        public void run_ai_engine()
        {


            // Chooses how frames are fed in later. 0 means no matrix was defined and no cycle
            // runs, 1 shrinks each frame with reduce_byte_array, and 2 copies each frame whole.
            int m_fraction_flag = 0;

            // Stays 0 until a cycle has read the outputs back, and returns to 0 when the loop
            // ends.
            ai_running = 0;

            // The loop only runs when cuO already reports a defined matrix. That matrix is then
            // freed and rebuilt below, not reused as it stands.
            matrix_defined = cuO.retrieve_matrix_defined();
            aieng_cycle_error_flag = cuO.retrieve_error_flag();
            // An error flag above 1 queues a Click on startButton and this method carries on. The
            // ai_start_flag test sits inside the lambda, so it is checked when the dispatcher runs
            // the action, not when it is queued.
            if (aieng_cycle_error_flag > 1)
            {
                // BeginInvoke only queues the action on the application dispatcher and returns, so
                // the Click happens later, outside this call.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(() => {
                    if (ai_start_flag == 1) startButton.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                });
            }

            if (matrix_defined == 1)
            {

                // Frames larger than total_num_el_nodes_video take the shrinking path. Both
                // branches then free and rebuild the matrix with the same calls, so they differ
                // only in the m_fraction_flag they set.
                if (bmp_array_length > total_num_el_nodes_video)
                {
                    m_fraction_flag = 1;
                    if (cuO != null)
                    {
                        // The matrix is freed with its current dimensions and matrix_defined is
                        // cleared first. The value is then read back from cuO after
                        // create_node_matrix_dll instead of being taken as 1.
                        cuO.free_node_matrix_dll(n_rows, n_cols, e_rows);
                        matrix_defined = 0;
                        // The reduced frame length and the output region length go to cuO before
                        // create_node_matrix_dll is called.
                        cuO.get_bmp_array_size((uint)bmp_in_array1_red.Length);
                        cuO.get_bmp_out_regionnode_array_length(bmp_out_regionnode_array_length);
                        cuO.create_node_matrix_dll(n_rows, n_cols, e_rows, e_cols, num_connections, conn_depth);
                        // Read back so the test after both branches sees whether the rebuild
                        // produced a matrix.
                        matrix_defined = cuO.retrieve_matrix_defined();
                        // An error above 1 from the rebuild queues the same startButton Click as
                        // the first check.
                        aieng_cycle_error_flag = cuO.retrieve_error_flag();
                        if (aieng_cycle_error_flag > 1)
                        {
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(() => {
                                if (ai_start_flag == 1) startButton.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                            });
                        }
                    }
                }
                else
                {
                    // Frames no larger than the video node count are copied whole into the reduced
                    // array in every cycle.
                    m_fraction_flag = 2;
                    if (cuO != null)
                    {
                        cuO.free_node_matrix_dll(n_rows, n_cols, e_rows);
                        matrix_defined = 0;
                        cuO.get_bmp_array_size((uint)bmp_in_array1_red.Length);
                        cuO.get_bmp_out_regionnode_array_length(bmp_out_regionnode_array_length);
                        cuO.create_node_matrix_dll(n_rows, n_cols, e_rows, e_cols, num_connections, conn_depth);
                        matrix_defined = cuO.retrieve_matrix_defined();
                        aieng_cycle_error_flag = cuO.retrieve_error_flag();
                        if (aieng_cycle_error_flag > 1)
                        {
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(() => {
                                if (ai_start_flag == 1) startButton.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                            });
                        }
                    }
                }

                // With no matrix after the rebuild, stop_flag 1 makes the while condition false at
                // once, so execution goes straight to the reset of ai_running and aiRunningFlag.
                if (matrix_defined == 0)
                {
                    stop_flag = 1;
                }
                else
                {
                    stop_flag = 0;
                }

                // From here on OnClosing sees a running engine and asks for confirmation before it
                // closes. The flag turns false again after the loop.
                aiRunningFlag = true;
                // cuO receives the stop_flag chosen above before the first cycle starts.
                cuO.get_stop_flag(stop_flag);
                // Read once per run, not in every cycle.
                output_region1_size = cuO.retrieve_output_region1_size();

                // cando_audio stays false until cuO counts at least one cycle. do_speak_flag false
                // makes the first audio pass start a recording rather than feed one in.
                cando_audio = false;
                do_speak_flag = false;
                copyFlag = true;
                // Set to 1 before initialisation, because throughout this method 1 is the value
                // that counts as success after each cuO step.
                aieng_cycle_error_flag = 1;

                // A nonzero result from initialise_inout_arrays is stored as 1000000 plus that
                // result, so a result of 3 gives 1000003. A startButton Click is then queued, and
                // the loop still starts.
                error_initarr_flag = initialise_inout_arrays();
                if (error_initarr_flag > 0)
                {
                    aieng_cycle_error_flag = 1000000;
                    aieng_cycle_error_flag += error_initarr_flag;
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(() => {
                        if (ai_start_flag == 1) startButton.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                    });
                }

                // The two remainders widen the last slice taken from bmp_out_array1 and from
                // audio_out_buffer when those arrays are split into parameter slices below.
                shape_remainder = get_remainder(bmp_out_array1.Length, min_num_shape_params);
                audio_remainder = get_remainder(audio_out_buffer.Length, min_num_audio_params);

                // Entries per shape parameter. For example, 1000 output entries and a
                // min_num_shape_params of 26 give floor(38.46) = 38 entries per slice. The audio
                // count is found the same way from audio_out_buffer.
                single_param_shape_nodes_num = (int)(Math.Floor((float)bmp_out_array1.Length / (float)min_num_shape_params));
                single_param_audio_nodes_num = (int)(Math.Floor((float)audio_out_buffer.Length / (float)min_num_audio_params));


                // Both totals start at param_range. total_range_shape is set to
                // total_range_shape_add again before each shape parameter, while total_range_audio
                // keeps this value for the whole run.
                total_range_shape = param_range;
                total_range_audio = param_range;

                // Resets the AI-path webcam sample rate to its original value before the first
                // cycle.
                WebCamCapture.sample_rate_viaAI = WebCamCapture.sample_rate_org;

                // Each pass is one engine cycle. OnClosing sets stop_flag_triggered and then polls
                // aiRunningFlag, which is set false here once this loop ends.
                while (!stop_flag_triggered && stop_flag == 0)
                {

                    // Times the whole cycle. The result becomes time_elapsed_total, which sets the
                    // next recording's timer interval and divides the time-synced shape rates.
                    AIEngSw.Reset();
                    AIEngSw.Start();

                    if (cuO != null)
                    {
                        // These settings are pushed to cuO at the start of every cycle, so a
                        // change to any of the fields between cycles reaches cuO on the next one.
                        cuO.get_repeatfactor(repeat_factor);
                        cuO.get_repeatfactorinput(repeat_factor_input);
                        cuO.get_repeatfactoroutput(repeat_factor_output);
                        cuO.get_push_affinity_flag(push_affinity_flag);
                        cuO.get_matrix_nodes_display_flag(matrix_nodes_display_flag);
                    }


                    // While ai_flagged_stop_flag is false, last cycle's parameter values are
                    // copied into the _prev fields. They later seed this cycle's averages and give
                    // the change rates.
                    if (!ai_flagged_stop_flag)
                    {
                        cuO.get_stop_flag(stop_flag);
                        // Processes pending Windows Forms messages on this thread, so the window
                        // keeps responding while the loop runs.
                        System.Windows.Forms.Application.DoEvents();

                        // These copies are taken before any new value is computed, so during this
                        // cycle they still hold the values that went to nsh last time.
                        cos_factor105_new_AI_fac_prev = cos_factor105_new_AI_fac;
                        helix_radius105_new_AI_fac_prev = helix_radius105_new_AI_fac;
                        morph_height105_new_AI_fac_prev = morph_height105_new_AI_fac;
                        radiusx_incr_new_AI_fac_prev = radiusx_incr_new_AI_fac;
                        shape_curve_degrees105_new_AI_fac_prev = shape_curve_degrees105_new_AI_fac;
                        shape_height105_new_AI_fac_prev = shape_height105_new_AI_fac;
                        shape_helix_wind_distance105_new_AI_fac_prev = shape_helix_wind_distance105_new_AI_fac;
                        shape_radius105_new_AI_fac_prev = shape_radius105_new_AI_fac;
                        shape_radius105_end_new_AI_fac_prev = shape_radius105_end_new_AI_fac;
                        shape_radius105_frequency_new_AI_fac_prev = shape_radius105_frequency_new_AI_fac;
                        shape_radius105_small_new_AI_fac_prev = shape_radius105_small_new_AI_fac;
                        shape_radius105_sphere_incr_fac_new_AI_fac_prev = shape_radius105_sphere_incr_fac_new_AI_fac;
                        shape_radiusx105_new_AI_fac_prev = shape_radiusx105_new_AI_fac;
                        shape_radiusy105_new_AI_fac_prev = shape_radiusy105_new_AI_fac;
                        shape_radiusz105_new_AI_fac_prev = shape_radiusz105_new_AI_fac;
                        shape_twist_degrees105_new_AI_fac_prev = shape_twist_degrees105_new_AI_fac;

                        // The increment parameters are saved the same way.
                        shape_radius105_incr1_new_AI_fac_prev = shape_radius105_incr1_new_AI_fac;
                        shape_radius105_small_incr_new_AI_fac_prev = shape_radius105_small_incr_new_AI_fac;
                        shape_radiusx105_incr_new_AI_fac_prev = shape_radiusx105_incr_new_AI_fac;
                        shape_radiusy105_incr_new_AI_fac_prev = shape_radiusy105_incr_new_AI_fac;
                        shape_radiusz105_incr_new_AI_fac_prev = shape_radiusz105_incr_new_AI_fac;
                        shape_curve_degrees105_incr_new_AI_fac_prev = shape_curve_degrees105_incr_new_AI_fac;
                        cos_factor105_incr_new_AI_fac_prev = cos_factor105_incr_new_AI_fac;
                        radiusx_incr_incr_new_AI_fac_prev = radiusx_incr_incr_new_AI_fac;
                        shape_radius105_end_incr_incr_new_AI_fac_prev = shape_radius105_end_incr_incr_new_AI_fac;
                        shape_radius105_sphere_incr_fac_incr_new_AI_fac_prev = shape_radius105_sphere_incr_fac_incr_new_AI_fac;
                        shape_twist_degrees105_incr_new_AI_fac_prev = shape_twist_degrees105_incr_new_AI_fac;
                        helix_radius105_incr_new_AI_fac_prev = helix_radius105_incr_new_AI_fac;
                        shape_helix_wind_distance105_incr_new_AI_fac_prev = shape_helix_wind_distance105_incr_new_AI_fac;
                        // The audio factors are saved too, but the audio sums below start from 0
                        // rather than from these copies.
                        audio_rad_AI_fac_prev = audio_rad_AI_fac;
                        audio_rot_AI_fac_prev = audio_rot_AI_fac;
                        audio_amplitude_AI_fac_prev = audio_amplitude_AI_fac;
                        audio_frequency_AI_fac_prev = audio_frequency_AI_fac;
                        audio_sample_rate_AI_fac_prev = audio_sample_rate_AI_fac;
                    }


                    // Video input needs a cycle_ok_flag of 1. The flag is read from cuO again
                    // before each later stage.
                    cycle_ok_flag = cuO.retrieve_cycle_ok_flag();


                    //video
                    if (!ai_flagged_stop_flag && cuO != null && !bypass_ai_flag && bmp_ok_flag && cycle_ok_flag == 1 && videoOnFlag && exit_flag == 0)
                    {
                        // All three frame buffers must exist. Otherwise a modal message box shows
                        // "Error" and this cycle sends no frame.
                        if (bmp_in_array1_red != null && bmp_in_array1 != null && bmp_in_array1_1 != null)
                        {

                            //fill bmp_in_array1_red with minimised data w/ reduce_byte_array 

                            //bmp byte-array AI engine version

                            //cast from Uint8 (byte) array to Int16
                            if (m_fraction_flag == 1)
                            {

                                // Shrinks bmp_in_array1 into bmp_in_array1_red by
                                // bmp_matrix_fraction. The loop then rescales each reduced byte
                                // from BYTE_RANGE to high_num_end with apply_to_range_int16.
                                reduce_byte_array(bmp_in_array1, bmp_in_array1_red, bmp_matrix_fraction);
                                for (int i = 0; i < bmp_in_array1_red.Length; i++)
                                {
                                    // cast_in_array is indexed over the reduced frame, so it must
                                    // be at least as long as bmp_in_array1_red.
                                    cast_in_array[i] = apply_to_range_int16(BYTE_RANGE, high_num_end, bmp_in_array1_red[i]);
                                }

                                // Display mode 6 with node_type_flag 0 shows the camera frame at
                                // matrix resolution. The frame is shrunk to VI_WIDTH /
                                // bmp_matrix_fraction by VI_HEIGHT / bmp_matrix_fraction and
                                // passed to upsizeImage with the same fraction; a fraction of 10
                                // gives one tenth of the size in each direction.
                                if (matrix_display_flag == 6 && node_type_flag == 0)
                                {
                                    bmp_tmp = WebCamCapture.CopyDataToBitmap_byte(bmp_in_array1, VI_WIDTH, VI_HEIGHT);
                                    // The old image is kept so it can be disposed only after the
                                    // picture box shows the new one.
                                    System.Drawing.Image pic_prev = pictureBox1.Image;
                                    try
                                    {
                                        // Any exception in this block, including a failed cast to
                                        // Bitmap, goes to the fallback below.
                                        System.Drawing.Bitmap bmp_tmp_org = (System.Drawing.Bitmap)WebCamCapture.resizeImage(bmp_tmp, VI_WIDTH / bmp_matrix_fraction, VI_HEIGHT / bmp_matrix_fraction);
                                        System.Drawing.Image pic_upIm_matrixNode = WebCamCapture.upsizeImage(bmp_tmp_org, bmp_matrix_fraction);
                                        // StretchImage makes the image fill the picture box
                                        // whatever size upsizeImage returns.
                                        pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                                        pictureBox1.Image = pic_upIm_matrixNode;
                                        // The shrunk copy is disposed once the upsized image
                                        // exists. The picture box keeps the upsized image.
                                        bmp_tmp_org.Dispose();
                                        GC.Collect();
                                    }
                                    catch
                                    {
                                        // After a failed resize, bmp_matrix_fraction drops by 50
                                        // for later frames but never below 1, so 120 becomes 70
                                        // and 30 becomes 1.
                                        bmp_matrix_fraction = Math.Max(bmp_matrix_fraction - 50, 1);
                                        int tmp_matrix_fraction = 100;
                                        // The current frame is drawn with a fixed fraction of 100,
                                        // not with the lowered value.
                                        System.Drawing.Bitmap bmp_tmp_org = (System.Drawing.Bitmap)WebCamCapture.resizeImage(bmp_tmp, VI_WIDTH / tmp_matrix_fraction, VI_HEIGHT / tmp_matrix_fraction);
                                        System.Drawing.Image pic_upIm_matrixNode = WebCamCapture.upsizeImage(bmp_tmp_org, tmp_matrix_fraction);
                                        pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                                        pictureBox1.Image = pic_upIm_matrixNode;
                                        bmp_tmp_org.Dispose();
                                        GC.Collect();
                                    }
                                    // bmp_tmp was built from bmp_in_array1 only for this display,
                                    // so it is disposed here along with the replaced image.
                                    pic_prev?.Dispose();
                                    bmp_tmp.Dispose();
                                }

                                // With video feedback on, the engine's last video output is
                                // written over the start of cast_in_array after rescaling from
                                // SHORT_RANGE_HALF to high_num_end. For example, 1000 inputs and
                                // 600 outputs replace the first 600 entries and keep the last 400
                                // camera values.
                                if (matrix_video_feedback_flag == 1)
                                {
                                    if (bmp_out_array1 != null && cast_in_array != null)
                                    {
                                        // One branch for each length order, so the copy never
                                        // reads past the end of bmp_out_array1 and never writes
                                        // past the end of cast_in_array.
                                        if (cast_in_array.Length > bmp_out_array1.Length)
                                        {
                                            for (int ic = 0; ic < cast_in_array.Length; ic++)
                                            {
                                                if (ic < bmp_out_array1.Length)
                                                {
                                                    cast_in_array[ic] = apply_to_range_int16(SHORT_RANGE_HALF, high_num_end, bmp_out_array1[ic]);
                                                }
                                            }
                                        }
                                        if (cast_in_array.Length <= bmp_out_array1.Length)
                                        {
                                            for (int ic = 0; ic < cast_in_array.Length; ic++)
                                            {
                                                cast_in_array[ic] = apply_to_range_int16(SHORT_RANGE_HALF, high_num_end, bmp_out_array1[ic]);
                                            }
                                        }
                                    }
                                }

                            }
                            else if (m_fraction_flag == 2)
                            {

                                // Whole-frame path. Array.Copy copies the full source length, so
                                // bmp_in_array1_red must be at least as long as bmp_in_array1.
                                Array.Copy(bmp_in_array1, bmp_in_array1_red, bmp_in_array1.Length);
                                //cast from Uint8 (byte) array to Int16
                                for (int ic = 0; ic < bmp_in_array1_red.Length; ic++)
                                {
                                    // Here cast_in_array must cover the whole copied frame.
                                    cast_in_array[ic] = apply_to_range_int16(BYTE_RANGE, high_num_end, bmp_in_array1_red[ic]);
                                }
                                if (matrix_video_feedback_flag == 1)
                                {
                                    if (bmp_out_array1 != null && cast_in_array != null)
                                    {
                                        if (cast_in_array.Length > bmp_out_array1.Length)
                                        {
                                            // The same overlay as on the shrinking path, bounded
                                            // by the shorter of the two arrays.
                                            for (int ic = 0; ic < bmp_out_array1.Length; ic++)
                                            {
                                                cast_in_array[ic] = apply_to_range_int16(SHORT_RANGE_HALF, high_num_end, bmp_out_array1[ic]);
                                            }
                                        }
                                        if (cast_in_array.Length <= bmp_out_array1.Length)
                                        {
                                            for (int ic = 0; ic < cast_in_array.Length; ic++)
                                            {
                                                cast_in_array[ic] = apply_to_range_int16(SHORT_RANGE_HALF, high_num_end, bmp_out_array1[ic]);
                                            }
                                        }
                                    }
                                }

                            }

                            // Sent only when both arrays exist. cuO takes the values one index at
                            // a time.
                            if (bmp_in_array1_red != null && cast_in_array != null)
                            {
                                for (int ic = 0; ic < bmp_in_array1_red.Length; ic++)
                                {
                                    // Each entry has now gone through two mappings: into
                                    // high_num_end when it was built, and back to SHORT_RANGE_HALF
                                    // here. Overlaid output values and camera values therefore
                                    // reach cuO on the same scale.
                                    cuO.receive_bmp_in_array(ic, apply_to_range_int16(high_num_end, SHORT_RANGE_HALF, cast_in_array[ic]));
                                }
                            }

                            // The input step runs only while exit_flag is 0. MatrixOps_input_dll
                            // is skipped when cuda_on_flag is nonzero, but the error flag is still
                            // read and checked.
                            if (exit_flag == 0)
                            {
                                if (cuda_on_flag == 0)
                                {
                                    cuO.MatrixOps_input_dll();
                                }
                                aieng_cycle_error_flag = cuO.retrieve_error_flag();
                                // 1 is success, so exit_flag and stop_flag are cleared and the
                                // cycle goes on. Any other value queues a startButton Click,
                                // guarded by ai_start_flag when it runs.
                                if (aieng_cycle_error_flag == 1)
                                {
                                    exit_flag = 0;
                                    stop_flag = 0;
                                }
                                else
                                {
                                    System.Windows.Application.Current.Dispatcher.BeginInvoke(() => {
                                        if (ai_start_flag == 1) startButton.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                                    });
                                }
                            }

                            // stop_flag is cleared and sent to cuO after the video stage, whatever
                            // the error check gave.
                            stop_flag = 0;
                            cuO.get_stop_flag(stop_flag);

                        }
                        else
                        {
                            // MessageBox.Show is modal, so the cycle waits here until the box is
                            // closed.
                            System.Windows.MessageBox.Show("Error");
                        }
                    }

                    //audio input AI engine     
                    if (!ai_flagged_stop_flag && cuO != null && audio_in_buffer != null && audio_on_flag == 1)
                    {

                        // A recording is fed in only after the speak timer below has stopped it
                        // and set do_speak_flag, and only when ikAudioRecplay also reports
                        // recorded_flag.
                        if (do_speak_flag && ikAudioRecplay.recorded_flag)
                        {

                            // Updates speakLbl through its own dispatcher.
                            speakLbl.Dispatcher.BeginInvoke(new InvokeDelegate(InvokeMethod_speakLbl));

                            // With no recorded data the whole feeding block is skipped and
                            // do_speak_flag stays true, so the section below does not start a new
                            // recording.
                            if (ikAudioRecplay.recorder0.RecordedAudioData != null)
                            {

                                // The recording is fitted to audio_in_buffer by a whole-number
                                // ratio. 44100 recorded bytes into a 1000-byte buffer give a
                                // fraction of 44 for reduce_byte_array_audio; 500 bytes into 1000
                                // give 2 for enlarge_byte_arrays.
                                if (ikAudioRecplay.recorder0.RecordedAudioData.Length >= audio_in_buffer.Length)
                                {
                                    audio_matrix_fraction = (int)(Math.Floor((double)ikAudioRecplay.recorder0.RecordedAudioData.Length / (double)audio_in_buffer.Length));
                                    reduce_byte_array_audio(ikAudioRecplay.recorder0.RecordedAudioData, audio_in_buffer, audio_matrix_fraction);
                                }
                                else if (ikAudioRecplay.recorder0.RecordedAudioData.Length < audio_in_buffer.Length)
                                {
                                    audio_matrix_fraction = (int)(Math.Floor((double)audio_in_buffer.Length / (double)ikAudioRecplay.recorder0.RecordedAudioData.Length));
                                    enlarge_byte_arrays(ikAudioRecplay.recorder0.RecordedAudioData, audio_in_buffer, audio_matrix_fraction);
                                }

                                //graph audio_in_buffer
                                graphW_title_flag = 5;

                                // With audio feedback on, the engine's last audio output is
                                // combined into audio_in_buffer and the graph title changes from 5
                                // to 4.
                                if (matrix_audio_feedback_flag == 1)
                                {

                                    graphW_title_flag = 4;

                                    // flag1 is set only when flag2 was not, and flag2 is later set
                                    // only when flag1 is not. So the input-buffer graph and the
                                    // final-sound graph are never both queued in one cycle.
                                    if (audio_on_extra_flag2 == 1)
                                    {
                                        audio_on_extra_flag1 = 0;
                                    }
                                    else
                                    {
                                        audio_on_extra_flag1 = 1;
                                    }

                                    // All three buffers must exist for the combination. Otherwise
                                    // audio_in_buffer holds only the fitted recording.
                                    if (audio_out_buffer != null && audio_out_buffer_byte != null && audio_in_buffer != null)
                                    {
                                        // The output is first turned into bytes, from
                                        // SHORT_RANGE_HALF to BYTE_RANGE. The length ratio then
                                        // picks the combining call: an input of 2000 and an output
                                        // of 500 give 4 for enlarge_byte_arrays_comb.
                                        if (audio_in_buffer.Length >= audio_out_buffer.Length)
                                        {
                                            audio_matrix_fraction = (int)(Math.Floor((double)audio_in_buffer.Length / (double)audio_out_buffer.Length));
                                            for (int i = 0; i < audio_out_buffer.Length; i++)
                                            {
                                                audio_out_buffer_byte[i] = (byte)apply_to_range_int(SHORT_RANGE_HALF, BYTE_RANGE, audio_out_buffer[i]);
                                            }
                                            enlarge_byte_arrays_comb(audio_out_buffer_byte, audio_in_buffer, audio_matrix_fraction);
                                        }
                                        // Here the output is longer, so the ratio is taken the
                                        // other way round: 500 in and 2000 out also give 4, now
                                        // for reduce_byte_array_audio_comb. audio_out_buffer_byte
                                        // must be as long as audio_out_buffer.
                                        if (audio_in_buffer.Length < audio_out_buffer.Length)
                                        {
                                            audio_matrix_fraction = (int)(Math.Floor((double)audio_out_buffer.Length / (double)audio_in_buffer.Length));
                                            for (int i = 0; i < audio_out_buffer.Length; i++)
                                            {
                                                audio_out_buffer_byte[i] = (byte)apply_to_range_int(SHORT_RANGE_HALF, BYTE_RANGE, audio_out_buffer[i]);
                                            }
                                            reduce_byte_array_audio_comb(audio_out_buffer_byte, audio_in_buffer, audio_matrix_fraction);
                                        }
                                    }

                                }
                                else
                                {
                                    // Without feedback flag1 is 0, which leaves the final-sound
                                    // graph free to be chosen this cycle.
                                    audio_on_extra_flag1 = 0;
                                }

                                // Every byte of audio_in_buffer, combined or not, is rescaled from
                                // BYTE_RANGE to SHORT_RANGE_HALF and sent to cuO by index.
                                for (int i = 0; i < audio_in_buffer.Length; i++)
                                {
                                    cuO.receive_audio_in_array(i, apply_to_range_int16(BYTE_RANGE, SHORT_RANGE_HALF, audio_in_buffer[i]));
                                }


                                // The queued drawing reads audio_in_buffer_graph, a copy, not
                                // audio_in_buffer. The copy loop reads audio_in_buffer at the
                                // graph's indexes, so the graph array must be no longer than
                                // audio_in_buffer.
                                if (graphwin_on && audio_in_buffer != null && audio_in_buffer.Length != 0
                                                && audio_in_buffer_graph != null && audio_in_buffer_graph.Length != 0 && audio_on_extra_flag1 == 1)
                                {
                                    for (int i = 0; i < audio_in_buffer_graph.Length; i++)
                                    {
                                        audio_in_buffer_graph[i] = audio_in_buffer[i];
                                    }

                                    // The action reads graphW_title_flag and grW when the
                                    // dispatcher runs it, and draws nothing if grW is null by
                                    // then.
                                    Action graph_wave_iab = () =>
                                    {
                                        if (grW != null)
                                        {
                                            grW.change_title(graphW_title_flag);
                                            grW.GraphWaveform_byte(audio_in_buffer_graph);
                                        }

                                    };

                                    // BeginInvoke queues the drawing and returns at once, so the
                                    // cycle does not wait for the graph.
                                    this.Dispatcher.BeginInvoke(graph_wave_iab);

                                }

                                //audio output AI engine
                                if (AIAudio_on_flag && audio_out_buffer != null)
                                {

                                    // flag2 is set only when flag1 is not; this is the other half
                                    // of the exclusion set at the feedback step.
                                    if (audio_on_extra_flag1 == 1)
                                    {
                                        audio_on_extra_flag2 = 0;
                                    }
                                    else
                                    {
                                        audio_on_extra_flag2 = 1;
                                    }

                                    // Passes the engine's audio output and wave_form_flag to
                                    // audio_from_AIEng. The graph below then reads
                                    // final_sound_array_byte.
                                    audio_from_AIEng(audio_out_buffer, wave_form_flag);

                                    if (graphwin_on && final_sound_array_byte != null && final_sound_array_byte.Length != 0
                                        && mod_wave_forms_flag == 1 && mod_wave_forms_flag_do == 1 && audio_on_extra_flag2 == 1)
                                    {
                                        // Only the start of the sound is graphed: its length
                                        // divided by 10000, or by 1000 when that gives fewer than
                                        // 100 points. 500000 bytes give 50, so the divisor 1000 is
                                        // used and 500 points are graphed; 2000000 bytes give 200
                                        // points.
                                        int tmp_reduce_fac = 10000;
                                        try
                                        {
                                            if (final_sound_array_byte.Length / tmp_reduce_fac < 100)
                                            {
                                                tmp_reduce_fac = 1000;
                                            }
                                            // Integer division, so a sound under 1000 bytes gives
                                            // an empty array, e.g. 800 / 1000 = 0.
                                            final_sound_array_byte_tmp = new byte[final_sound_array_byte.Length / tmp_reduce_fac];
                                            for (int i = 0; i < final_sound_array_byte_tmp.Length; i++)
                                            {
                                                final_sound_array_byte_tmp[i] = final_sound_array_byte[i];
                                            }

                                            // This action sets title 3 itself, at the moment it
                                            // runs.
                                            Action graph_wave_fs = () =>
                                            {
                                                graphW_title_flag = 3;
                                                if (grW != null)
                                                {
                                                    grW.change_title(graphW_title_flag);
                                                    grW.GraphWaveform_byte(final_sound_array_byte_tmp);
                                                }

                                            };

                                            this.Dispatcher.BeginInvoke(graph_wave_fs);
                                        }
                                        catch
                                        {
                                            // mod_wave_forms_flag_do ends at 0 whether or not the
                                            // copy succeeded, so this graph is queued once until
                                            // the flag is set to 1 again.
                                            mod_wave_forms_flag_do = 0;
                                        }

                                        mod_wave_forms_flag_do = 0;
                                    }

                                }
                                else
                                {
                                    // flag2 is 0 whenever AI audio output is off.
                                    audio_on_extra_flag2 = 0;
                                }

                                // In DirectSound-plus-engine mode the engine audio is also
                                // converted into audio_out_buffer_byte_webc, which must be as long
                                // as audio_out_buffer.
                                if (directsound_plusAIEng_flag && audio_out_buffer != null && audio_out_buffer_byte_webc != null)
                                {
                                    for (int i = 0; i < audio_out_buffer.Length; i++)
                                    {
                                        audio_out_buffer_byte_webc[i] = (byte)apply_to_range_int(SHORT_RANGE_HALF, BYTE_RANGE, audio_out_buffer[i]);
                                    }
                                }

                                // In that mode title 2 graphs the webcam sound data held by
                                // ikAudioInterrecplay.
                                if (graphwin_on && directsound_plusAIEng_flag && ikAudioInterrecplay.sound2Data_webc != null)
                                {
                                    graphW_title_flag = 2;

                                    Action graph_wave_wc = () =>
                                    {
                                        if (grW != null)
                                        {
                                            grW.change_title(graphW_title_flag);
                                            grW.GraphWaveform_byte(ikAudioInterrecplay.sound2Data_webc);
                                        }

                                    };

                                    this.Dispatcher.BeginInvoke(graph_wave_wc);
                                }


                                // The same input step and error handling as for video. With both
                                // video and audio on, MatrixOps_input_dll can run twice in one
                                // cycle.
                                if (exit_flag == 0)
                                {
                                    if (cuda_on_flag == 0)
                                    {
                                        cuO.MatrixOps_input_dll();
                                    }
                                    aieng_cycle_error_flag = cuO.retrieve_error_flag();
                                    if (aieng_cycle_error_flag == 1)
                                    {
                                        exit_flag = 0;
                                        stop_flag = 0;
                                    }
                                    else
                                    {
                                        System.Windows.Application.Current.Dispatcher.BeginInvoke(() => {
                                            if (ai_start_flag == 1) startButton.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                                        });
                                    }
                                }

                                stop_flag = 0;
                                cuO.get_stop_flag(stop_flag);

                                // Cleared so that the section below starts the next recording.
                                do_speak_flag = false;
                            }
                        }

                        // Title 1 shows the plain DirectSound data only when neither combined
                        // graph was picked this cycle, that is, when both extra flags are 0.
                        if (graphwin_on && directsound_flag && !directsound_plusAIEng_flag && audio_on_extra_flag1 == 0 && audio_on_extra_flag2 == 0
                            && ikAudioInterrecplay.sound2Data != null)
                        {
                            graphW_title_flag = 1;

                            Action graph_wave_ds = () =>
                            {
                                if (grW != null)
                                {
                                    grW.change_title(graphW_title_flag);
                                    grW.GraphWaveform_byte(ikAudioInterrecplay.sound2Data);
                                }

                            };

                            this.Dispatcher.BeginInvoke(graph_wave_ds);
                        }

                        // A recording is started here and a DispatcherTimer stops it. The first
                        // tick only counts; the second sets rec_flag to 0, calls startRec again,
                        // sets do_speak_flag and stops the timer.
                        if (!do_speak_flag)
                        {

                            // startRec acts on rec_flag: 1 starts a recording, and 0 followed by
                            // the same call stops it, the pair OnClosing also uses.
                            rec_flag = 1;

                            ikAudioRecplay.startRec();

                            // Each new timer captures its own one_tick, so counts from earlier
                            // timers do not mix.
                            Int32 one_tick = 0;
                            System.Windows.Threading.DispatcherTimer speaktimer = new System.Windows.Threading.DispatcherTimer();
                            speaktimer.Tick += new EventHandler((s, ea) =>
                            {
                                if (one_tick > 0)
                                {
                                    rec_flag = 0;
                                    ikAudioRecplay.startRec();
                                    do_speak_flag = true;
                                    speaktimer.Stop();
                                }
                                one_tick++;
                            });
                            // The interval is 85 percent of the last cycle time, rounded up to
                            // whole milliseconds. A 200 ms cycle gives 170 ms ticks, so the
                            // recording stops after about 340 ms.
                            speaktimer.Interval = new TimeSpan(0, 0, 0, 0, (int)Math.Ceiling(time_elapsed_total * 0.85));
                            speaktimer.Start();


                            // speakLbl is refreshed as the recording starts, as it was when a
                            // recording was fed in.
                            speakLbl.Dispatcher.BeginInvoke(new InvokeDelegate(InvokeMethod_speakLbl));
                        }
                    }

                    //keyboard
                    if (!ai_flagged_stop_flag && stop_flag == 0 && exit_flag == 0)
                    {

                        // With the keyboard on, input region 3 is switched on and the key is fed
                        // in. MatrixOps_input_dll is called here without the cuda_on_flag test
                        // used for video and audio.
                        if (keyboard_on_flag == 1)
                        {

                            input_region3 = 1;

                            cuO.get_input_region3(input_region3);
                            // key_ascii is rescaled from SHORT_RANGE to SHORT_RANGE_HALF before
                            // cuO gets it.
                            cuO.get_keynum(apply_to_range_int16(SHORT_RANGE, SHORT_RANGE_HALF, key_ascii));
                            cuO.MatrixOps_input_dll();
                            aieng_cycle_error_flag = cuO.retrieve_error_flag();
                            if (aieng_cycle_error_flag == 1)
                            {
                                exit_flag = 0;
                                stop_flag = 0;
                            }
                            else
                            {
                                System.Windows.Application.Current.Dispatcher.BeginInvoke(() => {
                                    if (ai_start_flag == 1) startButton.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                                });
                            }

                        }
                        else
                        {
                            // With the keyboard off, cuO is sent 0 for region 3 and no key step
                            // runs.
                            input_region3 = 0;
                            cuO.get_input_region3(input_region3);
                        }

                        // stop_flag 0 is sent again after the keyboard stage, whether or not a key
                        // was used.
                        stop_flag = 0;
                        cuO.get_stop_flag(stop_flag);
                    }

                    cycle_ok_flag = cuO.retrieve_cycle_ok_flag();

                    if (!ai_flagged_stop_flag)
                    {
                        // Each counter is zeroed and sent to cuO in every cycle, along with
                        // stop_flag 0 and the current exit_flag.
                        cycle_complete = 0;
                        cuO.get_cycle_complete(cycle_complete);
                        matrix_total_node_count = 0;
                        cuO.get_matrix_total_node_count(matrix_total_node_count);
                        matrix_node_count = 0;
                        cuO.get_matrix_node_count(matrix_node_count);
                        matrix_row_count = 0;
                        cuO.get_matrix_row_count(matrix_row_count);
                        matrix_col_count = 0;
                        cuO.get_matrix_col_count(matrix_col_count);

                        stop_flag = 0;
                        cuO.get_stop_flag(stop_flag);

                        // The current exit_flag goes to cuO each cycle. OnClosing sets it to 1 and
                        // also sends it directly.
                        cuO.get_exit_flag(exit_flag);
                    }

                    cycle_ok_flag = cuO.retrieve_cycle_ok_flag();

                    // The inner and output step runs only while stop_flag and exit_flag are both
                    // 0.
                    if (!ai_flagged_stop_flag && stop_flag == 0)
                    {
                        if (exit_flag == 0)
                        {
                            // The shift, direction and input-value settings are sent again right
                            // before the inner step.
                            cuO.get_right_shift(right_shift);
                            cuO.get_rightleft_flag(rightleft_flag);
                            cuO.get_input_val_fac(input_val_fac);
                            cuO.get_matrix_nodes_display_flag(matrix_nodes_display_flag);
                            // Region 1 follows videoOnFlag and region 2 follows audio_on_flag;
                            // each switches its input and output regions together.
                            if (videoOnFlag)
                            {
                                input_region1 = 1;
                                cuO.get_input_region1(input_region1);
                                output_region1 = 1;
                                cuO.get_output_region1(output_region1);
                            }
                            else
                            {
                                input_region1 = 0;
                                cuO.get_input_region1(input_region1);
                                output_region1 = 0;
                                cuO.get_output_region1(output_region1);
                            }
                            if (audio_on_flag == 1)
                            {
                                input_region2 = 1;
                                cuO.get_input_region2(input_region2);
                                output_region2 = 1;
                                cuO.get_output_region2(output_region2);
                            }
                            else
                            {
                                input_region2 = 0;
                                cuO.get_input_region2(input_region2);
                                output_region2 = 0;
                                cuO.get_output_region2(output_region2);
                            }
                            // Runs after all region flags have been sent. tree_node_count_result
                            // is read straight after it.
                            cuO.MatrixOps_inner_output_dll();
                            tree_node_count_result = cuO.retrieve_tree_node_count();
                            aieng_cycle_error_flag = cuO.retrieve_error_flag();
                            if (aieng_cycle_error_flag == 1)
                            {
                                exit_flag = 0;
                                stop_flag = 0;
                            }
                            else
                            {
                                System.Windows.Application.Current.Dispatcher.BeginInvoke(() => {
                                    if (ai_start_flag == 1) startButton.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                                });
                            }
                        }

                        stop_flag = 0;
                        cuO.get_stop_flag(stop_flag);

                    }


                    cycle_ok_flag = cuO.retrieve_cycle_ok_flag();

                    if (!ai_flagged_stop_flag)
                    {

                        // Outputs are read back only when the engine is not bypassed, the frame
                        // was valid and cuO reports cycle_ok_flag 1.
                        if (!bypass_ai_flag && bmp_ok_flag && cycle_ok_flag == 1)
                        {
                            if (bmp_out_array1 != null && bmp_out_array1_length > 0)
                            {

                                //bmp_out_array1
                                for (uint iom = 0; iom < bmp_out_array1_length; iom++)
                                {
                                    // Reads bmp_out_array1_length values one at a time, so that
                                    // count must not exceed bmp_out_array1.Length.
                                    bmp_out_array1[iom] = cuO.retrieve_from_bmp_out_array1(iom);
                                }

                                //assign affinity prop values to array
                                if (matrix_nodes_display_flag == 11 && bmp_out_array1_aff != null && bmp_out_array1_length_aff > 0)
                                {
                                    // Affinity output is read only in display mode 11.
                                    for (uint iom = 0; iom < bmp_out_array1_length_aff; iom++)
                                    {
                                        bmp_out_array1_aff[iom] = cuO.retrieve_from_bmp_out_array1_aff(iom);
                                    }
                                }

                                aieng_cycle_error_flag = cuO.retrieve_error_flag();
                                // An error above 1 here skips the matrix copies and queues a
                                // startButton Click.
                                if (aieng_cycle_error_flag > 1)
                                {
                                    System.Windows.Application.Current.Dispatcher.BeginInvoke(() => {
                                        if (ai_start_flag == 1) startButton.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                                    });
                                }
                                else
                                {
                                    //get copy of matrix
                                    if (bmp_nodematrix_copy != null && matrix_nodes_display_flag == 10)
                                    {
                                        // Mode 10 copies innermatrix_array_length node-matrix
                                        // entries, so bmp_nodematrix_copy must be at least that
                                        // long.
                                        for (int iom = 0; iom < innermatrix_array_length; iom++)
                                        {
                                            bmp_nodematrix_copy[iom] = cuO.retrieve_NodeMatrix_copy_array(iom);
                                        }
                                    }
                                    // Mode 11 copies innermatrix_array_length_aff affinity
                                    // entries.
                                    if (bmp_nodematrix_copy_aff != null && bmp_nodematrix_copy_aff.Length != 0 && matrix_nodes_display_flag == 11)
                                    {
                                        for (int iom = 0; iom < innermatrix_array_length_aff; iom++)
                                        {
                                            bmp_nodematrix_copy_aff[iom] = cuO.retrieve_NodeMatrix_copy_array_aff(iom);
                                        }
                                    }
                                    // Node types are copied only when node_type_flag is 1 and
                                    // copy_type is set, using innermatrix_array_length.
                                    if (node_type_flag == 1 && bmp_nodematrix_copy_type != null && copy_type)
                                    {
                                        if (bmp_nodematrix_copy_type != null)
                                        {
                                            for (int iom = 0; iom < innermatrix_array_length; iom++)
                                            {
                                                bmp_nodematrix_copy_type[iom] = cuO.retrieve_NodeMatrix_copy_array_type(iom);
                                            }
                                        }
                                    }

                                }

                            }

                        }


                    }

                    cycle_ok_flag = cuO.retrieve_cycle_ok_flag();

                    //audio output back in from AI Engine, in audio_out_buffer
                    if (!ai_flagged_stop_flag && audio_on_flag == 1 && audio_out_buffer != null && audio_out_buffer.Length != 0
                        && audio_out_buffer_byte != null && audio_out_buffer_byte.Length != 0)
                    {
                        // The audio output is read from cuO, then each value is rescaled from
                        // SHORT_RANGE_HALF to BYTE_RANGE into audio_out_buffer_byte.
                        for (int iom = 0; iom < audio_out_buffer.Length; iom++)
                        {
                            audio_out_buffer[iom] = cuO.retrieve_from_audio_out_array(iom);
                        }
                        for (int iom = 0; iom < audio_out_buffer.Length; iom++)
                        {
                            audio_out_buffer_byte[iom] = (byte)apply_to_range_int(SHORT_RANGE_HALF, BYTE_RANGE, audio_out_buffer[iom]);
                        }

                        //graph audio_out_buffer
                        if (graphwin_on && audio_out_buffer != null && audio_on_extra_flag1 == 0 && audio_on_extra_flag2 == 0
                            && !directsound_flag && !directsound_plusAIEng_flag)
                        {
                            // Title 0 graphs the raw engine audio only when no other audio graph
                            // applies: both extra flags are 0 and neither DirectSound mode is on.
                            graphW_title_flag = 0;

                            Action graph_wave_a = () =>
                            {
                                if (grW != null)
                                {
                                    grW.change_title(graphW_title_flag);
                                    grW.GraphWaveform_byte(audio_out_buffer_byte);
                                }

                            };

                            this.Dispatcher.BeginInvoke(graph_wave_a);
                        }
                    }


                    // Marks that a cycle has reached this point.
                    ai_running = 1;

                    //v
                    if (!ai_flagged_stop_flag && bmp_out_array1 != null && audio_out_buffer != null)
                    {

                        // num_cycles_count feeds the cycle label. Once cuO counts one or more
                        // cycles, cando_audio turns true and nothing in this method sets it back
                        // during the run.
                        num_cycles_count = cuO.retrieve_num_cycles_count();

                        aiengCycleNoLabel.Dispatcher.BeginInvoke(new InvokeDelegate(InvokeMethod_aiengCycleNoLabel));

                        if (cuO.retrieve_num_cycles_count() >= 1)
                        {

                            cando_audio = true;

                        }


                        // Each shape sum starts from last cycle's value, not from 0, so the result
                        // is (previous value + sum of scaled slice) / slice length. For example, a
                        // previous value of 10, four slice values of 2 and a step of 3 give (10 +
                        // 24) / 4 = 8.5, kept as 8.5 or cut to 8 where the parameter is int.
                        cos_factor105_new_AI_fac_tmp = cos_factor105_new_AI_fac_prev;
                        helix_radius105_new_AI_fac_tmp = helix_radius105_new_AI_fac_prev;
                        morph_height105_new_AI_fac_tmp = morph_height105_new_AI_fac_prev;
                        radiusx_incr_new_AI_fac_tmp = radiusx_incr_new_AI_fac_prev;
                        shape_curve_degrees105_new_AI_fac_tmp = shape_curve_degrees105_new_AI_fac_prev;
                        shape_height105_new_AI_fac_tmp = shape_height105_new_AI_fac_prev;
                        shape_helix_wind_distance105_new_AI_fac_tmp = shape_helix_wind_distance105_new_AI_fac_prev;
                        shape_radius105_new_AI_fac_tmp = shape_radius105_new_AI_fac_prev;
                        shape_radius105_end_new_AI_fac_tmp = shape_radius105_end_new_AI_fac_prev;
                        shape_radius105_frequency_new_AI_fac_tmp = shape_radius105_frequency_new_AI_fac_prev;
                        shape_radius105_small_new_AI_fac_tmp = shape_radius105_small_new_AI_fac_prev;
                        shape_radius105_sphere_incr_fac_new_AI_fac_tmp = shape_radius105_sphere_incr_fac_new_AI_fac_prev;
                        shape_radiusx105_new_AI_fac_tmp = shape_radiusx105_new_AI_fac_prev;
                        shape_radiusy105_new_AI_fac_tmp = shape_radiusy105_new_AI_fac_prev;
                        shape_radiusz105_new_AI_fac_tmp = shape_radiusz105_new_AI_fac_prev;
                        shape_twist_degrees105_new_AI_fac_tmp = shape_twist_degrees105_new_AI_fac_prev;

                        shape_radius105_incr1_new_AI_fac_tmp = shape_radius105_incr1_new_AI_fac_prev;
                        shape_radius105_small_incr_new_AI_fac_tmp = shape_radius105_small_incr_new_AI_fac_prev;
                        shape_radiusx105_incr_new_AI_fac_tmp = shape_radiusx105_incr_new_AI_fac_prev;
                        shape_radiusy105_incr_new_AI_fac_tmp = shape_radiusy105_incr_new_AI_fac_prev;
                        shape_radiusz105_incr_new_AI_fac_tmp = shape_radiusz105_incr_new_AI_fac_prev;
                        shape_curve_degrees105_incr_new_AI_fac_tmp = shape_curve_degrees105_incr_new_AI_fac_prev;
                        cos_factor105_incr_new_AI_fac_tmp = cos_factor105_incr_new_AI_fac_prev;
                        radiusx_incr_incr_new_AI_fac_tmp = radiusx_incr_incr_new_AI_fac_prev;
                        shape_radius105_end_incr_incr_new_AI_fac_tmp = shape_radius105_end_incr_incr_new_AI_fac_prev;
                        shape_radius105_sphere_incr_fac_incr_new_AI_fac_tmp = shape_radius105_sphere_incr_fac_incr_new_AI_fac_prev;
                        shape_twist_degrees105_incr_new_AI_fac_tmp = shape_twist_degrees105_incr_new_AI_fac_prev;
                        helix_radius105_incr_new_AI_fac_tmp = helix_radius105_incr_new_AI_fac_prev;
                        shape_helix_wind_distance105_incr_new_AI_fac_tmp = shape_helix_wind_distance105_incr_new_AI_fac_prev;

                        // The divisor grows with high_num_end: 40000 gives 12, 1000 gives 8, 200
                        // gives 4 and 100 gives 2.
                        if (high_num_end > 32767)
                        {
                            total_range_shape_add_divisor = 12;
                        }
                        else if (high_num_end > 255)
                        {
                            total_range_shape_add_divisor = 8;
                        }
                        else if (high_num_end > 127)
                        {
                            total_range_shape_add_divisor = 4;
                        }
                        else
                        {
                            total_range_shape_add_divisor = 2;
                        }
                        // For example, param_range 4000 with divisor 8 gives 500. That value
                        // becomes total_range_shape for every shape mapping below.
                        total_range_shape_add = (int)((float)param_range / (float)total_range_shape_add_divisor);


                        // shapes_inc_value_fac is scaled by the divisor only while
                        // local_shapes_inc_value is computed. shapes_inc_value 5, a factor of 0.5
                        // and a divisor of 8 give a step of 20.
                        float local_shapes_inc_value_fac = shapes_inc_value_fac;
                        shapes_inc_value_fac *= total_range_shape_add_divisor;
                        int stop_count = single_param_shape_nodes_num;
                        int start_count = 0;
                        float div_fac_tmp = 0;
                        int local_shapes_inc_value = (int)(shapes_inc_value * shapes_inc_value_fac);

                        // bmp_out_array1 is cut into 26 consecutive slices of
                        // single_param_shape_nodes_num entries, one per shape parameter in the
                        // order below. In this first slice each product is cast to int before it
                        // is added.
                        for (int iom = 0; iom < stop_count; iom++)
                        {
                            shape_height105_new_AI_fac_tmp += (int)((float)bmp_out_array1[iom] * local_shapes_inc_value);
                        }
                        // Here stop_count still equals single_param_shape_nodes_num, so this
                        // divisor is the same one the other slices use. The int cast drops any
                        // fraction, so 8.75 becomes 8.
                        div_fac_tmp = (float)shape_height105_new_AI_fac_tmp / (float)stop_count;
                        shape_height105_new_AI_fac_tmp = (int)div_fac_tmp;
                        // Each slice starts where the previous one ended.
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            morph_height105_new_AI_fac_tmp += (int)((float)bmp_out_array1[iom] * local_shapes_inc_value);
                        }
                        div_fac_tmp = (float)morph_height105_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        morph_height105_new_AI_fac_tmp = (int)div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            // From here on the sums are floating point, so no fraction is lost per
                            // element.
                            shape_radiusx105_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_radiusx105_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_radiusx105_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_radiusy105_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_radiusy105_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_radiusy105_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_radiusz105_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_radiusz105_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_radiusz105_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            cos_factor105_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)cos_factor105_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        cos_factor105_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_curve_degrees105_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_curve_degrees105_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_curve_degrees105_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            helix_radius105_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)helix_radius105_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        helix_radius105_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            radiusx_incr_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)radiusx_incr_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        radiusx_incr_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_helix_wind_distance105_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_helix_wind_distance105_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_helix_wind_distance105_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_radius105_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_radius105_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_radius105_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_radius105_end_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_radius105_end_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_radius105_end_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_radius105_small_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_radius105_small_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_radius105_small_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_radius105_sphere_incr_fac_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_radius105_sphere_incr_fac_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_radius105_sphere_incr_fac_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_radius105_incr1_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_radius105_incr1_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_radius105_incr1_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_radius105_small_incr_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_radius105_small_incr_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_radius105_small_incr_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_radiusx105_incr_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_radiusx105_incr_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_radiusx105_incr_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_radiusy105_incr_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_radiusy105_incr_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_radiusy105_incr_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_radiusz105_incr_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_radiusz105_incr_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_radiusz105_incr_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_curve_degrees105_incr_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_curve_degrees105_incr_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_curve_degrees105_incr_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            cos_factor105_incr_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)cos_factor105_incr_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        cos_factor105_incr_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            radiusx_incr_incr_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)radiusx_incr_incr_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        radiusx_incr_incr_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_twist_degrees105_incr_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_twist_degrees105_incr_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_twist_degrees105_incr_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            helix_radius105_incr_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)helix_radius105_incr_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        helix_radius105_incr_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        stop_count += single_param_shape_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            shape_helix_wind_distance105_incr_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                        }
                        div_fac_tmp = (float)shape_helix_wind_distance105_incr_new_AI_fac_tmp / (float)single_param_shape_nodes_num;
                        shape_helix_wind_distance105_incr_new_AI_fac_tmp = div_fac_tmp;
                        start_count = stop_count;
                        // The last slice also takes shape_remainder entries, bounded by the array
                        // length, and its average uses the widened count; with a remainder of 12,
                        // a 38-entry slice becomes 50.
                        stop_count += single_param_shape_nodes_num + shape_remainder;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            if (iom < bmp_out_array1.Length)
                            {
                                shape_twist_degrees105_new_AI_fac_tmp += (float)bmp_out_array1[iom] * local_shapes_inc_value;
                            }
                        }
                        div_fac_tmp = (float)shape_twist_degrees105_new_AI_fac_tmp / (float)(single_param_shape_nodes_num + shape_remainder);
                        shape_twist_degrees105_new_AI_fac_tmp = div_fac_tmp;
                        // Restores the factor. Without this the divisor scaling would build up
                        // from cycle to cycle, so 0.5 would become 4 and then 32.
                        shapes_inc_value_fac = local_shapes_inc_value_fac;


                        // The time base for the change rates is the last cycle time in ms, at
                        // least 1, times 1.2. 250 ms gives 300 and 0 ms gives 1.2.
                        time_elapsed_total_mod = Math.Max(time_elapsed_total, 1) * 1.2;

                        // Without nsh the averages are still computed, but no shape parameter is
                        // mapped or sent.
                        if (nsh != null)
                        {
                            //height
                            total_range_shape = total_range_shape_add;
                            // The height range is max - 2 - min, so a max of 100 and a min of 10
                            // give 88. The averaged sum goes with total_range_shape, this range
                            // and the minimum to apply_to_range_int_posneg, and Math.Abs makes the
                            // result non-negative.
                            shape_height105_range = shape_height105_max - 2 - shape_height105_min;
                            try
                            {
                                shape_height105_new_AI_fac = Math.Abs(apply_to_range_int_posneg(total_range_shape,
                                                                             shape_height105_range, shape_height105_min, shape_height105_new_AI_fac_tmp));
                            }
                            catch
                            {
                                // If the mapping throws, the parameter falls back to 1, as every
                                // parameter below does.
                                shape_height105_new_AI_fac = 1;
                            }
                            // nsh receives the new value in every cycle, with or without time
                            // sync.
                            nsh.get_shape_height105_new_AI_fac(shape_height105_new_AI_fac);
                            // With shape_time_sync_flag 1, nsh also gets the change per unit of
                            // the time base. A move from 10 to 40 over a base of 300 gives 0.1,
                            // which the int cast turns into 0.
                            if (shape_time_sync_flag == 1)
                            {
                                shape_height105_incr_AI_fac = (int)(Math.Abs(shape_height105_new_AI_fac - shape_height105_new_AI_fac_prev)
                                    / time_elapsed_total_mod);
                                nsh.get_shape_height105_incr_AI_fac(shape_height105_incr_AI_fac);
                            }

                            //morph height
                            total_range_shape = total_range_shape_add;
                            // The morph height range runs up to the height just computed, so
                            // height must be mapped first. A height of 60 and a morph minimum of 5
                            // give a range of 55.
                            morph_height105_range = shape_height105_new_AI_fac - morph_height105_min;
                            try
                            {
                                morph_height105_new_AI_fac = Math.Abs(apply_to_range_int_posneg(total_range_shape, morph_height105_range,
                                                                                                       morph_height105_min, morph_height105_new_AI_fac_tmp));
                            }
                            catch
                            {
                                morph_height105_new_AI_fac = 1;
                            }
                            nsh.get_morph_height105_new_AI_fac(morph_height105_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                morph_height105_incr_AI_fac = (int)(Math.Abs(morph_height105_new_AI_fac - morph_height105_new_AI_fac_prev)
                                                                      / time_elapsed_total_mod);
                                nsh.get_morph_height105_incr_AI_fac(morph_height105_incr_AI_fac);
                            }

                            //x radius
                            total_range_shape = total_range_shape_add;
                            // The x radius range is twice the maximum, so 3.5 gives 7 after the
                            // int cast, and the minimum is forced to 0. The y and z radii below
                            // follow the same rule.
                            shape_float_tmp1 = shape_radiusx105_max * 100f * 2f / 100;
                            shape_radiusx105_min = 0;
                            shape_radiusx105_range = shape_float_tmp1 - shape_radiusx105_min;
                            try
                            {
                                shape_radiusx105_new_AI_fac = Math.Abs((float)apply_to_range_int_posneg(total_range_shape, (int)shape_radiusx105_range,
                                                                                                               (int)shape_radiusx105_min, (int)shape_radiusx105_new_AI_fac_tmp));
                            }
                            catch
                            {
                                shape_radiusx105_new_AI_fac = 1;
                            }
                            nsh.get_shape_radiusx105_new_AI_fac(shape_radiusx105_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                shape_radiusx105_incr_AI_fac = (float)(Math.Abs(shape_radiusx105_new_AI_fac - shape_radiusx105_new_AI_fac_prev)
                                                                       / time_elapsed_total_mod);
                                nsh.get_shape_radiusx105_incr_AI_fac(shape_radiusx105_incr_AI_fac);
                            }

                            //y radius
                            total_range_shape = total_range_shape_add;
                            shape_float_tmp1 = shape_radiusy105_max * 100f * 2f / 100;
                            shape_radiusy105_min = 0;
                            shape_radiusy105_range = shape_float_tmp1 - shape_radiusy105_min;
                            try
                            {
                                shape_radiusy105_new_AI_fac = Math.Abs((float)apply_to_range_int_posneg(total_range_shape, (int)shape_radiusy105_range,
                                                                                                               (int)shape_radiusy105_min, (int)shape_radiusy105_new_AI_fac_tmp));
                            }
                            catch
                            {
                                shape_radiusy105_new_AI_fac = 1;
                            }
                            nsh.get_shape_radiusy105_new_AI_fac(shape_radiusy105_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                shape_radiusy105_incr_AI_fac = (float)(Math.Abs(shape_radiusy105_new_AI_fac - shape_radiusy105_new_AI_fac_prev)
                                                                       / time_elapsed_total_mod);
                                nsh.get_shape_radiusy105_incr_AI_fac(shape_radiusy105_incr_AI_fac);
                            }

                            //z radius
                            total_range_shape = total_range_shape_add;
                            shape_float_tmp1 = shape_radiusz105_max * 100f * 2f / 100;
                            shape_radiusz105_min = 0;
                            shape_radiusz105_range = shape_float_tmp1 - shape_radiusz105_min;
                            try
                            {
                                shape_radiusz105_new_AI_fac = Math.Abs((float)apply_to_range_int_posneg(total_range_shape, (int)shape_radiusz105_range,
                                                                                                               (int)shape_radiusz105_min, (int)shape_radiusz105_new_AI_fac_tmp));
                            }
                            catch
                            {
                                shape_radiusz105_new_AI_fac = 1;
                            }
                            nsh.get_shape_radiusz105_new_AI_fac(shape_radiusz105_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                shape_radiusz105_incr_AI_fac = (float)(Math.Abs(shape_radiusz105_new_AI_fac - shape_radiusz105_new_AI_fac_prev)
                                                                       / time_elapsed_total_mod);
                                nsh.get_shape_radiusz105_incr_AI_fac(shape_radiusz105_incr_AI_fac);
                            }

                            //cos factor
                            total_range_shape = total_range_shape_add;
                            // The cos factor is scaled by 1000 so that its fraction survives the
                            // int mapping, then divided back. Limits of 0.5 and 1.5 give 500 to
                            // 1500, a range of 1000, and a mapped 750 gives 0.75.
                            shape_float_tmp1 = cos_factor105_max * 1000f;
                            shape_float_tmp0 = cos_factor105_min * 1000f;
                            cos_factor105_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                cos_factor105_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)cos_factor105_range,
                                                           (int)shape_float_tmp0, (int)cos_factor105_new_AI_fac_tmp)) / 1000;
                            }
                            catch
                            {
                                cos_factor105_new_AI_fac = 1;
                            }
                            nsh.get_cos_factor105_new_AI_fac(cos_factor105_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                cos_factor105_incr_AI_fac = (float)(Math.Abs(cos_factor105_new_AI_fac - cos_factor105_new_AI_fac_prev)
                                                         / time_elapsed_total_mod);
                                nsh.get_cos_factor105_incr_AI_fac(cos_factor105_incr_AI_fac);
                            }

                            //curvedegrees
                            total_range_shape = total_range_shape_add;
                            // Curve degrees use a scale of 100 in the same way, so a mapped 4520
                            // gives 45.2.
                            shape_float_tmp1 = shape_curve_degrees105_max * 100f;
                            shape_float_tmp0 = shape_curve_degrees105_min * 100f;
                            shape_curve_degrees105_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_curve_degrees105_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_curve_degrees105_range,
                                                                                    (int)shape_float_tmp0, (int)shape_curve_degrees105_new_AI_fac_tmp)) / 100;
                            }
                            catch
                            {
                                shape_curve_degrees105_new_AI_fac = 1;
                            }
                            nsh.get_shape_curve_degrees105_new_AI_fac(shape_curve_degrees105_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                shape_curve_degrees105_incr_AI_fac = (float)(Math.Abs(shape_curve_degrees105_new_AI_fac - shape_curve_degrees105_new_AI_fac_prev)
                                                                     / time_elapsed_total_mod);
                                nsh.get_shape_curve_degrees105_incr_AI_fac(shape_curve_degrees105_incr_AI_fac);
                            }

                            //helix radius add on
                            total_range_shape = total_range_shape_add;
                            // The helix radius range is twice its maximum, and the result is the
                            // distance from that maximum. A maximum of 5 gives a range of 10, and
                            // a mapped 3 gives |3 - 5| = 2.
                            helix_radius105_range = helix_radius105_max * 100f * 2f / 100f;
                            try
                            {
                                helix_radius105_new_AI_fac = Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)helix_radius105_range,
                                                                              (int)helix_radius105_min, (int)helix_radius105_new_AI_fac_tmp) - helix_radius105_max);
                            }
                            catch
                            {
                                helix_radius105_new_AI_fac = 1;
                            }
                            nsh.get_helix_radius105_new_AI_fac(helix_radius105_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                helix_radius105_incr_AI_fac = (float)(Math.Abs(helix_radius105_new_AI_fac - helix_radius105_new_AI_fac_prev)
                                                                       / time_elapsed_total_mod);
                                nsh.get_helix_radius105_incr_AI_fac(helix_radius105_incr_AI_fac);
                            }

                            //radius x increment
                            total_range_shape = total_range_shape_add;
                            // The x radius increment uses a scale of 1000 between
                            // radiusx_incr_max_min and radiusx_incr_max_max.
                            shape_float_tmp1 = radiusx_incr_max_max * 1000;
                            shape_float_tmp0 = radiusx_incr_max_min * 1000;
                            radiusx_incr_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                radiusx_incr_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)radiusx_incr_range,
                                                                                                   (int)shape_float_tmp0, (int)radiusx_incr_new_AI_fac_tmp)) / 1000;
                            }
                            catch
                            {
                                radiusx_incr_new_AI_fac = 1;
                            }
                            nsh.get_radiusx_incr_new_AI_fac(radiusx_incr_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                radiusx_incr_incr_AI_fac = (float)(Math.Abs(radiusx_incr_new_AI_fac - radiusx_incr_new_AI_fac_prev)
                                                           / time_elapsed_total_mod);
                                nsh.get_radiusx_incr_incr_AI_fac(radiusx_incr_incr_AI_fac);
                            }

                            //helix wind distance
                            total_range_shape = total_range_shape_add;
                            // The wind distance range is (max - min) × 100, and the result is
                            // divided back by 100.
                            shape_helix_wind_distance105_range = shape_helix_wind_distance105_max * 100
                                                                - shape_helix_wind_distance105_min * 100;
                            try
                            {
                                shape_helix_wind_distance105_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_helix_wind_distance105_range,
                                                                                          (int)shape_helix_wind_distance105_min, (int)shape_helix_wind_distance105_new_AI_fac_tmp)) / 100;
                            }
                            catch
                            {
                                shape_helix_wind_distance105_new_AI_fac = 1;
                            }
                            nsh.get_shape_helix_wind_distance105_new_AI_fac(shape_helix_wind_distance105_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                shape_helix_wind_distance105_incr_AI_fac = (float)(Math.Abs(shape_helix_wind_distance105_new_AI_fac - shape_helix_wind_distance105_new_AI_fac_prev)
                                                                           / time_elapsed_total_mod);
                                nsh.get_shape_helix_wind_distance105_incr_AI_fac(shape_helix_wind_distance105_incr_AI_fac);
                            }

                            //radius
                            total_range_shape = total_range_shape_add;
                            // Radius uses a scale of 100. With time sync on, its change rate goes
                            // to nsh through the incr1 setter.
                            shape_float_tmp1 = shape_radius105_max * 100f;
                            shape_float_tmp0 = shape_radius105_min * 100f;
                            shape_radius105_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_radius105_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_radius105_range,
                                                                                              (int)shape_float_tmp0, (int)shape_radius105_new_AI_fac_tmp)) / 100;
                            }
                            catch
                            {
                                shape_radius105_new_AI_fac = 1;
                            }
                            nsh.get_shape_radius105_new_AI_fac(shape_radius105_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                shape_radius105_incr1_AI_fac = (float)(Math.Abs(shape_radius105_new_AI_fac - shape_radius105_new_AI_fac_prev)
                                                               / time_elapsed_total_mod);
                                nsh.get_shape_radius105_incr1_AI_fac(shape_radius105_incr1_AI_fac);
                            }

                            //radius end
                            total_range_shape = total_range_shape_add;
                            // Radius end starts at 0 and uses a scale of 1000, so a maximum of
                            // 0.25 gives a range of 250.
                            shape_float_tmp1 = shape_radius105_end_max * 1000;
                            shape_float_tmp0 = 0;
                            shape_radius105_end_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_radius105_end_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_radius105_end_range,
                                                                                                   (int)shape_float_tmp0, (int)shape_radius105_end_new_AI_fac_tmp)) / 1000;
                            }
                            catch
                            {
                                shape_radius105_end_new_AI_fac = 1;
                            }
                            nsh.get_shape_radius105_end_new_AI_fac(shape_radius105_end_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                shape_radius105_end_incr_AI_fac = (float)(Math.Abs(shape_radius105_end_new_AI_fac - shape_radius105_end_new_AI_fac_prev)
                                                                  / time_elapsed_total_mod);
                                nsh.get_shape_radius105_end_incr_incr_AI_fac(shape_radius105_end_incr_AI_fac);
                            }

                            //radius sphere small
                            total_range_shape = total_range_shape_add;
                            // The small sphere radius is mapped without Math.Abs, so its value
                            // keeps its sign.
                            shape_float_tmp1 = shape_radius105_small_max * 100f;
                            shape_float_tmp0 = shape_radius105_small_min * 100f;
                            shape_radius105_small_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_radius105_small_new_AI_fac = apply_to_range_int_posneg(total_range_shape, (int)shape_radius105_small_range,
                                                                                   (int)shape_float_tmp0, (int)shape_radius105_small_new_AI_fac_tmp) / 100f;
                            }
                            catch
                            {
                                shape_radius105_small_new_AI_fac = 1;
                            }
                            nsh.get_shape_radius105_small_new_AI_fac(shape_radius105_small_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                shape_radius105_small_incr_AI_fac = (float)(Math.Abs(shape_radius105_small_new_AI_fac - shape_radius105_small_new_AI_fac_prev)
                                                                       / time_elapsed_total_mod);
                                nsh.get_shape_radius105_small_incr_AI_fac(shape_radius105_small_incr_AI_fac);
                            }

                            //twist degrees
                            total_range_shape = total_range_shape_add;
                            shape_float_tmp1 = shape_twist_degrees105_max * 100;
                            shape_float_tmp0 = shape_twist_degrees105_min * 100;
                            shape_twist_degrees105_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_twist_degrees105_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_twist_degrees105_range,
                                                                                                            (int)shape_float_tmp0, (int)shape_twist_degrees105_new_AI_fac_tmp)) / 100;
                            }
                            catch
                            {
                                shape_twist_degrees105_new_AI_fac = 1;
                            }
                            nsh.get_shape_twist_degrees105_new_AI_fac(shape_twist_degrees105_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                shape_twist_degrees105_incr_AI_fac = (float)(Math.Abs(shape_twist_degrees105_new_AI_fac - shape_twist_degrees105_new_AI_fac_prev)
                                                                     / time_elapsed_total_mod);
                                nsh.get_shape_twist_degrees105_incr_AI_fac(shape_twist_degrees105_incr_AI_fac);
                            }

                            //shape rad incr 1
                            total_range_shape = total_range_shape_add;
                            // Increments use a scale of 10000, so limits of 0.0001 and 0.005 give
                            // 1 to 50. With time sync on, this parameter's rate goes to the same
                            // nsh setter after its value.
                            shape_float_tmp1 = shape_radius105_incr1_max * 10000f;
                            shape_float_tmp0 = shape_radius105_incr1_min * 10000f;
                            shape_radius105_incr1_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_radius105_incr1_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_radius105_incr1_range,
                                                                                                            (int)shape_float_tmp0, (int)shape_radius105_incr1_new_AI_fac_tmp)) / 10000;
                            }
                            catch
                            {
                                shape_radius105_incr1_new_AI_fac = 1;
                            }
                            nsh.get_shape_radius105_incr1_AI_fac(shape_radius105_incr1_new_AI_fac);
                            if (shape_time_sync_flag == 1)
                            {
                                shape_radius105_incr1_incr_AI_fac = (float)(Math.Abs(shape_radius105_incr1_new_AI_fac - shape_radius105_incr1_new_AI_fac_prev)
                                                                / time_elapsed_total_mod);
                                nsh.get_shape_radius105_incr1_AI_fac(shape_radius105_incr1_incr_AI_fac);
                            }

                            //shape rad small incr
                            total_range_shape = total_range_shape_add;
                            shape_float_tmp1 = shape_radius105_small_incr_max * 10000f;
                            shape_float_tmp0 = shape_radius105_small_incr_min * 10000f;
                            shape_radius105_small_incr_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_radius105_small_incr_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_radius105_small_incr_range,
                                                                                                                   (int)shape_float_tmp0, (int)shape_radius105_small_incr_new_AI_fac_tmp)) / 10000;
                            }
                            catch
                            {
                                shape_radius105_small_incr_new_AI_fac = 1;
                            }
                            // The increment parameters after this one are sent without any
                            // time-synced rate.
                            nsh.get_shape_radius105_small_incr_AI_fac(shape_radius105_small_incr_new_AI_fac);

                            //radiusx increment
                            total_range_shape = total_range_shape_add;
                            // The x, y and z radius increments share the 10000 scale, each with
                            // its own limits.
                            shape_float_tmp1 = shape_radiusx105_incr_max * 10000f;
                            shape_float_tmp0 = shape_radiusx105_incr_min * 10000f;
                            shape_radiusx105_incr_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_radiusx105_incr_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_radiusx105_incr_range,
                                                                                                             (int)shape_float_tmp0, (int)shape_radiusx105_incr_new_AI_fac_tmp)) / 10000;
                            }
                            catch
                            {
                                shape_radiusx105_incr_new_AI_fac = 1;
                            }
                            nsh.get_shape_radiusx105_incr_AI_fac(shape_radiusx105_incr_new_AI_fac);

                            //radiusy increment
                            total_range_shape = total_range_shape_add;
                            shape_float_tmp1 = shape_radiusy105_incr_max * 10000f;
                            shape_float_tmp0 = shape_radiusy105_incr_min * 10000f;
                            shape_radiusy105_incr_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_radiusy105_incr_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_radiusy105_incr_range,
                                                                                                            (int)shape_float_tmp0, (int)shape_radiusy105_incr_new_AI_fac_tmp)) / 10000;
                            }
                            catch
                            {
                                shape_radiusy105_incr_new_AI_fac = 1;
                            }
                            nsh.get_shape_radiusy105_incr_AI_fac(shape_radiusy105_incr_new_AI_fac);

                            //radiusz increment
                            total_range_shape = total_range_shape_add;
                            shape_float_tmp1 = shape_radiusz105_incr_max * 10000f;
                            shape_float_tmp0 = shape_radiusz105_incr_min * 10000f;
                            shape_radiusz105_incr_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_radiusz105_incr_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_radiusz105_incr_range,
                                                                                                            (int)shape_float_tmp0, (int)shape_radiusz105_incr_new_AI_fac_tmp)) / 10000;
                            }
                            catch
                            {
                                shape_radiusz105_incr_new_AI_fac = 1;
                            }
                            nsh.get_shape_radiusz105_incr_AI_fac(shape_radiusz105_incr_new_AI_fac);

                            //curved degrees increment
                            total_range_shape = total_range_shape_add;
                            shape_float_tmp1 = shape_curve_degrees105_incr_max * 10000f;
                            shape_float_tmp0 = shape_curve_degrees105_incr_min * 10000f;
                            shape_curve_degrees105_incr_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_curve_degrees105_incr_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_curve_degrees105_incr_range,
                                                                                                                 (int)shape_float_tmp0, (int)shape_curve_degrees105_incr_new_AI_fac_tmp)) / 10000;
                            }
                            catch
                            {
                                shape_curve_degrees105_incr_new_AI_fac = 1;
                            }
                            nsh.get_shape_curve_degrees105_incr_AI_fac(shape_curve_degrees105_incr_new_AI_fac);

                            //cos factor increment
                            total_range_shape = total_range_shape_add;
                            shape_float_tmp1 = cos_factor105_incr_max * 10000f;
                            shape_float_tmp0 = cos_factor105_incr_min * 10000f;
                            cos_factor105_incr_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                cos_factor105_incr_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)cos_factor105_incr_range, (int)shape_float_tmp0,
                                                                                                        (int)cos_factor105_incr_new_AI_fac_tmp)) / 10000;
                            }
                            catch
                            {
                                cos_factor105_incr_new_AI_fac = 1;
                            }
                            nsh.get_cos_factor105_incr_AI_fac(cos_factor105_incr_new_AI_fac);

                            //radiusx increment incrementing
                            total_range_shape = total_range_shape_add;
                            shape_float_tmp1 = radiusx_incr_incr_max * 10000f;
                            shape_float_tmp0 = radiusx_incr_incr_min * 10000f;
                            radiusx_incr_incr_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                radiusx_incr_incr_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)radiusx_incr_incr_range, (int)shape_float_tmp0,
                                                                                                        (int)radiusx_incr_incr_new_AI_fac_tmp)) / 10000;
                            }
                            catch
                            {
                                radiusx_incr_incr_new_AI_fac = 1;
                            }
                            nsh.get_radiusx_incr_incr_AI_fac(radiusx_incr_incr_new_AI_fac);

                            //twist degrees incrementing
                            total_range_shape = total_range_shape_add;
                            shape_float_tmp1 = shape_twist_degrees105_incr_max * 10000f;
                            shape_float_tmp0 = shape_twist_degrees105_incr_min * 10000f;
                            shape_twist_degrees105_incr_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_twist_degrees105_incr_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_twist_degrees105_incr_range,
                                                                                                                 (int)shape_float_tmp0, (int)shape_twist_degrees105_incr_new_AI_fac_tmp)) / 10000;
                            }
                            catch
                            {
                                shape_twist_degrees105_incr_new_AI_fac = 1;
                            }
                            nsh.get_shape_twist_degrees105_incr_AI_fac(shape_twist_degrees105_incr_new_AI_fac);

                            //helix radius increment
                            total_range_shape = total_range_shape_add;
                            shape_float_tmp1 = helix_radius105_incr_max * 10000f;
                            shape_float_tmp0 = helix_radius105_incr_min * 10000f;
                            helix_radius105_incr_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                helix_radius105_incr_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)helix_radius105_incr_range,
                                                                                                            (int)shape_float_tmp0, (int)helix_radius105_incr_new_AI_fac_tmp)) / 10000;
                            }
                            catch
                            {
                                helix_radius105_incr_new_AI_fac = 1;
                            }
                            nsh.get_helix_radius105_incr_AI_fac(helix_radius105_incr_new_AI_fac);

                            //helix wind distance incrementing
                            total_range_shape = total_range_shape_add;
                            shape_float_tmp1 = shape_helix_wind_distance105_incr_max * 10000f;
                            shape_float_tmp0 = shape_helix_wind_distance105_incr_min * 10000f;
                            shape_helix_wind_distance105_incr_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_helix_wind_distance105_incr_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_helix_wind_distance105_incr_range,
                                                                                                                         (int)shape_float_tmp0, (int)shape_helix_wind_distance105_incr_new_AI_fac_tmp)) / 10000;
                            }
                            catch
                            {
                                shape_helix_wind_distance105_incr_new_AI_fac = 1;
                            }
                            nsh.get_shape_helix_wind_distance105_incr_AI_fac(shape_helix_wind_distance105_incr_new_AI_fac);

                            //shape radius sphere increment fac
                            total_range_shape = total_range_shape_add;
                            // The sphere increment factor uses a scale of 100.
                            shape_float_tmp1 = shape_radius105_sphere_incr_fac_max * 100f;
                            shape_float_tmp0 = shape_radius105_sphere_incr_fac_min * 100f;
                            shape_radius105_sphere_incr_fac_range = shape_float_tmp1 - shape_float_tmp0;
                            try
                            {
                                shape_radius105_sphere_incr_fac_new_AI_fac = (float)Math.Abs(apply_to_range_int_posneg(total_range_shape, (int)shape_radius105_sphere_incr_fac_range,
                                                                                                                      (int)shape_float_tmp0, (int)shape_radius105_sphere_incr_fac_new_AI_fac_tmp)) / 100;
                            }
                            catch
                            {
                                shape_radius105_sphere_incr_fac_new_AI_fac = 1;
                            }
                            // The last shape value sent to nsh in this cycle.
                            nsh.get_shape_radius105_sphere_incr_fac_new_AI_fac(shape_radius105_sphere_incr_fac_new_AI_fac);
                        }

                        // Audio sums start at 0 each cycle and are neither multiplied by the step
                        // nor divided by the slice length, unlike the shape sums.
                        audio_rad_AI_fac_tmp = 0;
                        audio_rot_AI_fac_tmp = 0;
                        audio_amplitude_AI_fac_tmp = 0;
                        audio_frequency_AI_fac_tmp = 0;
                        audio_sample_rate_AI_fac_tmp = 0;
                        // With shape_audio_include_flag set, the shape step is added to every
                        // audio factor, so a step of 20 raises each factor by 20.
                        int audio_rad_add_flag_num = 0;
                        if (shape_audio_include_flag)
                        {
                            audio_rad_add_flag_num = local_shapes_inc_value;
                        }
                        // audio_out_buffer is split into five slices in this order: rad, rot,
                        // amplitude, frequency and sample rate.
                        stop_count = single_param_audio_nodes_num;
                        start_count = 0;
                        for (int iom = 0; iom < stop_count; iom++)
                        {
                            audio_rad_AI_fac_tmp += audio_out_buffer[iom];
                        }
                        start_count = stop_count;
                        stop_count += single_param_audio_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            audio_rot_AI_fac_tmp += audio_out_buffer[iom];
                        }
                        start_count = stop_count;
                        stop_count += single_param_audio_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            audio_amplitude_AI_fac_tmp += audio_out_buffer[iom];
                        }
                        start_count = stop_count;
                        stop_count += single_param_audio_nodes_num;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            audio_frequency_AI_fac_tmp += audio_out_buffer[iom];
                        }
                        start_count = stop_count;
                        // The last audio slice is widened by audio_remainder and bounded by the
                        // array length, like the last shape slice.
                        stop_count += single_param_audio_nodes_num + audio_remainder;
                        for (int iom = start_count; iom < stop_count; iom++)
                        {
                            if (iom < audio_out_buffer.Length)
                            {
                                audio_sample_rate_AI_fac_tmp += audio_out_buffer[iom];
                            }
                        }
                        // Each sum goes through apply_to_range_float from total_range_audio to the
                        // factor's own range, then gets the add-on, then is raised to its minimum
                        // if it falls below it.
                        if (nsh != null)
                        {
                            //audio_rad_AI_fac
                            audio_rad_AI_fac = apply_to_range_float(total_range_audio, audio_rad_AI_fac_range, audio_rad_AI_fac_tmp) + audio_rad_add_flag_num;
                            // The minimum is applied after the add-on, so it holds for the value
                            // nsh receives.
                            if (audio_rad_AI_fac < audio_rad_AI_fac_min)
                            {
                                audio_rad_AI_fac = audio_rad_AI_fac_min;
                            }
                            nsh.get_audio_rad_AI_fac(audio_rad_AI_fac);
                            //audio_rot_AI_fac
                            audio_rot_AI_fac = apply_to_range_float(total_range_audio, audio_rot_AI_fac_range, audio_rot_AI_fac_tmp) + audio_rad_add_flag_num;
                            if (audio_rot_AI_fac < audio_rot_AI_fac_min)
                            {
                                audio_rot_AI_fac = audio_rot_AI_fac_min;
                            }
                            nsh.get_audio_rot_AI_fac(audio_rot_AI_fac);
                            //audio_amplitude_AI_fac
                            audio_amplitude_AI_fac = apply_to_range_float(total_range_audio, audio_amplitude_AI_fac_range, audio_amplitude_AI_fac_tmp) + audio_rad_add_flag_num;
                            if (audio_amplitude_AI_fac < audio_amplitude_AI_fac_min)
                            {
                                audio_amplitude_AI_fac = audio_amplitude_AI_fac_min;
                            }
                            nsh.get_audio_amplitude_AI_fac(audio_amplitude_AI_fac);
                            //audio_frequency_AI_fac
                            audio_frequency_AI_fac = apply_to_range_float(total_range_audio, audio_frequency_AI_fac_range, audio_frequency_AI_fac_tmp) + audio_rad_add_flag_num;
                            if (audio_frequency_AI_fac < audio_frequency_AI_fac_min)
                            {
                                audio_frequency_AI_fac = audio_frequency_AI_fac_min;
                            }
                            nsh.get_audio_frequency_AI_fac(audio_frequency_AI_fac);
                            //audio_sample_rate_AI_fac
                            audio_sample_rate_AI_fac = apply_to_range_int(total_range_audio, audio_sample_rate_AI_fac_range, audio_sample_rate_AI_fac_tmp) + audio_rad_add_flag_num;
                            if (audio_sample_rate_AI_fac < audio_sample_rate_AI_fac_min)
                            {
                                audio_sample_rate_AI_fac = audio_sample_rate_AI_fac_min;
                            }
                            nsh.get_audio_sample_rate_AI_fac(audio_sample_rate_AI_fac);
                        }
                    }

                    // Labels are updated through their own dispatchers.
                    labelop1.Dispatcher.BeginInvoke(new InvokeDelegate(InvokeMethod_labelop1));

                    // Stopped after every stage, so time_elapsed_total covers the whole cycle,
                    // including the hand-off to nsh.
                    AIEngSw.Stop();

                    time_elapsed_total = AIEngSw.ElapsedMilliseconds;

                    // Under 1 ms shows as "< 1". Otherwise digits are grouped, so 1234 shows as
                    // 1,234.
                    if (time_elapsed_total < 1)
                    {
                        cycletimes_string = "< 1";
                    }
                    else
                    {
                        cycletimes_string = time_elapsed_total.ToString("#,##0");
                    }
                    // labelop2_1 shows cycletimes_string through its dispatcher.
                    labelop2_1.Dispatcher.BeginInvoke(new InvokeDelegate(InvokeMethod_labelop2_1));
                }

                // Reached once the loop ends, either through stop_flag_triggered or through a
                // nonzero stop_flag.
                ai_running = 0;
                // aiRunningFlag false ends OnClosing's wait loop, and later closes then skip the
                // confirmation dialog.
                aiRunningFlag = false;
            }

            // Cleared after every run, even when no matrix was defined and no cycle ran. The next
            // run's loop would otherwise end at once, and OnClosing's wait on aiRunningFlag can
            // finish.
            stop_flag_triggered = false;
            aiRunningFlag = false;
        }



    }
}
