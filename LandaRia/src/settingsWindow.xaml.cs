/*
 * Builds the settings window and fills its controls from settings read through MainWindow, so the
 * window opens showing the current state. The constructor works in a fixed order.
 * InitializeComponent creates the named controls, and then enable states, texts, input limits and
 * limit labels are set. Working copies of the matrix sizes are then taken and used to compute
 * input-region sizes, a provisional node-offset limit and a memory percentage. After that the
 * stored window size is mapped back to a video-format index. Saved background and shape colours
 * are reloaded from two binary files and passed to MainWindow.nsh when that object exists. For
 * most flags, a value outside the handled cases leaves the control in its XAML state.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using System.Windows.Media;


namespace LandaRia
{
    /// <summary>
    /// Interaction logic for settingsWindow.xaml
    /// </summary>  
    
    public partial class settingsWindow : Window
    {
        
        /// <summary>
        /// Builds the window and copies the current settings into its controls and working fields,
        /// in an order that matters. Controls exist only after InitializeComponent. textBox3 is
        /// disabled early, and its final state is set by the keep-ratio branch. label11_3 is
        /// written twice. The video-format index assignment can run the selection handler, whose
        /// f2_Label text is then replaced by the full-screen branch. The colours read from file
        /// must be loaded before the background and shape branches use them.
        /// </summary>
        public settingsWindow()
        {

            // Creates the controls declared in the XAML. The named control fields are null until
            // this has run, so no statement that touches a control can move above it.
            InitializeComponent();
           
            
            // Loaded is raised after the constructor has returned and the window is laid out, so
            // its handler sees every value set below.
            this.Loaded += new RoutedEventHandler(settingsWindow_Loaded);
                
            // Closed is raised once this window instance has been closed, which lets its handler
            // act after the user leaves the settings.
            this.Closed += new EventHandler(settingsWindow_Closed);

            //Restrict resize
            if (MainWindow.resize_mode == 0)
            {               
                // A resize_mode of 0 locks the size and 2 allows resizing. Any other value keeps
                // the ResizeMode from the XAML.
                this.ResizeMode = System.Windows.ResizeMode.NoResize;
            }

            //Resizable
            if (MainWindow.resize_mode == 2)
            {
                this.ResizeMode = System.Windows.ResizeMode.CanResize;
            }

            //Enable all
            videoformatCBx.IsEnabled = true;
            textBox1.IsEnabled = true;
            textBox9.IsEnabled = true;
            textBox2.IsEnabled = true;
            textBox21.IsEnabled = true;
            textBox22.IsEnabled = true;
            textBox10.IsEnabled = true;
            textBox11.IsEnabled = true;
            nodeValueRange_Sld.IsEnabled = true;
            textBox12.IsEnabled = true;
            // textBox3 is disabled here, but the keep-ratio branch further down sets its final
            // state and enables it when keep_ratio_flag is not 1.
            textBox3.IsEnabled = false;
            textBox4.IsEnabled = true;
            textBox5.IsEnabled = true;
            if (MainWindow.keyboard_on_flag == 0)
            {
                // textBox6 accepts input only while keyboard_on_flag is non-zero.
                textBox6.IsEnabled = false;
            }
            else
            {
                textBox6.IsEnabled = true;
            }
            textBox7.IsEnabled = true;
            textBox8.IsEnabled = true;
            if (MainWindow.ai_start_flag != 0)
            {
                // The reset button is disabled while ai_start_flag is non-zero. There is no
                // matching else, so otherwise the button keeps its XAML state.
                resetButton.IsEnabled = false;
            }


             // Fills the text boxes with the current values. The MaxLength limits set below
             // restrict what the user types but do not cut these strings, which are assigned in
             // code.
             textBox1.Text = MainWindow.num_matrix_nodes.ToString();
            textBox9.Text = MainWindow.num_el_nodes.ToString();
            textBox2.Text = MainWindow.repeat_factor.ToString();
            textBox21.Text = MainWindow.repeat_factor_input.ToString();
            textBox22.Text = MainWindow.repeat_factor_output.ToString();
            textBox10.Text = MainWindow.conn_depth.ToString();
            textBox11.Text = MainWindow.matrix_node_offset.ToString();
            low_num_end = MainWindow.low_num_end;
            high_num_end = MainWindow.high_num_end;
            // The slider shows high_num_end. Both ends of the range are also kept in this window's
            // own fields.
            nodeValueRange_Sld.Value = MainWindow.high_num_end;
           

            //Number of matrix nodes
            textBox1.MaxLength = 7;
            //Number of el nodes
            textBox9.MaxLength = 7;
            

            //Repeat factor
            textBox2.MaxLength = 3;
            //Repeat factor input
            textBox21.MaxLength = 3;
            //Repeat factor output
            textBox22.MaxLength = 3;
            //Convolution depth           
            textBox10.MaxLength = 3;
            //Node offset from edge
            textBox11.MaxLength = 5;

            //Node Value range
            textBox12.MaxLength = 7;

            //Number of connections
            textBox3.MaxLength = 3;

            //IR1 perc, IR2 perc and IR3 perc
            textBox4.Text = MainWindow.ir1_perc.ToString();
            textBox5.Text = MainWindow.ir2_perc.ToString();
            textBox6.Text = MainWindow.ir3_perc.ToString();
            textBox7.Text = MainWindow.or1_perc.ToString();
            textBox8.Text = MainWindow.or2_perc.ToString();
            // The percentages are kept in fields as well as shown in the boxes, because the
            // input-region sizes further down are computed from these copies, not from the box
            // text.
            cur_ir1_perc = MainWindow.ir1_perc;
            cur_ir2_perc = MainWindow.ir2_perc;
            cur_ir3_perc = MainWindow.ir3_perc;
            cur_or1_perc = MainWindow.or1_perc;
            cur_or2_perc = MainWindow.or2_perc;

            //IR1 percentage
            textBox4.MaxLength = 2; 
            //IR2 percentage
            textBox5.MaxLength = 2;
            //IR3 percentage
            textBox6.MaxLength = 2;
            //OR1 percentage
            textBox7.MaxLength = 2;
            //OR2 percentage
            textBox8.MaxLength = 2;
           


            //Number of matrix nodes
            label3_1.Foreground = Brushes.DarkGray;
            label3_2.Foreground = Brushes.DarkGray;           
            // Each setting row shows its lower limit as grey text taken from the matching
            // MainWindow minimum.
            label3_2.Content = MainWindow.min_num_matrix_nodes.ToString();
            label3_3.Foreground = Brushes.DarkGray; 
            //Number of el nodes
            label8_1.Foreground = Brushes.DarkGray;
            label8_2.Foreground = Brushes.DarkGray;           
            label8_2.Content = MainWindow.default_num_el_nodes.ToString();
            label8_3.Foreground = Brushes.DarkGray; 
            //Number of matrix nodes and number of el nodes overlap warning
            label3_4.Foreground = Brushes.OrangeRed; 
            // The warning labels start hidden in orange-red, so the window opens without any
            // warning showing.
            label3_4.Visibility = Visibility.Hidden;
            label3_5.Foreground = Brushes.OrangeRed;
            label3_5.Visibility = Visibility.Hidden;
            label9_4.Foreground = Brushes.OrangeRed;
            label9_4.Visibility = Visibility.Hidden;
            label9_5.Foreground = Brushes.OrangeRed;
            label9_5.Visibility = Visibility.Hidden;

            //Repeat factor
            label4_1.Foreground = Brushes.DarkGray;
            label4_2.Foreground = Brushes.DarkGray;          
            label4_2.Content = MainWindow.min_repeat_factor.ToString();
            label4_3.Foreground = Brushes.DarkGray;
            //Repeat factor input
            label41_1.Foreground = Brushes.DarkGray;
            label41_2.Foreground = Brushes.DarkGray;            
            label41_2.Content = MainWindow.min_repeat_factor_input.ToString();
            label41_3.Foreground = Brushes.DarkGray;
            //Repeat factor output
            label42_1.Foreground = Brushes.DarkGray;
            label42_2.Foreground = Brushes.DarkGray;            
            label42_2.Content = MainWindow.min_repeat_factor_input.ToString();
            label42_3.Foreground = Brushes.DarkGray;

            //Number of connections
            label5_1.Foreground = Brushes.DarkGray;
            label5_2.Foreground = Brushes.DarkGray;            
            label5_2.Content = MainWindow.min_num_connections.ToString();
            label5_3.Foreground = Brushes.DarkGray;
            label5_4.Foreground = Brushes.OrangeRed; 
            label5_4.Visibility = Visibility.Hidden;
            label5_5.Foreground = Brushes.OrangeRed;
            label5_5.Visibility = Visibility.Hidden;

            //Convolution depth
            label10_1.Foreground = Brushes.DarkGray;
            label10_2.Foreground = Brushes.DarkGray;            
            label10_2.Content = MainWindow.conn_depth_min.ToString();
            label10_3.Foreground = Brushes.DarkGray;
            label10_3.Content = ("Max: " + MainWindow.conn_depth_max.ToString());
            label10_4.Foreground = Brushes.OrangeRed;
            label10_4.Visibility = Visibility.Hidden;
            label10_5.Foreground = Brushes.OrangeRed;
            label10_5.Visibility = Visibility.Hidden;

            //Node offset from edge
            label11_1.Foreground = Brushes.DarkGray;
            label11_2.Foreground = Brushes.DarkGray;            
            label11_2.Content = MainWindow.matrix_node_offset_min.ToString();
            label11_3.Foreground = Brushes.DarkGray;
            // The upper limit is half the row count minus one, so an n_rows of 100 gives "Max:
            // 49". This text is replaced by the "Max prov:" value before the constructor ends.
            label11_3.Content = ("Max: " + ((MainWindow.n_rows / 2) - 1).ToString());
            label11_4.Foreground = Brushes.OrangeRed;
            label11_4.Visibility = Visibility.Hidden;
            label11_5.Foreground = Brushes.OrangeRed;
            label11_5.Visibility = Visibility.Hidden;
            label11_6.Foreground = Brushes.LimeGreen;
            label11_6.Visibility = Visibility.Hidden;

            //Node value range
            label12_1.Foreground = Brushes.DarkGray;
            label12_2.Foreground = Brushes.DarkGray;            
            label12_2.Content = MainWindow.high_num_end_min.ToString();
            label12_3.Foreground = Brushes.DarkGray;          
            label12_4.Foreground = Brushes.DarkGray;            
            label12_4.Content = MainWindow.high_num_end_max.ToString();

            //IR1 perc, IR2 perc and IR3 perc
            label6_4.Foreground = Brushes.OrangeRed;
            label6_4.Visibility = Visibility.Hidden;           
            label7_4.Foreground = Brushes.OrangeRed;
            label7_4.Visibility = Visibility.Hidden;

            treeNodesLbl.Foreground = Brushes.Navy;
            // The tree-node count is not worked out when the window opens, so the label only asks
            // the user to press the button.
            treeNodesLbl.Content = "Click button to show number";
           
            //Show node type
            if (MainWindow.node_type_flag == 0)
            {
                // Both branches set the same slider value. node_type_flag only decides whether the
                // checkbox is ticked.
                showNodeType_Sld.Value = MainWindow.node_number_percentage;
                showNodeTypeChBx.IsChecked = false;
            }
            else 
            {           
                 showNodeType_Sld.Value = MainWindow.node_number_percentage;
                 showNodeTypeChBx.IsChecked = true;
            }

            // A seW_tab_index from 0 to 3 reopens the matching tab. Any other value leaves the tab
            // selected in the XAML.
            if (MainWindow.seW_tab_index == 0)
            {
                Selector.SetIsSelected(octamTab0, true);
            }
            else if (MainWindow.seW_tab_index == 1)
            {
                Selector.SetIsSelected(octamTab1, true);
            }
            else if (MainWindow.seW_tab_index == 2)
            {
                Selector.SetIsSelected(octamTab2, true);
            }
            else if (MainWindow.seW_tab_index == 3)
            {
                Selector.SetIsSelected(octamTab3, true);
            }
            //Keep ratio
            if (MainWindow.keep_ratio_flag == 1)
            {
                // A keep_ratio_flag of 1 selects keep-ratio and locks the connection-count box and
                // its set-minimum button. Any other value selects change-any and unlocks both,
                // overriding the disabled state given to textBox3 at the top.
                keepRatioRBtn.IsChecked = true;
                textBox3.IsEnabled = false;
                setMinNumConnBtn.IsEnabled = false;
            }
            else
            {
                changeAnyRBtn.IsChecked = true;
                textBox3.IsEnabled = true;
                setMinNumConnBtn.IsEnabled = true;
            }

            // The connection count is shown in either mode, even while its box is locked.
            textBox3.Text = MainWindow.num_connections.ToString();
            
           

            //Matrix sections
            if (MainWindow.matrix_sectioned_flag == 0)
            {
                // Flags like this one map 0 to unticked and 1 to ticked. Any other value leaves
                // the checkbox as the XAML set it.
                matSectChBx.IsChecked = false;

            }
            if (MainWindow.matrix_sectioned_flag == 1)
            {
                matSectChBx.IsChecked = true;

            }

           

            //Reset connections
            if (MainWindow.reset_conn_flag == 0)
            {
                resetConnChBx.IsChecked = false;

            }
            if (MainWindow.reset_conn_flag == 1)
            {
                resetConnChBx.IsChecked = true;

            }

            //Push affinity  
            if (MainWindow.push_affinity_flag == 0)
            {
                pushAffChBx.IsChecked = false;

            }
            if (MainWindow.push_affinity_flag == 1)
            {
                pushAffChBx.IsChecked = true;


            }
            //Matrix nodes display flag, detect flags.
            if (MainWindow.matrix_nodes_display_flag == 10)
            {
                // The matrix-node display flag uses 10 and 11 for its two radio buttons. Any other
                // value leaves both as they were.
                AIEngDisplayradioSetWinAffBtn1.IsChecked = true;

            }
            if (MainWindow.matrix_nodes_display_flag == 11)
            {
                AIEngDisplayradioSetWinAffBtn2.IsChecked = true;

            }
           

            // From here the window keeps its own copies of the matrix and memory settings, and the
            // size, offset and percentage calculations below read these fields.
            n_rows = MainWindow.n_rows;
            n_cols = MainWindow.n_cols;
            e_rows = MainWindow.e_rows;
            e_cols = MainWindow.e_cols;
            num_matrix_nodes = MainWindow.num_matrix_nodes;
            num_el_nodes = MainWindow.num_el_nodes;
            connectivity = MainWindow.connectivity;
            num_connections = MainWindow.num_connections;
            matrix_node_offset = MainWindow.matrix_node_offset;
            conn_depth = MainWindow.conn_depth;
            matrix_node_offset_min = MainWindow.matrix_node_offset_min;
            low_num_end = MainWindow.low_num_end;
            high_num_end = MainWindow.high_num_end;
            nodeValueRange_Sld.Value = MainWindow.high_num_end;
            total_bytes = MainWindow.total_bytes;
            node_size = MainWindow.node_size;
            short_size = MainWindow.short_size;
            n_rows_tmp = MainWindow.n_rows;
            // Counts the interior cells, leaving out a one-cell border on each side: a 100 x 100
            // matrix gives 98 * 98 = 9604.
            inner_matrix_size = (n_rows - 2) * (n_cols - 2);
            // This is computed from MainWindow.n_rows and n_cols rather than from the copies. For
            // a 100 x 100 matrix it is 100 + 98 = 198.
            output_region_size = MainWindow.n_rows + (MainWindow.n_cols - 2);         

            // Each input region is a percentage of the interior, rounded up: 10% of 9604 is 960.4,
            // which Math.Ceiling makes 961. Dividing by 100.0 forces floating-point arithmetic, so
            // the fraction is kept until the ceiling is taken.
            input_region1_size_tmp = (uint)Math.Ceiling((inner_matrix_size / 100.0) * cur_ir1_perc);
            input_region2_size_tmp = (uint)Math.Ceiling((inner_matrix_size / 100.0) * cur_ir2_perc);
            input_region3_size_tmp = (uint)Math.Ceiling((inner_matrix_size / 100.0) * cur_ir3_perc);
            // The output region sizes are not recomputed here. They are taken as MainWindow holds
            // them.
            output_region1_size_tmp = MainWindow.output_region1_size;
            output_region2_size_tmp = MainWindow.output_region2_size;

            // The "0" format prints the whole number with no decimals and no group separators.
            label6_1_num.Content = input_region1_size_tmp.ToString("0");
            label6_2_num.Content = input_region2_size_tmp.ToString("0");
            label6_3_num.Content = input_region3_size_tmp.ToString("0");
             
            label7_3_num.Content = MainWindow.output_region1_size.ToString("0");
            label7_2_num.Content = MainWindow.output_region2_size.ToString("0");

            // The provisional maximum node offset is the value get_min_3 returns for the three
            // input region sizes, minus 3. The uint sizes are cast to int for the call.
            matrix_node_offset_max_prov = (MainWindow.get_min_3((int)input_region1_size_tmp, (int)input_region2_size_tmp, (int)input_region3_size_tmp)) - 3;
            // This replaces the "Max:" text written to label11_3 earlier, so the provisional
            // maximum is what the window shows.
            label11_3.Content = ("Max prov: " + matrix_node_offset_max_prov.ToString());            

            //Audio right shift 
            constrainValue105_Sld.Value = MainWindow.right_shift;
            // A right shift of 0 is shown in bold lime. There is no else branch, so a non-zero
            // value keeps the text box's XAML style.
            if (MainWindow.right_shift == 0)
            {
                constrainValue105TxtBx.Foreground = new SolidColorBrush(Colors.Lime);
                constrainValue105TxtBx.FontWeight = FontWeights.Bold;
            }

            //Audio input adjust 
            this.adjustValue105_Sld.Value = MainWindow.input_val_fac;

            //Sampling min affinity value
            minAffValue_Sld.Value = MainWindow.min_aff_val;
            // The same highlighting rule applies to a minimum affinity value of 0.
            if (MainWindow.min_aff_val == 0)
            {
                minAffValueTxtBx.Foreground = new SolidColorBrush(Colors.Lime);
                minAffValueTxtBx.FontWeight = FontWeights.Bold;
            }

            //Inc shapes    
            IncShapeValues105_Sld.Value = MainWindow.shapes_inc_value;
            IncShapeValuesAdd105_Sld.Value = MainWindow.shapes_inc_value_fac;

            //Radio buttons
            if (MainWindow.rightleft_flag == 1)//Right
            {
                // A rightleft_flag of 1 selects the right button and 2 the left. Any other value
                // checks neither button.
                d0_105RBtn.IsChecked = true; 
            }
            else if (MainWindow.rightleft_flag == 2)//Left
            {
                d1_105RBtn.IsChecked = true;
            }

            //Repeat factor
            repeat_factor = MainWindow.repeat_factor;
            // The repeat-factor boxes were already filled near the top. Here they are filled
            // again, together with this window's working copies.
            textBox2.Text = MainWindow.repeat_factor.ToString();

            //Repeat factor input
            repeat_factor_input = MainWindow.repeat_factor_input;
            textBox21.Text = MainWindow.repeat_factor_input.ToString();

            //Repeat factor output
            repeat_factor_output = MainWindow.repeat_factor_output;
            textBox22.Text = MainWindow.repeat_factor_output.ToString();     

            //Audio include flag
            if (MainWindow.shape_audio_include_flag)
            {
                audioIncludeChBx.IsChecked = true;
            }
            else
            {
                audioIncludeChBx.IsChecked = false;
            }


            //Display video feedback flag
            if (MainWindow.matrix_video_feedback_flag == 0)
            {
                AIEngDisplayradioSetWinBtn5ChBx.IsChecked = false;
            }
            if (MainWindow.matrix_video_feedback_flag == 1)
            {
                AIEngDisplayradioSetWinBtn5ChBx.IsChecked = true;
            }      

            //Display radio buttons            
            if (MainWindow.matrix_display_flag == 1)
            {
                // Display values 1 to 4 and 8 each tick one radio button. Any other value ticks
                // none of them here.
                AIEngDisplayradioSetWinBtn1.IsChecked = true;            
                
            }
            else if (MainWindow.matrix_display_flag == 2)              
            {
                AIEngDisplayradioSetWinBtn2.IsChecked = true;            
                
            }
            else if (MainWindow.matrix_display_flag == 3) 
            {
                AIEngDisplayradioSetWinBtn3.IsChecked = true;            
               
            }
            else if (MainWindow.matrix_display_flag == 4) 
            {
                AIEngDisplayradioSetWinBtn4.IsChecked = true;               
               
            }
            //Video only added here
            else if (MainWindow.matrix_display_flag == 8) 
            {
                AIEngDisplayradioSetWinBtn5.IsChecked = true;               
               
            }
           
           

            //Wave form radio buttons
            if (MainWindow.wave_form_flag == 1)
            {               
                // Wave form values 1 to 8 map one-to-one onto AIEngAudioRBtn1 to AIEngAudioRBtn8.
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

            //Waveform only flag           
            if (MainWindow.waveform_only_flag == false)
            {

                // Both boolean states are handled, so this checkbox always follows
                // waveform_only_flag.
                waveformOnlyChBx.IsChecked = false;
            }
            else if (MainWindow.waveform_only_flag == true)
            {
                waveformOnlyChBx.IsChecked = true;
            }
            

            //Spread rhythm radio buttons
            if (MainWindow.spread_rhythm_flag == 1)
            {
                // A spread_rhythm_flag of 1 or 2 picks one of two radio buttons. Any other value
                // picks neither.
                spreadRhythmRBtn1.IsChecked = true;

            }
            else if (MainWindow.spread_rhythm_flag == 2)
            {
                spreadRhythmRBtn2.IsChecked = true;

            }

            //Direct sound flag
            if (MainWindow.directsound_flag == false)
            {
                directRecPlayChBx.IsChecked = false;

            }
            else
            {
                directRecPlayChBx.IsChecked = true;

            }
            if (MainWindow.audio_on_flag == 0 || MainWindow.listen_flag)
            {
                // With audio off or listen_flag set, the three audio checkboxes are greyed out.
                // The ticked states taken from the stored flags still show; they just cannot be
                // changed.
                directRecPlayChBx.IsEnabled = false;
                directRecPlayPlusOutpChBx.IsEnabled = false;
                AIAudioChBx.IsEnabled = false;
            }
            else
            {
                directRecPlayChBx.IsEnabled = true;
                directRecPlayPlusOutpChBx.IsEnabled = true;
                AIAudioChBx.IsEnabled = true;
            }

            //Matrix audio feedback flag                     
            if (MainWindow.matrix_audio_feedback_flag == 0)
            {
                AIEngAudioChBx.IsChecked = false;

            }
            else
            {
                AIEngAudioChBx.IsChecked = true;
            }

            //AI audio flag
            if (MainWindow.AIAudio_on_flag == false)
            {
                AIAudioChBx.IsChecked = false;
            }
            else
            {
                AIAudioChBx.IsChecked = true;
            }

            // The shapes-audio label is visible only while shapes_on_flag is true.
            if (MainWindow.shapes_on_flag == true)
            {
                shapesAudioLbl.Visibility = Visibility.Visible;
            }
            else
            {
                shapesAudioLbl.Visibility = Visibility.Hidden;
            }

            // N2 formats with two decimals and the current culture's group separator, so 1234.5
            // shows as 1,234.50Hz under an English culture.
            aiOutFrq105Lbl.Content = string.Format("{0:N2}", MainWindow.audio_AIout_frequency) + "Hz";
            aiOutFrq105_Sld.Value = MainWindow.audio_AIout_frequency_mult;

            // A zero time percentage is shown in bold red, and any other value resets the label to
            // black at regular weight.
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
            // The label and the slider both take the stored percentage.
            percTime105Lbl.Content = MainWindow.time_elapsed_total_perc.ToString();
            percTime105_Sld.Value = MainWindow.time_elapsed_total_perc;

            // An empty file name leaves the label's XAML content in place.
            if (MainWindow.file_name_AIIO.Length > 0)
            {
                textIOFilesLbl.Content = MainWindow.file_name_AIIO;
            }

            if (MainWindow.wiremesh_flag105 == 1)
            {
                // The wiremesh and z-value checkboxes map 1 to ticked and 0 to unticked.
                wiremeshFlag105ChBx.IsChecked = true;

            }
            else if (MainWindow.wiremesh_flag105 == 0)
            {
                wiremeshFlag105ChBx.IsChecked = false;

            }

            if (MainWindow.zvalue_adjust105_flag == 1)
            {
                zvalueAdjust105ChBx.IsChecked = true;

            }
            else if (MainWindow.zvalue_adjust105_flag == 0)
            {
                zvalueAdjust105ChBx.IsChecked = false;

            }

            //Overwrite previous initialisation of window
            if (MainWindow.GL_window_width == 320 && MainWindow.GL_window_height == 240)             
            {
                // Maps the stored window size back to a preset index. Only exact preset sizes
                // match, so a clamped size such as 1024x768 matches none and leaves
                // videoformat_index and the combo box as they were. Assigning SelectedIndex raises
                // SelectionChanged when the index changes. If the selection handler is attached,
                // it re-applies that preset's size and clamping and resets f2_Label.
                MainWindow.videoformat_index = 0;
                videoformatCBx.SelectedIndex = MainWindow.videoformat_index;
            } 
	        
	        if (MainWindow.GL_window_width == 640 && MainWindow.GL_window_height == 480) 
            {
                MainWindow.videoformat_index = 1;
                videoformatCBx.SelectedIndex = MainWindow.videoformat_index;
	        }
	        if (MainWindow.GL_window_width == 800 && MainWindow.GL_window_height == 600)
            {
                MainWindow.videoformat_index = 2;
                videoformatCBx.SelectedIndex = MainWindow.videoformat_index;
            } 

	        if (MainWindow.GL_window_width == 960 && MainWindow.GL_window_height == 720)
            {
                MainWindow.videoformat_index = 3;
                videoformatCBx.SelectedIndex = MainWindow.videoformat_index;
            } 

	        if (MainWindow.GL_window_width == 1280 && MainWindow.GL_window_height == 1024)
            {
                MainWindow.videoformat_index = 4;
                videoformatCBx.SelectedIndex = MainWindow.videoformat_index;
            } 

	        if (MainWindow.GL_window_width == 1600 && MainWindow.GL_window_height == 1200) 
            {
                MainWindow.videoformat_index = 5;
                videoformatCBx.SelectedIndex = MainWindow.videoformat_index;
	        }
	        if (MainWindow.GL_window_width == 640 && MainWindow.GL_window_height == 360)
            {
                MainWindow.videoformat_index = 6;
                videoformatCBx.SelectedIndex = MainWindow.videoformat_index;
            } 

	        if (MainWindow.GL_window_width == 800 && MainWindow.GL_window_height == 450)
            {
                MainWindow.videoformat_index = 7;
                videoformatCBx.SelectedIndex = MainWindow.videoformat_index;
            } 


	        if (MainWindow.GL_window_width == 960 && MainWindow.GL_window_height == 540)
            {
                MainWindow.videoformat_index = 8;
                videoformatCBx.SelectedIndex = MainWindow.videoformat_index;
            } 

	        if (MainWindow.GL_window_width == 1024 && MainWindow.GL_window_height == 576) 
            {
                MainWindow.videoformat_index = 9;
                videoformatCBx.SelectedIndex = MainWindow.videoformat_index;
	        }
	        if (MainWindow.GL_window_width == 1280 && MainWindow.GL_window_height == 720) 
            {
                MainWindow.videoformat_index = 10;
                videoformatCBx.SelectedIndex = MainWindow.videoformat_index;
	        }
	        if (MainWindow.GL_window_width == 1920 && MainWindow.GL_window_height == 1080) 
            {
                MainWindow.videoformat_index = 11;
                videoformatCBx.SelectedIndex = MainWindow.videoformat_index;
	        }
	        if (MainWindow.GL_window_width == 2560 && MainWindow.GL_window_height == 1440) 
            {
                MainWindow.videoformat_index = 12;
                videoformatCBx.SelectedIndex = MainWindow.videoformat_index;
	        }


            if (MainWindow.draw_els_choice_flag_1_105 == 1)
            {
                // Each drawing-element checkbox follows its flag, ticked for 1 and unticked for 0.
                // Any other value leaves it unchanged.
                drawEls_1_105ChBx.IsChecked = true;
            }
            else if (MainWindow.draw_els_choice_flag_1_105 == 0)
            {
                drawEls_1_105ChBx.IsChecked = false;
            }

            if (MainWindow.draw_els_choice_flag_2_105 == 1)
            {
                drawEls_2_105ChBx.IsChecked = true;
            }
            else if (MainWindow.draw_els_choice_flag_2_105 == 0)
            {
                drawEls_2_105ChBx.IsChecked = false;
            }

            if (MainWindow.draw_els_choice_flag_3_105 == 1)
            {
                drawEls_3_105ChBx.IsChecked = true;
            }
            else if (MainWindow.draw_els_choice_flag_3_105 == 0)
            {
                drawEls_3_105ChBx.IsChecked = false;
            }

            if (MainWindow.draw_els_choice_flag_4_105 == 1)
            {
                drawEls_4_105ChBx.IsChecked = true;
            }
            else if (MainWindow.draw_els_choice_flag_4_105 == 0)
            {
                drawEls_4_105ChBx.IsChecked = false;
            }

            if (MainWindow.draw_els_choice_flag_5_105 == 1)
            {
                drawEls_5_105ChBx.IsChecked = true;
            }
            else if (MainWindow.draw_els_choice_flag_5_105 == 0)
            {
                drawEls_5_105ChBx.IsChecked = false;
            }

            if (MainWindow.draw_els_choice_flag_6_105 == 1)
            {
                drawEls_6_105ChBx.IsChecked = true;
            }
            else if (MainWindow.draw_els_choice_flag_6_105 == 0)
            {
                drawEls_6_105ChBx.IsChecked = false;
            }

            if (MainWindow.draw_els_choice_flag_7_105 == 1)
            {
                drawEls_7_105ChBx.IsChecked = true;
            }
            else if (MainWindow.draw_els_choice_flag_7_105 == 0)
            {
                drawEls_7_105ChBx.IsChecked = false;
            }

            if (MainWindow.draw_els_choice_flag_8_105 == 1)
            {
                drawEls_8_105ChBx.IsChecked = true;
            }
            else if (MainWindow.draw_els_choice_flag_8_105 == 0)
            {
                drawEls_8_105ChBx.IsChecked = false;
            }

            if (MainWindow.draw_els_choice_flag_9_105 == 1)
            {
                drawEls_9_105ChBx.IsChecked = true;
            }
            else if (MainWindow.draw_els_choice_flag_9_105 == 0)
            {
                drawEls_9_105ChBx.IsChecked = false;
            }

            if (MainWindow.draw_els_choice_flag_10_105 == 1)
            {
                drawEls_10_105ChBx.IsChecked = true;
            }
            else if (MainWindow.draw_els_choice_flag_10_105 == 0)
            {
                drawEls_10_105ChBx.IsChecked = false;
            }

            if (MainWindow.draw_els_choice_flag_11_105 == 1)
            {
                drawEls_11_105ChBx.IsChecked = true;
            }
            else if (MainWindow.draw_els_choice_flag_11_105 == 0)
            {
                drawEls_11_105ChBx.IsChecked = false;
            }

            if (MainWindow.draw_els_choice_flag_12_105 == 1)
            {
                drawEls_12_105ChBx.IsChecked = true;
            }
            else if (MainWindow.draw_els_choice_flag_12_105 == 0)
            {
                drawEls_12_105ChBx.IsChecked = false;
            }


            if (MainWindow.randomise_cylinder105_flag == 1)
            {
                // The shape randomisation checkboxes use the same mapping of 1 and 0.
                randomiseCylinder105ChBx.IsChecked = true;
            }
            else if (MainWindow.randomise_cylinder105_flag == 0)
            {
                randomiseCylinder105ChBx.IsChecked = false;
            }

            if (MainWindow.randomise_block105_flag == 1)
            {
                randomiseBlock105ChBx.IsChecked = true;
            }
            else if (MainWindow.randomise_block105_flag == 0)
            {
                randomiseBlock105ChBx.IsChecked = false;
            }

            if (MainWindow.randomise_cone105_flag == 1)
            {
                randomiseCone105ChBx.IsChecked = true;
            }
            else if (MainWindow.randomise_cone105_flag == 0)
            {
                randomiseCone105ChBx.IsChecked = false;
            }

            if (MainWindow.randomise_pyramid105_flag == 1)
            {
                randomisePyramid105ChBx.IsChecked = true;
            }
            else if (MainWindow.randomise_pyramid105_flag == 0)
            {
                randomisePyramid105ChBx.IsChecked = false;
            }


            if (MainWindow.randomise_plane105_flag == 1)
            {
                randomisePlane105ChBx.IsChecked = true;

            }
            else if (MainWindow.randomise_plane105_flag == 0)
            {
                randomisePlane105ChBx.IsChecked = false;

            }



            if (MainWindow.randomise_sphere105_flag == 1)
            {
                randomiseSphere105ChBx.IsChecked = true;
            }
            else if (MainWindow.randomise_sphere105_flag == 0)
            {
                randomiseSphere105ChBx.IsChecked = false;
            }



            if (MainWindow.randomise_helix105_flag == 1)
            {
                randomiseHelix105ChBx.IsChecked = true;

            }
            else if (MainWindow.randomise_helix105_flag == 0)
            {
                randomiseHelix105ChBx.IsChecked = false;

            }

            // The dynamic knot checkboxes read flags named with _factor105_flag, but they follow
            // the same rule of 1 and 0.
            if (MainWindow.torusknotdynamic_factor105_flag == 1)
            {
                randomiseTorusKnotDynamic105ChBx.IsChecked = true;
            }
            else if (MainWindow.torusknotdynamic_factor105_flag == 0)
            {
                randomiseTorusKnotDynamic105ChBx.IsChecked = false;
            }

            if (MainWindow.trefoilknotdynamic_factor105_flag == 1)
            {
                randomiseTrefoilKnotDynamic105ChBx.IsChecked = true;
            }
            else if (MainWindow.trefoilknotdynamic_factor105_flag == 0)
            {
                randomiseTrefoilKnotDynamic105ChBx.IsChecked = false;
            }

            if (MainWindow.flower0knotdynamic_factor105_flag == 1)
            {
                randomiseFlower0KnotDynamic105ChBx.IsChecked = true;
            }
            else if (MainWindow.flower0knotdynamic_factor105_flag == 0)
            {
                randomiseFlower0KnotDynamic105ChBx.IsChecked = false;
            }

            if (MainWindow.flower1knotdynamic_factor105_flag == 1)
            {
                randomiseFlower1KnotDynamic105ChBx.IsChecked = true;
            }
            else if (MainWindow.flower1knotdynamic_factor105_flag == 0)
            {
                randomiseFlower1KnotDynamic105ChBx.IsChecked = false;
            }

          

            //Shape sync    
            if (MainWindow.shape_time_sync_flag == 1)
            {
                // Shape time sync, rainbow, fragmentation and texture follow the same rule of 1
                // and 0.
                shapeSyncTime105ChBx.IsChecked = true;
            }
            else if (MainWindow.shape_time_sync_flag == 0)
            {
                shapeSyncTime105ChBx.IsChecked = false;
            }

            //Rainbow
            if (MainWindow.do_rainbow_flag105 == 1)
            {
                doRainbow105ChBx.IsChecked = true;

            }
            else if (MainWindow.do_rainbow_flag105 == 0)
            {
                doRainbow105ChBx.IsChecked = false;

            }

            //Colour fragmentation on rebounce     
            if (MainWindow.frag2_flag105 == 1)
            {
                frag2_flag105ChBx.IsChecked = true;
            }
            else if (MainWindow.frag2_flag105 == 0)
            {
                frag2_flag105ChBx.IsChecked = false;
            }   

            //Textures
            if (MainWindow.texture_flag105 == 1)
            {
                texture105ChBx.IsChecked = true;

            }
            else if (MainWindow.texture_flag105 == 0)
            {
                texture105ChBx.IsChecked = false;

            }

            //Texture categories, radio buttons        
            if (MainWindow.t0_105RBtn_checked)
            {
                // The texture category flags are tested separately rather than as one chain. If
                // several are true, each button is checked in turn, and if the buttons share a
                // group, only the last one stays checked.
                t0_105RBtn.IsChecked = true;

            }
            if (MainWindow.t2_105RBtn_checked)
            {
                t2_105RBtn.IsChecked = true;

            }
            if (MainWindow.t4_105RBtn_checked)
            {
                t4_105RBtn.IsChecked = true;

            }
            if (MainWindow.t5_105RBtn_checked)
            {
                t5_105RBtn.IsChecked = true;

            }
            if (MainWindow.t7_105RBtn_checked)
            {
                t7_105RBtn.IsChecked = true;

            }
            if (MainWindow.t11_105RBtn_checked)
            {
                t11_105RBtn.IsChecked = true;

            }


            //Texture enhance    
            if (MainWindow.texEnhance105ChBx_checked)
            {
                // Texture enhance and chromatic aberration are plain booleans, so both checkboxes
                // are always set one way or the other.
                texEnhance105ChBx.IsChecked = true;
            }
            else
            {
                texEnhance105ChBx.IsChecked = false;
            }

            //Chromatic aberration
            if (MainWindow.chromAbb105ChBx_checked)
            {
                chromAbb105ChBx.IsChecked = true;
            }
            else
            {
                chromAbb105ChBx.IsChecked = false;
            }

          
            if (MainWindow.cast_limit_flag == 1)
            {     
                // A cast_limit_flag from 1 to 4 selects one of four radio buttons. Any other value
                // selects none here.
                cl1_RBtn.IsChecked = true;
            }

            if (MainWindow.cast_limit_flag == 2)
            {
                cl2_RBtn.IsChecked = true;
            }

            if (MainWindow.cast_limit_flag == 3)
            {
                cl3_RBtn.IsChecked = true;
            }

            if (MainWindow.cast_limit_flag == 4)
            {
                cl4_RBtn.IsChecked = true;
            }


            // The specular and chromatic-aberration sliders take the stored selections directly.
            specularValues105_Sld.Value = MainWindow.rfri105_selected;
            chromAbb105_Sld.Value = MainWindow.chrom_abb_value105_selected;

            if (MainWindow.file_name_texture.Length > 0)
            {
                textDetFiles.Content = MainWindow.file_name_texture;
            }

            // rgb_calc fills these three bytes, which become the red, green and blue of the
            // percentage label, so the array must exist before that call.
            rgb_arr = new byte[3];
            percLabel_txt.Content = "";
            MainWindow.Pause(100);
            // The memory estimate is computed from the working copies. calc_percent turns it and
            // total_bytes into the percentage shown, and rgb_calc picks the label colour from that
            // percentage.
            new_total_bytes = calc_new_total(n_rows, e_rows, num_connections, node_size, short_size);
            perc_calc = calc_percent(new_total_bytes, total_bytes);
            rgb_calc(rgb_arr, perc_calc);
            // Alpha 255 makes the colour fully opaque, so only the three computed bytes vary.
            percLabel_txt.Foreground = new SolidColorBrush(Color.FromArgb(255, rgb_arr[0], rgb_arr[1], rgb_arr[2]));          

            // A percentage below 1 is shown as "< 1" instead of as a number.
            if (perc_calc < 1)
            {
                percLabel_txt.Content = "< 1";
            }
            else
            {
                percLabel_txt.Content = perc_calc.ToString();
            }

            // This runs after the video-format combo is set, so its text replaces whatever the
            // selection handler put in f2_Label.
            if (MainWindow.full_screen_flag105 == 1)
            {
                f2_Label.Foreground = new SolidColorBrush(Colors.Navy);
                f2_Label.Content = "Window is maximised";
            }
            else
            {
                f2_Label.Foreground = new SolidColorBrush(Colors.Navy);
                f2_Label.Content = "F1 toggles max window";
            }

            //Initialise shape and background colour textboxes and colour pickers
            string file_header;
            // The background colour file holds a length-prefixed header string followed by four
            // Int32 values: the target flag, then red, green and blue. If the header does not
            // match, nothing more is read and the MainWindow values stay as they were. File.Open
            // with only a mode opens the file for reading and writing with no sharing. A file
            // shorter than this layout makes the reads throw EndOfStreamException.
            if (File.Exists(MainWindow.file_path_name_bckgndcolour))
            {

                // The using block disposes the reader, which also closes the file stream, even
                // when a read throws.
                using (BinaryReader reader = new BinaryReader(File.Open(MainWindow.file_path_name_bckgndcolour, FileMode.Open)))
                {
                    file_header = reader.ReadString();
                    if (file_header == MainWindow.file_header_bckgndcolour)
                    {
                        MainWindow.colour_bckgndtarget_flag = reader.ReadInt32();
                        // The reads follow the file's field order, so swapping any two of them
                        // would load a value into the wrong field.
                        MainWindow.bckgnd_colour_tmp[0] = reader.ReadInt32();
                        MainWindow.bckgnd_colour_tmp[1] = reader.ReadInt32();
                        MainWindow.bckgnd_colour_tmp[2] = reader.ReadInt32();



                    }


                }

            }

            if (File.Exists(MainWindow.file_path_name_shapecolour))
            {
                // The shape file has the same layout. The flag read here selects between the
                // default-shape branch (2) and the custom-shape branch (3) below.
                using (BinaryReader reader = new BinaryReader(File.Open(MainWindow.file_path_name_shapecolour, FileMode.Open)))
                {
                    file_header = reader.ReadString();
                    if (file_header == MainWindow.file_header_shapecolour)
                    {


                        MainWindow.colour_shapetarget_flag = reader.ReadInt32();
                        MainWindow.shape_colour_tmp[0] = reader.ReadInt32();
                        MainWindow.shape_colour_tmp[1] = reader.ReadInt32();
                        MainWindow.shape_colour_tmp[2] = reader.ReadInt32();


                    }
                }

            }


            randomiseAll105Btn.Content = "Select all";
            randomiseNone105Btn.Content = "Deselect all";
            IncShapeValues105TxtBx.Foreground = new SolidColorBrush(Colors.Black);

            // A background flag of 0 picks the default background and disables its picker.
            // reset_bckgnd_flag105 is set to 1 and passed to MainWindow.nsh only when nsh is not
            // null, so the window still opens when that object has not been created.
            if (MainWindow.colour_bckgndtarget_flag == 0)
            {
                this.defbackground105RBtn.IsChecked = true;
                this.PClrPckerBckgnd.IsEnabled = false;

                MainWindow.reset_bckgnd_flag105 = 1;

                if (MainWindow.nsh != null)
                {
                     MainWindow.nsh.get_reset_bckgnd_flag105(MainWindow.reset_bckgnd_flag105);

                }

            }
            if (MainWindow.colour_bckgndtarget_flag == 1)
            {
                this.custombackground105RBtn.IsChecked = true;
                this.PClrPckerBckgnd.IsEnabled = true;

                if (MainWindow.nsh != null)
                {
                     // The stored integer channels are passed to nsh unchanged, while the picker
                     // uses the float form converted just below.
                     MainWindow.nsh.get_bckgnd_sel(MainWindow.bckgnd_colour_tmp[0], MainWindow.bckgnd_colour_tmp[1], MainWindow.bckgnd_colour_tmp[2]);

                }

                // colour_int_to_float turns each stored integer channel into the float field of
                // bckgnd_colour, which colourvec_to_brush later converts back to a byte.
                MainWindow.bckgnd_colour.red = MainWindow.colour_int_to_float(MainWindow.bckgnd_colour_tmp[0]);
                MainWindow.bckgnd_colour.green = MainWindow.colour_int_to_float(MainWindow.bckgnd_colour_tmp[1]);
                MainWindow.bckgnd_colour.blue = MainWindow.colour_int_to_float(MainWindow.bckgnd_colour_tmp[2]);
                // Paints the picker with the loaded colour at full alpha through
                // colourvec_to_brush.
                this.PClrPckerBckgnd.Background = colourvec_to_brush(MainWindow.bckgnd_colour, 1.0f);

            }
            // The shape target flag uses 2 and 3, separate from the 0 and 1 of the background
            // flag. A value of 2 sets set_shapecol_flag105 to 0 and passes that to nsh when it
            // exists.
            if (MainWindow.colour_shapetarget_flag == 2)
            {
                this.defshape105RBtn.IsChecked = true;
                this.PClrPckerShape.IsEnabled = false;

                MainWindow.set_shapecol_flag105 = 0;

                if (MainWindow.nsh != null)
                {
                     MainWindow.nsh.get_set_shapecol_flag105(MainWindow.set_shapecol_flag105);

                }


            }
            // A value of 3 mirrors the custom background branch for shapes. Any value other than 2
            // or 3 leaves the shape radio buttons and picker as the XAML set them.
            if (MainWindow.colour_shapetarget_flag == 3)
            {
                this.customshape105RBtn.IsChecked = true;
                this.PClrPckerShape.IsEnabled = true;

                if (MainWindow.nsh != null)
                {
                     MainWindow.nsh.get_shapecol_sel(MainWindow.shape_colour_tmp[0], MainWindow.shape_colour_tmp[1], MainWindow.shape_colour_tmp[2]);

                }



                // The float shape colour converted here is what colourvec_to_brush reads to paint
                // the shape picker.
                MainWindow.shape_colour.red = MainWindow.colour_int_to_float(MainWindow.shape_colour_tmp[0]);
                MainWindow.shape_colour.green = MainWindow.colour_int_to_float(MainWindow.shape_colour_tmp[1]);
                MainWindow.shape_colour.blue = MainWindow.colour_int_to_float(MainWindow.shape_colour_tmp[2]);
                this.PClrPckerShape.Background = colourvec_to_brush(MainWindow.shape_colour, 1.0f);


            }

        }

  
       
        
      

       
    }
}
