/*
 * Runs the start-up sequence and the keyboard handling of the main window. initButton_Click calls
 * the environment checks in a fixed order: screen size, webcam, memory, settings file, then engine
 * setup. Each check leaves its result in shared flags, and the handler reads them to show a green
 * or orange-red status label per step. At the end it either enables the commence button or shows
 * the error summary. The InvokeMethod_* members each make one small change to a control or flag.
 * MainWindow_KeyDown makes F5 press the start button through UI Automation; when keyboard_on_flag
 * is 1 it shows the typed character and its code, which GetCharFromKey gets from the Win32
 * keyboard layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Principal;
using System.Windows.Media;

namespace LandaRia
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Win32 ToUnicode turns a virtual key and scan code, under the given 256-byte keyboard
        /// state, into UTF-16 characters written to pwszBuff. It returns -1 for a dead key, 0 for
        /// no translation, or the count of characters written.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int ToUnicode(uint wVirtKey, uint wScanCode, byte[] lpKeyState, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pwszBuff, int cchBuff, uint wFlags);
        /// <summary>
        /// Fills the 256-byte array with the current down and toggle state of each virtual key,
        /// which ToUnicode needs to apply Shift, Caps Lock and similar modifiers.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetKeyboardState(byte[] lpKeyState);
        /// <summary>
        /// Used with MAPVK_VK_TO_VSC to get the hardware scan code that ToUnicode expects for a
        /// virtual key.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern uint MapVirtualKey(uint uCode, MapType uMapType);

        /// <summary>
        /// The checks report through fields, not return values. error_flag stays 1 while things are
        /// fine, and error_found_flag or error_webcam_found_flag turn true on a failure. The
        /// settings file is written only when memtest_error_flag is 1, and engine setup runs only
        /// when error_found_flag is still false and settings_error_flag is 1.
        /// </summary>
        private void initButton_Click(object sender, RoutedEventArgs e)
        {
                this.initButton.Visibility = Visibility.Hidden;

                // slow things down so that init steps show in order
                Pause(100);
                label1.Opacity = 100;
                label1.Visibility = Visibility.Visible;
                label2.Opacity = 100;
                label2.Visibility = Visibility.Visible;
                label2_CUDA.Opacity = 100;
                // label2_CUDA is prepared but left hidden; every other step label is shown before
                // its check runs.
                label2_CUDA.Visibility = Visibility.Hidden;
                label22.Opacity = 100;
                label22.Visibility = Visibility.Visible;
                label3.Opacity = 100;
                label3.Visibility = Visibility.Visible;
                label4.Opacity = 100;
                label4.Visibility = Visibility.Visible;
                label5.Opacity = 100;
                label5.Visibility = Visibility.Visible;

                // check for .NET
                if (error_found_flag == true && error_flag == 1)
                {
                    // Reached only when a failure was recorded before this handler started, since
                    // no check has run yet at this point.
                    label2_2.Opacity = 100;
                    label2_2.Visibility = Visibility.Visible;
                    label2_2.Foreground = Brushes.OrangeRed;
                }
                else if (error_flag == 1)
                {
                    // With no earlier failure, the first step is marked as passed in green.
                    label2_1.Opacity = 100;
                    label2_1.Visibility = Visibility.Visible;
                    label2_1.Foreground = Brushes.LimeGreen;
                }

                // hardware specs
                if (error_found_flag == true && error_flag == 1)
                {
                    // Same test as the block above; with a failure already recorded, none of the
                    // hardware, settings or engine checks below run.
                    label2_2.Opacity = 100;
                    label2_2.Visibility = Visibility.Visible;
                    label2_2.Foreground = Brushes.OrangeRed;
                }
                else if (error_flag == 1 )
                {
                    // check monitor size
                    check_resizing();

                    // verify webcam connected to this PC
                    check_webcam();
                    // check_webcam sets no_webcam_flag true only when no camera was found and the
                    // user chose to continue; the other choice ends the process inside
                    // check_webcam.
                    if (no_webcam_flag == false)
                    {
                        label22_1.Opacity = 100;
                        label22_1.Visibility = Visibility.Visible;
                        label22_1.Foreground = Brushes.LimeGreen;
                    }
                    else
                    {
                        label22_2.Opacity = 100;
                        label22_2.Visibility = Visibility.Visible;
                        label22_2.Foreground = Brushes.OrangeRed;
                    }

                    // check system memory availability
                    check_memory();
                    // Every exit path of check_memory leaves error_flag at 1 and marks failure
                    // through error_found_flag, so that flag alone decides which memory label
                    // appears. A skipped webcam does not turn this label red.
                    if (error_found_flag == true && error_flag == 1)
                    {
                        label3_2.Opacity = 100;
                        label3_2.Visibility = Visibility.Visible;
                        label3_2.Foreground = Brushes.OrangeRed;
                    }
                    else if (error_flag == 1)
                    {
                        label3_1.Opacity = 100;
                        label3_1.Visibility = Visibility.Visible;
                        label3_1.Foreground = Brushes.LimeGreen;
                    }

                    // check for settings xml file
                    if (memtest_error_flag == 1)
                    {
                        // verify settings xml file exists
                        check_settings();
                        // check_settings sets settings_error_flag to 1 only after the whole
                        // settings file was written.
                        if (settings_error_flag == 1)
                        {
                            label4_1.Opacity = 100;
                            label4_1.Visibility = Visibility.Visible;
                            label4_1.Foreground = Brushes.LimeGreen;
                        }
                        else
                        {
                            label4_2.Opacity = 100;
                            label4_2.Visibility = Visibility.Visible;
                            label4_2.Foreground = Brushes.OrangeRed;
                        }
                        // configure_aiEngine allocates the engine matrix through cuO, so it runs
                        // only when no earlier step set error_found_flag.
                        if (error_found_flag == false && settings_error_flag == 1)
                        {
                            // get settings from the XML settings file
                            configure_aiEngine();

                            // error_flag3 must also be 1 for the commence button to be offered.
                            if (error_found_flag == false && memtest_error_flag == 1 && error_flag3 == 1)
                            {

                                label5_1.Opacity = 100;
                                label5_1.Visibility = Visibility.Visible;
                                label5_1.Foreground = Brushes.LimeGreen;
                                label6.Opacity = 100;
                                label6.Visibility = Visibility.Visible;
                                label7.Opacity = 100;
                                label7.Visibility = Visibility.Visible;
                                label8.Opacity = 100;
                                label8.Visibility = Visibility.Visible;
                                // On success the commence button takes focus and the save and
                                // settings buttons are disabled, leaving commence as the only next
                                // action offered here.
                                commenceOpsButton.Visibility = Visibility.Visible;
                                commenceOpsButton.IsEnabled = true;
                                commenceOpsButton.Focus();
                                saveButton.IsEnabled = false;
                                settingsButton.IsEnabled = false;
                                tooltipsBtn.Visibility = Visibility.Hidden;
                            }
                            else
                            {
                                label5_2.Opacity = 100;
                                label5_2.Visibility = Visibility.Visible;
                                label5_2.Foreground = Brushes.OrangeRed;
                            }
                        }
                    }
                }
                // Runs after all stages, so any failure, including a missing webcam the user chose
                // to skip, replaces the ready message with the restart notice and disables every
                // operating button.
                if (error_found_flag == true || error_webcam_found_flag == true)
                {
                    label6.Opacity = 100;
                    label6.Visibility = Visibility.Visible;
                    label6.Foreground = Brushes.OrangeRed;
                    label6.Content = "There were errors. Please refer to the list above, then restart OCTAM.";
                    label7.Visibility = Visibility.Hidden;
                    label8.Visibility = Visibility.Hidden;
                    commenceOpsButton.Visibility = Visibility.Hidden;
                    commenceOpsButton.IsEnabled = false;
                    startButton.IsEnabled = false;
                    loadButton.IsEnabled = false;
                    saveButton.IsEnabled = false;
                    settingsButton.IsEnabled = false;
                    tooltipsBtn.Visibility = Visibility.Hidden;
                }
        }

        public void InvokeMethod_aiengCycleNoLabel()
        {
            // Formats the cycle count with digit grouping, e.g. 1234567 shows as 1,234,567 under a
            // culture that groups with commas.
            aiengCycleNoLabel.Content = num_cycles_count.ToString("#,##0");
        }

        public void InvokeMethod_labelop2_1()
        {
            // Shows the cycle-time text already built in cycletimes_string.
            labelop2_1.Content = cycletimes_string;
        }

        public void InvokeMethod_labelop1()
        {
            labelop1.Content = "";
        }
        
        public void InvokeMethod_exit_flag()
        {
            exit_flag = 1;
        }

        public void InvokeMethod_speakLbl()
        {
            // Flips speak_flag and shows its new state in speakLbl: "O" when on, "|" when off.
            if (speak_flag == false)
            {
                speak_flag = true;
                speakLbl.Content = "O";
            }
            else
            {
                speak_flag = false;
                speakLbl.Content = "|";
            }
        }

        /// <summary>
        /// Turns a WPF Key into the character that the current keyboard layout and modifier state
        /// would type. It returns a space when ToUnicode yields nothing, as for dead keys and keys
        /// with no character. When two UTF-16 units come back, only the first is kept.
        /// </summary>
        public static char GetCharFromKey(Key key)
        {
            char ch = ' ';
            int virtualKey = KeyInterop.VirtualKeyFromKey(key);

            // GetKeyboardState reads the calling thread's key state, so Shift or Caps Lock held at
            // the time of the event shape the result.
            byte[] keyboardState = new byte[256];
            GetKeyboardState(keyboardState);

            uint scanCode = MapVirtualKey((uint)virtualKey, MapType.MAPVK_VK_TO_VSC);
            // Its capacity of 2 is passed as cchBuff, so at most two UTF-16 units are written.
            StringBuilder stringBuilder = new StringBuilder(2);

            switch (ToUnicode((uint)virtualKey, scanCode, keyboardState, stringBuilder, stringBuilder.Capacity, 0))
            {
                // -1 marks a dead key and 0 no translation; both keep the default space.
                case -1:
                    break;
                case 0:
                    break;
                case 1:
                    {
                        ch = stringBuilder[0];
                        break;
                    }
                default:
                    {
                        ch = stringBuilder[0];
                        break;
                    }
            }
            return ch;
        }

        /// <summary>
        /// F5 toggles running through the start button and returns. Any other key is shown as a
        /// character and code only while keyboard_on_flag is 1, and the readout is hidden
        /// otherwise.
        /// </summary>
        private void MainWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // activate ops from the F5 key
            if (e.Key == Key.F5)
            {
                // Starts operations only when the commence button was already used, ai_running is
                // 0 and the start button is enabled.
                if (commenceOpsBtn_clicked_flag == true && ai_running == 0 && startButton.IsEnabled)
                {
                    Pause(60);
                    
                    // Invoking through the automation peer raises the start button's Click as if
                    // it were pressed, so F5 and the mouse run the same handler.
                    System.Windows.Automation.Peers.ButtonAutomationPeer peer = new System.Windows.Automation.Peers.ButtonAutomationPeer(this.startButton);
                    System.Windows.Automation.Provider.IInvokeProvider prov = peer.GetPattern(System.Windows.Automation.Peers.PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider;
                    prov.Invoke();
                   
                    ai_flagged_stop_flag = false;
                }
                // With ai_running at 1, the same start button is pressed again after a red
                // stopping notice is put into labelop1.
                if (commenceOpsBtn_clicked_flag == true && ai_running == 1 && startButton.IsEnabled)
                {
                    Pause(60);
                   
                    labelop1.Foreground = Brushes.Red;
                    labelop1.Visibility = Visibility.Visible;
                    labelop1.Content = "Stopping matrix ops ...";

                    System.Windows.Automation.Peers.ButtonAutomationPeer peer = new System.Windows.Automation.Peers.ButtonAutomationPeer(this.startButton);
                    System.Windows.Automation.Provider.IInvokeProvider prov = peer.GetPattern(System.Windows.Automation.Peers.PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider;
                    prov.Invoke();
                    
                    ai_flagged_stop_flag = false;

                }
                return;
            }
            else if (keyboard_on_flag == 1)
            {
                // The four readout blocks are shown on any key while keyboard input is on. Keys
                // filtered out below leave the previous text in place.
                keypress1TxtBl.Visibility = Visibility.Visible;
                keypress2TxtBl.Visibility = Visibility.Visible;
                keypress3TxtBl.Visibility = Visibility.Visible;
                keypress4TxtBl.Visibility = Visibility.Visible;

                key_ascii_str = "";
                // Function, editing, navigation, lock and modifier keys are excluded, so only keys
                // that can type something update the readout. Space passes this filter and is
                // handled on its own.
                if (
                    (e.Key != Key.F1 &&
                    e.Key != Key.F2 &&
                    e.Key != Key.F3 &&
                    e.Key != Key.F4 &&
                    e.Key != Key.F5 &&
                    e.Key != Key.F6 &&
                    e.Key != Key.F7 &&
                    e.Key != Key.F8 &&
                    e.Key != Key.F9 &&
                    e.Key != Key.F10 &&
                    e.Key != Key.F11 &&
                    e.Key != Key.F12 &&
                    e.Key != Key.Back &&
                    e.Key != Key.Cancel &&

                    e.Key != Key.Capital &&
                    e.Key != Key.Delete &&
                    e.Key != Key.Divide &&
                    e.Key != Key.Down &&
                    e.Key != Key.End &&
                    e.Key != Key.Return &&
                    e.Key != Key.Home &&
                    e.Key != Key.Insert &&

                    e.Key != Key.LeftAlt &&
                    e.Key != Key.LeftCtrl &&
                    e.Key != Key.LeftShift &&

                    e.Key != Key.NumLock &&
                    e.Key != Key.Next &&
                    e.Key != Key.Prior &&
                    e.Key != Key.Pause &&
                    e.Key != Key.Print &&
                    e.Key != Key.Snapshot &&
                    e.Key != Key.Return &&

                    e.Key != Key.RightAlt &&
                    e.Key != Key.RightCtrl &&
                    e.Key != Key.RightShift &&

                    e.Key != Key.Scroll &&
                    e.Key != Key.Tab &&
                    e.Key != Key.Up))
                {
                    // call character conversion routine
                    // return results

                    if(e.Key == Key.Space)
                    {
                        // Space is shown as an empty character with code 0 rather than its real
                        // code 32.
                        key_ascii = 0;
                        key_ascii_str = "";
                        keypress2TxtBl.Text = key_ascii_str;
                        keypress4TxtBl.Text = "0";
                    }
                    else
                    {
                        // GetCharFromKey runs once for the text and again for the code, and each
                        // call reads the keyboard state afresh. A key with no translation shows as
                        // a space with code 32.
                        key_ascii_str = GetCharFromKey(e.Key).ToString();

                        key_ascii = Convert.ToInt32(GetCharFromKey(e.Key));
                        keypress2TxtBl.Text = key_ascii_str;
                        keypress4TxtBl.Text = key_ascii.ToString();
                    }
                    
                    return;
                }
            }
            else
            {
                keypress1TxtBl.Visibility = Visibility.Hidden;
                keypress2TxtBl.Visibility = Visibility.Hidden;
                keypress3TxtBl.Visibility = Visibility.Hidden;
                keypress4TxtBl.Visibility = Visibility.Hidden;
            }
        }
    }
}
