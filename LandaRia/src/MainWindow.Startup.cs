/*
 * Start-up of the main window (constructor and Loaded), the Win32 declarations the other parts
 * call, and the handlers MainWindow.xaml hooks that the other parts do not hold: display modes 1
 * and 2 with the node geometry of mode 2, listening to the ShapeWorld window's sound, and loading
 * an AI engine file (.osai), the counterpart of saveButton_Click.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;

namespace LandaRia
{
    public partial class MainWindow : Window
    {
        // wraps the InvokeMethod_* label updates for Dispatcher.BeginInvoke from the AI engine thread
        public delegate void InvokeDelegate();

        /// <summary>
        /// IsWow64Process reports through its out parameter whether the given process runs as a
        /// 32-bit process on 64-bit Windows. Both the result and the out value are marshalled as
        /// the 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool IsWow64Process(IntPtr hProcess, [MarshalAs(UnmanagedType.Bool)] out bool wow64Process);
        /// <summary>
        /// GetCurrentProcess returns a pseudo-handle for the calling process, which does not need
        /// to be closed.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess();
        /// <summary>
        /// With CharSet.Unicode this binds to GetModuleHandleW. It returns the handle of a module
        /// that is already loaded and does not load one.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr GetModuleHandle(string moduleName);
        /// <summary>
        /// GetProcAddress exists only in an ANSI form. CharSet.Ansi marshals the name as ANSI, and
        /// ExactSpelling stops the marshaller from looking for A- or W-suffixed entry points.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        public MainWindow()
        {
            // This must run first, because every named control used below is created by it.
            InitializeComponent();

            // back to where the window was when the program last closed (written by OnClosing)
            if (File.Exists(file_path_mainWin_position))
            {
                try
                {
                    // The file holds a header string followed by two doubles, top then left, in
                    // BinaryWriter format.
                    using (BinaryReader br = new BinaryReader(File.Open(file_path_mainWin_position, FileMode.Open)))
                    {
                        // ReadString reads a length-prefixed string. If the header does not match,
                        // nothing else is read and mainWin_top and mainWin_left keep the values
                        // they already had.
                        tmp_string = br.ReadString();
                        if (tmp_string == file_header_mainWin_position)
                        {
                            mainWin_top = br.ReadDouble();
                            mainWin_left = br.ReadDouble();
                        }
                    }
                }
                catch
                {
                    // This is reached when the file is truncated or unreadable. If the top value
                    // was read before the failure, it stays assigned while left keeps its earlier
                    // value.
                    errorDialogWindow errorW = new errorDialogWindow();
                    errorW.msgLabel.Text = "Error:\r\nInvalid window position file.\r\nDelete main100mainwin.mwin\r\nand restart.";
                    errorW.ShowDialog();
                }
            }
            // This runs whether or not a file was read, so without one the window uses whatever
            // values the two fields hold at construction.
            Top = mainWin_top;
            Left = mainWin_left;

            // MainWindow_Loaded runs once the window has been shown, which the screen-size query
            // needs.
            Loaded += new RoutedEventHandler(MainWindow_Loaded);
            KeyDown += new KeyEventHandler(MainWindow_KeyDown);

            // Each button gets its hover and press handlers here. The handlers live in the other
            // parts of the class.
            initButton.MouseEnter += new MouseEventHandler(initButton_MouseEnter);
            initButton.MouseLeave += new MouseEventHandler(initButton_MouseLeave);
            initButton.MouseDown += new MouseButtonEventHandler(initButton_MouseDown);
            commenceOpsButton.MouseEnter += new MouseEventHandler(commenceOpsButton_MouseEnter);
            commenceOpsButton.MouseLeave += new MouseEventHandler(commenceOpsButton_MouseLeave);
            commenceOpsButton.MouseDown += new MouseButtonEventHandler(commenceOpsButton_MouseDown);
            startButton.MouseEnter += new MouseEventHandler(startButton_MouseEnter);
            startButton.MouseLeave += new MouseEventHandler(startButton_MouseLeave);
            startButton.MouseDown += new MouseButtonEventHandler(startButton_MouseDown);
            resetButton.MouseEnter += new MouseEventHandler(resetButton_MouseEnter);
            resetButton.MouseLeave += new MouseEventHandler(resetButton_MouseLeave);
            resetButton.MouseDown += new MouseButtonEventHandler(resetButton_MouseDown);
            saveButton.MouseEnter += new MouseEventHandler(saveButton_MouseEnter);
            saveButton.MouseLeave += new MouseEventHandler(saveButton_MouseLeave);
            saveButton.MouseDown += new MouseButtonEventHandler(saveButton_MouseDown);
            loadButton.MouseEnter += new MouseEventHandler(loadButton_MouseEnter);
            settingsButton.MouseEnter += new MouseEventHandler(settingsButton_MouseEnter);
            settingsButton.MouseLeave += new MouseEventHandler(settingsButton_MouseLeave);
            settingsButton.MouseDown += new MouseButtonEventHandler(settingsButton_MouseDown);
            helpButton.MouseEnter += new MouseEventHandler(helpButton_MouseEnter);
            helpButton.MouseLeave += new MouseEventHandler(helpButton_MouseLeave);
            helpButton.MouseDown += new MouseButtonEventHandler(helpButton_MouseDown);
            resetShapeWorldBtn.GotFocus += new RoutedEventHandler(resetShapeWorldBtn_GotFocus);

            // the WinForms picture box inside wFpictureBox1, and the webcam capture that fills it
            pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // StretchImage scales whatever image is assigned to the full size of the box, ignoring
            // its aspect ratio.
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // wFpictureBox1 hosts the WinForms control, so pictureBox1 is drawn inside the WPF
            // layout.
            wFpictureBox1.Child = pictureBox1;
            pictureBox1.Image = Properties.Resources.AlmenoFractal;
            // Setting IsChecked to true raises the radio button's Checked event.
            AIEngDisplayradioBtn1.IsChecked = true; // display off, as matrix_display_flag 1 starts
            // The capture size starts at VI_WIDTH by VI_HEIGHT. Switching to display mode 2
            // changes it to the picture box's pixel size.
            WebCamCap.CaptureHeight = VI_HEIGHT;
            WebCamCap.CaptureWidth = VI_WIDTH;
            WebCamCap.TimeToCapture_milliseconds = 100;
            // Each captured frame raises ImageCaptured, which is handled by
            // WebCamCapture_ImageCaptured.
            WebCamCap.ImageCaptured += new WebCamCapture.WebCamEventHandler(WebCamCapture_ImageCaptured);

            // The spectrum bitmap is built once here and kept in bmp_colSp for the node displays.
            bmp_colSp = colour_spectrum();

            // the resize checkbox shows the stored choice
            check_resizing();
            // Any resize_mode other than 2 leaves the box unchecked.
            selectReSizeChBx.IsChecked = (resize_mode == 2);
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // the screen size needs the shown window (device pixels); the shape window is centred on it
            get_screen_dimensions();
            // The (int) casts drop any fractional part, so a screen width of 1920.0 becomes 1920.
            monitor_width = (int)screen_width;
            monitor_height = (int)screen_height;
        }

        /// <summary>
        /// The colour table of the node displays (distr_val_to_colspectrum_rgb reads row 3 from
        /// left, low values, to right, high values): blue, cyan, green, yellow, red, as
        /// colourSpectrumLbl shows it.
        /// </summary>
        private static System.Drawing.Bitmap colour_spectrum()
        {
            // These are five colour stops, which gives four equal segments across the 256 columns.
            System.Drawing.Color[] stops = { System.Drawing.Color.Blue, System.Drawing.Color.Cyan, System.Drawing.Color.Lime,
                                             System.Drawing.Color.Yellow, System.Drawing.Color.Red };
            int width = 256;
            int height = 8;
            // Format32bppArgb gives every pixel a full alpha channel; the FromArgb call below
            // always sets alpha to 255.
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            for (int x = 0; x < width; x++)
            {
                // This maps column x from 0..255 onto 0..4 along the stops. For example, x = 128
                // gives 128/255*4 ≈ 2.008, which lands just past Lime on the way to Yellow.
                double pos = (double)x / (width - 1) * (stops.Length - 1);
                // At x = 255, pos is exactly 4, which would index stops[5]. Clamping s to 3 gives
                // f = 1 and therefore pure Red instead.
                int s = Math.Min((int)pos, stops.Length - 2);
                // f is the fraction between stop s and stop s+1, always within 0..1.
                double f = pos - s;
                // Each channel is interpolated linearly and truncated. At x = 128, R is 0 +
                // 255*0.008 ≈ 2.04, which truncates to 2. Because f stays within 0..1, every
                // channel stays within 0..255.
                System.Drawing.Color col = System.Drawing.Color.FromArgb(
                    (int)(stops[s].R + (stops[s + 1].R - stops[s].R) * f),
                    (int)(stops[s].G + (stops[s + 1].G - stops[s].G) * f),
                    (int)(stops[s].B + (stops[s + 1].B - stops[s].B) * f));
                // All 8 rows get the same colour, so the bitmap is a horizontal band with colour
                // varying only along x.
                for (int y = 0; y < height; y++)
                {
                    bmp.SetPixel(x, y, col);
                }
            }
            return bmp;
        }

        private void AIEngDisplayradioBtn1_Checked(object sender, RoutedEventArgs e)
        {
            // Once it cannot take focus, the radio button does not keep keyboard input after the
            // click.
            AIEngDisplayradioBtn1.Focusable = false;
            matrix_display_flag = 1;
            // The flag is cleared so the mode-2 node geometry counts as stale. The two calc
            // methods below are what set it back to true.
            node_area_tuned_flag = false;
            pictureBox1.Image = null;
            pictureBox1.Image = Properties.Resources.AlmenoFractal;
            playbRect.Fill = playbCanvsolidBrush;
            displayPlusLbl.Visibility = Visibility.Hidden;
            // The choice is mirrored onto the settings window's matching radio button. That window
            // is found by its type among the application's open windows.
            if (seW != null)
            {
                settingsWindow settingsW = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is settingsWindow) as settingsWindow;
                settingsW.AIEngDisplayradioSetWinBtn1.IsChecked = true;
            }
        }

        private void AIEngDisplayradioBtn2_Checked(object sender, RoutedEventArgs e)
        {
            AIEngDisplayradioBtn2.Focusable = false;
            matrix_display_flag = 2;
            node_area_tuned_flag = false;
            // Here the capture size follows the picture box's current WinForms size in pixels, not
            // VI_WIDTH and VI_HEIGHT as in the constructor.
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            WebCamCap.CaptureHeight = pictureBox1.Height;
            WebCamCap.CaptureWidth = pictureBox1.Width;
            playbRect.Fill = playbCanvsolidBrush;
            displayPlusLbl.Visibility = Visibility.Hidden;
            if (seW != null)
            {
                settingsWindow settingsW = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is settingsWindow) as settingsWindow;
                settingsW.AIEngDisplayradioSetWinBtn2.IsChecked = true;
            }
        }

        /// <summary>
        /// Mode 2 shows the output region 1 nodes (bmp_out_array1): here as a square of
        /// node_area_multiple nodes a side, each with a 1-pixel border, centred in the picture.
        /// </summary>
        public static void radioBtn2_grid_calcs()
        {
            // This is the smallest square side that holds every node. For 50 nodes, √50 ≈ 7.07,
            // which rounds up to 8, giving an 8×8 grid of 64 cells.
            node_area_multiple = Math.Ceiling(Math.Sqrt(bmp_out_array1_length));
            // A length of 0 gives a side of 0, which is raised to 1 so the divisions below stay
            // valid.
            if (node_area_multiple < 1)
            {
                node_area_multiple = 1;
            }
            // When the side reaches VI_HEIGHT, each node would get less than one pixel. Each node
            // then gets a single pixel, starting from the top-left corner.
            if ((VI_HEIGHT - node_area_multiple) < 1) //window too small
            {
                node_area_height = 1;
                node_area_width = 1;
                offset_width = 0;
                offset_height = 0;
            }
            else
            {
                // The division is in doubles because node_area_multiple is a double. For example,
                // with VI_HEIGHT 240 and a side of 8, 240/8 = 30, and subtracting 1 for the border
                // gives 29 pixels.
                node_area_height = (int)Math.Floor(VI_HEIGHT / node_area_multiple) - 1; //-1 for the border
                // When VI_HEIGHT/side is under 2, the subtraction leaves 0, which is raised to 1.
                // For example, a side of 200 at height 240 gives floor(1.2) − 1 = 0.
                if (node_area_height < 1)
                {
                    node_area_height = 1;
                }
                // Cells are square, so the grid's width is set by the picture's height.
                node_area_width = node_area_height;
                // Each cell takes width + 1 pixels including its border. With VI_WIDTH 320 and 8
                // cells of 30 pixels, the offset is (320 − 240)/2 = 40.
                offset_width = (VI_WIDTH - (int)(node_area_multiple) * (node_area_width + 1)) / 2;
                offset_height = (VI_HEIGHT - (int)(node_area_multiple) * (node_area_height + 1)) / 2;

                // The offset is negative when the square grid is wider than the picture, for
                // example when VI_WIDTH is less than VI_HEIGHT. Clamping it starts the grid at the
                // left edge instead.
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
        /// Mode 2 without grid: the output region 1 nodes fill the picture in rows of
        /// node_area_multiple_width and node_area_multiple_height rows, in the picture's aspect ratio.
        /// </summary>
        public static void radioBtn2_nogrid_calcs()
        {
            // The column count is chosen so that columns divided by rows roughly matches width
            // divided by height. For 50 nodes in 320×240: 50 × 1.333 = 66.7, its square root is
            // 8.17, which rounds up to 9 columns.
            node_area_multiple_width = Math.Ceiling(Math.Sqrt(bmp_out_array1_length * (double)VI_WIDTH / VI_HEIGHT));
            if (node_area_multiple_width < 1)
            {
                node_area_multiple_width = 1;
            }
            // This gives enough rows to hold every node: 50/9 = 5.56, which rounds up to 6, and
            // 9×6 = 54 cells is at least 50.
            node_area_multiple_height = Math.Ceiling(bmp_out_array1_length / node_area_multiple_width);
            if (node_area_multiple_height < 1)
            {
                node_area_multiple_height = 1;
            }
            // node_area_multiple takes the column count, the number of nodes in each row.
            node_area_multiple = node_area_multiple_width;
            if ((VI_WIDTH - node_area_multiple_width) < 1 || (VI_HEIGHT - node_area_multiple_height) < 1) //window too small
            {
                node_area_height = 1;
                node_area_width = 1;
                offset_width = 0;
                offset_height = 0;
            }
            else
            {
                // Cells here have no border and need not be square. In the example, 320/9 floors
                // to 35 wide and 240/6 gives 40 high.
                node_area_width = (int)Math.Floor(VI_WIDTH / node_area_multiple_width);
                node_area_height = (int)Math.Floor(VI_HEIGHT / node_area_multiple_height);
                // Integer division centres the leftover pixels: (320 − 9×35)/2 = 5/2 = 2. Because
                // columns × floor(width/columns) never exceeds the width, these offsets are never
                // negative.
                offset_width = (VI_WIDTH - (int)(node_area_multiple_width) * node_area_width) / 2;
                offset_height = (VI_HEIGHT - (int)(node_area_multiple_height) * node_area_height) / 2;
            }
            node_area_tuned_flag = true;
        }

        /// <summary>
        /// Switches listening to the ShapeWorld window's sound on and off. listen_flag_prev keeps
        /// the wish to listen: runShapeWorldBtn_Click presses this button when the shape window
        /// stops and again when it starts, so only a click while the shape window runs clears it.
        /// </summary>
        private void listenBtn_Click(object sender, RoutedEventArgs e)
        {
            // Once it cannot take focus, the button does not keep keyboard input after the click.
            listenBtn.Focusable = false;
            if (listen_flag == false)
            {
                listen_flag = true;
                listen_flag_prev = true;
                listenBtn.Content = "ShapeWorld audio OFF";
                // play_audio_flag105 is what the shape window receives below, with 1 meaning play
                // and 0 meaning stop.
                play_audio_flag105 = 1;

                // listening excludes the other audio outputs
                if (seW != null)
                {
                    // The other outputs are unchecked as well as disabled, so none of them stays
                    // active while listening.
                    seW.directRecPlayChBx.IsEnabled = false;
                    seW.directRecPlayChBx.IsChecked = false;
                    seW.directRecPlayPlusOutpChBx.IsEnabled = false;
                    seW.directRecPlayPlusOutpChBx.IsChecked = false;
                    seW.AIAudioChBx.IsEnabled = false;
                    seW.AIAudioChBx.IsChecked = false;
                }
            }
            else
            {
                listen_flag = false;
                if (shapes_on_flag)
                {
                    listen_flag_prev = false;
                }
                listenBtn.Content = "ShapeWorld audio ON";
                play_audio_flag105 = 0;

                // The three boxes are enabled again only when audio_on_flag is 1. They stay
                // unchecked, so any of those outputs has to be chosen again.
                if (seW != null && audio_on_flag == 1)
                {
                    seW.directRecPlayChBx.IsEnabled = true;
                    seW.directRecPlayPlusOutpChBx.IsEnabled = true;
                    seW.AIAudioChBx.IsEnabled = true;
                }
            }

            // Without a shape window, only the local flags and the button change.
            if (nsh != null)
            {
                // The amplitude and both gains are sent on every click, in either direction,
                // together with the play flag.
                nsh.get_xaudio_amplitude(xaudio_amplitude);
                nsh.get_audio_gain105_left_AI_fac(audio_gain105_left);
                nsh.get_audio_gain105_right_AI_fac(audio_gain105_right);
                nsh.get_play_audio_flag105(play_audio_flag105);

                if (listen_flag)
                {
                    // the shape window checks its sound output and reports what it found
                    check_audio_error_msg_flag105 = 1;
                    // The check flag has to be handed over before the result is retrieved, so the
                    // retrieve call reads the outcome of this check.
                    nsh.get_check_audio_error_msg_flag105(check_audio_error_msg_flag105);
                    audio_error_msg_found_flag105 = nsh.retrieve_audio_error_msg_found_flag105();
                    if (audio_error_msg_found_flag105 == 1)
                    {
                        XAudioErrorMsgWindow xaudioErrorW = new XAudioErrorMsgWindow();
                        xaudioErrorW.label1.Content = "Audio error";
                        xaudioErrorW.audioErrorsTBlk.Text = "ShapeWorld audio could not be played.";
                        xaudioErrorW.ShowDialog();

                        // The found flag is cleared and sent back, so the shape window no longer
                        // reports the error it has already shown.
                        audio_error_msg_found_flag105 = 0;
                        nsh.get_audio_error_msg_found_flag105(audio_error_msg_found_flag105);
                    }
                }
            }
        }

        /// <summary>
        /// Loads an AI engine file written by saveButton_Click: the engine reads it, the app takes
        /// its sizes over and creates the matrix again with them, which makes the engine use the
        /// read matrix.
        /// </summary>
        private void loadButton_Click(object sender, RoutedEventArgs e)
        {
            // Any nonzero ai_start_flag blocks loading, and nothing is changed.
            if (ai_start_flag != 0)
            {
                errorDialogWindow dialogWindow = new errorDialogWindow();
                dialogWindow.msgLabel.Text = "AI Engine is running.\r\nPlease stop AI Engine.";
                dialogWindow.ShowDialog();
                return;
            }

            int i;
            int ferror_flag;
            string aifile_path = "";
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();

            // start in the folder of the last saved engine file
            if (File.Exists(file_path_name))
            {
                // The first string in file_path_name is the path of the last engine file. Only its
                // folder is used.
                try
                {
                    using (BinaryReader reader = new BinaryReader(File.Open(file_path_name, FileMode.Open)))
                    { aifile_path = reader.ReadString(); }
                }
                catch
                {
                    aifile_path = ""; // a damaged file gives no starting folder
                }

                if (aifile_path.Length > 0)
                {
                    // Path.GetDirectoryName strips the file name, so the dialog opens in that
                    // folder.
                    openFileDialog1.InitialDirectory = Path.GetDirectoryName(aifile_path);
                }
            }
            openFileDialog1.Filter = "AI Engine file *.osai|*.osai";
            openFileDialog1.Title = "Load an AI Engine File";
            // RestoreDirectory puts the process's current directory back once the dialog closes.
            openFileDialog1.RestoreDirectory = true;

            string aifile_name = "";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                aifile_name = openFileDialog1.FileName;
            }
            // A cancelled dialog leaves the name empty, so the method returns with nothing
            // changed.
            if (aifile_name == "")
            {
                return;
            }

            // The engine receives the path one character at a time, each with its index. The file
            // header is passed the same way.
            for (i = 0; i < aifile_name.Length; i++)
            {
                cuO.get_aifilename(aifile_name[i], i);
            }
            for (i = 0; i < file_header.Length; i++)
            {
                cuO.get_aifileheader(file_header[i], i);
            }
            cuO.read_aiengine_dll();
            ferror_flag = cuO.retrieve_ferror_flag();
            // A ferror_flag of 0 means the read failed. error_flag is set back to 1 after the
            // dialog, the value that the check after create_node_matrix_dll treats as no error.
            if (ferror_flag == 0)
            {
                error_flag = 710;
                errorDialogWindow_summary(error_flag);
                error_flag = 1;
                return;
            }

            // n_rows, n_cols, e_rows, e_cols, low, high, num_connections, conn_depth,
            // matrix_node_offset, ir1..ir3 and or1..or3 sizes, cycle count
            parameterArray = new int[16];
            for (i = 0; i < parameterArray.Length; i++)
            {
                parameterArray[i] = cuO.retrieve_from_parameter_array(i);
            }

            // The size check runs before anything is freed, so a file too large for total_bytes
            // leaves the current matrix in place.
            if (calc_total_node_matrix_loaded(node_size, short_size) > total_bytes)
            {
                num_matrix_nodes = n_rows * n_cols; // counted for the file's matrix, which is not taken
                error_flag = 720;
                errorDialogWindow_summary(error_flag);
                error_flag = 1;
                return;
            }

            // The old matrix is freed with the old n_rows, n_cols and e_rows, so this call has to
            // come before those fields are overwritten.
            cuO.free_node_matrix_dll(n_rows, n_cols, e_rows);
            matrix_defined = 0;

            n_rows = parameterArray[0];
            n_cols = parameterArray[1];
            e_rows = parameterArray[2];
            e_cols = parameterArray[3];
            low_num_end = parameterArray[4];
            high_num_end = parameterArray[5];
            num_connections = parameterArray[6];
            conn_depth = parameterArray[7];
            matrix_node_offset = parameterArray[8];
            input_region1_size = (uint)parameterArray[9];
            input_region2_size = (uint)parameterArray[10];
            input_region3_size = (uint)parameterArray[11];
            output_region1_size = (uint)parameterArray[12];
            output_region2_size = (uint)parameterArray[13];
            output_region3_size = parameterArray[14];
            num_cycles_count = (uint)parameterArray[15];

            num_matrix_nodes = n_rows * n_cols;
            num_el_nodes = e_rows * e_cols;
            // The inner matrix leaves out the outer ring of nodes. For example, a 10×12 matrix
            // gives 8×10 = 80 inner nodes.
            num_innermatrix_nodes = (n_rows - 2) * (n_cols - 2);
            innermatrix_array_length = num_innermatrix_nodes;
            innermatrix_array_length_aff = num_innermatrix_nodes;
            // For example, a low of 0 and a high of 255 give a range of 255.
            param_range = high_num_end - low_num_end;
            // The rows plus the columns without their two corners. For example, 10 rows and 12
            // columns give 10 + 10 = 20.
            input_region_size = n_rows + (n_cols - 2);
            output_region_size = n_rows + (n_cols - 2);

            bmp_out_array1_length = output_region1_size;
            bmp_out_array1_length_aff = output_region1_size;
            audio_in_buffer_length = input_region2_size;
            audio_out_buffer_length = output_region2_size;
            kb_in_array_length = input_region3_size;
            kb_out_array_length = output_region3_size;
            bmp_out_regionnode_array_length = (uint)(n_rows * n_cols);

            // Every size is handed to the engine before create_node_matrix_dll, which itself takes
            // only the row, column and connection values.
            cuO.get_n_rows(n_rows);
            cuO.get_n_cols(n_cols);
            cuO.get_e_rows(e_rows);
            cuO.get_e_cols(e_cols);
            cuO.get_low(low_num_end);
            cuO.get_high(high_num_end);
            cuO.get_num_connections(num_connections);
            cuO.get_conn_depth(conn_depth);
            cuO.get_matrix_node_offset(matrix_node_offset);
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
            cuO.get_bmp_out_regionnode_array_length(bmp_out_regionnode_array_length);
            cuO.create_node_matrix_dll(n_rows, n_cols, e_rows, e_cols, num_connections, conn_depth);

            error_flag = cuO.retrieve_error_flag();
            if (error_flag != 1)
            {
                error_flag = 101;
                errorDialogWindow_summary(error_flag);
                error_flag = 1;
                return;
            }

            // At this point the old matrix has already been freed. A failure here leaves no
            // defined matrix and aiSetupFlag false.
            matrix_defined = cuO.retrieve_matrix_defined();
            if (matrix_defined == 0)
            {
                error_flag = 811;
                errorDialogWindow_summary(error_flag);
                error_flag = 1;
                aiSetupFlag = false;
                return;
            }

            aiSetupFlag = true;
            // The cycle count read from the file goes back to the engine, and the node and
            // row/column counters restart at zero.
            cuO.get_num_cycles_count(num_cycles_count);
            cycle_complete = 0;
            matrix_node_count = 0;
            matrix_row_count = 0;
            matrix_col_count = 0;
            settings_saved_flag = true;

            // initialise_inout_arrays returns 0 on success. A positive code is added to 1006000,
            // so a code of 3 is reported as 1006003.
            error_initarr_flag = initialise_inout_arrays();
            if (error_initarr_flag > 0)
            {
                error_flag = 1006000;
                error_flag = error_flag + error_initarr_flag;
                errorDialogWindow_summary(error_flag);
                error_flag = 1;
                return;
            }

            // Every matrix node times every el node, so 120 × 4 gives 480.
            processed_nodes = (uint)(num_matrix_nodes * num_el_nodes);
            // The format adds group separators, so 1234567 is shown as 1,234,567 with the current
            // culture's separator.
            totalNodesNoLabel.Content = processed_nodes.ToString("#,##0");
            // Nine values are joined by hyphens. The three repeat factors do not come from the
            // file, so they show their current values.
            string label9_info = num_matrix_nodes.ToString() + "-" + num_el_nodes.ToString() + "-" + num_connections.ToString() + "-" + conn_depth.ToString()
                + "-" + matrix_node_offset.ToString() + "-" + repeat_factor.ToString() + "-" + repeat_factor_input.ToString()
                + "-" + repeat_factor_output.ToString() + "-" + high_num_end.ToString();
            // Text longer than 29 characters switches to the smaller font so it fits the label.
            if (label9_info.Length > 29)
            {
                label9_1.FontSize = 9;
            }
            else
            {
                label9_1.FontSize = 11;
            }
            label9_1.Content = label9_info;
            aiengCycleNoLabel.Content = num_cycles_count.ToString("#,##0");
            startButton.Content = "Start F5";
            saveButton.IsEnabled = true;

            if (seW != null)
            {
                // The settings window's static fields are updated as well as the open window's
                // boxes and slider, so both show the loaded sizes.
                settingsWindow.n_rows = n_rows;
                settingsWindow.n_cols = n_cols;
                settingsWindow.e_rows = e_rows;
                settingsWindow.e_cols = e_cols;
                settingsWindow.n_rows_tmp = n_rows;
                settingsWindow.num_matrix_nodes = num_matrix_nodes;
                settingsWindow.num_el_nodes = num_el_nodes;
                settingsWindow.num_connections = num_connections;
                settingsWindow.matrix_node_offset = matrix_node_offset;
                settingsWindow.conn_depth = conn_depth;
                settingsWindow.low_num_end = low_num_end;
                settingsWindow.high_num_end = high_num_end;

                seW.textBox1.Text = num_matrix_nodes.ToString();
                seW.textBox3.Text = num_connections.ToString();
                seW.textBox9.Text = num_el_nodes.ToString();
                seW.textBox10.Text = conn_depth.ToString();
                seW.textBox11.Text = matrix_node_offset.ToString();
                seW.textBox12.Text = high_num_end.ToString();
                seW.nodeValueRange_Sld.Value = high_num_end;
                seW.label7_3_num.Content = output_region1_size.ToString();
                seW.label7_2_num.Content = output_region2_size.ToString();
            }

            // errorDialogWindow is also used for the success message. The dialog is modal.
            errorDialogWindow loadedDialog = new errorDialogWindow();
            loadedDialog.msgLabel.Text = "File \r\n" + aifile_name + "\r\n\r\nloaded successfully.";
            loadedDialog.ShowDialog();
        }
    }
}
