/*
 * Performs the hardware and memory checks behind the start-up sequence and sizes the buffers the
 * engine works with. check_webcam lists the video input devices, compares them with the list saved
 * in the webcam selection file, and opens the selection window when the devices changed or the
 * choice is not fixed. check_memory probes how large a node array welnelor.MemTest can allocate
 * and turns that into a square matrix size. It then trial-builds the matrix and, through
 * initialise_inout_arrays, allocates and zeroes the image, audio and keyboard buffers before
 * copying the accepted sizes into the org_* fields. configure_aiEngine then sends the sizes
 * computed by get_aiEngine_settings to cuO and builds its matrix. Failures are reported through
 * errorDialogWindow_summary, after which error_flag is reset to 1 and error_found_flag is set
 * true.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms;
using AForge.Video.DirectShow;
using System.Drawing.Imaging;
using System.Drawing;
using Xceed.Wpf.Toolkit;


namespace LandaRia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        public bool aiActive_flag = false;

        // Internal method for Webcam check,
        // reuse because it's called by both internal method and external button (window)
        // internal method = "check_webcam"
        private void check_webcam()
        {
            // FilterInfoCollection lists the DirectShow video input devices present now;
            // webcam_count_prev is set to the same count.
            videoDevices1 = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            webcam_count = videoDevices1.Count;
            webcam_count_prev = webcam_count;

            if (webcam_count == 0)
            {
                // With no device, the user chooses between exiting and carrying on without a
                // camera.
                choiceDialogWindow mDia = new choiceDialogWindow();
                mDia.msgLabel.Content = "Error wc1:\nNo webcam found.\n\nClick CANCEL to continue\nClick OK to exit program";
                mDia.Visibility = Visibility.Visible;

                mDia.label1.Foreground = System.Windows.Media.Brushes.OrangeRed;
                mDia.ShowDialog();

                // ok_flag 0 ends the process at once. Any other value records the missing camera
                // in no_webcam_flag and error_webcam_found_flag and returns without reading or
                // writing the selection file.
                if (choiceDialogWindow.ok_flag == 0)
                {
                    Environment.Exit(0);
                    return;
                }
                else
                {
                    no_webcam_flag = true;
                    error_webcam_found_flag = true;
                    error_flag = 1;
                    return;
                }
            }

            // webcam select drop down list
            if (File.Exists(file_path_name_wcselection))
            {
                // The saved list is cleared first, so a file whose header does not match leaves it
                // empty rather than holding names from an earlier read.
                videoDevices_list_file.Clear();
                try
                {
                    // File layout, matching the writers below: a length-prefixed header string, an
                    // Int32 device count, that many device-name strings, the Int32 selected index,
                    // then a Boolean select-once flag. If the header differs, nothing else is
                    // read, and webcam_count_file, webcam_select_index and
                    // webcam_select_once_flag_file keep their earlier values.
                    using (BinaryReader reader = new BinaryReader(File.Open(file_path_name_wcselection, FileMode.Open)))
                    {
                        string str;
                        str = reader.ReadString();
                        if (str == file_header_wcselection)
                        {
                            webcam_count_file = reader.ReadInt32();

                            for (int i = 0; i < webcam_count_file; i++)
                            {
                                videoDevices_list_file.Add(reader.ReadString());
                            }
                            webcam_select_index = reader.ReadInt32();
                            webcam_select_once_flag_file = reader.ReadBoolean();
                        }
                    }
                }
                catch
                {
                    // A read error, such as a file cut short, shows this dialog and then carries
                    // on with whatever was read before the failure.
                    errorDialogWindow dialog = new errorDialogWindow();
                    dialog.msgLabel.Text = "Error:\r\nInvalid webcam settings file.\r\nDelete wcxssel.wccol\r\nand restart Octam.";
                    dialog.ShowDialog();
                }

                // Only a stored true changes the checkbox; a stored false leaves it as it was.
                webcam_select_once_flag = webcam_select_once_flag_file;
                if (webcam_select_once_flag == true) selectOnceChBx.IsChecked = true;

                videoDevices_list.Clear();
                videoDevices_index_list.Clear();
                // videoDevices_list holds the current device names in enumeration order, with
                // their positions in videoDevices_index_list.
                for (int i = 0; i < webcam_count; i++)
                {
                    videoDevices_list.Add(videoDevices1[i].Name);
                    videoDevices_index_list.Add(i);
                }

                // A matching count is not enough: names are compared position by position. The
                // same two cameras saved as A, B and listed now as B, A count as a change. When
                // the counts differ, the test below decides without consulting webcam_same_flag.
                if (webcam_count == webcam_count_file)
                {
                    webcam_same_flag = true;
                    // compare item by item
                    for (int i = 0; i < webcam_count; i++)
                    {
                        // The bounds check covers a file whose header did not match, which leaves
                        // videoDevices_list_file shorter than webcam_count_file.
                        if (i >= videoDevices_list_file.Count || videoDevices_list[i] != videoDevices_list_file[i]) webcam_same_flag = false;
                    }
                }


                // A changed device set brings up the selection window and rewrites the file,
                // whatever the select-once flag holds.
                if ((webcam_count != webcam_count_file) || (webcam_same_flag == false))
                {
                    // if the webcams changed, we open the selection window
                    if (wcSWin == null)
                    {
                        // ShowDialog blocks until the window closes, so the values written below
                        // are read only after it. wcSWin is not reset in this method, so once it
                        // exists a later call only activates that window.
                        wcSWin = new LandaRia.webcamSelectWindow();
                        wcSWin.ShowDialog();          // show it
                    }
                    else if (wcSWin != null)
                    {
                        // check if window is active. if not, activate window
                        if (wcSWin.IsActive == false) wcSWin.Activate();
                    }

                    // update "wcxssel.wccol" file
                    try
                    {
                        // FileMode.Create truncates any existing file. The record holds the
                        // current count and names, followed by webcam_select_index and
                        // webcam_select_once_flag.
                        using (BinaryWriter writer = new BinaryWriter(File.Open(file_path_name_wcselection, FileMode.Create)))
                        {
                            writer.Write(file_header_wcselection);
                            writer.Write(webcam_count);
                            for (int i = 0; i < webcam_count; i++)
                            {
                                writer.Write(videoDevices_list[i]);
                            }
                            writer.Write(webcam_select_index);
                            writer.Write(webcam_select_once_flag);
                        }
                    }
                    catch
                    {
                        // A write failure only shows the dialog; the in-memory device lists stay
                        // as built.
                        errorDialogWindow dialog = new errorDialogWindow();
                        dialog.msgLabel.Text = "Error:\r\nInvalid webcam settings file.\r\nDelete wcxssel.wccol\r\nand restart Octam.";
                        dialog.ShowDialog();
                    }
                }
                else if ((webcam_count == webcam_count_file) && (webcam_select_once_flag == false))
                {
                    // if the webcams are the same but selectonceflag is false
                    // open the webcam selection window

                    if (wcSWin == null)
                    {
                        // When the devices match but select-once is off, the window comes up on
                        // every run so the camera can be picked again.
                        wcSWin = new LandaRia.webcamSelectWindow();
                        wcSWin.ShowDialog();          // show it
                    }
                    else if (wcSWin != null)
                    {
                        // check if window is active. if not, activate window
                        if (wcSWin.IsActive == false) wcSWin.Activate();
                    }
                    // update "wcxssel.wccol" file
                    try
                    {
                        // Rewritten in the same layout, so the index and select-once flag in
                        // effect after the window closes are kept for the next run.
                        using (BinaryWriter writer = new BinaryWriter(File.Open(file_path_name_wcselection, FileMode.Create)))
                        {
                            writer.Write(file_header_wcselection);
                            writer.Write(webcam_count);
                            for (int i = 0; i < webcam_count; i++)
                            {
                                writer.Write(videoDevices_list[i]);
                            }
                            writer.Write(webcam_select_index);
                            writer.Write(webcam_select_once_flag);
                        }
                    }
                    catch
                    {
                        errorDialogWindow dialog = new errorDialogWindow();
                        dialog.msgLabel.Text = "Error:\r\nInvalid webcam settings file.\r\nDelete wcxssel.wccol\r\nand restart Octam.";
                        dialog.ShowDialog();
                    }
                }
            }
            else
            {
                // the "wcxssel.wccol" doesn't exist, so we create it and open the window
                videoDevices_list.Clear();
                for (int i = 0; i < webcam_count; i++)
                {
                    videoDevices_list.Add(videoDevices1[i].Name);
                }

                // The window is shown before the file is first created, so the new file holds the
                // index and flag in effect when it closes.
                if (wcSWin == null)
                {
                    //create a new window instance
                    wcSWin = new LandaRia.webcamSelectWindow();
                    wcSWin.ShowDialog();          // show it
                }
                else if (wcSWin != null)
                {
                    // check if window is active. if not, activate window
                    if (wcSWin.IsActive == false) wcSWin.Activate();
                }
                // create "wcxssel.wccol" file
                try
                {
                    // Same layout as the reader above.
                    using (BinaryWriter writer = new BinaryWriter(File.Open(file_path_name_wcselection, FileMode.Create)))
                    {
                        writer.Write(file_header_wcselection);
                        writer.Write(webcam_count);
                        for (int i = 0; i < webcam_count; i++)
                        {
                            writer.Write(videoDevices_list[i]);
                        }
                        writer.Write(webcam_select_index);
                        writer.Write(webcam_select_once_flag);
                    }
                }
                catch
                {
                    errorDialogWindow dialog = new errorDialogWindow();
                    dialog.msgLabel.Text = "Error:\r\nInvalid webcam settings file.\r\nDelete wcxssel.wccol\r\nand restart Octam.";
                    dialog.ShowDialog();
                }
            }
        }

        // Webcam Function
        private void WebCamCapture_ImageCaptured(object source, WebcamEventArgs e)
        {
            // set the picturebox picture
            if ((AIEngDisplayradioBtn2.IsChecked == true) ||
                (AIEngDisplayradioBtn3.IsChecked == true) ||
                (AIEngDisplayradioBtn7.IsChecked == true) ||
                (radioButton1.IsChecked == true))
            {
                // A frame is displayed only while one of these four options is checked; otherwise
                // the captured image is not assigned to pictureBox1.
                pictureBox1.Image = e.WebCamImage;
            }
        }

        // Webcam Function
        private void WebCamCapture1_ImageCaptured(object source, WebcamEventArgs e)
        {
            // set the picturebox picture
            if ((AIEngDisplayradioBtn2.IsChecked == true) ||
                (AIEngDisplayradioBtn3.IsChecked == true) ||
                (AIEngDisplayradioBtn7.IsChecked == true) ||
                (radioButton1.IsChecked == true))
            {
                // Applies the same display rule as WebCamCapture_ImageCaptured.
                pictureBox1.Image = e.WebCamImage;
            }
        }

        // Internal method for Memory check
        // plus analysis of matrix size
        private void check_memory()
        {
            // The allocation search starts at 500,000 and climbs in steps of 10,000,000, then
            // refines in steps of 5,000,000.
            uint mem_increment = 10000000;
            uint mem_start = 500000;

            uint mem_tmp = 0;  // tmp in-loop memory counter

            long total_bytes_tmp;

            // Get the current memory usage.
            long virtual_mem0, private0, memory_limit;
            Process p = Process.GetCurrentProcess();

            // memory_limit is the process's virtual size minus its private bytes, sampled once
            // here, and it bounds only the coarse search below.
            virtual_mem0 = p.VirtualMemorySize64;
            private0 = p.PrivateMemorySize64;

            memory_limit = virtual_mem0 - private0;
            p.Dispose();

            // prepare matrix size conversion (n_rows * n_rows = num_matrix_nodes_max)
            n_rows_max = (int)Math.Sqrt(num_matrix_nodes_max);

            // initial label fade-in 3
            label3_3.Opacity = 100;
            label3_3.Foreground = System.Windows.Media.Brushes.DarkGray;
            label3_3.Visibility = Visibility.Visible;        // make label visible
            // label3_3 is the progress line that both search loops write into.
            label3_3.Content = "";        // show it


            // Both library files must exist in the working directory; otherwise the check fails
            // with code 500.
            if (File.Exists("welnelor.dll") && File.Exists("nwpd.dll"))
            {
                welnelor.MemTest memTestObj = new welnelor.MemTest();

                if (memTestObj != null)
                {
                    // Retrieve the DLL node_size from MemTest file (node size DLL dependent)
                    node_size = memTestObj.retrieve_node_size_cs();
                    // node_size and short_size are read from welnelor.MemTest and fed to every
                    // calc_total_node_matrix estimate below.
                    short_size = memTestObj.retrieve_short_size_cs();  // can't pass short parameter

                    // Finds the first row count, starting from 10, whose estimate reaches
                    // mem_start. n_rows_tmp2 is incremented after each estimate, so n_rows ends
                    // one above the row count that reached it.
                    n_rows = 10;
                    int n_rows_tmp2 = n_rows;
                    e_rows = org_e_rows;

                    total_bytes = 0;
                    while (total_bytes < mem_start)
                    {
                        total_bytes = calc_total_node_matrix(n_rows_tmp2, e_rows, node_size, short_size);
                        n_rows_tmp2++;
                    }

                    n_rows = n_rows_tmp2;

                    // The value 1 is handed to welnelor.MemTest through get_error_flag before
                    // testing, and retrieve_error_flag() reading 1 afterwards is taken as a
                    // successful allocation.
                    memtest_error_flag = 1;
                    memTestObj.get_error_flag(memtest_error_flag);

                    // to solve issue with memory release delay
                    // run test from mem_start before moving on
                    mem_tmp = mem_start; // while loop condition value mem_start

                    // Coarse search: each pass creates and frees a node array with size argument
                    // mem_tmp. While the flag stays 1 it moves up one step, stopping at the first
                    // failure or once mem_tmp reaches memory_limit. Exceptions from these calls
                    // are swallowed, so a failed allocation shows only through the flag.
                    while (memTestObj.retrieve_error_flag() == 1 && mem_tmp < memory_limit)
                    {
                        total_bytes = mem_tmp;

                        try
                        {
                            memTestObj.create_node_array_cs(mem_tmp, num_matrix_nodes_max);
                            memTestObj.free_node_array_cs();
                        }
                        catch
                        {
                            // don't update info
                        }


                        // mem_tmp advances only after a passing attempt, so on exit it holds
                        // either the failing size or the first size at or above memory_limit.
                        if (memTestObj.retrieve_error_flag() == 1)
                        {
                            Pause(10);
                            label3_3.Content = "Passing through ...  " + String.Format("{0:#,#}", mem_tmp);
                            DoEvents();

                            mem_tmp = mem_tmp + mem_increment;
                        }
                    }

                    // step back and shake up on target mem_tmp
                    if (mem_tmp > mem_start) mem_tmp = mem_tmp - mem_increment;

                    // in-loop shake
                    mem_increment = 5000000;
                    // Example: passes at 500,000, 10,500,000 and 20,500,000 with a failure at
                    // 30,500,000 step back to 20,500,000. The fine search then tries 20,500,000,
                    // 25,500,000 and so on. The flag is set back to 1 so the last failure does not
                    // end the fine search at once.
                    memtest_error_flag = 1;
                    memTestObj.get_error_flag(memtest_error_flag);

                    // The fine search has no memory_limit bound. It runs until the library reports
                    // a failure, and total_bytes holds the size of that failing attempt.
                    while (memTestObj.retrieve_error_flag() == 1)
                    {
                        total_bytes = mem_tmp;

                        try
                        {
                            memTestObj.create_node_array_cs(mem_tmp, num_matrix_nodes_max);
                            memTestObj.free_node_array_cs();
                        }
                        catch
                        {
                            // don't update info
                        }


                        // retest
                        if (memTestObj.retrieve_error_flag() == 1)
                        {
                            Pause(10);
                            label3_3.Content = "Passing through ...  " + String.Format("{0:#,#}", mem_tmp);
                            DoEvents();

                            mem_tmp = mem_tmp + mem_increment;
                        }
                    }

                    // end of  while try to find max amount of memory and n_rows_matrix node

                    memTestObj.Dispose();

                    Pause(60);   // time to release memory

                    label3_3.Visibility = Visibility.Hidden;
                    label3_2.Visibility = Visibility.Hidden;
                    label3_1.Visibility = Visibility.Visible;
                    label3_1.Foreground = System.Windows.Media.Brushes.LimeGreen;

                    // Subtracting the 5,000,000 fine step turns the failing size into the last
                    // size that passed, e.g. 30,500,000 becomes 25,500,000.
                    total_bytes = total_bytes - mem_increment;

                    // A result no larger than mem_start means nothing beyond the starting size
                    // passed, and it is reported as code 510.
                    if (total_bytes > mem_start)
                    {
                        // Estimates the row count for the measured total starting from 40 rows,
                        // with e_rows held fixed. As above, n_rows_tmp2 ends one past the count
                        // that reached the total.
                        n_rows = 40;
                        n_rows_tmp2 = n_rows;

                        total_bytes_tmp = total_bytes; // to avoid modifying input value in while below
                        total_bytes = 0;

                        // we don't calculate e_rows we fix it first (fix both e_rows and e_cols)
                        while (total_bytes < total_bytes_tmp)
                        {
                            total_bytes = calc_total_node_matrix(n_rows_tmp2, e_rows, node_size, short_size);
                            n_rows_tmp2++;
                        }

                        // tentative reduction to n_rows_redux decrease after predictive valid n_rows iteration
                        n_rows = n_rows_tmp2;
                        // Cuts n_rows by n_rows_redux for each full hundred rows, using integer
                        // division. 250 rows with n_rows_redux 5 gives 250 - 2 * 5 = 240, while
                        // any count under 100 is not reduced.
                        n_rows = n_rows - (n_rows / 100) * n_rows_redux;


                        // memory was just checked
                        nwpd.MatrixNode matrixNodeObj = new nwpd.MatrixNode();


                        if (matrixNodeObj != null)
                        {
                            // The matrix is square, so the node count is n_rows squared, and the
                            // element block is e_rows by e_rows.
                            num_matrix_nodes = n_rows * n_rows;
                            n_cols = n_rows;
                            e_cols = e_rows;
                            num_el_nodes = e_rows * e_rows;

                            // restrict num_matrix_nodes to the default number of matrix nodes
                            if (num_matrix_nodes > default_num_matrix_nodes)
                            {
                                // The cap recomputes the side as the integer square root. 240 rows
                                // (57,600 nodes) against a default of 10,000 becomes 100 by 100.
                                num_matrix_nodes = default_num_matrix_nodes;
                                n_rows = (int)Math.Sqrt(num_matrix_nodes);
                                n_cols = n_rows;
                            }

                            // Trial build of the full matrix with the chosen sizes. It is freed
                            // again on every outcome below, so it only shows the sizes can be
                            // allocated before the host buffers are sized.
                            matrixNodeObj.create_node_matrix_cs(n_rows,
                                                                 n_cols,
                                                                 e_rows,
                                                                 e_cols,
                                                                 low_num_end,
                                                                 high_num_end,
                                                                 num_connections);


                            error_flag = matrixNodeObj.retrieve_error_flag();

                            if (error_flag == 1)
                            {
                                // initialise arrays after free mem test and mem alloc test
                                error_initarr_flag = initialise_inout_arrays();

                                // A nonzero code from initialise_inout_arrays is reported as
                                // 1,001,000 plus that code, e.g. 7 becomes 1,001,007, after the
                                // trial matrix is freed.
                                if (error_initarr_flag > 0)
                                {
                                    matrixNodeObj.free_node_matrix_cs(n_rows,
                                                                      n_cols,
                                                                      e_rows);

                                    error_flag = 1000000 + 1000 + error_initarr_flag;
                                    errorDialogWindow_summary(error_flag);
                                    error_flag = 1;
                                    error_found_flag = true;
                                }
                                else
                                {
                                    matrixNodeObj.free_node_matrix_cs(n_rows,
                                                                      n_cols,
                                                                      e_rows);

                                    // SAVE ORIGINAL n_rows, n_cols
                                    org_n_rows = n_rows;
                                    // The org_* fields keep a copy of the accepted matrix sizes,
                                    // connection settings and region percentages.
                                    org_n_cols = n_cols;
                                    org_e_rows = e_rows;
                                    org_e_cols = e_cols;
                                    org_num_matrix_nodes = num_matrix_nodes;
                                    org_num_el_nodes = num_el_nodes;
                                    org_connectivity = connectivity;
                                    org_num_connections = num_connections;

                                    org_ir1_perc = ir1_perc;
                                    org_ir2_perc = ir2_perc;
                                    org_ir3_perc = ir3_perc;
                                    org_or1_perc = or1_perc;
                                    org_or2_perc = or2_perc;
                                    org_or3_perc = or3_perc;
                                }
                            }
                            else
                            {
                                // A failed trial build is freed and reported as code 514.
                                matrixNodeObj.free_node_matrix_cs(n_rows,
                                                                  n_cols,
                                                                  e_rows);

                                error_flag = 514;
                                errorDialogWindow_summary(error_flag);

                                error_flag = 1;
                                error_found_flag = true;
                            }

                            // cleanup
                            matrixNodeObj.Dispose();

                            return;

                        }
                        else
                        {
                            error_flag = 520;
                            errorDialogWindow_summary(error_flag);

                            error_flag = 1;
                            error_found_flag = true;
                        }
                    }
                    else
                    {
                        error_flag = 510;
                        errorDialogWindow_summary(error_flag);

                        error_flag = 1;
                        error_found_flag = true;
                    }
                }
                else
                {
                    error_flag = 530;
                    errorDialogWindow_summary(error_flag);

                    error_flag = 1;
                    error_found_flag = true;

                }

            }
            else
            {
                error_flag = 500;
                errorDialogWindow_summary(error_flag);

                error_flag = 1;
                error_found_flag = true;

            }
        }

        /// <summary>
        /// Writes the current matrix sizes and number range to a binary file in the working
        /// directory, replacing any existing file. The file holds a length-prefixed header string
        /// followed by n_rows, n_cols, low_num_end, high_num_end and num_connections in that order.
        /// settings_error_flag becomes 1 only after all writes. No exception is caught here, so an
        /// open or write failure goes to the caller with the flag still 0.
        /// </summary>
        private void check_settings()
        {
            string file_path_name_mdlset = "smnd.oai";
            string file_header_mdlset = "[[[smndoai]]]";

            settings_error_flag = 0;

            using (BinaryWriter writer = new BinaryWriter(File.Open(file_path_name_mdlset, FileMode.Create)))
            {
                writer.Write(file_header_mdlset);

                writer.Write(n_rows);
                writer.Write(n_cols);
                writer.Write(low_num_end);
                writer.Write(high_num_end);
                writer.Write(num_connections);

                settings_error_flag = 1;
            }


        }

        // configure aiEngine with settings coming from get_aiEngine_settings
        private void configure_aiEngine()
        {
            // error_flag starts at 1 because get_aiEngine_settings hands its current value to cuO
            // through get_error_flag.
            error_flag = 1;

            // one function get and set (control sizes and init memory)
            get_aiEngine_settings();

            // Builds the engine matrix from the sizes that get_aiEngine_settings just computed;
            // the flag read back next is 1 on success.
            cuO.create_node_matrix_dll(n_rows, n_cols, e_rows, e_cols, num_connections, conn_depth);

            error_flag = cuO.retrieve_error_flag();

            // initialise aiEngine -->  1 = no errors
            if (error_flag == 1)
            {
                label4_2.Visibility = Visibility.Hidden;
                label4_1.Visibility = Visibility.Visible;
                label4_1.Foreground = System.Windows.Media.Brushes.LimeGreen;


                // inc_factor is total_pixels divided by the engine's output region 1 size,
                // truncated: 307,200 pixels over 1,200 gives 256.
                inc_factor = (int)((float)(total_pixels) / cuO.retrieve_output_region1_size());
                matrix_defined = cuO.retrieve_matrix_defined();

                // matrix_defined must be 1 for the engine to count as set up; otherwise its matrix
                // is freed and code 810 is reported.
                if (matrix_defined == 1)
                {
                    aiSetupFlag = true;

                    label5_2.Visibility = Visibility.Hidden;
                    label5_1.Visibility = Visibility.Visible;
                    label5_1.Foreground = System.Windows.Media.Brushes.LimeGreen;
                }
                else
                {
                    // memory error nothing to run
                    cuO.free_node_matrix_dll(n_rows, n_cols, e_rows);

                    aiSetupFlag = false;

                    error_flag = 810;
                    errorDialogWindow_summary(error_flag);

                    error_flag = 1;
                    error_found_flag = true;
                }
            }
            else
            {
                // A failed build clears aiSetupFlag and matrix_defined and reports code 114.
                aiSetupFlag = false;
                matrix_defined = 0;  // clear flag

                error_flag = 114;
                errorDialogWindow_summary(error_flag);

                error_flag = 1;
                error_found_flag = true;
            }
        }

        // this function get and set (control sizes and init memory)
        // to embed in initial mem tests

        public static void get_aiEngine_settings()
        {
            // Rows and columns are recomputed from default_num_matrix_nodes, replacing the sizes
            // check_memory chose; e.g. 10,000 gives 100 by 100.
            n_rows = (int)Math.Floor(Math.Sqrt(default_num_matrix_nodes));
            n_cols = (int)Math.Floor(Math.Sqrt(default_num_matrix_nodes));

            total_matrix_size = default_num_matrix_nodes;
            // Inner nodes exclude the one-node border: 100 by 100 gives 98 * 98 = 9,604.
            num_innermatrix_nodes = (n_rows - 2) * (n_cols - 2);
            innermatrix_array_length = num_innermatrix_nodes;
            innermatrix_array_length_aff = num_innermatrix_nodes;

            // default 
            input_region1 = 1;
            input_region2 = 1;
            output_region1 = 1;
            output_region2 = 1;


            // get default variable values from aiEngine (null pointer protection)
            cuO.get_input_region1(input_region1);
            cuO.get_input_region2(input_region2);
            cuO.get_output_region1(output_region1);
            cuO.get_output_region2(output_region2);

            // The base size is n_rows + n_cols - 2, which is 198 for a 100 by 100 matrix, raised
            // to min_input_region_size when smaller. Outputs use the same formula with their own
            // minimum.
            input_region_size = n_rows + (n_cols - 2);
            if (input_region_size < min_input_region_size) input_region_size = min_input_region_size;

            // Convert output region size
            output_region_size = n_rows + (n_cols - 2);
            if (output_region_size < min_output_region_size) output_region_size = min_output_region_size;

            // actual % 
            input_region1_size = (uint)Math.Ceiling((double)(input_region_size) / 100 * ir1_perc);
            // Each region is its percentage of the base size, rounded up. A 198-node base at 33
            // percent gives ceil(65.34) = 66. Output region 3 is fixed at one node.
            input_region2_size = (uint)Math.Ceiling((double)(input_region_size) / 100 * ir2_perc);
            input_region3_size = (uint)Math.Ceiling((double)(input_region_size) / 100 * ir3_perc);
            output_region1_size = (uint)Math.Ceiling((double)(output_region_size) / 100 * or1_perc);
            output_region2_size = (uint)Math.Ceiling((double)(output_region_size) / 100 * or2_perc);
            output_region3_size = 1;

            bmp_out_array1_length = output_region1_size;
            bmp_out_array1_length_aff = output_region1_size;

            audio_in_buffer_length = input_region2_size;

            audio_out_buffer_length = output_region2_size;

            kb_in_array_length = input_region3_size;

            kb_out_array_length = output_region3_size;

            // The region-node array covers every matrix node, border included.
            bmp_out_regionnode_array_length = (uint)(n_rows * n_cols);

            // set aiEngine settings to match the form ones
            cuO.get_bmp_array1_size(bmp_out_array1_length);
            cuO.get_bmp_array1_size_aff(bmp_out_array1_length_aff);
            cuO.get_audio_in_array_size(input_region2_size);
            cuO.get_audio_out_array_size(audio_out_buffer_length);

            cuO.get_input_region1_size(input_region1_size);
            cuO.get_input_region2_size(input_region2_size);
            cuO.get_input_region3_size(input_region3_size);
            cuO.get_output_region1_size(output_region1_size);
            cuO.get_output_region2_size(output_region2_size);
            cuO.get_output_region3_size(output_region3_size);

            cuO.get_bmp_out_regionnode_array_length(bmp_out_regionnode_array_length);

            cuO.get_ir1_perc(ir1_perc);
            cuO.get_ir2_perc(ir2_perc);
            cuO.get_ir3_perc(ir3_perc);

            cuO.get_bmp_array_size(input_region1_size);

            // These get_* calls pass the current field values into cuO, so error_flag must already
            // be set by the caller, as configure_aiEngine does.
            cuO.get_error_flag(error_flag);
            cuO.get_n_rows(n_rows);
            cuO.get_n_cols(n_cols);
            cuO.get_e_rows(e_rows);
            cuO.get_e_cols(e_cols);
            cuO.get_num_connections(num_connections);
            cuO.get_matrix_node_offset(matrix_node_offset);
            cuO.get_conn_depth(conn_depth);
            cuO.get_low(low_num_end);
            cuO.get_high(high_num_end);
            cuO.get_stop_flag(stop_flag);

        }

        // INITARRAYS
        public static int initialise_inout_arrays()
        {
            // This local error_flag hides the class field. The method returns 0 when every
            // allocation succeeded. Otherwise it returns the code of the last group that failed,
            // since a later failure overwrites an earlier code: 1 for the video input arrays, 2 to
            // 6 for the image output, node-matrix copy and region-node arrays, 7 to 10 for audio,
            // and 11 and 12 for keyboard.
            int error_flag = 0;

            //initialize arrays sizes based on node matrix sizes settings from model and engine
            bmp_out_array1_length = output_region1_size;
            bmp_out_array1_length_aff = output_region1_size;

            audio_out_buffer_length = output_region2_size;
            audio_out_buffer_final_length = output_region2_size;
            kb_in_array_length = input_region3_size;
            kb_out_array_length = output_region3_size;
            innermatrix_array_length = num_innermatrix_nodes;
            innermatrix_array_length_aff = num_innermatrix_nodes;

            // Video element nodes are input region 1's node count times e_rows times e_cols.
            total_num_el_nodes_video = input_region1_size * (uint)e_rows * (uint)e_cols;

            // re-define bmp_matrix_fraction for aiEngine optimization
            bmp_matrix_fraction = (int)Math.Floor((double)bmp_array_length / total_num_el_nodes_video);
            // round up to a multiple of 4
            remainder_fraction = (4 - bmp_matrix_fraction % 4) % 4;
            // bmp_matrix_fraction is the integer share of bmp_array_length per video element node,
            // rounded up to a multiple of 4. For example, 921,600 over 891 gives 1,034; 1,034 % 4
            // is 2, so (4 - 2) % 4 = 2 is added, giving 1,036. A value already divisible by 4 gets
            // 0 added.
            bmp_matrix_fraction = bmp_matrix_fraction + remainder_fraction;


            // The red-only, Int16 and int input arrays all have one entry per video element node.
            bmp_in_array1_red_length = (int)total_num_el_nodes_video;

            // Recomputed from the current n_rows and n_cols, which check_memory has just settled
            // when it calls this method.
            bmp_out_regionnode_array_length = (uint)(n_rows * n_cols);


            total_num_el_nodes_audio = input_region2_size * (uint)e_rows * (uint)e_cols;
            // The audio input length is region 2's node count times e_rows times e_cols, while the
            // graph buffer keeps one entry per region 2 node.
            audio_in_buffer_length = total_num_el_nodes_audio;

            audio_in_buffer_graph_length = input_region2_size;



            // initialise bmp input arrays
            bmp_in_array1 = null;
            // Each buffer is set to null before allocating, so a failed allocation leaves it null,
            // records the group code and skips zeroing. The remaining buffers are still attempted.
            if (bmp_in_array1 == null)
            {
                try
                {
                    bmp_in_array1 = new byte[bmp_array_length];
                }
                catch
                {
                    error_flag = 1;
                }

                if (bmp_in_array1 != null)
                {
                    init_bmp_in_array(bmp_in_array1);

                }
            }

            // Same length as bmp_in_array1.
            bmp_in_array1_1 = null;
            if (bmp_in_array1_1 == null)
            {
                try
                {
                    bmp_in_array1_1 = new byte[bmp_array_length];
                }
                catch
                {
                    error_flag = 1;
                }

                if (bmp_in_array1_1 != null)
                {
                    init_bmp_in_array(bmp_in_array1_1);
                }
            }
            // red only version of bmp input array
            bmp_in_array1_red = null;
            if (bmp_in_array1_red == null)
            {
                try
                {
                    bmp_in_array1_red = new byte[bmp_in_array1_red_length];
                }
                catch
                {
                    error_flag = 1;
                }

                if (bmp_in_array1_red != null)
                {
                    init_bmp_in_array(bmp_in_array1_red);

                }

            }

            bmp_in_array1_red_short = null;
            if (bmp_in_array1_red_short == null)
            {
                try
                {
                    bmp_in_array1_red_short = new Int16[bmp_in_array1_red_length];
                }
                catch
                {
                    error_flag = 1;
                }

                if (bmp_in_array1_red_short != null)
                {
                    init_bmp_in_array_Int16(bmp_in_array1_red_short);

                }

            }


            cast_in_array = null;
            if (cast_in_array == null)
            {
                try
                {
                    cast_in_array = new int[bmp_in_array1_red_length];
                }
                catch
                {
                    error_flag = 1;
                }

                if (cast_in_array != null)
                {
                    init_bmp_out_array_int(cast_in_array);

                }
            }


            bmp_out_array1 = null;
            if (bmp_out_array1 == null)
            {
                try
                {
                    bmp_out_array1 = new Int16[bmp_out_array1_length];
                }
                catch
                {
                    error_flag = 2;
                }

                if (bmp_out_array1 != null)
                {
                    init_bmp_in_array_Int16(bmp_out_array1);
                }
            }


            bmp_out_array1_aff = null;
            if (bmp_out_array1_aff == null)
            {
                try
                {
                    bmp_out_array1_aff = new Int16[bmp_out_array1_length_aff];
                }
                catch
                {
                    error_flag = 2;
                }

                if (bmp_out_array1_aff != null)
                {
                    init_bmp_in_array_Int16(bmp_out_array1_aff);
                }
            }


            bmp_out_array1_1 = null;
            if (bmp_out_array1_1 == null)
            {
                try
                {
                    bmp_out_array1_1 = new Int16[bmp_out_array1_length];
                }
                catch
                {
                    error_flag = 3;
                }

                if (bmp_out_array1_1 != null)
                {
                    init_bmp_out_array_short(bmp_out_array1_1);
                }
            }



            bmp_out_array1_2 = null;
            if (bmp_out_array1_2 == null)
            {
                try
                {
                    bmp_out_array1_2 = new Int16[bmp_out_array1_length];
                }
                catch
                {
                    error_flag = 6;
                }
                if (bmp_out_array1_2 != null)
                {
                    init_bmp_out_array_short(bmp_out_array1_2);
                }
            }

            bmp_nodematrix_copy = null;
            if (bmp_nodematrix_copy == null)
            {
                try
                {
                    // The node-matrix copies hold one entry per inner node, border excluded.
                    bmp_nodematrix_copy = new uint[innermatrix_array_length];
                }
                catch
                {
                    error_flag = 4;
                }

                if (bmp_nodematrix_copy != null)
                {
                    init_bmp_out_array_UInt32(bmp_nodematrix_copy);
                }

            }



            // af for alpha filtering
            bmp_nodematrix_copy_aff = null;
            if (bmp_nodematrix_copy_aff == null)
            {
                try
                {
                    bmp_nodematrix_copy_aff = new uint[innermatrix_array_length_aff];
                }
                catch
                {
                    error_flag = 4;
                }

                if (bmp_nodematrix_copy_aff != null)
                {
                    init_bmp_out_array_UInt32(bmp_nodematrix_copy_aff);
                }

            }


            // type from nodematrix_mono array (color 0, gray 1, alpha 2)
            bmp_nodematrix_copy_type = null;
            if (bmp_nodematrix_copy_type == null)
            {
                try
                {
                    bmp_nodematrix_copy_type = new short[innermatrix_array_length];
                }
                catch
                {
                    error_flag = 4;
                }

                if (bmp_nodematrix_copy_type != null)
                {
                    init_bmp_out_array_short(bmp_nodematrix_copy_type);

                }

            }


            bmp_nodematrix_copy_red = null;
            if (bmp_nodematrix_copy_red == null)
            {
                try
                {
                    // Sized by picturebox_size, not by the matrix sizes.
                    bmp_nodematrix_copy_red = new uint[picturebox_size];
                }
                catch
                {
                    error_flag = 5;
                }

                if (bmp_nodematrix_copy_red != null)
                {
                    init_bmp_out_array_UInt32(bmp_nodematrix_copy_red);
                }

            }


            // bmp_regionnode_array
            bmp_out_regionnode_array = null;
            if (bmp_out_regionnode_array == null)
            {
                try
                {
                    bmp_out_regionnode_array = new Int16[bmp_out_regionnode_array_length];
                }
                catch
                {
                    error_flag = 6;
                }

                if (bmp_out_regionnode_array != null)
                {
                    init_bmp_out_array_short(bmp_out_regionnode_array);
                }

            }


            // initialise audio arrays
            audio_in_buffer = null;
            if (audio_in_buffer == null)
            {
                try
                {
                    // Audio input uses the element-expanded length computed above; the audio
                    // output buffers use output region 2's node count.
                    audio_in_buffer = new byte[audio_in_buffer_length];
                }
                catch
                {
                    error_flag = 7;
                }

                if (audio_in_buffer != null)
                {
                    init_audio_byte_array(audio_in_buffer);
                }


            }

            audio_in_buffer_tmp = null;
            if (audio_in_buffer_tmp == null)
            {
                try
                {
                    audio_in_buffer_tmp = new byte[audio_in_buffer_length];
                }
                catch
                {
                    error_flag = 7;
                }

                if (audio_in_buffer_tmp != null)
                {
                    init_audio_byte_array(audio_in_buffer_tmp);
                }

            }
            audio_in_buffer_graph = null;
            if (audio_in_buffer_graph == null)
            {
                try
                {
                    audio_in_buffer_graph = new byte[audio_in_buffer_graph_length];
                }
                catch
                {
                    error_flag = 7;
                }

                if (audio_in_buffer_graph != null)
                {
                    init_audio_byte_array(audio_in_buffer_graph);
                }

            }

            audio_out_buffer = null;
            if (audio_out_buffer == null)
            {
                try
                {
                    audio_out_buffer = new Int16[audio_out_buffer_length];
                }
                catch
                {
                    error_flag = 8;
                }

                if (audio_out_buffer != null)
                {
                    init_audio_short_array(audio_out_buffer);
                }

            }

            audio_out_buffer_byte = null;

            if (audio_out_buffer_byte == null)
            {
                try
                {
                    audio_out_buffer_byte = new byte[audio_out_buffer_length];
                }
                catch
                {
                    error_flag = 8;
                }

                if (audio_out_buffer_byte != null)
                {
                    init_audio_byte_array(audio_out_buffer_byte);
                }
            }

            audio_out_buffer_byte_webc = null;

            if (audio_out_buffer_byte_webc == null)
            {
                try
                {
                    audio_out_buffer_byte_webc = new byte[audio_out_buffer_length];
                }
                catch
                {
                    error_flag = 8;
                }

                if (audio_out_buffer_byte_webc != null)
                {
                    init_audio_byte_array(audio_out_buffer_byte_webc);
                }
            }

            audio_out_buffer_final = null;
            if (audio_out_buffer_final == null)
            {
                try
                {
                    // Uses its own length field, set equal to output region 2's size at the top of
                    // this method.
                    audio_out_buffer_final = new Int16[audio_out_buffer_final_length];
                }
                catch
                {
                    error_flag = 9;
                }

                if (audio_out_buffer_final != null)
                {
                    init_audio_short_array(audio_out_buffer_final);
                }
            }

            tmp_audio_out_buffer = null;
            if (tmp_audio_out_buffer == null)
            {
                try
                {
                    tmp_audio_out_buffer = new Int16[audio_out_buffer_length];
                }
                catch
                {
                    error_flag = 10;
                }

                if (tmp_audio_out_buffer != null)
                {
                    init_audio_short_array(tmp_audio_out_buffer);
                }
            }



            // initialise keyboard arrays
            kb_in_array = null;
            if (kb_in_array == null)
            {
                try
                {
                    // The keyboard arrays go through no zeroing helper; a new char array already
                    // starts filled with '\0'.
                    kb_in_array = new char[kb_in_array_length];
                }
                catch
                {
                    error_flag = 11;
                }

            }

            kb_out_array = null;
            if (kb_out_array == null)
            {
                try
                {
                    kb_out_array = new char[kb_out_array_length];
                }
                catch
                {
                    error_flag = 12;
                }

            }

            return error_flag;

        }

        // INIT BMP IN ARR
        public static void init_bmp_in_array(byte[] bmp_in_array)
        {
            // Sets every element to zero and skips a null array; the other zeroing helpers below
            // follow the same rule for their element types.
            if (bmp_in_array != null)
            {
                for (int ii = 0; ii < bmp_in_array.Length; ii++)
                {
                    bmp_in_array[ii] = 0;
                }
            }

        }


        /// <summary>
        /// Used for the red-only Int16 input and for bmp_out_array1 and its _aff copy.
        /// </summary>
        public static void init_bmp_in_array_Int16(short[] bmp_in_array)
        {
            if (bmp_in_array != null)
            {
                for (int ii = 0; ii < bmp_in_array.Length; ii++)
                {
                    bmp_in_array[ii] = 0;
                }
            }

        }

        /// <summary>
        /// Used for the other Int16 output arrays, the node type array and the region-node array.
        /// </summary>
        public static void init_bmp_out_array_short(short[] bmp_out_array)
        {
            if (bmp_out_array != null)
            {
                for (int ii = 0; ii < bmp_out_array.Length; ii++)
                {
                    bmp_out_array[ii] = 0;
                }
            }

        }

        /// <summary>
        /// Used for the three uint node-matrix copies.
        /// </summary>
        public static void init_bmp_out_array_UInt32(uint[] bmp_out_array)
        {
            if (bmp_out_array != null)
            {
                for (int ii = 0; ii < bmp_out_array.Length; ii++)
                {
                    bmp_out_array[ii] = 0;
                }
            }

        }

        /// <summary>
        /// Used for cast_in_array.
        /// </summary>
        public static void init_bmp_out_array_int(int[] bmp_out_array)
        {
            if (bmp_out_array != null)
            {
                for (int ii = 0; ii < bmp_out_array.Length; ii++)
                {
                    bmp_out_array[ii] = 0;
                }
            }

        }



        /// <summary>
        /// Byte version with the same zeroing rule.
        /// </summary>
        public static void init_bmp_byte_array(byte[] bmp_byte_array)
        {
            if (bmp_byte_array != null)
            {
                for (int ii = 0; ii < bmp_byte_array.Length; ii++)
                {
                    bmp_byte_array[ii] = 0;
                }
            }

        }

        /// <summary>
        /// Used for the audio input, temporary, graph and both byte output buffers.
        /// </summary>
        public static void init_audio_byte_array(byte[] audio_byte_array)
        {
            if (audio_byte_array != null)
            {
                for (uint ii = 0; ii < audio_byte_array.Length; ii++)
                {
                    audio_byte_array[ii] = 0;
                }
            }

        }

        /// <summary>
        /// Used for the Int16 audio output, final and temporary buffers.
        /// </summary>
        public static void init_audio_short_array(Int16[] audio_short_array)
        {
            if (audio_short_array != null)
            {
                for (uint ii = 0; ii < audio_short_array.Length; ii++)
                {
                    audio_short_array[ii] = 0;
                }
            }

        }


        // ------------ MOUSE -----------//

        // InitButton:  MouseEnter, MouseLeave, MouseDown
        private void initButton_MouseEnter(object sender, EventArgs e)
        {
            // Set the cursor as a hand before clicking
            initButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        /// <summary>
        /// Restores the arrow so the hand cursor set on entry does not stay after the pointer
        /// leaves.
        /// </summary>
        private void initButton_MouseLeave(object sender, EventArgs e)
        {
            // Set the cursor as default arrow
            initButton.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Applies the hand cursor again on press, the same state MouseEnter sets.
        /// </summary>
        private void initButton_MouseDown(object sender, EventArgs e)
        {
            // Set the cursor as a hand before clicking
            initButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

    }
}
