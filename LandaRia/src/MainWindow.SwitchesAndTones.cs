/*
 * Switches the main window between display, bypass, video, audio and keyboard modes, and
 * synthesises tone samples into a short array. The display-mode radio buttons and the grid
 * checkbox only record a mode number or grid flag and clear node_area_tuned_flag. The static
 * *_calcs methods then fill the shared node size and offset fields for a layout and set that flag
 * again. The checkbox handlers start or stop webcam capture and audio recording, enable or disable
 * the matching settings-window controls, and push region and keyboard flags to cuO. Settings, help
 * and graph windows are opened here, and their static Closed handlers reset the stored references.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Media;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Selects display mode 3. It records the mode, marks the node layout stale and keeps the
        /// picture box and capture sizes in step, then mirrors the choice on the settings window
        /// when that window is open.
        /// </summary>
        private void AIEngDisplayradioBtn3_Checked(object sender, RoutedEventArgs e)
        {
            // Keeps the button from taking keyboard focus once it has been clicked.
            AIEngDisplayradioBtn3.Focusable = false;
            matrix_display_flag = 3;
            // Clearing the flag marks node sizes and offsets as stale; the *_calcs methods set it
            // back to true after recomputing them.
            node_area_tuned_flag = false;
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // The capture size follows the picture box, which now stretches each frame to fit.
            WebCamCap.CaptureHeight = pictureBox1.Height;
            WebCamCap.CaptureWidth = pictureBox1.Width;
            playbRect.Fill = playbCanvsolidBrush;
            displayPlusLbl.Visibility = Visibility.Hidden;
            // seW is non-null only while the settings window exists, since seW_Closed resets it to
            // null.
            if (seW != null)
            {
                // Finds the open settingsWindow among the application's windows and checks its
                // mode-3 button, so both windows show the same mode.
                settingsWindow settingsW = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is settingsWindow) as settingsWindow;
                settingsW.AIEngDisplayradioSetWinBtn3.IsChecked = true;
            }
        }

        /// <summary>
        /// Computes node size and centring offsets for mode 3 with the grid on, over the n_rows - 2
        /// inner rows. With VI_HEIGHT 240, VI_WIDTH 320 and n_rows 5: the multiple is 3, the node
        /// side is floor(240 / 11) = 21, offset_width is (320 - 3 * 22) / 2 = 127 and offset_height
        /// is (240 - 66) / 2 = 87.
        /// </summary>
        public static void radioBtn3_grid_calcs()
        {
            node_area_multiple = (n_rows - 2);
            // When the view height does not exceed the node count, nodes fall back to 1 by 1
            // pixels with no offset.
            if ((VI_HEIGHT - node_area_multiple) < 1) //window too small
            {
                node_area_height = 1;
                node_area_width = 1;
                offset_width = 0;
                offset_height = 0;
            }
            else
            {
                // Dividing by 8 more than the node count makes nodes smaller than an exact fit,
                // which leaves space around the matrix.
                node_area_height = (int)Math.Floor((VI_HEIGHT / (node_area_multiple + 8))); //arbitrary visual numbers in square brackets
                if (node_area_height < 1)
                {
                    // Keeps the node side at least one pixel.
                    node_area_height = 1;
                }
                // Nodes are square, so the width copies the height-based size.
                node_area_width = node_area_height;
                offset_width = (VI_WIDTH - (int)(node_area_multiple) * (node_area_width + (1))) / 2;//+1 for border ... works for n=3: node_area_multiple=n-2
                offset_height = (VI_HEIGHT - (int)(node_area_multiple) * (node_area_height + (1))) / 2;//+1 for border

                // A matrix wider or taller than the view is drawn from the edge rather than at a
                // negative offset.
                if (offset_width <= 0)
                {
                    offset_width = 0;
                }
                if (offset_height <= 0)
                {
                    offset_height = 0;
                }
            }
            // Marks the layout as current, so it is not recomputed until a handler clears the flag
            // again.
            node_area_tuned_flag = true;
        }

        /// <summary>
        /// Grid-off version of the mode 3 layout: nodes fill the view height exactly, with no
        /// margin and no border pixel. With VI_HEIGHT 240, VI_WIDTH 320 and n_rows 5: the multiple
        /// is 3, the side is 80, offset_width is (320 - 240) / 2 = 40 and offset_height is 0.
        /// </summary>
        public static void radioBtn3_nogrid_calcs()
        {
            node_area_multiple = n_rows - 2;
            if ((VI_HEIGHT - node_area_multiple) < 1) //window too small
            {
                node_area_height = 1;
                node_area_width = 1;
                offset_width = 0;
                offset_height = 0;
            }
            else
            {
                // Without a margin or border, the node side is simply the view height divided by
                // the node count.
                node_area_height = (int)Math.Floor((VI_HEIGHT / node_area_multiple));
                if (node_area_height < 1)
                {
                    node_area_height = 1;
                }
                node_area_width = node_area_height;
                offset_width = (VI_WIDTH - (int)(node_area_multiple) * (node_area_width)) / 2;
                offset_height = (VI_HEIGHT - (int)(node_area_multiple) * (node_area_height)) / 2;

                if (offset_width <= 0)
                {
                    offset_width = 0;
                }
                if (offset_height <= 0)
                {
                    offset_height = 0;
                }
            }
            node_area_tuned_flag = true;
        }

        /// <summary>
        /// Selects display mode 7 the same way as mode 3, and mirrors it on the settings window's
        /// mode-7 button when that window is open.
        /// </summary>
        private void AIEngDisplayradioBtn7_Checked(object sender, RoutedEventArgs e)
        {
            AIEngDisplayradioBtn7.Focusable = false;
            matrix_display_flag = 7;
            node_area_tuned_flag = false;
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            WebCamCap.CaptureHeight = pictureBox1.Height;
            WebCamCap.CaptureWidth = pictureBox1.Width;
            playbRect.Fill = playbCanvsolidBrush;
            displayPlusLbl.Visibility = Visibility.Hidden;
            if (seW != null)
            {
                settingsWindow settingsW = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is settingsWindow) as settingsWindow;
                settingsW.AIEngDisplayradioSetWinBtn7.IsChecked = true;
            }
        }

        /// <summary>
        /// Grid-on layout for mode 7, which spans all n_rows rows and divides by 4 extra for the
        /// margin. With VI_HEIGHT 240, VI_WIDTH 320 and n_rows 5: the side is floor(240 / 9) = 26,
        /// offset_width is (320 - 5 * 27) / 2 = 92 and offset_height is (240 - 135) / 2 = 52.
        /// </summary>
        public static void radioBtn7_grid_calcs()
        {
            node_area_multiple = n_rows;// where n=5
            // Same small-window fallback as the other layouts: 1 by 1 pixel nodes and no offset.
            if ((VI_HEIGHT - node_area_multiple) < 1) //window too small
            {
                node_area_height = 1;
                node_area_width = 1;
                offset_width = 0;
                offset_height = 0;
            }
            else
            {
                node_area_height = (int)Math.Floor((VI_HEIGHT / (node_area_multiple + 4))); //arbitrary visual numbers in square brackets
                if (node_area_height < 1)
                {
                    node_area_height = 1;
                }
                node_area_width = node_area_height;
                offset_width = (VI_WIDTH - (int)(node_area_multiple) * (node_area_width + (1))) / 2;//+1 for border or +2 for gridlines ... works for n=5
                offset_height = (VI_HEIGHT - (int)(node_area_multiple) * (node_area_height + (1))) / 2;//+1 for border or +2 for gridlines

                if (offset_width <= 0)
                {
                    offset_width = 0;
                }
                if (offset_height <= 0)
                {
                    offset_height = 0;
                }
            }
            node_area_tuned_flag = true;
        }

        /// <summary>
        /// Grid-off layout for mode 7 over all n_rows rows. With VI_HEIGHT 240, VI_WIDTH 320 and
        /// n_rows 5: the side is 48, offset_width is (320 - 240) / 2 = 40 and offset_height is (240
        /// - 240) / 2 = 0.
        /// </summary>
        public static void radioBtn7_nogrid_calcs()
        {
            node_area_multiple = n_rows; // where n=5
            if ((VI_HEIGHT - node_area_multiple) < 1) //window too small
            {
                node_area_height = 1;
                node_area_width = 1;
                offset_width = 0;
                offset_height = 0;
            }
            else
            {
                node_area_height = (int)Math.Floor((VI_HEIGHT / node_area_multiple));
                if (node_area_height < 1)
                {
                    node_area_height = 1;
                }
                node_area_width = node_area_height;
                offset_width = (VI_WIDTH - (int)(node_area_multiple) * (node_area_width)) / 2;
                offset_height = (VI_HEIGHT - (int)(node_area_multiple) * (node_area_height)) / 2;

                if (offset_width <= 0)
                {
                    offset_width = 0;
                }
                if (offset_height <= 0)
                {
                    offset_height = 0;
                }
            }
            node_area_tuned_flag = true;
        }

        /// <summary>
        /// Computes the same values as radioBtn3_nogrid_calcs, sizing the n_rows - 2 inner nodes to
        /// fill the view height with no margin or border, and sets node_area_tuned_flag when done.
        /// </summary>
        public static void node_type_nogrid_calcs()
        {
            node_area_multiple = n_rows - 2;
            if ((VI_HEIGHT - node_area_multiple) < 1) //window too small
            {
                node_area_height = 1;
                node_area_width = 1;
                offset_width = 0;
                offset_height = 0;
            }
            else
            {
                node_area_height = (int)Math.Floor((VI_HEIGHT / node_area_multiple));
                if (node_area_height < 1)
                {
                    node_area_height = 1;
                }
                node_area_width = node_area_height;
                offset_width = (VI_WIDTH - (int)(node_area_multiple) * (node_area_width)) / 2;
                offset_height = (VI_HEIGHT - (int)(node_area_multiple) * (node_area_height)) / 2;

                if (offset_width <= 0)
                {
                    offset_width = 0;
                }
                if (offset_height <= 0)
                {
                    offset_height = 0;
                }
            }
            node_area_tuned_flag = true;
        }

        /// <summary>
        /// Toggling the grid changes which layout formula applies, so both grid handlers clear
        /// node_area_tuned_flag to force a recompute.
        /// </summary>
        private void gridChBx_Checked(object sender, RoutedEventArgs e)
        {
            grid_on_flag = true;
            node_area_tuned_flag = false;
        }

        private void gridChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            grid_on_flag = false;
            node_area_tuned_flag = false;
        }

        /// <summary>
        /// Enters bypass mode. It stops audio and the camera, locks the main controls, stops a
        /// running AI pass and waits for cuO to confirm, then restarts the camera with interlaced
        /// recording and playback. If the camera reports an error, the handler undoes this and
        /// re-enables the main buttons.
        /// </summary>
        private void radioButton1_Checked(object sender, RoutedEventArgs e)
        {
            radioButton1.Focusable = false;
            bypass_ai_flag = true;
            // The interlaced record/play loop is flagged to stop and rec_flag is cleared before
            // startRec; the teardown paths below follow the same order.
            ikAudioInterrecplay.stop_flag = true;
            rec_flag = 0;
            ikAudioRecplay.startRec();

            Pause(50);
            WebCamCap.Stop();
            audio_on_flag = 0;
            videoOnFlag = false;
            // Clearing the image before assigning the fractal resource shows the idle picture
            // while the camera is off.
            pictureBox1.Image = null;
            pictureBox1.Image = LandaRia.Properties.Resources.AlmenoFractal;
            // Main controls and the settings window's audio checkboxes stay disabled while bypass
            // is active; the error branch below re-enables only the main buttons.
            startButton.IsEnabled = false;
            resetButton.IsEnabled = false;
            loadButton.IsEnabled = false;
            saveButton.IsEnabled = false;
            settingsButton.IsEnabled = false;
            videoOpsChBx.IsEnabled = false;
            audioOpsChBx.IsEnabled = false;
            if (seW != null)
            {
                seW.directRecPlayChBx.IsEnabled = false;
                seW.directRecPlayPlusOutpChBx.IsEnabled = false;
                seW.AIAudioChBx.IsEnabled = false;
            }
            speakLbl.IsEnabled = false;
            listenBtn.IsEnabled = false;
            // A stopped_flag of 1 means nothing needs stopping. It is set to 0 only when an AI
            // pass is running, and the loop below then polls cuO until it reports the stop.
            stopped_flag = 1;
            if (ai_running == 1)
            {
                stopped_flag = 0;
                aiRunningFlag = false;
                stop_flag_triggered = true;
                // Signals the running pass through the static stop flag; the handler stays in the
                // loop until cuO.retrieve_stopped_flag returns a non-zero value.
                MainWindow.stop_flag = 1;
                //wait until the stop is acknowledged
                while (stopped_flag == 0)
                {
                    stopped_flag = cuO.retrieve_stopped_flag();
                }
            }
            // The camera and interlaced record/play restart only when the confirmed value is
            // exactly 1.
            if (stopped_flag == 1)
            {
                exit_flag = 0;
                WebCamCap.Start(0);
                ikAudioInterrecplay.stop_flag = false;
                ikAudioInterrecplay.recplayInterlace();

                // video_error_flag is read after WebCamCap.Start; when it is set, the else branch
                // rolls back instead of setting up video.
                if (!video_error_flag)
                {
                    //Setup video
                    videoOnFlag = true;
                    listen_flag = false;
                    listen_flag_prev = false;
                    ik_audio_stop = false;
                    ikAudio_canceled = true;
                    playbRect.Fill = playbCanvsolidBrush;
                    // The WinForms picture box is sized to the view, given a 3D border and placed
                    // as the host's child, so captured frames appear in the WPF window.
                    wFpictureBox1.Width = VI_WIDTH;
                    wFpictureBox1.Height = VI_HEIGHT;
                    pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                    pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                    pictureBox1.Width = VI_WIDTH;
                    pictureBox1.Height = VI_HEIGHT;
                    wFpictureBox1.Child = pictureBox1;
                    wFpictureBox1.Visibility = Visibility.Visible;

                    WebCamCap.CaptureHeight = VI_HEIGHT; //set again as height/width changed since instance created
                    WebCamCap.CaptureWidth = VI_WIDTH;
                    WebCamCap.Location = new System.Drawing.Point(17, 17);
                    WebCamCap.Name = "WebCamCapture";
                    WebCamCap.Size = new System.Drawing.Size(342, 252);
                    WebCamCap.TabIndex = 0;
                    WebCamCap.TimeToCapture_milliseconds = 100; // 30 fps = 33 ms
                    // Removing the handler before adding it means entering bypass again does not
                    // add a second subscription.
                    WebCamCap.ImageCaptured -= WebCamCapture_ImageCaptured;
                    WebCamCap.ImageCaptured += new WebCamCapture.WebCamEventHandler(WebCamCapture_ImageCaptured);


                }
                else
                {
                    // Rollback: stops interlaced record/play, and restarts recording only when
                    // neither speaking nor an existing recording is flagged. It then stops the
                    // camera and clears the error, so the next attempt starts without it.
                    ikAudioInterrecplay.stop_flag = true;
                    if (do_speak_flag == false && ikAudioRecplay.recorded_flag == false)
                    {
                        rec_flag = 0;
                        ikAudioRecplay.startRec();
                    }
                    Pause(50);
                    WebCamCap.Stop();
                    video_error_flag = false;
                    startButton.IsEnabled = true;
                    resetButton.IsEnabled = true;
                    loadButton.IsEnabled = true;
                    saveButton.IsEnabled = true;
                    settingsButton.IsEnabled = true;
                    speakLbl.IsEnabled = false;
                    listenBtn.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Leaves bypass mode: stops interlaced record/play, closes the video source, shows the
        /// idle image and clears bypass_ai_flag. Controls are re-enabled only once
        /// commenceOpsBtn_clicked_flag is set; the video and audio checkboxes stay disabled, while
        /// the settings window's audio checkboxes are enabled.
        /// </summary>
        private void radioButton2_Checked(object sender, RoutedEventArgs e)
        {
            radioButton2.Focusable = false;
            ikAudioInterrecplay.stop_flag = true;
            if (do_speak_flag == false && ikAudioRecplay.recorded_flag == false)
            {
                rec_flag = 0;
                ikAudioRecplay.startRec();
            }
            WebCamCap.Stop();
            WebCamCap.CloseVideoSource();
            ik_audio_stop = false;
            pictureBox1.Image = null;
            pictureBox1.Image = LandaRia.Properties.Resources.AlmenoFractal;
            bypass_ai_flag = false;
            if (commenceOpsBtn_clicked_flag)
            {
                startButton.IsEnabled = true;
                resetButton.IsEnabled = true;
                loadButton.IsEnabled = true;
                saveButton.IsEnabled = true;
                settingsButton.IsEnabled = true;
                videoOpsChBx.IsEnabled = false;
                audioOpsChBx.IsEnabled = false;
                if (seW != null)
                {
                    seW.directRecPlayChBx.IsEnabled = true;
                    seW.directRecPlayPlusOutpChBx.IsEnabled = true;
                    seW.AIAudioChBx.IsEnabled = true;
                }
                speakLbl.IsEnabled = false;
                listenBtn.IsEnabled = false;
                // Resets ai_start_flag so the AI pass is not marked as started.
                ai_start_flag = 0;
            }

        }

        /// <summary>
        /// Turns video processing on. It initialises the input and output arrays, registers regions
        /// with cuO and starts the camera, then either enables the audio options or rolls
        /// everything back on a camera error.
        /// </summary>
        private void videoOpsChBx_Checked(object sender, RoutedEventArgs e)
        {
            videoOpsChBx.Focusable = false;
            error_initarr_flag = initialise_inout_arrays();
            // A positive return is added to 1007000 to form the value shown by the error dialog; a
            // return of 3, for instance, shows as 1007003.
            if (error_initarr_flag > 0)
            {
                error_flag = 1007000;
                error_flag += error_initarr_flag;
                errorDialogWindow_summary(error_flag);
                error_flag = 1;//i.e. no error          
            }
            else
            {
                // Region 1 and its output are switched on locally and, when cuO exists, passed to
                // it.
                input_region1 = 1;
                output_region1 = 1;
                if (cuO != null)
                {
                    cuO.get_input_region1(input_region1); //standard value 1
                    cuO.get_output_region1(output_region1);//standard value 1
                }

                //division by node matrix
                if (cuO != null)
                {
                    // Regions 2 and 3 are switched on only long enough for
                    // get_noderegions_NodeMatrix_dll to divide the node matrix among all three
                    // regions.
                    input_region2 = 1;
                    output_region2 = 1;
                    input_region3 = 1;
                    cuO.get_input_region2(input_region2);//standard value 1
                    cuO.get_output_region2(output_region2);//standard value 1
                    cuO.get_input_region3(input_region3);//standard value 1
                    cuO.get_noderegions_NodeMatrix_dll(); //required
                    // Copies each entry of the per-node region table back from cuO, for indices 0
                    // to bmp_out_regionnode_array_length - 1; the copy is skipped when the local
                    // array is null.
                    if (bmp_out_regionnode_array != null)
                    {
                        for (uint i = 0; i < bmp_out_regionnode_array_length; i++)
                        {
                            bmp_out_regionnode_array[i] = cuO.retrieve_from_bmp_out_regionnode_array(i);
                        }
                    }
                    //set back to zero to make sure audio ai process alone does not use formatting functions
                    input_region2 = 0;
                    output_region2 = 0;
                    // Region 3 stays on while the keyboard is enabled; otherwise it is switched
                    // off together with region 2.
                    if (keyboard_on_flag == 0)
                    {
                        input_region3 = 0;
                    }
                    else
                    {
                        input_region3 = 1;
                    }
                    cuO.get_input_region2(input_region2);//standard value 1
                    cuO.get_output_region2(output_region2);//standard value 1
                    cuO.get_input_region3(input_region3);//standard value 1
                }

                bypass_ai_flag = false; // only to be set manually by user

                //Start webcam and audio
                WebCamCap.Start(0);
                // With a working camera, the audio options become available; the settings window's
                // audio checkboxes stay disabled until audioOpsChBx_Checked enables them.
                if (!video_error_flag)
                {
                    //Setup video
                    videoOnFlag = true;
                    audioOpsChBx.IsEnabled = true; //make audio active only if video is on...
                    if (seW != null)
                    {
                        seW.directRecPlayChBx.IsEnabled = false;
                        seW.directRecPlayPlusOutpChBx.IsEnabled = false;
                        seW.AIAudioChBx.IsEnabled = false;
                        seW.showNodeTypeChBx.IsChecked = false;
                    }
                }
                else
                {
                    // Rollback: stops and exits interlaced record/play, restarts recording when
                    // neither speaking nor already recorded, and stops the camera. It then
                    // unchecks the audio and settings-window audio checkboxes and clears the video
                    // flags.
                    ikAudioInterrecplay.stop_flag = true;
                    ikAudioInterrecplay.recplay_exit();
                    if (do_speak_flag == false && ikAudioRecplay.recorded_flag == false)
                    {
                        rec_flag = 0;
                        ikAudioRecplay.startRec();
                    }
                    Pause(50);
                    WebCamCap.Stop();
                    audioOpsChBx.IsEnabled = false;
                    audioOpsChBx.IsChecked = false;

                    if (seW != null)
                    {
                        seW.directRecPlayChBx.IsEnabled = false;
                        seW.directRecPlayChBx.IsChecked = false;
                        seW.directRecPlayPlusOutpChBx.IsEnabled = false;
                        seW.directRecPlayPlusOutpChBx.IsChecked = false;
                        seW.AIAudioChBx.IsEnabled = false;
                        seW.AIAudioChBx.IsChecked = false;
                        seW.showNodeTypeChBx.IsChecked = false;
                    }
                    audio_on_flag = 0;
                    video_error_flag = false;
                    videoOnFlag = false;
                    // Unchecking the box from inside its own Checked handler raises its Unchecked
                    // event as well.
                    videoOpsChBx.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Turns video processing off. It clears the video and audio flags, closes the graph
        /// window, stops audio and unchecks the audio and settings-window checkboxes. It then
        /// closes the video source, releases region 1 in cuO and restores the idle image.
        /// </summary>
        private void videoOpsChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            exit_flag = 0;
            audio_on_flag = 0;
            videoOnFlag = false;
            if (grW != null)
            {
                grW.Close();
            }
            ikAudioInterrecplay.stop_flag = true;
            if (do_speak_flag == false && ikAudioRecplay.recorded_flag == false)
            {
                rec_flag = 0;
                ikAudioRecplay.startRec();
            }
            Pause(150);

            // The audio options depend on video, so they are disabled and unchecked together with
            // it.
            audioOpsChBx.IsEnabled = false;
            audioOpsChBx.IsChecked = false;

            if (seW != null)
            {
                seW.directRecPlayChBx.IsEnabled = false;
                seW.directRecPlayChBx.IsChecked = false;
                seW.directRecPlayPlusOutpChBx.IsEnabled = false;
                seW.directRecPlayPlusOutpChBx.IsChecked = false;
                seW.AIAudioChBx.IsEnabled = false;
                seW.AIAudioChBx.IsChecked = false;
                seW.showNodeTypeChBx.IsChecked = false;
            }

            WebCamCap.CloseVideoSource();
            input_region1 = 0; //Have to set back zero to free up FCs
            output_region1 = 0;
            if (cuO != null)
            {
                cuO.get_input_region1(input_region1);
                cuO.get_output_region1(output_region1);
            }
            pictureBox1.Image = null;
            pictureBox1.Image = LandaRia.Properties.Resources.AlmenoFractal;
        }

        /// <summary>
        /// Turns audio processing on: sets audio_on_flag, clears the speak flags and registers
        /// region 2 and its output with cuO. The settings window's three audio checkboxes are
        /// enabled and unchecked, unless listen_flag is set, in which case they are disabled.
        /// </summary>
        private void audioOpsChBx_Checked(object sender, RoutedEventArgs e)
        {
            audioOpsChBx.Focusable = false;
            audio_on_flag = 1;
            play_audio_flag105 = 0;
            // Clearing do_speak_flag lets the conditional recording restarts in the video and
            // bypass handlers run again.
            do_speak_flag = false;
            speak_flag = false;
            if (listen_flag == false)
            {
                if (seW != null)
                {
                    seW.directRecPlayChBx.IsEnabled = true;
                    seW.directRecPlayChBx.IsChecked = false;
                    seW.directRecPlayPlusOutpChBx.IsEnabled = true;
                    seW.directRecPlayPlusOutpChBx.IsChecked = false;
                    seW.AIAudioChBx.IsEnabled = true;
                    seW.AIAudioChBx.IsChecked = false;
                }
            }
            else if (seW != null)
            {
                seW.directRecPlayChBx.IsEnabled = false;
                seW.directRecPlayChBx.IsChecked = false;
                seW.directRecPlayPlusOutpChBx.IsEnabled = false;
                seW.directRecPlayPlusOutpChBx.IsChecked = false;
                seW.AIAudioChBx.IsEnabled = false;
                seW.AIAudioChBx.IsChecked = false;
            }
            // Region 2 and its output are switched on so cuO includes audio.
            input_region2 = 1;
            output_region2 = 1;
            if (cuO != null)
            {
                cuO.get_input_region2(input_region2);//standard value 1
                cuO.get_output_region2(output_region2);//standard value 1
            }
        }

        /// <summary>
        /// Turns audio processing off: stops sp when it is set, closes the graph window and
        /// restarts recording. It also sets do_speak_flag, disables the settings window's audio
        /// checkboxes and releases region 2 in cuO.
        /// </summary>
        private void audioOpsChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            audio_on_flag = 0;
            play_audio_flag105 = 0;
            if (sp != null)
            {
                sp.Stop();
            }
            Pause(150);
            if (grW != null)
            {
                grW.Close();
            }
            ikAudioInterrecplay.stop_flag = true;
            rec_flag = 0;
            // Unlike the other teardown paths, recording is restarted here without checking
            // do_speak_flag or recorded_flag.
            ikAudioRecplay.startRec();
            Pause(150);
            // While do_speak_flag is true, the video and bypass handlers skip their conditional
            // startRec calls; audioOpsChBx_Checked clears it again.
            do_speak_flag = true;

            if (seW != null)
            {
                seW.directRecPlayChBx.IsEnabled = false;
                seW.directRecPlayChBx.IsChecked = false;
                seW.directRecPlayPlusOutpChBx.IsEnabled = false;
                seW.directRecPlayPlusOutpChBx.IsChecked = false;
                seW.AIAudioChBx.IsEnabled = false;
                seW.AIAudioChBx.IsChecked = false;
            }

            input_region2 = 0; //Have to set back zero to free up FCs
            output_region2 = 0;
            if (cuO != null)
            {
                cuO.get_input_region2(input_region2);
                cuO.get_output_region2(output_region2);
            }

        }

        /// <summary>
        /// Stores the webcam select-once choice as a flag.
        /// </summary>
        private void selectOnceChBx_Checked(object sender, RoutedEventArgs e)
        {
            webcam_select_once_flag = true;
        }

        private void selectOnceChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            webcam_select_once_flag = false;
        }

        /// <summary>
        /// Turns keyboard input on: shows the four key-press labels, passes keyboard_on_flag to cuO
        /// and enables the settings window's textBox6. videoOpsChBx_Checked reads the same flag to
        /// keep region 3 on.
        /// </summary>
        private void keyBOnChBx_Checked(object sender, RoutedEventArgs e)
        {
            keyBOnChBx.Focusable = false;
            keyboard_on_flag = 1;
            keypress1TxtBl.Visibility = Visibility.Visible;
            keypress2TxtBl.Visibility = Visibility.Visible;
            keypress3TxtBl.Visibility = Visibility.Visible;
            keypress4TxtBl.Visibility = Visibility.Visible;
            if (cuO != null)
            {
                cuO.get_keyboard_on_flag(keyboard_on_flag);
            }
            if (seW != null)
            {
                seW.textBox6.IsEnabled = true;
            }
        }

        /// <summary>
        /// Turns keyboard input off: hides the key-press labels and clears the flag in cuO. It also
        /// resets ir3_perc to 0 and shows that value in the settings window's textBox6, which is
        /// disabled.
        /// </summary>
        private void keyBOnChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            keyboard_on_flag = 0;
            keypress1TxtBl.Visibility = Visibility.Hidden;
            keypress2TxtBl.Visibility = Visibility.Hidden;
            keypress3TxtBl.Visibility = Visibility.Hidden;
            keypress4TxtBl.Visibility = Visibility.Hidden;
            if (cuO != null)
            {
                cuO.get_keyboard_on_flag(keyboard_on_flag);
            }
            ir3_perc = 0; // change percentage amount because input region is on its own again...
            if (seW != null)
            {
                seW.textBox6.IsEnabled = false; // i.e. only enabled for input region3 keyboard only
                // The static cur_ir3_perc is updated first, so the textbox shows the stored value.
                settingsWindow.cur_ir3_perc = ir3_perc;
                seW.textBox6.Text = settingsWindow.cur_ir3_perc.ToString();
            }

        }

        /// <summary>
        /// Hover and press show a hand cursor on the settings button; leaving restores the arrow.
        /// </summary>
        private void settingsButton_MouseEnter(object sender, EventArgs e)
        {
            settingsButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void settingsButton_MouseLeave(object sender, EventArgs e)
        {
            settingsButton.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void settingsButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            settingsButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        /// <summary>
        /// Keeps a single settings window: creates and shows it when none exists, and otherwise
        /// activates the existing one if it is not the active window.
        /// </summary>
        private void settingsButton_Click(object sender, RoutedEventArgs e)
        {
            if (seW == null)
            {
                seW = new settingsWindow();
                seW.Show();
            }
            else if (seW != null)
            {
                if (!seW.IsActive)
                {
                    seW.Activate();
                }
            }
        }

        /// <summary>
        /// Nulling seW lets settingsButton_Click create a new window, and makes the seW checks
        /// elsewhere skip the settings controls.
        /// </summary>
        public static void seW_Closed(object sender, EventArgs e)
        {
            seW = null;
        }

        /// <summary>
        /// Clears wcSWin once its window has closed.
        /// </summary>
        public static void wcSWin_Closed(object sender, EventArgs e)
        {
            wcSWin = null;
        }

        private void helpButton_MouseEnter(object sender, EventArgs e)
        {
            helpButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void helpButton_MouseLeave(object sender, EventArgs e)
        {
            helpButton.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void helpButton_MouseDown(object sender, EventArgs e)
        {
            helpButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        /// <summary>
        /// A new help window is created on every click, so several can be open at once.
        /// </summary>
        private void helpButton_Click(object sender, RoutedEventArgs e)
        {
            helpWindow hW = new helpWindow();
            hW.Show();
        }

        /// <summary>
        /// Toggles the audio data graph window. While graphwin_on is false it opens or activates
        /// the window and relabels the button; otherwise it relabels the button and closes the
        /// window.
        /// </summary>
        public void graphBtn_Click(object sender, RoutedEventArgs e)
        {
            graphBtn.Focusable = false;
            if (graphwin_on == false)
            {
                if (grW == null)
                {
                    grW = new graphWindow();
                    graphBtn.Content = "Close audio data";
                    graphwin_on = true;
                    grW.Show();
                }
                // This check also runs right after creation; a newly shown window that is not
                // active is brought forward.
                if (grW != null)
                {
                    if (!grW.IsActive)
                    {
                        grW.Activate();
                    }
                }
            }
            else if (grW != null)
            {
                graphBtn.Content = "Show audio data";
                graphwin_on = false;
                grW.Close();
            }
        }

        /// <summary>
        /// Resets graph state whenever the graph window closes. It clears graphwin_on, finds the
        /// open MainWindow to relabel its button, and nulls grW so graphBtn_Click creates a new
        /// window next time.
        /// </summary>
        public static void grW_Closed(object sender, EventArgs e)
        {
            graphwin_on = false;
            MainWindow mainChecker = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
            mainChecker.graphBtn.Content = "Show audio data";
            grW = null;
        }

        //Wave generation code

        public void init_wave_array_short(short[] sound_array, int sample_rate, float frequency, short tracks, int wave_form_flag)
        {
            // Fills sound_array with one of nine tone shapes chosen by wave_form_flag, 0 to 8; any
            // other value leaves the array untouched. Each shape starts from an amplitude derived
            // from WebCamCapture.amplitude and changes it along the array, mostly after the first
            // n samples.
            int bigMaxValue = MAX_SHORT_VAL;
            int toIntPara;

            // The base amplitude is WebCamCapture.amplitude times 40, or times 2 when
            // waveform_only_flag is set; an amplitude of 100 gives 4000 or 200.
            double amplitudeSound = 0;
            int volSoundMod = 40;
            if (!waveform_only_flag)
            {
                amplitudeSound = WebCamCapture.amplitude * volSoundMod;
            }
            else
            {
                amplitudeSound = WebCamCapture.amplitude * 2;
            }

            double TAU = 2 * Math.PI;
            // Phase step per sample in radians; 440 Hz at 44100 samples per second gives about
            // 0.0627.
            double incr = frequency * TAU / sample_rate;
            double trackIncr = 0;

            int waveBareness = 30;

            // Integer division happens first, so n is 30 percent of the length after rounding the
            // length down to whole hundreds. 44100 samples give 441 * 30 = 13230, while arrays
            // under 100 samples give 0.
            int n = sound_array.Length / 100 * waveBareness;

            double modS_factor = 1;
            double modS = 0;

            // Shape 0 is a sine wave whose amplitude grows by 0.8 per sample from the start, since
            // subtracting -4 * 0.2 adds it; 1000 becomes 1800 after 1000 samples. An amplitude
            // starting at 0.1 or below stays unchanged.
            if (wave_form_flag == 0)
            {
                modS_factor = -4;
                modS = 0.2;
                for (int i = 0; i < sound_array.Length; i++)
                {
                    sound_array[i] = (short)(amplitudeSound * Math.Sin(incr * i));
                    if (amplitudeSound > 0.1)
                    {
                        amplitudeSound -= (modS_factor * modS); //modulate Amplitude
                    }
                }
            }

            // Shape 1 is a sine wave at constant amplitude for the first n samples, then fading by
            // 0.1 per sample until it reaches 0.1.
            if (wave_form_flag == 1)
            {
                modS_factor = 1;
                modS = 0.1;
                for (int i = 0; i < sound_array.Length; i++)
                {
                    incr = frequency * TAU / sample_rate;
                    sound_array[i] = (short)(amplitudeSound * Math.Sin(incr * i));
                    if (i > n && amplitudeSound > 0.1)
                    {
                        amplitudeSound -= (modS_factor * modS);
                    }

                }
            }

            // Shape 2 is a square wave taken from the sign of a sine whose frequency is divided by
            // tracks; after n samples the amplitude rises by 0.2 per sample, because modS is
            // negative.
            if (wave_form_flag == 2)
            {
                modS_factor = 1;
                modS = -0.2;
                for (int i = 0; i < sound_array.Length; i++)
                {
                    trackIncr = TAU * frequency / (sample_rate * tracks);
                    sound_array[i] = (short)(amplitudeSound * (Math.Sign(Math.Sin(trackIncr * i))));

                    if (i > n && amplitudeSound > 0.1)
                    {
                        amplitudeSound -= (modS_factor * modS);
                    }

                }
            }

            // Shape 3 is a rising sawtooth. Each period of pitchlimit samples ramps upward from
            // minus the amplitude in equal steps; 44100 samples per second at 440 Hz with one
            // track gives a pitchlimit of 100 and a step of amplitude / 50.
            if (wave_form_flag == 3)
            {
                modS_factor = 1;
                modS = 2.2;
                if (frequency < 10) //lower values cause a crash at the end
                {
                    frequency = 10;//new value set...
                }
                int pitchlimit = (int)(sample_rate / (frequency / tracks));
                // Keeps each period at least 10 samples long.
                if (pitchlimit < 10)
                {
                    pitchlimit = 10;
                }
                short increment = (short)(amplitudeSound * 2 / pitchlimit);
                short readout = (short)(-amplitudeSound);
                int i = 0;
                while (i < sound_array.Length)
                {
                    readout = (short)(-amplitudeSound);
                    for (int periodStep = 0; periodStep < pitchlimit && i < sound_array.Length; i++, periodStep++)
                    {
                        readout += increment;
                        toIntPara = readout;
                        if (toIntPara <= bigMaxValue)
                        {
                            sound_array[i] = (short)(toIntPara);
                        }
                        else
                        {
                            sound_array[i] = (short)(toIntPara);
                        }
                    }
                    // The amplitude changes once per period, not per sample. After n samples, each
                    // following ramp starts from a value 2.2 closer to zero, while the step size
                    // stays fixed.
                    if (i > n && amplitudeSound > 0.1)
                    {
                        amplitudeSound -= (modS_factor * modS);
                    }

                }
            }

            // Shape 4 is a triangle wave: readout steps by increment, and the step reverses sign
            // whenever its magnitude exceeds the current amplitude. For each i, the inner loop
            // writes tracks consecutive positions starting at i, and values above bigMaxValue are
            // written as bigMaxValue.
            if (wave_form_flag == 4)
            {
                modS_factor = -2;
                modS = -0.2;
                int pitchlimit = (int)(sample_rate / (frequency / tracks));
                short increment = (short)(amplitudeSound * 2 / pitchlimit);
                short readout = (short)(-amplitudeSound);
                for (int i = 0; i < sound_array.Length - 1; i++)
                {
                    for (int track = 0; track < tracks; track++)
                    {
                        if (Math.Abs(readout) > amplitudeSound)
                        {
                            increment = (short)(-increment);
                        }
                        readout += increment;
                        toIntPara = readout;
                        if (toIntPara <= bigMaxValue)
                        {
                            sound_array[i + track] = (short)(toIntPara);
                        }
                        else
                        {
                            sound_array[i + track] = (short) bigMaxValue;
                        }

                        // After n, each write lowers the amplitude by 0.4, because -2 * -0.2 is
                        // subtracted, which moves the turning points inward.
                        if (i + track > n && amplitudeSound > 0.1)
                        {
                            amplitudeSound -= (modS_factor * modS);
                        }
                    }
                }

            }

            // Shape 5 is a sine whose frequency is lowered by each value already stored in
            // sound_array before that slot is overwritten, so the result depends on the array's
            // previous contents. Its scale factor grows with the sample index. After n, which is
            // 25 percent here, ampHolder falls by (length - n) / amplitude per sample while it is
            // above 1.1.
            if (wave_form_flag == 5)
            {
                waveBareness = 25;
                n = sound_array.Length / 100 * waveBareness;
                modS_factor = -0.5;
                modS = -0.6;
                double modifier = 0;
                double ampHolder = amplitudeSound;
                double adjustPerValue = (sound_array.Length - n) / amplitudeSound;
                double modifierCounter = 2;
                for (int i = 0; i < sound_array.Length; i++)
                {
                    modifier = amplitudeSound * modifierCounter;
                    frequency -= sound_array[i];
                    incr = frequency * TAU / sample_rate;
                    if (i > n)
                    {
                        if (ampHolder > 1.1)
                        {
                            ampHolder -= adjustPerValue;
                        }
                        incr = frequency * TAU / sample_rate; // flowing sinwave y
                    }
                    sound_array[i] = (short)(ampHolder * Math.Sin(incr * i)*(modifier/sample_rate));

                    if (i > n && amplitudeSound > 0.1)
                    {
                        // amplitudeSound also drops by 0.3 per sample after n, which lowers the
                        // next modifier.
                        amplitudeSound -= (modS_factor * modS);
                    }
                    modifierCounter++;
                }
            }

            // Shape 6 is a sine scaled by sin(amplitude) times a counter that grows each sample.
            // Before n, which is 40 percent here, the phase step from the start is used. After n,
            // ampHolder falls by (length - n) / amplitude per sample while it is above 1.1.
            if (wave_form_flag == 6)
            {
                double modifierCounter = 2;
                waveBareness = 40;
                n = sound_array.Length / 100 * waveBareness;
                double modifier = 0;
                double ampHolder = amplitudeSound;
                double adjustPerValue = (sound_array.Length - n) / amplitudeSound;
                for (int i = 0; i < sound_array.Length; i++)
                {
                    modifier = Math.Sin(amplitudeSound) * modifierCounter;
                    if (i > n)
                    {
                        if (ampHolder > 1.1)
                        {
                            ampHolder -= adjustPerValue;
                        }
                        incr = frequency * TAU / sample_rate; // flowing sinwave y
                    }

                    sound_array[i] = (short)(ampHolder * Math.Sin(incr * i) * (modifier/ sample_rate));

                    modifierCounter++;
                }
            }

            // Shape 7 sets n to the length rounded down to whole hundreds, so ampHolder drops by
            // 100 per sample only in the final remainder; 44150 samples leave the last 49
            // affected. The frequency is divided by 50, and the phase shift drops by one each
            // sample.
            if (wave_form_flag == 7)
            {
                waveBareness = 100;
                n = sound_array.Length / 100 * waveBareness;
                double mod = 0;
                double ampHolder = amplitudeSound / 2;
                double lengthScale = (sound_array.Length) / 8.0;
                modS_factor = 100;
                double scaledFrequency = frequency / 50.0;
                double phaseShift = scaledFrequency;
                incr = scaledFrequency * TAU / sample_rate;
                for (int i = 0; i < sound_array.Length; i++)
                {

                    // The per-sample modulation shrinks with 1 / (i + 1). It is multiplied back by
                    // sample_rate / scaledFrequency and by one eighth of the length when the
                    // sample is written.
                    mod = Math.Sin((amplitudeSound - (sound_array.Length - i)) * incr) / (sample_rate * (i + 1)) * scaledFrequency;

                    if (i > n)
                    {
                        if (ampHolder > 0.1)
                        {
                            ampHolder -= modS_factor;
                        }
                    }
                    sound_array[i] = (short)(ampHolder * Math.Sin(incr * (i + phaseShift)) * (mod * (sample_rate / scaledFrequency) * lengthScale));
                    phaseShift--;
                }
            }

            // Shape 8 divides the frequency by 3 and moves vol by increment weighted by the
            // tangent of the running phase, reversing direction when its magnitude exceeds the
            // amplitude. taming counts up by one per sample and is subtracted from vol.
            // apply_to_range_int, called with the short-range constants, maps each value before it
            // is stored.
            if (wave_form_flag == 8)
            {
                waveBareness = 40;
                n = sound_array.Length / 100 * waveBareness;
                double tamingStep = 0.8;
                float frequencyDivisor = 3;
                frequency /= frequencyDivisor;
                double vol = amplitudeSound;
                double pitchlimit = (int)(sample_rate / (frequency / tracks));
                double increment = (short)(amplitudeSound * 2 / pitchlimit);
                incr = frequency * TAU / sample_rate;
                double i = 0;
                double taming = 0;
                while (i < sound_array.Length)
                {
                    if (Math.Abs(vol) > amplitudeSound)
                    {
                        increment = -increment;
                    }

                    vol += (int)(increment * Math.Tan(incr * (i + 1 + vol)));

                    if (taming > n && taming > 1)
                    {
                        taming -= (int)tamingStep;
                    }
                    sound_array[(int)i] = (short)apply_to_range_int(SHORT_RANGE, SHORT_RANGE_HALF, (int)(vol - taming));
                    ++i;
                    ++taming;
                }

            }


        }

    }
}
