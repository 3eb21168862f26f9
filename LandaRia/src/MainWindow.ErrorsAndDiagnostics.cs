/*
 * Shows a numbered AI Engine error to the user, marks the matching status labels on the main
 * window, and then asks whether to exit or reset. The exit path saves the window position, stops
 * capture and audio, frees CUDA memory through cuO, closes the child windows and shuts the
 * application down. The reset path clears state and replays a click on initButton. Also included
 * are three diagnostics: a table of C# type sizes and ranges written to a text file, a button that
 * toggles testgen_flag, and a memory-sampling loop that keeps running while that flag stays true.
 */
using System;
using System.IO;
using System.Diagnostics;

using System.Windows;
using System.Windows.Threading;
using System.Windows.Forms.Integration;
using System.Windows.Media;

using System.Runtime;                                    // For testing purposes.

namespace LandaRia
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// AI Engine error message method
        /// </summary>
        /// <param name="error_flag">Error code</param>
        public void errorDialogWindow_summary(int error_flag)
        {
            // A fresh dialog is built on each call. The if/else chain below fills its text by
            // exact equality on error_flag, so each code matches at most one branch. Several codes
            // share the same wording, for example 100 and 101, or 120 and 121.
            errorDialogWindow errorDW = new errorDialogWindow();
            if (error_flag == 100)
            {
                errorDW.msgLabel.Text =
                        "Error 100:\r\n" +
                        "Could not create\r\n" +
                        "node matrix.\r\n" +
                        "Try Reset or Settings.";
            }
            else if (error_flag == 101)
            {
                errorDW.msgLabel.Text =
                        "Error 101:\r\n" +
                        "Could not create\r\n" +
                        "node matrix.\r\n" +
                        "Try Reset or Settings.";
            }
            else if (error_flag == 114)
            {
                errorDW.msgLabel.Text =
                        "Error 114:\r\n" +
                        "Could not create\r\n" +
                        "node matrix.";
                // Code 114 also changes the main window itself. It hides label4_1 and shows
                // label4_2 in OrangeRed, and these changes stay in place after the dialog closes.
                label4_1.Visibility = Visibility.Hidden;
                label4_2.Visibility = Visibility.Visible;
                label4_2.Foreground = Brushes.OrangeRed;
            }
            else if (error_flag == 115)
            {
                errorDW.msgLabel.Text =
                        "Error 115:\r\n" +
                        "Could not create\r\n" +
                        "int array.";
            }
            else if (error_flag == 116)
            {
                errorDW.msgLabel.Text =
                        "Error 116:\r\n" +
                        "Could not create\r\n" +
                        "node array.";
            }
            else if (error_flag == 117)
            {
                errorDW.msgLabel.Text =
                        "Error 117:\r\n" +
                        "Could not create\r\n" +
                        "short array.";
            }
            else if (error_flag == 118)
            {
                errorDW.msgLabel.Text =
                        "Error 118:\r\n" +
                        "Could not create\r\n" +
                        "bmp array.";
            }
            else if (error_flag == 119)
            {
                errorDW.msgLabel.Text =
                        "Error 119:\r\n" +
                        "Could not create\r\n" +
                        "address array.";
            }
            else if (error_flag == 120)
            {
                errorDW.msgLabel.Text =
                        "Error 120:\r\n" +
                        "Could not allocate\r\n" +
                        "CUDA memory.";
            }
            else if (error_flag == 121)
            {
                errorDW.msgLabel.Text =
                        "Error 121:\r\n" +
                        "Could not allocate\r\n" +
                        "CUDA memory.";
            }
            else if (error_flag == 220)
            {
                errorDW.msgLabel.Text =
                        "Error 220:\r\n" +
                        "Could not select\r\n" +
                        "CUDA device.";
            }
            else if (error_flag == 221)
            {
                errorDW.msgLabel.Text =
                        "Error 221:\r\n" +
                        "Could not set CUDA\r\n" +
                        "device.";
            }
            else if (error_flag == 222)
            {
                errorDW.msgLabel.Text =
                        "Error 222:\r\n" +
                        "Could not free\r\n" +
                        "CUDA memory.";
            }
            else if (error_flag == 250)
            {
                errorDW.msgLabel.Text =
                        "Error 250:\r\n" +
                        "Could not create\r\n" +
                        "CUDA device list.";
            }
            else if (error_flag == 300)
            {
                errorDW.msgLabel.Text =
                        "Error 300:\r\n" +
                        "dpgp.dll not found.";
                // Codes 300, 310, 340 and 350 swap label2_1 for label2_2 but keep its colour.
                // Codes 320 and 330 leave the labels as they are.
                label2_1.Visibility = Visibility.Hidden;
                label2_2.Visibility = Visibility.Visible;
            }
            else if (error_flag == 310)
            {
                errorDW.msgLabel.Text =
                        "Error 310:\r\n" +
                        "No CUDA found.";
                label2_1.Visibility = Visibility.Hidden;
                label2_2.Visibility = Visibility.Visible;
            }
            else if (error_flag == 320)
            {
                errorDW.msgLabel.Text =
                        "Error 320:\r\n" +
                        "Could not select\r\n" +
                        "CUDA device.";
            }
            else if (error_flag == 330)
            {
                errorDW.msgLabel.Text =
                        "Error 330:\r\n" +
                        "Could not set\r\n" +
                        "CUDA device.";
            }
            else if (error_flag == 340)
            {
                errorDW.msgLabel.Text =
                        "Error 340:\r\n" +
                        "No CUDA devices\r\n" +
                        "identified.";
                label2_1.Visibility = Visibility.Hidden;
                label2_2.Visibility = Visibility.Visible;
            }
            else if (error_flag == 350)
            {
                errorDW.msgLabel.Text =
                        "Error 350:\r\n" +
                        "Could not create\r\n" +
                        "CUDA device list.";
                label2_1.Visibility = Visibility.Hidden;
                label2_2.Visibility = Visibility.Visible;
            }
            else if (error_flag == 400)
            {
                errorDW.msgLabel.Text =
                        "Error 400:\r\n" +
                        "Insufficient CUDA memory.";
            }
            else if (error_flag == 500)
            {
                errorDW.msgLabel.Text =
                        "Error 500:\r\n" +
                        "nwpd.dll or welnelor.dll\r\n" +
                        "not found.";
                // Codes 500, 510, 514, 520 and 530 each hide label3_1 and show label3_2.
                label3_1.Visibility = Visibility.Hidden;
                label3_2.Visibility = Visibility.Visible;
            }
            else if (error_flag == 510)
            {
                errorDW.msgLabel.Text =
                        "Error 510:\r\n" +
                        "Could not test memory.";
                label3_1.Visibility = Visibility.Hidden;
                label3_2.Visibility = Visibility.Visible;
            }
            else if (error_flag == 514)
            {
                errorDW.msgLabel.Text =
                        "Error 514:\r\n" +
                        "Could not create\r\n" +
                        "node matrix.";
                label3_1.Visibility = Visibility.Hidden;
                label3_2.Visibility = Visibility.Visible;
            }
            else if (error_flag == 520)
            {
                errorDW.msgLabel.Text =
                        "Error 520:\r\n" +
                        "No node matrix.";
                label3_1.Visibility = Visibility.Hidden;
                label3_2.Visibility = Visibility.Visible;
            }
            else if (error_flag == 530)
            {
                errorDW.msgLabel.Text =
                        "Error 530:\r\n" +
                        "No test module.";
                label3_1.Visibility = Visibility.Hidden;
                label3_2.Visibility = Visibility.Visible;
            }
            else if (error_flag == 710)
            {
                errorDW.msgLabel.Text =
                        "Error 710:\r\n" +
                        "Could not read AI Engine.";
            }
            else if (error_flag == 720)
            {
                errorDW.msgLabel.Text =
                        "Error 720:\r\n" +
                        "Could not read AI Engine.";
            }
            else if (error_flag == 730)
            {
                errorDW.msgLabel.Text =
                        "Error 730:\r\n" +
                        "Could not write AI Engine.";
            }
            else if (error_flag == 810)
            {
                errorDW.msgLabel.Text =
                        "Error 810:\r\n" +
                        "No AI Engine\r\n" +
                        "matrix defined.";
                // Codes 810, 811, 1008 to 1013 and 10009 all switch the label5 pair the same way,
                // with label5_2 turned OrangeRed.
                label5_1.Visibility = Visibility.Hidden;
                label5_2.Visibility = Visibility.Visible;
                label5_2.Foreground = Brushes.OrangeRed;
            }
            else if (error_flag == 811)
            {
                errorDW.msgLabel.Text =
                        "Error 811:\r\n" +
                        "No AI Engine\r\n" +
                        "matrix defined.";
                label5_1.Visibility = Visibility.Hidden;
                label5_2.Visibility = Visibility.Visible;
                label5_2.Foreground = Brushes.OrangeRed;
            }
            else if (error_flag == 1008)
            {
                errorDW.msgLabel.Text =
                        "Error 1008:\r\n" +
                        "No node matrix.";
                label5_1.Visibility = Visibility.Hidden;
                label5_2.Visibility = Visibility.Visible;
                label5_2.Foreground = Brushes.OrangeRed;
            }
            else if (error_flag == 1009)
            {
                errorDW.msgLabel.Text =
                        "Error 1009:\r\n" +
                        "No address array.";
                label5_1.Visibility = Visibility.Hidden;
                label5_2.Visibility = Visibility.Visible;
                label5_2.Foreground = Brushes.OrangeRed;
            }
            else if (error_flag == 1010)
            {
                errorDW.msgLabel.Text =
                        "Error 1010:\r\n" +
                        "No input matrices array.";
                label5_1.Visibility = Visibility.Hidden;
                label5_2.Visibility = Visibility.Visible;
                label5_2.Foreground = Brushes.OrangeRed;
            }
            else if (error_flag == 1011)
            {
                errorDW.msgLabel.Text =
                        "Error 1011:\r\n" +
                        "No address array.";
                label5_1.Visibility = Visibility.Hidden;
                label5_2.Visibility = Visibility.Visible;
                label5_2.Foreground = Brushes.OrangeRed;
            }
            else if (error_flag == 1012)
            {
                errorDW.msgLabel.Text =
                        "Error 1012:\r\n" +
                        "No output matrices array.";
                label5_1.Visibility = Visibility.Hidden;
                label5_2.Visibility = Visibility.Visible;
                label5_2.Foreground = Brushes.OrangeRed;
            }
            else if (error_flag == 1013)
            {
                errorDW.msgLabel.Text =
                        "Error 1013:\r\n" +
                        "No video data array.";
                label5_1.Visibility = Visibility.Hidden;
                label5_2.Visibility = Visibility.Visible;
                label5_2.Foreground = Brushes.OrangeRed;
            }
            else if (error_flag == 10009)
            {
                errorDW.msgLabel.Text =
                        "Error 10009:\r\n" +
                        "No matrix defined.";
                label5_1.Visibility = Visibility.Hidden;
                label5_2.Visibility = Visibility.Visible;
                label5_2.Foreground = Brushes.OrangeRed;
            }
            else
            {
                // Any code not listed ends up here, and its number is placed in the text. For
                // example, error_flag 999 produces "Error 999:" followed by the generic memory
                // advice, and no labels change.
                errorDW.msgLabel.Text =
                        "Error " + error_flag + ":\r\n" +
                        "AI Engine has failed.\r\n" +
                        "Possible memory problem.\r\n" +
                        "Reduce AI Engine settings.";
            }

            // ShowDialog blocks until the user closes the message, so the flag update and the
            // choice dialog below only happen after that. The two dialogs therefore appear one
            // after the other.
            errorDW.ShowDialog();
            // The window-level flag is set to 1 on every call, whatever the code was.
            aieng_cycle_error_flag = 1;
            error_flag = 1;

            // A second modal dialog offers exit or reset. Its answer is read afterwards from the
            // static choiceDialogInitWindow.ok_flag, not from this instance.
            choiceDialogInitWindow ok_reset_choiceDW = new choiceDialogInitWindow();
            ok_reset_choiceDW.msgLabel.Content =
                "A serious error has occurred:" +
                "\n\n" +
                "Exit to close program" +
                "\n" +
                "Reset all to start again";
            ok_reset_choiceDW.Visibility = Visibility.Visible;
            ok_reset_choiceDW.label1.Foreground = Brushes.OrangeRed;
            ok_reset_choiceDW.ShowDialog();

            // An ok_flag of 0 takes the exit path and 1 takes the reset path. Any other value does
            // neither, and the method simply returns with the program still running.
            if (choiceDialogInitWindow.ok_flag == 0)
            {
                // Exit and close program.

                mainWin_top = Top;
                // The position file is overwritten (FileMode.Create) in the order header, top,
                // left. Whatever reads it back has to use the same order and types.
                mainWin_left = Left;
                using (BinaryWriter writer = new BinaryWriter(
                                File.Open(file_path_mainWin_position, FileMode.Create)))
                {
                    writer.Write(file_header_mainWin_position);
                    writer.Write(mainWin_top);
                    writer.Write(mainWin_left);
                }

                // The webcam source is stopped only if webcam_started_flag shows it was started.
                if (webcam_started_flag)
                {
                    WebCamCapture.videoSource.Stop();
                }

                // The node matrix is freed using the current n_rows, n_cols and e_rows, and only
                // then is cuO disposed. cuO must not be used after this point.
                cuO.free_node_matrix_dll(n_rows, n_cols, e_rows);
                cuO.Dispose();

                // nsh may be null, so it is checked first. ShapeW_stop_OW is called only when
                // retrieve_run_ShapeW_flag returns exactly 1.
                if (nsh != null)
                {
                    run_ShapeW_flag = nsh.retrieve_run_ShapeW_flag();
                    if (run_ShapeW_flag == 1)
                    {
                        nsh.ShapeW_stop_OW();
                    }
                }

                // When listening is active, listen_flag_prev and ik_audio_stop are both set to
                // false.
                if (listen_flag)
                {
                    listen_flag_prev = false;
                    ik_audio_stop = false;
                }

                if (videoOnFlag)
                {
                    // WebCamCap is stopped only if videoOnFlag is set. This is separate from the
                    // WebCamCapture source handled above.
                    WebCamCap.Stop();
                }

                // The audio sequence runs in this order: recplay_exit, rec_flag reset to 0,
                // startRec, and then Pause(50) before the child windows are closed.
                ikAudioInterrecplay.recplay_exit();
                rec_flag = 0;
                ikAudioRecplay.startRec();
                Pause(50);

                //********************
                //* Now close-up OCS *
                //********************
                
                if (seW != null)
                {
                    // seW and grW are closed only if they exist, so windows that were never opened
                    // are skipped.
                    seW.Close();
                }

                if (grW != null)
                {
                    grW.Close();
                }

                // This ends the WPF application. The reset check below is a separate if, not an
                // else.
                System.Windows.Application.Current.Shutdown();
            }

            // Reset clears all state and then raises Click on initButton. Raising the event runs
            // initButton's click handler just as a user press would.
            if (choiceDialogInitWindow.ok_flag == 1)
            {
                // Reset AI Engine to start again.

                clear_all();

                // Open a node matrix in CUDA memory.
                // Try default Settings first.
                initButton.RaiseEvent(
                    new RoutedEventArgs(System.Windows.Controls.Button.ClickEvent));
            }
        }

        /// <summary>
        /// Writes a plain-text table to t_si_c#.txt in the current working directory, replacing any
        /// earlier file. Each row gives a padded type name, its sizeof in bytes, and its range.
        /// sizeof works here without unsafe code because these are built-in types.
        /// </summary>
        public void write_typesize_csharp()
        {
            string t_si_c = "t_si_c#.txt";

            using (StreamWriter writer = new StreamWriter(t_si_c))
            {
                writer.Write("short            ");
                writer.Write(sizeof(short));
                writer.Write("   ");
                // The short range is computed in doubles: Math.Pow(2, 15) is 32768, so the row
                // reads -32768 to 32767.
                writer.Write(-Math.Pow(2, 15));
                writer.Write("  to  ");
                writer.Write(Math.Pow(2, 15) - 1);
                writer.Write("\n");

                writer.Write("char             ");
                writer.Write(sizeof(char));
                writer.Write("   ");
                writer.Write(0);
                writer.Write("  to  ");
                // The char range uses Math.Pow(2, 16) - 1 = 65535 as its top, starting from 0.
                writer.Write(Math.Pow(2, 16) - 1);
                writer.Write("\n");

                writer.Write("Int32            ");
                writer.Write(sizeof(int));
                writer.Write("   ");
                // The "N0" format adds group separators for the current culture. Under en-US, for
                // example, int.MinValue appears as -2,147,483,648.
                writer.Write(int.MinValue.ToString("N0"));
                writer.Write("  to  ");
                writer.Write(int.MaxValue.ToString("N0"));
                writer.Write("\n");

                writer.Write("UInt32           ");
                writer.Write(sizeof(uint));
                writer.Write("   ");
                // The unsigned rows show only the maximum; the minimum of 0 is not written.
                writer.Write(uint.MaxValue.ToString("N0"));
                writer.Write("\n");

                writer.Write("Int64            ");
                writer.Write(sizeof(long));
                writer.Write("   ");
                writer.Write(long.MinValue.ToString("N0"));
                writer.Write("  to  ");
                writer.Write(long.MaxValue.ToString("N0"));
                writer.Write("\n");

                writer.Write("UInt64           ");
                writer.Write(sizeof(ulong));
                writer.Write("   ");
                writer.Write(ulong.MaxValue.ToString("N0"));
                writer.Write("\n");

                writer.Write("float            ");
                writer.Write(sizeof(float));
                writer.Write("   ");
                // float, double and decimal use default formatting instead of N0, so float and
                // double appear in exponent form.
                writer.Write(float.MinValue);
                writer.Write("  to  ");
                writer.Write(float.MaxValue);
                writer.Write("\n");

                writer.Write("double           ");
                writer.Write(sizeof(double));
                writer.Write("   ");
                writer.Write(double.MinValue);
                writer.Write("  to  ");
                writer.Write(double.MaxValue);
                writer.Write("\n");

                writer.Write("decimal          ");
                writer.Write(sizeof(decimal));
                writer.Write("   ");
                writer.Write(decimal.MinValue);
                writer.Write("  to  ");
                writer.Write(decimal.MaxValue);
                writer.Write("\n");
            }
        }
        /// <summary>
        /// Each click flips testgen_flag and updates the button text to match. testgen_flag is also
        /// the condition that keeps write_memory looping.
        /// </summary>
        private void testgenBtn_Click(object sender, RoutedEventArgs e)
        {
            string s =
@"
To find true upper limit of data effects, need
to post-process in alphanumeric (or video-equivalent!) for
precision prep. EG read data in, flip bits for just the
inactive areas. Need to do this pixel-by-pixel.

To see effect, can:
(i)   Write the data and view the pictures;
(ii)  Read data in and do...
(iii) Preprocessing for random passes (only).

Might also do checksum mods EG sum adjacent cells in a row or col.
";
            // This is a simple toggle: false becomes true and true becomes false.
            if (testgen_flag == false)
            {
                testgen_flag = true;
            }
            else
            {
                testgen_flag = false;
            }

            if (testgen_flag)
            {
                testgenBtn.Content = "Test is ON";
            }
            else
            {
                // Turning the test off also clears testlabel1's content.
                testgenBtn.Content = "Test is OFF";
                testlabel1.Content = "";
            }
        }
        /// <summary>
        /// Samples the managed heap once for each new value of num_cycles_count and writes a sample
        /// only when it falls below the running maximum. Example: samples 10, 12, 9 raise localMax
        /// to 10, then 12; then 9 is written and localMax resets to 0, so a next sample of 11
        /// starts a new maximum. The output goes to memory.txt in the working directory, replacing
        /// any existing file.
        /// </summary>
        private void write_memory()
        {
            long memSnap = 0;
            long localMax = 0;
            long lastCycle = 0;
            long startCycle = 0;
            long cycles = 0;

            // Need file for this
            string f_memory = "memory.txt";

            using (StreamWriter writer = new StreamWriter(f_memory))
            {
                // The starting cycle count is recorded so the total number of cycles that ran
                // during sampling can be reported at the end.
                startCycle = num_cycles_count;

                // The loop ends only when testgen_flag becomes false. Inside the loop, messages
                // are pumped only by the DoEvents call in the write branch, which is what lets the
                // button handler run.
                while (testgen_flag)
                {
                    // lastCycle starts at 0, so the first sample is taken once num_cycles_count is
                    // above 0. After that, one sample is taken per increase in the count.
                    if (num_cycles_count > lastCycle)
                    {
                        // the brackets define the section over which we sample
                        memSnap = GC.GetTotalMemory(false);   // takes mem snap

                        if (memSnap > localMax)
                        {
                            localMax = memSnap;   // test to see if current mem snap...EG store
                                                  // local max in 'localMax'
                        }
                        // A reading below the running maximum means the heap has shrunk since the
                        // peak. Only these lower readings are written, one per line.
                        if (memSnap < localMax)
                        {
                            writer.Write(memSnap.ToString() + "\n");  // print 'memSnap' to file
                            System.Windows.Forms.Application.DoEvents();
                            // Resetting localMax to 0 means the next reading, whatever it is,
                            // becomes the new maximum.
                            localMax = 0;   // reset 'localMax'
                        }
                        lastCycle = num_cycles_count;
                    }
                }
                // The cycle total is the count at the end minus the count at the start. It is
                // written after two blank lines, following the samples.
                cycles = num_cycles_count - startCycle;
                writer.Write("\n\ncycles: " + cycles);
            }
        }
    }
}
