/*
 * Display and audio options in the settings window, which writes the chosen modes into static
 * fields on MainWindow for the rest of the program to read. The display handlers also copy the
 * selection onto the main window's own radio buttons, which they find by searching
 * Application.Current.Windows for the first MainWindow. The direct record/play checkboxes and the
 * AI audio checkbox turn each other off, and they start or stop ikAudioInterrecplay through its
 * stop flags. Save and load share a small side file at MainWindow.file_path_name_AIIO that holds
 * the last chosen path, used as the dialog's start directory. They also share a fixed binary field
 * order, so the two methods must always change together.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for settingsWindow.xaml
    /// </summary>
    public partial class settingsWindow : Window
    {
        // loaded
        private void settingsWindow_Loaded(object sender, EventArgs e)
        {
            // Calls OnSourceInitialized again once the window has loaded, so the saved placement
            // is applied a second time. This also runs the base implementation again.
            OnSourceInitialized(e);
        }

        // closing
        private void settingsWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stores the current placement in user settings before the window goes away, so the
            // next OnSourceInitialized can restore it. Save writes the settings to disk.
            Properties.Settings.Default.settingsWindowPlacement = WindowPlacement.GetPlacement(this);
            Properties.Settings.Default.Save();
            // Records the open tab, and copies rfri105 and chrom_abb_value105 into their
            // *_selected counterparts on MainWindow, so code there can read them after this window
            // is closed.
            MainWindow.seW_tab_index = settTab.SelectedIndex;
            MainWindow.rfri105_selected = MainWindow.rfri105;
            MainWindow.chrom_abb_value105_selected = MainWindow.chrom_abb_value105;
        }

        // source initialized
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // Runs after the base call, so the window's native handle exists when
            // WindowPlacement.SetPlacement applies the stored placement to it.
            WindowPlacement.SetPlacement(this, Properties.Settings.Default.settingsWindowPlacement);
        }

        // close button
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            // Closes this window first and then tells MainWindow through its static seW_Closed,
            // passing this button as the sender.
            this.Close();
            MainWindow.seW_Closed(sender, e);
        }

        // closed
        private void settingsWindow_Closed(object sender, EventArgs e)
        {
            MainWindow.seW_Closed(sender, e);
            // Windows Forms DoEvents processes the pending Windows messages before this handler
            // returns.
            System.Windows.Forms.Application.DoEvents();
        }

        // AI engine display flag setter
        private void AIEngDisplayradioSetWinBtn1_Checked(object sender, RoutedEventArgs e)
        {
            // Mode 1 shows the AlmenoFractal resource in pictureBox1 instead of a live image.
            // Unlike modes 2, 3 and 7, it leaves matrix_display_flag_prev and node_area_tuned_flag
            // unchanged.
            MainWindow.matrix_display_flag = 1;
            MainWindow.pictureBox1.Image = null;
            MainWindow.pictureBox1.Image = Properties.Resources.AlmenoFractal;

            // Finds the first open MainWindow to mirror the choice on its radio buttons.
            // FirstOrDefault returns null when none is open, so a main window must already exist
            // here.
            MainWindow targetinstance = (Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow);
            targetinstance.AIEngDisplayradioBtn1.IsChecked = true;
            targetinstance.displayPlusLbl.Visibility = Visibility.Hidden;
        }
        private void AIEngDisplayradioSetWinBtn2_Checked(object sender, RoutedEventArgs e)
        {
            // Modes 2, 3 and 7 follow the same steps. They record the mode as the previous mode,
            // clear node_area_tuned_flag, stretch the picture box, match WebCamCap's capture size
            // to pictureBox1's current size, and reset playbRect to playbCanvsolidBrush.
            MainWindow.matrix_display_flag = 2;
            MainWindow.matrix_display_flag_prev = MainWindow.matrix_display_flag;
            MainWindow.node_area_tuned_flag = false;
            MainWindow.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            MainWindow.WebCamCap.CaptureHeight = MainWindow.pictureBox1.Height;
            MainWindow.WebCamCap.CaptureWidth = MainWindow.pictureBox1.Width;
            MainWindow.playbRect.Fill = MainWindow.playbCanvsolidBrush;

            MainWindow targetinstance = (Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow);
            // Checks the same-numbered radio on the main window and hides displayPlusLbl, which
            // only the modes set by buttons 4, 5 and 13 show.
            targetinstance.AIEngDisplayradioBtn2.IsChecked = true;
            targetinstance.displayPlusLbl.Visibility = Visibility.Hidden;
        }
        private void AIEngDisplayradioSetWinBtn3_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.matrix_display_flag = 3;
            MainWindow.matrix_display_flag_prev = MainWindow.matrix_display_flag;
            MainWindow.node_area_tuned_flag = false;
            MainWindow.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            MainWindow.WebCamCap.CaptureHeight = MainWindow.pictureBox1.Height;
            MainWindow.WebCamCap.CaptureWidth = MainWindow.pictureBox1.Width;
            MainWindow.playbRect.Fill = MainWindow.playbCanvsolidBrush;

            MainWindow targetinstance = (Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow);
            targetinstance.AIEngDisplayradioBtn3.IsChecked = true;
            targetinstance.displayPlusLbl.Visibility = Visibility.Hidden;
        }
        private void AIEngDisplayradioSetWinBtn7_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.matrix_display_flag = 7;
            MainWindow.matrix_display_flag_prev = MainWindow.matrix_display_flag;
            MainWindow.node_area_tuned_flag = false;
            MainWindow.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            MainWindow.WebCamCap.CaptureHeight = MainWindow.pictureBox1.Height;
            MainWindow.WebCamCap.CaptureWidth = MainWindow.pictureBox1.Width;
            MainWindow.playbRect.Fill = MainWindow.playbCanvsolidBrush;

            MainWindow targetinstance = (Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow);
            targetinstance.AIEngDisplayradioBtn7.IsChecked = true;
            targetinstance.displayPlusLbl.Visibility = Visibility.Hidden;
        }
        private void AIEngDisplayradioSetWinAffBtn1_Checked(object sender, RoutedEventArgs e)
        {
            // Node display 10 clears affinityValCopyChBx, and 11 checks it. cuO may still be null,
            // so the node flag is passed to it only when it exists.
            MainWindow.matrix_nodes_display_flag = 10;
            affinityValCopyChBx.IsChecked = false;

            if (MainWindow.cuO != null)
                MainWindow.cuO.get_matrix_nodes_display_flag(MainWindow.matrix_nodes_display_flag);

            MainWindow.node_area_tuned_flag = false;
            MainWindow.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            MainWindow.WebCamCap.CaptureHeight = MainWindow.pictureBox1.Height;
            MainWindow.WebCamCap.CaptureWidth = MainWindow.pictureBox1.Width;
            MainWindow.playbRect.Fill = MainWindow.playbCanvsolidBrush;
        }
        private void AIEngDisplayradioSetWinAffBtn2_Checked(object sender, RoutedEventArgs e)
        {
            // Unlike mode 10, this mode also passes the current min_aff_val to cuO.
            MainWindow.matrix_nodes_display_flag = 11;
            affinityValCopyChBx.IsChecked = true;

            if (MainWindow.cuO != null)
            {
                MainWindow.cuO.get_matrix_nodes_display_flag(MainWindow.matrix_nodes_display_flag);
                MainWindow.cuO.get_min_aff_val(MainWindow.min_aff_val);
            }

            MainWindow.node_area_tuned_flag = false;
            MainWindow.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            MainWindow.WebCamCap.CaptureHeight = MainWindow.pictureBox1.Height;
            MainWindow.WebCamCap.CaptureWidth = MainWindow.pictureBox1.Width;
            MainWindow.playbRect.Fill = MainWindow.playbCanvsolidBrush;
        }
        private void AIEngDisplayradioSetWinBtn4_Checked(object sender, RoutedEventArgs e)
        {
            // Buttons 4, 5 and 13 set display modes 4, 8 and 6. These do not match the button
            // numbers. These modes uncheck all four main-window radios 1, 2, 3 and 7 and show
            // displayPlusLbl. They do not clear node_area_tuned_flag.
            MainWindow.matrix_display_flag = 4;
            MainWindow.matrix_display_flag_prev = MainWindow.matrix_display_flag;
            MainWindow.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            MainWindow.WebCamCap.CaptureHeight = MainWindow.pictureBox1.Height;
            MainWindow.WebCamCap.CaptureWidth = MainWindow.pictureBox1.Width;
            MainWindow.playbRect.Fill = MainWindow.playbCanvsolidBrush;

            MainWindow targetinstance = (Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow);
            targetinstance.AIEngDisplayradioBtn1.IsChecked = false;
            targetinstance.AIEngDisplayradioBtn2.IsChecked = false;
            targetinstance.AIEngDisplayradioBtn3.IsChecked = false;
            targetinstance.AIEngDisplayradioBtn7.IsChecked = false;
            targetinstance.displayPlusLbl.Visibility = Visibility.Visible;
        }
        private void AIEngDisplayradioSetWinBtn5_Checked(object sender, RoutedEventArgs e)
        {
            // Button 5 selects mode 8, and it is the only display handler that also sets
            // matrix_display_proc_flag, to 1.
            MainWindow.matrix_display_flag = 8;
            MainWindow.matrix_display_flag_prev = MainWindow.matrix_display_flag;
            MainWindow.matrix_display_proc_flag = 1;
            MainWindow.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            MainWindow.WebCamCap.CaptureHeight = MainWindow.pictureBox1.Height;
            MainWindow.WebCamCap.CaptureWidth = MainWindow.pictureBox1.Width;
            MainWindow.playbRect.Fill = MainWindow.playbCanvsolidBrush;

            MainWindow targetinstance = (Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow);
            targetinstance.AIEngDisplayradioBtn1.IsChecked = false;
            targetinstance.AIEngDisplayradioBtn2.IsChecked = false;
            targetinstance.AIEngDisplayradioBtn3.IsChecked = false;
            targetinstance.AIEngDisplayradioBtn7.IsChecked = false;
            targetinstance.displayPlusLbl.Visibility = Visibility.Visible;
        }
        private void AIEngDisplayradioSetWinBtn5ChBx_Checked(object sender, RoutedEventArgs e)
        {
            // The checkbox state is mirrored as 1 for checked and 0 for unchecked.
            MainWindow.matrix_video_feedback_flag = 1;
        }
        private void AIEngDisplayradioSetWinBtn5ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.matrix_video_feedback_flag = 0;
        }
        private void AIEngDisplayradioSetWinBtn13_Checked(object sender, RoutedEventArgs e)
        {
            // Button 13 maps to display mode 6.
            MainWindow.matrix_display_flag = 6;
            MainWindow.matrix_display_flag_prev = MainWindow.matrix_display_flag;
            MainWindow.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            MainWindow.WebCamCap.CaptureHeight = MainWindow.pictureBox1.Height;
            MainWindow.WebCamCap.CaptureWidth = MainWindow.pictureBox1.Width;
            MainWindow.playbRect.Fill = MainWindow.playbCanvsolidBrush;

            MainWindow targetinstance = (Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow);
            targetinstance.AIEngDisplayradioBtn1.IsChecked = false;
            targetinstance.AIEngDisplayradioBtn2.IsChecked = false;
            targetinstance.AIEngDisplayradioBtn3.IsChecked = false;
            targetinstance.AIEngDisplayradioBtn7.IsChecked = false;
            targetinstance.displayPlusLbl.Visibility = Visibility.Visible;
        }

        // AI engine audio flag setter
        private void AIEngAudioRBtn1_Checked(object sender, RoutedEventArgs e)
        {
            // Each waveform radio n sets wave_form_flag to n, from 1 to 8. It also raises
            // mod_wave_forms_flag to 1; nothing in this file lowers that flag except
            // AIAudioChBx_Unchecked.
            MainWindow.wave_form_flag = 1;
            MainWindow.mod_wave_forms_flag = 1;
        }
        private void AIEngAudioRBtn2_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.wave_form_flag = 2;
            MainWindow.mod_wave_forms_flag = 1;
        }
        private void AIEngAudioRBtn3_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.wave_form_flag = 3;
            MainWindow.mod_wave_forms_flag = 1;
        }
        private void AIEngAudioRBtn4_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.wave_form_flag = 4;
            MainWindow.mod_wave_forms_flag = 1;
        }
        private void AIEngAudioRBtn5_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.wave_form_flag = 5;
            MainWindow.mod_wave_forms_flag = 1;
        }
        private void AIEngAudioRBtn6_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.wave_form_flag = 6;
            MainWindow.mod_wave_forms_flag = 1;
        }
        private void AIEngAudioRBtn7_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.wave_form_flag = 7;
            MainWindow.mod_wave_forms_flag = 1;
        }
        private void AIEngAudioRBtn8_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.wave_form_flag = 8;
            MainWindow.mod_wave_forms_flag = 1;
        }
        private void waveformOnlyChBx_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the box also raises mod_wave_forms_flag. Unchecking it only clears
            // waveform_only_flag.
            MainWindow.waveform_only_flag = true;
            MainWindow.mod_wave_forms_flag = 1;
        }
        private void waveformOnlyChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.waveform_only_flag = false;
        }
        private void spreadRhythmRBtn1_Checked(object sender, RoutedEventArgs e)
        {
            // The two rhythm radios set spread_rhythm_flag to 1 or 2.
            MainWindow.spread_rhythm_flag = 1;
        }
        private void spreadRhythmRBtn2_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.spread_rhythm_flag = 2;
        }
        private void directRecPlayChBx_Checked(object sender, RoutedEventArgs e)
        {
            // Unchecking AIAudioChBx in code raises its Unchecked handler at once. That handler
            // also sets mod_wave_forms_flag to 0 and stops sp before this line continues.
            if (AIAudioChBx.IsChecked == true) { AIAudioChBx.IsChecked = false; MainWindow.AIAudio_on_flag = false; }
            // Turns off the plus-output mode first. Unchecking its box runs that box's Unchecked
            // handler, which sets the same flags and pauses. This line then sets stop_flag_plus
            // and pauses once more.
            if (directRecPlayPlusOutpChBx.IsChecked == true) { directRecPlayPlusOutpChBx.IsChecked = false; MainWindow.directsound_plusAIEng_flag = false; MainWindow.directsound_plusAIEng_flag = false; ikAudioInterrecplay.stop_flag_plus = true; MainWindow.Pause(100); }
            // Starts the interlaced record/play only when directsound_flag shows it is not already
            // running. stop_flag is cleared first, so recplayInterlace does not begin in a stopped
            // state.
            if (!MainWindow.directsound_flag) { MainWindow.directsound_flag = true; ikAudioInterrecplay.stop_flag = false; ikAudioInterrecplay.recplayInterlace(); }
        }
        private void directRecPlayChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            // Each running mode is stopped the same way: its flag is cleared, its
            // ikAudioInterrecplay stop flag is set, and then MainWindow.Pause(100) is called.
            if (MainWindow.directsound_flag) { MainWindow.directsound_flag = false; ikAudioInterrecplay.stop_flag = true; MainWindow.Pause(100); }
            if (MainWindow.directsound_plusAIEng_flag) { MainWindow.directsound_plusAIEng_flag = false; ikAudioInterrecplay.stop_flag_plus = true; MainWindow.Pause(100); }
        }
        private void directRecPlayPlusOutpChBx_Checked(object sender, RoutedEventArgs e)
        {
            // Mirrors directRecPlayChBx_Checked. AI audio and plain direct record/play are both
            // switched off before the plus-output mode starts.
            if (AIAudioChBx.IsChecked == true) { AIAudioChBx.IsChecked = false; MainWindow.AIAudio_on_flag = false; }
            // Unchecking directRecPlayChBx here runs its Unchecked handler, which also checks
            // directsound_plusAIEng_flag. That flag is still false at this point, because it is
            // set only on the next line.
            if (directRecPlayChBx.IsChecked == true) { directRecPlayChBx.IsChecked = false; MainWindow.AIAudio_on_flag = false; MainWindow.directsound_flag = false; ikAudioInterrecplay.stop_flag = true; MainWindow.Pause(100); }
            if (!MainWindow.directsound_plusAIEng_flag) { MainWindow.directsound_plusAIEng_flag = true; ikAudioInterrecplay.stop_flag_plus = false; ikAudioInterrecplay.recplayInterlace(); }
        }
        private void directRecPlayPlusOutpChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            // Stops both direct modes whichever box was cleared, so the two Unchecked handlers
            // behave identically.
            if (MainWindow.directsound_flag) { MainWindow.directsound_flag = false; ikAudioInterrecplay.stop_flag = true; MainWindow.Pause(100); }
            if (MainWindow.directsound_plusAIEng_flag) { MainWindow.directsound_plusAIEng_flag = false; ikAudioInterrecplay.stop_flag_plus = true; MainWindow.Pause(100); }
        }
        private void AIEngAudioChBx_Checked(object sender, RoutedEventArgs e)
        {
            // Audio feedback is stored as 1 for checked and 0 for unchecked.
            MainWindow.matrix_audio_feedback_flag = 1;
        }
        private void AIEngAudioChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.matrix_audio_feedback_flag = 0;
        }
        private void AIAudioChBx_Checked(object sender, RoutedEventArgs e)
        {
            // Turning AI audio on also raises mod_wave_forms_flag.
            MainWindow.AIAudio_on_flag = true;
            MainWindow.mod_wave_forms_flag = 1;
            // Clears plain direct record/play. If its flag is still set after the box's own
            // Unchecked handler ran, it is stopped here with stop_flag and a pause.
            if (directRecPlayChBx.IsChecked == true) { directRecPlayChBx.IsChecked = false; if (MainWindow.directsound_flag) { MainWindow.directsound_flag = false; ikAudioInterrecplay.stop_flag = true; MainWindow.Pause(100); } }
            // Unchecking the plus box runs its Unchecked handler, which already sets
            // stop_flag_plus. So the inner test normally finds the flag false.
            if (directRecPlayPlusOutpChBx.IsChecked == true) { directRecPlayPlusOutpChBx.IsChecked = false; if (MainWindow.directsound_plusAIEng_flag) { MainWindow.directsound_plusAIEng_flag = false; } }
        }
        private void AIAudioChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.AIAudio_on_flag = false;
            MainWindow.mod_wave_forms_flag = 0;
            // sp is stopped only if it has been created.
            if (MainWindow.sp != null) MainWindow.sp.Stop();
        }

        // percTime slider
        private void percTime105_Sld_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as Slider;
            int slider_val = 0;

            // The range is forced to 0 to 100 on every change, whatever the XAML sets.
            slider.Maximum = 100;
            slider.Minimum = 0;

            // The cast truncates: a slider value of 37.8 becomes 37.
            slider_val = (int)slider.Value;

            // A value of 0 is marked in red and bold; any other value is black and normal weight.
            if (slider_val == 0)
            {
                percTime105Lbl.Foreground = new SolidColorBrush(Colors.Red);
                percTime105Lbl.FontWeight = FontWeights.Bold;
            }
            else
            {
                percTime105Lbl.Foreground = new SolidColorBrush(Colors.Black);
                percTime105Lbl.FontWeight = FontWeights.Normal;
            }
            // The truncated integer is stored in MainWindow.time_elapsed_total_perc and shown in
            // the label.
            MainWindow.time_elapsed_total_perc = slider_val;
            if (percTime105Lbl != null)
                percTime105Lbl.Content = MainWindow.time_elapsed_total_perc.ToString();
        }

        // audio out frequency
        private void aiOutFrq105_Sld_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as Slider;
            // The range comes from MainWindow's multiplier limits, so the slider always returns a
            // multiplier within them.
            slider.Maximum = MainWindow.audio_AIout_frequency_mult_max;
            slider.Minimum = MainWindow.audio_AIout_frequency_mult_min;

            // The output frequency is the base frequency times the multiplier. For example, a base
            // of 440 and a slider value of 1.5 give 660, which is shown as "660.00Hz" by the N2
            // format.
            MainWindow.audio_AIout_frequency_mult = (float)slider.Value;
            MainWindow.audio_AIout_frequency = MainWindow.audio_base_frequency * MainWindow.audio_AIout_frequency_mult;
            // The text box shows the raw multiplier; the label below shows the resulting
            // frequency.
            aiOutFrq105TxtBx.Text = MainWindow.audio_AIout_frequency_mult.ToString();

            if (aiOutFrq105Lbl != null)
                aiOutFrq105Lbl.Content = string.Format("{0:N2}", MainWindow.audio_AIout_frequency) + "Hz";
        }

        private void aiOutFrqReset105Btn_Click(object sender, RoutedEventArgs e)
        {
            // A multiplier of 1 makes the output frequency equal the base frequency.
            MainWindow.audio_AIout_frequency_mult = 1;
            MainWindow.audio_AIout_frequency = MainWindow.audio_base_frequency;
            // Moving the slider to 1 raises its ValueChanged handler if the value changes, and
            // that handler computes the same values again.
            aiOutFrq105_Sld.Value = 1;
            aiOutFrq105TxtBx.Text = MainWindow.audio_AIout_frequency_mult.ToString();

            if (aiOutFrq105Lbl != null)
                aiOutFrq105Lbl.Content = string.Format("{0:N2}", MainWindow.audio_AIout_frequency) + "Hz";
        }

        private void saveIO105Btn_Click(object sender, RoutedEventArgs e)
        {
            // If the side file exists, its single length-prefixed string is the last chosen
            // settings file. That file's directory becomes the dialog's start folder.
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();

            if (System.IO.File.Exists(MainWindow.file_path_name_AIIO))
            {
                using (System.IO.BinaryReader reader = new System.IO.BinaryReader(System.IO.File.Open(MainWindow.file_path_name_AIIO, System.IO.FileMode.Open)))
                { MainWindow.file_path_AIIO = reader.ReadString(); }

                // An empty stored path leaves InitialDirectory unset.
                if (MainWindow.file_path_AIIO.Length > 0)
                {
                    dialog.InitialDirectory = System.IO.Path.GetDirectoryName(MainWindow.file_path_AIIO);
                }
            }
            dialog.OverwritePrompt = true;
            dialog.Filter = "Input output settings files *.aiio|*.aiio";
            dialog.Title = "Save input output settings";
            dialog.RestoreDirectory = true;
            // The dialog result is not checked. A cancelled dialog leaves FileName empty, and the
            // checks below on an empty name then skip both writes.
            dialog.ShowDialog();
            MainWindow.file_name_AIIO = dialog.FileName;

            // Overwrites the side file with the new full path, so the next save or load dialog
            // starts in this folder.
            if (MainWindow.file_name_AIIO != "")
            {
                // save path name
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(System.IO.File.Open(MainWindow.file_path_name_AIIO, System.IO.FileMode.Create)))
                { writer.Write(MainWindow.file_name_AIIO); }
            }

            // save to file
            if (MainWindow.file_name_AIIO != "")
            {
                // copy
                MainWindow.matrix_display_flag_file = MainWindow.matrix_display_flag;
                MainWindow.matrix_video_feedback_flag_file = MainWindow.matrix_video_feedback_flag;
                MainWindow.matrix_display_proc_flag_file = MainWindow.matrix_display_proc_flag;
                MainWindow.AIAudio_on_flag_file = MainWindow.AIAudio_on_flag;
                MainWindow.matrix_audio_feedback_flag_file = MainWindow.matrix_audio_feedback_flag;
                MainWindow.wave_form_flag_file = MainWindow.wave_form_flag;
                MainWindow.spread_rhythm_flag_file = MainWindow.spread_rhythm_flag;
                MainWindow.waveform_only_flag_file = MainWindow.waveform_only_flag;
                MainWindow.time_elapsed_total_perc_file = MainWindow.time_elapsed_total_perc;
                MainWindow.audio_AIout_frequency_mult_file = MainWindow.audio_AIout_frequency_mult;
                MainWindow.audio_AIout_frequency_file = MainWindow.audio_AIout_frequency;
                MainWindow.right_shift_file = MainWindow.right_shift;
                MainWindow.rightleft_flag_file = MainWindow.rightleft_flag;
                MainWindow.cast_limit_flag_file = MainWindow.cast_limit_flag;
                MainWindow.input_val_fac_file = MainWindow.input_val_fac;
                MainWindow.push_affinity_flag_file = MainWindow.push_affinity_flag;
                MainWindow.min_aff_val_file = MainWindow.min_aff_val;
                MainWindow.repeat_factor_file = MainWindow.repeat_factor;
                MainWindow.repeat_factor_input_file = MainWindow.repeat_factor_input;
                MainWindow.repeat_factor_output_file = MainWindow.repeat_factor_output;
                MainWindow.shapes_inc_value_file = MainWindow.shapes_inc_value;
                MainWindow.shapes_inc_value_fac_file = MainWindow.shapes_inc_value_fac;
                MainWindow.shape_audio_include_flag_file = MainWindow.shape_audio_include_flag;
                
                // Writes the header string first, then each *_file field in a fixed order.
                // loadIO105Btn_Click reads the fields back in exactly this order with matching
                // ReadInt32, ReadBoolean and ReadDouble calls. Adding, removing, reordering or
                // retyping a field therefore needs the same change in both methods.
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(System.IO.File.Open(MainWindow.file_name_AIIO, System.IO.FileMode.Create)))
                {
                    writer.Write(MainWindow.file_header_AIIO);
                    writer.Write(MainWindow.matrix_display_flag_file);
                    writer.Write(MainWindow.matrix_video_feedback_flag_file);
                    writer.Write(MainWindow.matrix_display_proc_flag_file);
                    writer.Write(MainWindow.AIAudio_on_flag_file);
                    writer.Write(MainWindow.matrix_audio_feedback_flag_file);
                    writer.Write(MainWindow.wave_form_flag_file);
                    writer.Write(MainWindow.spread_rhythm_flag_file);
                    writer.Write(MainWindow.waveform_only_flag_file);
                    writer.Write(MainWindow.time_elapsed_total_perc_file);
                    // The float values are widened to 8-byte doubles on disk, and the load code
                    // narrows them back to float.
                    writer.Write((double)MainWindow.audio_AIout_frequency_mult_file);
                    writer.Write((double)MainWindow.audio_AIout_frequency_file);
                    writer.Write(MainWindow.right_shift_file);
                    writer.Write(MainWindow.rightleft_flag_file);
                    writer.Write(MainWindow.cast_limit_flag_file);
                    writer.Write(MainWindow.input_val_fac_file);
                    writer.Write(MainWindow.push_affinity_flag_file);
                    writer.Write(MainWindow.min_aff_val_file);
                    writer.Write(MainWindow.repeat_factor_file);
                    writer.Write(MainWindow.repeat_factor_input_file);
                    writer.Write(MainWindow.repeat_factor_output_file);
                    writer.Write(MainWindow.shapes_inc_value_file);
                    writer.Write((double)MainWindow.shapes_inc_value_fac_file);
                    writer.Write(MainWindow.shape_audio_include_flag_file);
                }
            }
        }

        private void loadIO105Btn_Click(object sender, RoutedEventArgs e)
        {
            // Starts true and is cleared when the header does not match or a field cannot be read.
            bool _loaded = true;
            string file_header;
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();

            // Same start-directory lookup as in saveIO105Btn_Click, using the shared side file.
            if (System.IO.File.Exists(MainWindow.file_path_name_AIIO))
            {
                using (System.IO.BinaryReader reader = new System.IO.BinaryReader(System.IO.File.Open(MainWindow.file_path_name_AIIO, System.IO.FileMode.Open)))
                { MainWindow.file_path_AIIO = reader.ReadString(); }

                if (MainWindow.file_path_AIIO.Length > 0)
                {
                    dialog.InitialDirectory = System.IO.Path.GetDirectoryName(MainWindow.file_path_AIIO);
                }
            }
            dialog.Filter = "Input output settings files *.aiio|*.aiio";
            dialog.Title = "Load input output settings";
            dialog.RestoreDirectory = true;
            // As in saving, a cancelled dialog leaves FileName empty, and nothing below runs.
            dialog.ShowDialog();
            MainWindow.file_name_AIIO = dialog.FileName;

            // save path name
            if (MainWindow.file_name_AIIO != "")
            {
                // save path name
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(System.IO.File.Open(MainWindow.file_path_name_AIIO, System.IO.FileMode.Create)))
                { writer.Write(MainWindow.file_name_AIIO); }
            }

            // load from file
            if (MainWindow.file_name_AIIO != "")
            {
                // The side file has already been rewritten at this point. So the next dialog
                // starts in this folder even if the file is rejected below.
                using (System.IO.BinaryReader reader = new System.IO.BinaryReader(System.IO.File.Open(MainWindow.file_name_AIIO, System.IO.FileMode.Open)))
                {
                    // An unreadable header, such as in an empty file, becomes an empty string and
                    // is then reported as an incorrect file.
                    try { file_header = reader.ReadString(); } catch { file_header = ""; }
                    if (file_header == MainWindow.file_header_AIIO)
                    {
                        try
                        {
                            // Values go into the same *_file fields that saving fills, in the same
                            // order. A read that fails part-way leaves the fields read so far
                            // overwritten with the new file's values.
                            MainWindow.matrix_display_flag_file = reader.ReadInt32();
                            MainWindow.matrix_video_feedback_flag_file = reader.ReadInt32();
                            MainWindow.matrix_display_proc_flag_file = reader.ReadInt32();
                            MainWindow.AIAudio_on_flag_file = reader.ReadBoolean();
                            MainWindow.matrix_audio_feedback_flag_file = reader.ReadInt32();
                            MainWindow.wave_form_flag_file = reader.ReadInt32();
                            MainWindow.spread_rhythm_flag_file = reader.ReadInt32();
                            MainWindow.waveform_only_flag_file = reader.ReadBoolean();
                            MainWindow.time_elapsed_total_perc_file = reader.ReadInt32();
                            MainWindow.audio_AIout_frequency_mult_file = (float)reader.ReadDouble();
                            MainWindow.audio_AIout_frequency_file = (float)reader.ReadDouble();
                            MainWindow.right_shift_file = reader.ReadInt32();
                            MainWindow.rightleft_flag_file = reader.ReadInt32();
                            MainWindow.cast_limit_flag_file = reader.ReadInt32();
                            MainWindow.input_val_fac_file = reader.ReadInt32();
                            MainWindow.push_affinity_flag_file = reader.ReadInt32();
                            MainWindow.min_aff_val_file = reader.ReadInt32();
                            MainWindow.repeat_factor_file = reader.ReadInt32();
                            MainWindow.repeat_factor_input_file = reader.ReadInt32();
                            MainWindow.repeat_factor_output_file = reader.ReadInt32();
                            MainWindow.shapes_inc_value_file = reader.ReadInt32();
                            MainWindow.shapes_inc_value_fac_file = (float)reader.ReadDouble();
                            MainWindow.shape_audio_include_flag_file = reader.ReadBoolean();
                        }
                        catch
                        {
                            // The error dialog is modal, so the label below is updated only after
                            // the user closes it.
                            errorDialogWindow window = new errorDialogWindow();
                            window.msgLabel.Text = "Error in file.\r\nPlease choose another.";
                            window.ShowDialog();
                            _loaded = false;
                        }
                    }
                    else
                    {
                        errorDialogWindow window = new errorDialogWindow();
                        window.msgLabel.Text = "Incorrect file.\r\nPlease choose another.";
                        window.ShowDialog();
                        _loaded = false;
                    }

                    // On success, file_name_AIIO is cut down to the bare name. For example, a path
                    // ending in set.aiio becomes set.aiio, which the label then shows.
                    if (_loaded)
                    {
                        MainWindow.file_name_AIIO = System.IO.Path.GetFileName(dialog.FileName);
                        textIOFilesLbl.Content = MainWindow.file_name_AIIO;
                    }
                    else
                    {
                        // On failure, the label is reset, and file_name_AIIO keeps the full path
                        // the dialog returned.
                        textIOFilesLbl.Content = "No file loaded";
                    }
                }
            }
        }
    }
}
