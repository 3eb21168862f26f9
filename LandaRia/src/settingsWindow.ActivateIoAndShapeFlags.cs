/*
 * Restores saved settings into the settings window and sends shape-drawing choices to
 * MainWindow.nsh, with all state held in static fields on MainWindow. The restore button copies
 * *_file fields into their live counterparts and then sets the radio buttons, checkboxes, sliders,
 * labels and text boxes that show them from the live values. The checkbox handlers write 1 or 0
 * into a static int flag and, when nsh is not null, pass it to nsh through a get_ method named
 * after that flag. The randomise handlers do the same for shape and knot flags, then set
 * morph_wait_flag105 to 1 and pass it after the shape flags.
 */
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using System.Windows.Media;

namespace LandaRia
{
    public partial class settingsWindow : Window
    {
       /// <summary>
       /// Applies the saved settings in one pass. For each setting, the value in its *_file field
       /// is copied into the matching live field, and the live field then drives the control. The
       /// live field is assigned before the control, so a Checked, Unchecked or ValueChanged
       /// handler raised by the control change reads the restored value rather than the old one. In
       /// the if/else-if chains, a value that matches no branch leaves its control as it was.
       /// </summary>
       void activateIO105Btn_Click(object sender, RoutedEventArgs e)
        {

            // The display mode maps to radio buttons out of sequence. Values 1 to 4 select buttons
            // 1 to 4, 8 selects button 5 and 6 selects button 13. Any other value, such as 5 or 7,
            // checks no button, so whichever button was checked before stays checked.
            MainWindow.matrix_display_flag = MainWindow.matrix_display_flag_file;
            if (MainWindow.matrix_display_flag == 1)
            { AIEngDisplayradioSetWinBtn1.IsChecked = true; }
            else if (MainWindow.matrix_display_flag == 2)
            { AIEngDisplayradioSetWinBtn2.IsChecked = true; }
            else if (MainWindow.matrix_display_flag == 3)
            { AIEngDisplayradioSetWinBtn3.IsChecked = true; }
            else if (MainWindow.matrix_display_flag == 4)
            { AIEngDisplayradioSetWinBtn4.IsChecked = true; }
            else if (MainWindow.matrix_display_flag == 8)
            { AIEngDisplayradioSetWinBtn5.IsChecked = true; }
            else if (MainWindow.matrix_display_flag == 6)
            { AIEngDisplayradioSetWinBtn13.IsChecked = true; }
             
             
           
            // video feedback setting
                    MainWindow.matrix_video_feedback_flag = MainWindow.matrix_video_feedback_flag_file;
            // Only 0 and 1 are handled. Any other stored value leaves the checkbox in its current
            // state.
            if (MainWindow.matrix_video_feedback_flag == 0)
            { AIEngDisplayradioSetWinBtn5ChBx.IsChecked = false; }
            else if (MainWindow.matrix_video_feedback_flag == 1)
            { AIEngDisplayradioSetWinBtn5ChBx.IsChecked = true; }
   
            // Restored without a control to show it, so only the live field changes here.
            MainWindow.matrix_display_proc_flag = MainWindow.matrix_display_proc_flag_file;
            // AIAudio_on_flag is a bool, so both branches cover every value: true checks
            // directRecPlayChBx and false unchecks it.
            MainWindow.AIAudio_on_flag = MainWindow.AIAudio_on_flag_file;
            if (MainWindow.AIAudio_on_flag == true)
            { directRecPlayChBx.IsChecked = true; }
            else
            { directRecPlayChBx.IsChecked = false; }

            
            // Uses the same 0/1 mapping as the video feedback flag. Other values leave
            // AIEngAudioChBx unchanged.
            MainWindow.matrix_audio_feedback_flag = MainWindow.matrix_audio_feedback_flag_file;
            if (MainWindow.matrix_audio_feedback_flag == 0)
            { AIEngAudioChBx.IsChecked = false; }
            else if (MainWindow.matrix_audio_feedback_flag == 1)
            { AIEngAudioChBx.IsChecked = true; }
            
            // Copies the same file value again, so AIAudioChBx ends in the same state as
            // directRecPlayChBx above.
            MainWindow.AIAudio_on_flag = MainWindow.AIAudio_on_flag_file;
                if (MainWindow.AIAudio_on_flag == false)
                { AIAudioChBx.IsChecked = false; }
                else
                { AIAudioChBx.IsChecked = true; }

                // waveform AI audio input choice setting
                MainWindow.wave_form_flag = MainWindow.wave_form_flag_file;
                // Values 1 to 8 each select the radio button with the same number. Any other value
                // selects none and leaves the earlier choice checked.
                if (MainWindow.wave_form_flag == 1)
                {
                    AIEngAudioRBtn1.IsChecked = true;
                }
                else if (MainWindow.wave_form_flag == 2)
                {
                    AIEngAudioRBtn2.IsChecked = true;
                }
                else if (MainWindow.wave_form_flag == 3)
                {
                    AIEngAudioRBtn3.IsChecked = true;
                }
                else if (MainWindow.wave_form_flag == 4)
                {
                    AIEngAudioRBtn4.IsChecked = true;
                }
                else if (MainWindow.wave_form_flag == 5)
                {
                    AIEngAudioRBtn5.IsChecked = true;
                }
                else if (MainWindow.wave_form_flag == 6)
                {
                    AIEngAudioRBtn6.IsChecked = true;
                }
                else if (MainWindow.wave_form_flag == 7)
                {
                    AIEngAudioRBtn7.IsChecked = true;
                }
                else if (MainWindow.wave_form_flag == 8)
                {
                    AIEngAudioRBtn8.IsChecked = true;
                }
            
            
            
            // for percTime105 slider
            MainWindow.time_elapsed_total_perc = MainWindow.time_elapsed_total_perc_file;
            // Setting Slider.Value raises ValueChanged only when the value actually differs. WPF
            // also coerces the value into the slider's Minimum to Maximum range. So if the stored
            // value lies outside that range, the slider can show a different number than the label
            // below, while the live field keeps the stored value.
            percTime105_Sld.Value = MainWindow.time_elapsed_total_perc;
            // A total percentage of exactly 0 gets a red bold label. Any nonzero value gets the
            // normal black regular style, which resets a highlight left from an earlier restore.
            if (MainWindow.time_elapsed_total_perc == 0)
            {
                percTime105Lbl.Foreground = new SolidColorBrush(Colors.Red);
                percTime105Lbl.FontWeight = FontWeights.Bold;

            }
            else
            {
                percTime105Lbl.Foreground = new SolidColorBrush(Colors.Black);
                percTime105Lbl.FontWeight = FontWeights.Regular;
            }

            // The label shows the live field itself, not the slider's possibly coerced value.
            percTime105Lbl.Content = MainWindow.time_elapsed_total_perc.ToString();
          
            // spread rhythm
            MainWindow.spread_rhythm_flag = MainWindow.spread_rhythm_flag_file;
            // Only 1 and 2 select a button. Other values leave the previous choice checked.
            if (MainWindow.spread_rhythm_flag == 1)
            {
                spreadRhythmRBtn1.IsChecked = true;
            }
            else if (MainWindow.spread_rhythm_flag == 2)
            {
                spreadRhythmRBtn2.IsChecked = true;
            }

           
            // full translation or only ah in waveform
            MainWindow.waveform_only_flag = MainWindow.waveform_only_flag_file;
            // This flag is a bool, so every stored value maps to a checkbox state.
            if (MainWindow.waveform_only_flag == false)
                waveformOnlyChBx.IsChecked = false;
            else
                waveformOnlyChBx.IsChecked = true;

            
          
            // FROM Main
            // for audio_AIout_frequency_mult 105 Slider and Label
            // Left
            MainWindow.audio_AIout_frequency_mult = MainWindow.audio_AIout_frequency_mult_file;
            // The slider and the label come from two separate fields, audio_AIout_frequency_mult
            // and audio_AIout_frequency. This method does not compute one from the other, so they
            // agree only if the stored values already do.
            aiOutFrq105_Sld.Value = MainWindow.audio_AIout_frequency_mult;
            // Right
            MainWindow.audio_AIout_frequency = MainWindow.audio_AIout_frequency_file;
            // N2 formats with two decimals and the current culture's group separator. For example,
            // 440.5 gives "440.50Hz", and 1234.5 gives "1,234.50Hz" under en-US.
            aiOutFrq105Lbl.Content = string.Format("{0:N2}", MainWindow.audio_AIout_frequency) + "Hz";


            // for constrainValue105 Slider
            MainWindow.right_shift = MainWindow.right_shift_file;
            constrainValue105_Sld.Value = MainWindow.right_shift;

            
            // for rightleft_flag; rightleft_flag = 1/2;
            MainWindow.rightleft_flag = MainWindow.rightleft_flag_file;
            // These are independent if statements rather than else-if. With a value other than 1
            // or 2, neither button is touched.
            if (MainWindow.rightleft_flag == 1) { d0_105RBtn.IsChecked = true; }
            if (MainWindow.rightleft_flag == 2) { d1_105RBtn.IsChecked = true; }

            // restore the last selected cast limit state
            MainWindow.cast_limit_flag = MainWindow.cast_limit_flag_file;
            // Values 1 to 4 pick cl1 to cl4. Any other value leaves the radio group unchanged.
            if (MainWindow.cast_limit_flag == 1) { cl1_RBtn.IsChecked = true; }
            if (MainWindow.cast_limit_flag == 2) { cl2_RBtn.IsChecked = true; }
            if (MainWindow.cast_limit_flag == 3) { cl3_RBtn.IsChecked = true; }
            if (MainWindow.cast_limit_flag == 4) { cl4_RBtn.IsChecked = true; }

            // for adjustValue105 Slider
            MainWindow.input_val_fac = MainWindow.input_val_fac_file;
            // Like the other sliders, this one shows a coerced value if input_val_fac lies outside
            // its range, but the live field still holds the stored number.
            adjustValue105_Sld.Value = MainWindow.input_val_fac;

            // put back affinity/resonance values on checkboxes
            MainWindow.push_affinity_flag = MainWindow.push_affinity_flag_file;
            // Only 0 unchecks the box. Every other value, not only 1, checks it.
            if (MainWindow.push_affinity_flag == 0)
            { pushAffChBx.IsChecked = false; }
            else
            { pushAffChBx.IsChecked = true; }

            // for minAffValue slider
            MainWindow.min_aff_val = MainWindow.min_aff_val_file;
            // minAffValue_Sld follows the same rule: the slider is coerced to its range, and
            // min_aff_val keeps the stored value.
            minAffValue_Sld.Value = MainWindow.min_aff_val;

            // restore repeat factor settings
            MainWindow.repeat_factor = MainWindow.repeat_factor_file;
            // Each repeat factor is shown as text through ToString. Nothing here parses the text
            // back, so editing these boxes does not change the fields in this method.
            textBox2.Text = MainWindow.repeat_factor.ToString();
            MainWindow.repeat_factor_input = MainWindow.repeat_factor_input_file;
            textBox21.Text = MainWindow.repeat_factor_input.ToString();
            MainWindow.repeat_factor_output = MainWindow.repeat_factor_output_file;
            textBox22.Text = MainWindow.repeat_factor_output.ToString();
         
            // put back the shape inc value
            MainWindow.shapes_inc_value = MainWindow.shapes_inc_value_file;
            // This slider and IncShapeValuesAdd105_Sld restore the shape increment and its factor
            // from two separate fields. Each is set independently of the other.
            IncShapeValues105_Sld.Value = MainWindow.shapes_inc_value;

            // put back the shape inc value_fac
            MainWindow.shapes_inc_value_fac = MainWindow.shapes_inc_value_fac_file;
            IncShapeValuesAdd105_Sld.Value = MainWindow.shapes_inc_value_fac;

            // include audio with shape inc
            // flag for whether shape increments need to be included in current audio 
            MainWindow.shape_audio_include_flag = MainWindow.shape_audio_include_flag_file;
            // This flag is a bool: true checks the box and false unchecks it, so every stored
            // value is applied.
            if (MainWindow.shape_audio_include_flag == true)

            { audioIncludeChBx.IsChecked = true; }
            else
            {
                audioIncludeChBx.IsChecked = false;
            }
        }


        /// <summary>
        /// The wiremesh, z-value and drawEls handlers share one pattern. Each writes 1 on Checked
        /// or 0 on Unchecked into a static int on MainWindow, then passes that value to nsh through
        /// the matching get_ method. The static field is updated even when nsh is null, so the
        /// choice is kept and only the forwarding is skipped.
        /// </summary>
        void wiremeshFlag105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            // to activate wiremesh
            MainWindow.wiremesh_flag105 = 1;
            // Calling an instance method through a null reference throws NullReferenceException,
            // so the forwarding is skipped until nsh exists.
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_wiremesh_flag105(MainWindow.wiremesh_flag105); }
        }
        /// <summary>
        /// This mirrors the Checked handler: it clears the flag to 0 and forwards it the same way.
        /// </summary>
        void wiremeshFlag105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            // to deactivate wiremesh
            MainWindow.wiremesh_flag105 = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_wiremesh_flag105(MainWindow.wiremesh_flag105); }
        }
        /// <summary>
        /// Applies the same store-then-forward pattern to the z-value adjustment flag.
        /// </summary>
        void zvalueAdjust105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.zvalue_adjust105_flag = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_zvalue_adjust105_flag(MainWindow.zvalue_adjust105_flag); }
        }
        void zvalueAdjust105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.zvalue_adjust105_flag = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_zvalue_adjust105_flag(MainWindow.zvalue_adjust105_flag); }
        }





  
        /// <summary>
        /// Twelve Checked/Unchecked pairs follow, one for each drawEls checkbox from 1 to 12. Each
        /// pair writes its own draw_els_choice_flag_N_105 field and calls the matching get_ method
        /// on nsh. The pairs share no state, so toggling one box changes only its own flag.
        /// </summary>
        void drawEls_1_105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_1_105 = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_1_105(MainWindow.draw_els_choice_flag_1_105); }
        }
        void drawEls_1_105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_1_105 = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_1_105(MainWindow.draw_els_choice_flag_1_105); }
        }
        void drawEls_2_105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_2_105 = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_2_105(MainWindow.draw_els_choice_flag_2_105); }
        }
        void drawEls_2_105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_2_105 = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_2_105(MainWindow.draw_els_choice_flag_2_105); }
        }
        void drawEls_3_105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_3_105 = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_3_105(MainWindow.draw_els_choice_flag_3_105); }
        }
        void drawEls_3_105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_3_105 = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_3_105(MainWindow.draw_els_choice_flag_3_105); }
        }
        void drawEls_4_105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_4_105 = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_4_105(MainWindow.draw_els_choice_flag_4_105); }
        }
        void drawEls_4_105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_4_105 = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_4_105(MainWindow.draw_els_choice_flag_4_105); }
        }
        void drawEls_5_105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_5_105 = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_5_105(MainWindow.draw_els_choice_flag_5_105); }
        }
        void drawEls_5_105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_5_105 = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_5_105(MainWindow.draw_els_choice_flag_5_105); }
        }
        void drawEls_6_105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_6_105 = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_6_105(MainWindow.draw_els_choice_flag_6_105); }
        }
        void drawEls_6_105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_6_105 = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_6_105(MainWindow.draw_els_choice_flag_6_105); }
        }
        void drawEls_7_105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_7_105 = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_7_105(MainWindow.draw_els_choice_flag_7_105); }
        }
        void drawEls_7_105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_7_105 = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_7_105(MainWindow.draw_els_choice_flag_7_105); }
        }
        void drawEls_8_105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_8_105 = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_8_105(MainWindow.draw_els_choice_flag_8_105); }
        }
        void drawEls_8_105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_8_105 = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_8_105(MainWindow.draw_els_choice_flag_8_105); }
        }
        void drawEls_9_105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_9_105 = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_9_105(MainWindow.draw_els_choice_flag_9_105); }
        }
        void drawEls_9_105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_9_105 = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_9_105(MainWindow.draw_els_choice_flag_9_105); }
        }
        /// <summary>
        /// The tenth to twelfth pairs repeat the same pattern. Their flags are also set when nsh is
        /// null.
        /// </summary>
        void drawEls_10_105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_10_105 = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_10_105(MainWindow.draw_els_choice_flag_10_105); }
        }
        void drawEls_10_105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_10_105 = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_10_105(MainWindow.draw_els_choice_flag_10_105); }
        }

        void drawEls_11_105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_11_105 = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_11_105(MainWindow.draw_els_choice_flag_11_105); }
        }
        void drawEls_11_105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_11_105 = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_11_105(MainWindow.draw_els_choice_flag_11_105); }
        }
        void drawEls_12_105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_12_105 = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_12_105(MainWindow.draw_els_choice_flag_12_105); }
        }
        void drawEls_12_105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.draw_els_choice_flag_12_105 = 0;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_draw_els_choice_flag_12_105(MainWindow.draw_els_choice_flag_12_105); }
        }



        /// <summary>
        /// Turns on randomisation for the shape flags written in this block and ticks all seven
        /// randomise checkboxes. The flag writes sit inside the nsh null check, so when nsh is null
        /// this block does not change the MainWindow flags, but the checkboxes below are still
        /// ticked.
        /// </summary>
        void randomiseAll105Btn_Click(object sender, RoutedEventArgs e)
        {
            // puts on all randomise cylinder etc flags
            if (MainWindow.nsh != null)
            {
            // Each flag is written and then forwarded at once, so nsh receives the new value for
            // each shape in turn, cylinder first and helix last.
            MainWindow.randomise_cylinder105_flag = 1;
            MainWindow.nsh.get_randomise_cylinder105_flag(MainWindow.randomise_cylinder105_flag);
            MainWindow.randomise_block105_flag = 1;
            MainWindow.nsh.get_randomise_block105_flag(MainWindow.randomise_block105_flag);
            MainWindow.randomise_cone105_flag = 1;
            MainWindow.nsh.get_randomise_cone105_flag(MainWindow.randomise_cone105_flag);
            MainWindow.randomise_plane105_flag = 1;
            MainWindow.nsh.get_randomise_plane105_flag(MainWindow.randomise_plane105_flag);
            MainWindow.randomise_sphere105_flag = 1;
            MainWindow.nsh.get_randomise_sphere105_flag(MainWindow.randomise_sphere105_flag);
            MainWindow.randomise_helix105_flag = 1;
            MainWindow.nsh.get_randomise_helix105_flag(MainWindow.randomise_helix105_flag);
            }

            // Setting IsChecked to true raises Checked only for boxes that were unchecked. Any
            // handler attached to a box therefore runs once for each box whose state actually
            // changes.
            randomiseCylinder105ChBx.IsChecked = true;
            randomiseBlock105ChBx.IsChecked = true;
            randomiseCone105ChBx.IsChecked = true;
            randomisePyramid105ChBx.IsChecked = true;
            randomisePlane105ChBx.IsChecked = true;
            randomiseSphere105ChBx.IsChecked = true;
            randomiseHelix105ChBx.IsChecked = true;
            // turn on morph_wait_flag105 to put in turned on randomised header image matrix grid
            MainWindow.morph_wait_flag105 = 1;
            // morph_wait_flag105 is set to 1 outside the null check, so it stays set even without
            // nsh. It is forwarded only when nsh exists, after all the shape flags have already
            // been sent.
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105); }

        }


        /// <summary>
        /// Reverses randomiseAll105Btn_Click: it clears the shape flags and unticks all seven
        /// checkboxes. It still sets morph_wait_flag105 to 1, not 0, so the grid is asked to redraw
        /// with randomisation off.
        /// </summary>
        void randomiseNone105Btn_Click(object sender, RoutedEventArgs e)
        {
            // puts off all randomise cylinder etc flags
            if (MainWindow.nsh != null)
            {
            // This also clears randomise_incr105_flag, which the randomise-all handler never sets.
            // After None then All, the increment flag therefore stays 0.
            MainWindow.randomise_incr105_flag = 0;
            MainWindow.nsh.get_randomise_incr105_flag(MainWindow.randomise_incr105_flag);
            MainWindow.randomise_cylinder105_flag = 0;
            MainWindow.nsh.get_randomise_cylinder105_flag(MainWindow.randomise_cylinder105_flag);
            MainWindow.randomise_block105_flag = 0;
            MainWindow.nsh.get_randomise_block105_flag(MainWindow.randomise_block105_flag);
            MainWindow.randomise_cone105_flag = 0;
            MainWindow.nsh.get_randomise_cone105_flag(MainWindow.randomise_cone105_flag);
            MainWindow.randomise_plane105_flag = 0;
            MainWindow.nsh.get_randomise_plane105_flag(MainWindow.randomise_plane105_flag);
            MainWindow.randomise_sphere105_flag = 0;
            MainWindow.nsh.get_randomise_sphere105_flag(MainWindow.randomise_sphere105_flag);
            MainWindow.randomise_helix105_flag = 0;
            MainWindow.nsh.get_randomise_helix105_flag(MainWindow.randomise_helix105_flag);
            }

            // Unticking raises Unchecked only for boxes that were ticked.
            randomiseCylinder105ChBx.IsChecked = false;
            randomiseBlock105ChBx.IsChecked = false;
            randomiseCone105ChBx.IsChecked = false;
            randomisePyramid105ChBx.IsChecked = false;
            randomisePlane105ChBx.IsChecked = false;
            randomiseSphere105ChBx.IsChecked = false;
            randomiseHelix105ChBx.IsChecked = false;
            // turn on morph_wait_flag105 to put in turned off randomised header image matrix grid
            MainWindow.morph_wait_flag105 = 1;
            if (MainWindow.nsh != null)
            { MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105); }
        }
        




        /// <summary>
        /// Each per-shape handler writes its flag before the null check, so the MainWindow field
        /// always records the box state. The forwarding and the morph_wait_flag105 request happen
        /// only when nsh exists.
        /// </summary>
        void randomiseCylinder105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_cylinder105_flag = 1;
            if (MainWindow.nsh != null)
            {
                // The shape flag is sent before the morph request, so nsh already holds the new
                // flag when it is asked to redraw the grid.
                MainWindow.nsh.get_randomise_cylinder105_flag(MainWindow.randomise_cylinder105_flag);
            // turn on morph_wait_flag105 to put in turned on random
            //ised header image matrix grid
            MainWindow.morph_wait_flag105 = 1;
            MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }

        }
        /// <summary>
        /// Unchecking also sets morph_wait_flag105 to 1, so turning randomisation on or off both
        /// request a grid redraw.
        /// </summary>
        void randomiseCylinder105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_cylinder105_flag = 0;
            if (MainWindow.nsh != null)
            {
            MainWindow.nsh.get_randomise_cylinder105_flag(MainWindow.randomise_cylinder105_flag);
            // turn on morph_wait_flag105 to put in turned on random
            //ised header image matrix grid
            MainWindow.morph_wait_flag105 = 1;
            MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        void randomiseBlock105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_block105_flag = 1;
            if (MainWindow.nsh != null)
            {
            MainWindow.nsh.get_randomise_block105_flag(MainWindow.randomise_block105_flag);
            // turn on morph_wait_flag105 to put in turned on random
            //ised header image matrix grid
            MainWindow.morph_wait_flag105 = 1;
            MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        void randomiseBlock105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_block105_flag = 0;
            if (MainWindow.nsh != null)
            {
            MainWindow.nsh.get_randomise_block105_flag(MainWindow.randomise_block105_flag);
            // turn on morph_wait_flag105 to put in turned on random
            //ised header image matrix grid
            MainWindow.morph_wait_flag105 = 1;
            MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        void randomiseCone105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_cone105_flag = 1;
            if (MainWindow.nsh != null)
            {

            MainWindow.nsh.get_randomise_cone105_flag(MainWindow.randomise_cone105_flag);
            // turn on morph_wait_flag105 to put in turned on random
            //ised header image matrix grid
            MainWindow.morph_wait_flag105 = 1;
            MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        void randomiseCone105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_cone105_flag = 0;
            if (MainWindow.nsh != null)
            {
            MainWindow.nsh.get_randomise_cone105_flag(MainWindow.randomise_cone105_flag);
            // turn on morph_wait_flag105 to put in turned on random
            //ised header image matrix grid
            MainWindow.morph_wait_flag105 = 1;
            MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        /// <summary>
        /// The pyramid handlers follow the same pattern using randomise_pyramid105_flag and
        /// get_randomise_pyramid105_flag.
        /// </summary>
        void randomisePyramid105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_pyramid105_flag = 1;
            if (MainWindow.nsh != null)
            {
            MainWindow.nsh.get_randomise_pyramid105_flag(MainWindow.randomise_pyramid105_flag);
            // turn on morph_wait_flag105 to put in turned on random
            //ised header image matrix grid
            MainWindow.morph_wait_flag105 = 1;
            MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        void randomisePyramid105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_pyramid105_flag = 0;
            if (MainWindow.nsh != null)
            {
            MainWindow.nsh.get_randomise_pyramid105_flag(MainWindow.randomise_pyramid105_flag);
            // turn on morph_wait_flag105 to put in turned on random
            //ised header image matrix grid
            MainWindow.morph_wait_flag105 = 1;
            MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        void randomisePlane105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_plane105_flag = 1;
            if (MainWindow.nsh != null)
            {
            MainWindow.nsh.get_randomise_plane105_flag(MainWindow.randomise_plane105_flag);
                // turn on morph_wait_flag105 to put in turned on random
                //ised header image matrix grid
                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        void randomisePlane105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_plane105_flag = 0;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_randomise_plane105_flag(MainWindow.randomise_plane105_flag);
                // turn on morph_wait_flag105 to put in turned on random
                //ised header image matrix grid
                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        void randomiseSphere105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_sphere105_flag = 1;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_randomise_sphere105_flag(MainWindow.randomise_sphere105_flag);
                // turn on morph_wait_flag105 to put in turned on randomised
                //header image matrix grid
                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        void randomiseSphere105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_sphere105_flag = 0;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_randomise_sphere105_flag(MainWindow.randomise_sphere105_flag);
                // turn on morph_wait_flag105 to put in turned on randomised
                //header image matrix grid
                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        void randomiseHelix105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_helix105_flag = 1;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_randomise_helix105_flag(MainWindow.randomise_helix105_flag);
                // turn on morph_wait_flag105 to put in turned on randomised
                //header image matrix grid
                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        void randomiseHelix105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.randomise_helix105_flag = 0;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_randomise_helix105_flag(MainWindow.randomise_helix105_flag);
                // turn on morph_wait_flag105 to put in turned on randomised
                //header image matrix grid
                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }



        /// <summary>
        /// The knot handlers use the same store, forward, then request-redraw sequence for the
        /// dynamic factor flags of the torus, trefoil and flower0 knots.
        /// </summary>
        void randomiseTorusKnotDynamic105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.torusknotdynamic_factor105_flag = 1;
            if (MainWindow.nsh != null)
            {
                // When nsh is null, morph_wait_flag105 is left as it was here. This differs from
                // the All and None buttons, which set it regardless.
                MainWindow.nsh.get_torusknotdynamic_factor105_flag(MainWindow.torusknotdynamic_factor105_flag);
                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        void randomiseTorusKnotDynamic105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.torusknotdynamic_factor105_flag = 0;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_torusknotdynamic_factor105_flag(MainWindow.torusknotdynamic_factor105_flag);
                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }

        void randomiseTrefoilKnotDynamic105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.trefoilknotdynamic_factor105_flag = 1;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_trefoilknotdynamic_factor105_flag(MainWindow.trefoilknotdynamic_factor105_flag);
                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        void randomiseTrefoilKnotDynamic105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.trefoilknotdynamic_factor105_flag = 0;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_trefoilknotdynamic_factor105_flag(MainWindow.trefoilknotdynamic_factor105_flag);
                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }
        /// <summary>
        /// Sets flower0knotdynamic_factor105_flag to 1 before the null check, so the field keeps
        /// the choice even when nothing is forwarded.
        /// </summary>
        void randomiseFlower0KnotDynamic105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.flower0knotdynamic_factor105_flag = 1;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_flower0knotdynamic_factor105_flag(MainWindow.flower0knotdynamic_factor105_flag);
                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }
        }














    }
}
