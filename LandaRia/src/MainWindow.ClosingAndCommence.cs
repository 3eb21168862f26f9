using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media;       // for the top-level base class 'System.Windows.Media.Visual'


using System.Timers;
using System.Windows;
using System.Drawing;
using System.Windows.Input;  // required for mouse click events <-- don't use: System.Windows.Forms


using Keys = System.Windows.Forms.Keys;   // for named, easy accessed keyboard keys
using System.Windows.Forms.Integration;   // for winForms/wpf integration
using System.Windows.Forms;               // for HotKeys class usage


namespace LandaRia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    /// 
    public partial class MainWindow : Window
    {
        private void _MenuExit_Click(object sender, RoutedEventArgs e)
        {
            App.Current.MainWindow.Close();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // note the position of the mainWindow to reposition it at next start up
            mainWin_top = this.Top;
            mainWin_left = this.Left;
            using (var writer = new BinaryWriter(File.Open(file_path_mainWin_position, FileMode.Create)))
            {
                writer.Write(file_header_mainWin_position);
                writer.Write(mainWin_top);
                writer.Write(mainWin_left);
            }

            if (!aiRunningFlag)
            {
                // not running an ai run and not commencing, so safe to close out not to restart, however we do need to be wary of the further ramnifications of the AI run not being running
                // also, matrix defined is checked too
                if (matrix_defined == 1)
                {
                    cuO.free_node_matrix_dll(n_rows, n_cols, e_rows);
                }
                if (nsh != null)
                {
                    run_ShapeW_flag = nsh.retrieve_run_ShapeW_flag();
                    if (run_ShapeW_flag == 1)
                    {
                        // stop and terminate the 'keyboardgame' thread only
                        nsh.ShapeW_stop_OW(); // just stop the thread in an orderly fashion, don't need to set run_ShapeW_flag to 0
                    }
                }
                if (listen_flag)
                {
                    listen_flag_prev = false;
                    ik_audio_stop = false;
                }
                // close the recording (input/keyboard_game) stuff
                ikAudioInterrecplay.stop_flag = true;
                rec_flag = 0;
                ikAudioRecplay.startRec();  // called directly requires integer, in the class it must use a bool
                Pause(150);
                // close the open video source (input) actively
                WebCamCap.CloseVideoSource();
                Pause(200);
                // the settings and graph windows are spawned as sub windows (or children) with respect to this one, so if the parent is closing or is closed, they too must be closed...


                if (seW != null)
                {
                    seW.Close();
                }
                if (grW != null)
                {
                    grW.Close();
                }
                cuO.Dispose();
                nsh?.Dispose();

                // exit the program
                App.Current.Shutdown();
                return;
            }
            else if (aiRunningFlag)
            {
                choiceDialogWindow cDW = new choiceDialogWindow();
                cDW.msgLabel.Content = "AI Engine still running!\n\nCANCEL to return to program\nOK to exit program";
                cDW.Visibility = System.Windows.Visibility.Visible;
                cDW.label1.Foreground = System.Windows.Media.Brushes.OrangeRed;
                cDW.ShowDialog();

                // retrieve the ok_flag perhaps from choiceDialogWindow.ok_flag, so this will be visible here
                if (choiceDialogWindow.ok_flag == 0)
                {
                    // terminal code path requested
                    // close down input/output audio/video
                    audio_on_flag = 0;

                    // stop input and output audio operations
                    ikAudioInterrecplay.stop_flag = true;
                    rec_flag = 0;
                    ikAudioRecplay.startRec(); // effector recording mode
                    Pause(150);
                    // stop input video
                    WebCamCap.CloseVideoSource();
                    Pause(200);
                    // if it was wish to see/listen to ShapeWorld, then stop listening...
                    if (audioOpsChBx.IsChecked == true)
                    {
                        listen_flag = false;
                        listen_flag_prev = false;
                    }

                    // invoke the STOP button on the main window to stop the AI background thread - for this to work, need to do something with running_ai_flag so the loop continually exits to allow terminal code to execute else must press twice
                    stop_flag_triggered = true;
                    stopButton_flag = 1;
                    exit_flag = 1;
                    stop_flag = 1; // this should also halt any audio ops as well!
                    cuO.get_stop_flag(stop_flag);
                    cuO.get_exit_flag(exit_flag);  // import to turn off automation and recycling of kernel operation
                    graphwin_on = false; // to work with graph windows
                    do { DoEvents(); System.Threading.Thread.Sleep(10); } while (aiRunningFlag == true);

                    // some stuff that needs to be done in exit-time like free the node matrix and close any open windows
                    if (matrix_defined == 1 && !aiRunningFlag)
                    {
                        cuO.free_node_matrix_dll(n_rows, n_cols, e_rows);
                    }
                    if (nsh != null)
                    {
                        run_ShapeW_flag = nsh.retrieve_run_ShapeW_flag();
                        if (run_ShapeW_flag == 1)
                        {
                            // stop and terminate the 'keyboardgame' thread only
                            nsh.ShapeW_stop_OW(); // just stop the thread in an orderly fashion, don't need to set run_ShapeW_flag to 0
                        }
                    }
                    if (aiSetupFlag && matrix_defined != 1)
                    {
                        cuO.free_node_matrix_dll(n_rows, n_cols, e_rows);
                    }
                    if (seW != null)
                    {
                        seW.Close();
                    }
                    if (grW != null)
                    {
                        grW.Close();
                    }
                    cuO.Dispose();
                    nsh?.Dispose();

                    // close the main appication down
                    App.Current.Shutdown();
                    return;
                }
                else
                {
                    e.Cancel = true;  // cancel the closing operation, and return to the app
                }
            }

            base.OnClosing(e);

        }

        private void commenceOpsButton_MouseEnter(object sender, EventArgs e)
        {
            commenceOpsButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void commenceOpsButton_MouseLeave(object sender, EventArgs e)
        {

            commenceOpsButton.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void commenceOpsButton_MouseDown(object sender, EventArgs e)
        {

            commenceOpsButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void commenceOpsButton_Click(object sender, RoutedEventArgs e)
        {
            commenceOpsButton.Visibility = System.Windows.Visibility.Hidden;
            commenceOpsBtn_clicked_flag = true;

            label1.Visibility = System.Windows.Visibility.Hidden;
            label2.Visibility = System.Windows.Visibility.Hidden;
            label2_CUDA.Visibility = System.Windows.Visibility.Hidden;
            label2_1.Visibility = System.Windows.Visibility.Hidden;
            label2_2.Visibility = System.Windows.Visibility.Hidden;
            label22.Visibility = System.Windows.Visibility.Hidden;
            label22_1.Visibility = System.Windows.Visibility.Hidden;
            label22_2.Visibility = System.Windows.Visibility.Hidden;
            label3.Visibility = System.Windows.Visibility.Hidden;
            label3_1.Visibility = System.Windows.Visibility.Hidden;
            label3_2.Visibility = System.Windows.Visibility.Hidden;
            label3_3.Visibility = System.Windows.Visibility.Hidden;
            label4.Visibility = System.Windows.Visibility.Hidden;
            label4_1.Visibility = System.Windows.Visibility.Hidden;
            label4_2.Visibility = System.Windows.Visibility.Hidden;
            label5.Visibility = System.Windows.Visibility.Hidden;
            label5_1.Visibility = System.Windows.Visibility.Hidden;
            label5_2.Visibility = System.Windows.Visibility.Hidden;
            label6.Visibility = System.Windows.Visibility.Hidden;

            // clear the strings of the active settings
            label7.Visibility = System.Windows.Visibility.Hidden;
            label7.Content = "";
            label8.Visibility = System.Windows.Visibility.Hidden;
            label8.Content = "";

            // turn state of these controls BACK ON
            startButton.IsEnabled = true;
            resetButton.IsEnabled = true;
            loadButton.IsEnabled = true;
            saveButton.IsEnabled = false; // this is the only one to revert to off this time round
            settingsButton.IsEnabled = true;
            graphBtn.IsEnabled = true;

            // set state of the system audio control button, just for ShapeWorld right now only
            speakLbl.Visibility = System.Windows.Visibility.Visible;
            speakLbl.IsEnabled = false;
            speakLbl.Content = "O"; // speaker gets the red-cross line...


            // shapeworld audio on
            listenBtn.Visibility = System.Windows.Visibility.Visible;
            listenBtn.IsEnabled = false;
            listenBtn.Content = "ShapeWorld audio ON";

            graphBtn.Visibility = System.Windows.Visibility.Visible;

            // set up the # of nodes calculation
            matrixDefLabel.Visibility = System.Windows.Visibility.Visible;
            totalNodesLabel.Visibility = System.Windows.Visibility.Visible;
            totalNodesNoLabel.Visibility = System.Windows.Visibility.Visible;
            processed_nodes = (uint)(num_matrix_nodes * num_el_nodes);
            totalNodesNoLabel.Content = processed_nodes.ToString("#,##0");

            // set up label as a namespacing label
            label9.Visibility = System.Windows.Visibility.Visible;
            label9_1.Visibility = System.Windows.Visibility.Visible;

            label9_1.Content = n_rows * n_cols + "-" + e_rows * e_cols + "-" + num_connections + "-" + conn_depth + "-" + matrix_node_offset + "-" + repeat_factor + "-" + repeat_factor_input + "-" + repeat_factor_output + "-" + high_num_end;

            // display control fragments for operating the update windows
            AIEngDisplayLbl.Visibility = System.Windows.Visibility.Visible;
            AIEngDisplayradioBtn1.Visibility = System.Windows.Visibility.Visible;
            AIEngDisplayradioBtn2.Visibility = System.Windows.Visibility.Visible;
            AIEngDisplayradioBtn3.Visibility = System.Windows.Visibility.Visible;
            AIEngDisplayradioBtn7.Visibility = System.Windows.Visibility.Visible;
            colourSpectrumLbl.Visibility = System.Windows.Visibility.Visible;
            colourSequTxtLbl.Visibility = System.Windows.Visibility.Visible;
            webcamLabel.Visibility = System.Windows.Visibility.Visible;
            audioLabel.Visibility = System.Windows.Visibility.Visible;
            radioButton1.Visibility = System.Windows.Visibility.Visible;
            radioButton2.Visibility = System.Windows.Visibility.Visible;
            shapesLabel.Visibility = System.Windows.Visibility.Visible;
            runShapeWorldBtn.Visibility = System.Windows.Visibility.Visible;
            resetShapeWorldBtn.Visibility = System.Windows.Visibility.Visible;

            hotkeyLBl.Visibility = System.Windows.Visibility.Visible;
            keyBLabel.Visibility = System.Windows.Visibility.Visible;
            videoOpsChBx.Visibility = System.Windows.Visibility.Visible;
            videoOpsChBx.IsEnabled = false;  // not to be enabled for informational purposes only
            audioOpsChBx.Visibility = System.Windows.Visibility.Visible;
            audioOpsChBx.IsEnabled = false;  // not for public consupmption - informational purposes only
            keyBOnChBx.Visibility = System.Windows.Visibility.Visible;
            keyBOnChBx.IsEnabled = true;
            keypress1TxtBl.Visibility = System.Windows.Visibility.Hidden;
            keypress2TxtBl.Visibility = System.Windows.Visibility.Hidden;
            keypress3TxtBl.Visibility = System.Windows.Visibility.Hidden;
            keypress4TxtBl.Visibility = System.Windows.Visibility.Hidden;

            selectOnceChBx.Visibility = System.Windows.Visibility.Visible;
            selectReSizeChBx.Visibility = System.Windows.Visibility.Visible;

            radioButton1.IsEnabled = true;
            radioButton2.IsEnabled = true;
            radioButton2.IsChecked = true;

            // image display win32 windows forms component
            wFpictureBox1.Visibility = System.Windows.Visibility.Visible;
            pictureBox1.Image = null;  // reset the display fragment
            pictureBox1.Image = LandaRia.Properties.Resources.AlmenoFractal;

            tooltipsBtn.Visibility = System.Windows.Visibility.Visible;
        }

        private void startButton_MouseEnter(object sender, EventArgs e)
        {
            startButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void startButton_MouseLeave(object sender, EventArgs e)
        {

            startButton.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void startButton_MouseDown(object sender, EventArgs e)
        {

            startButton.Cursor = System.Windows.Input.Cursors.Hand;
        }
    } // end class MainWindow
} // end namespace LandaRia
