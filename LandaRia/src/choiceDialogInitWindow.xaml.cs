/*
 * Shows a two-button choice and reports the pick through the static ok_flag: Exit stores 0, Reset
 * stores 1, and both then close the window. The window's placement is restored from application
 * settings when its source initializes and after it loads. It is stored and saved again on
 * closing, so the dialog reopens where it was left. MainWindow.resize_mode decides whether it can
 * be resized, and both buttons show a hand cursor while hovered or pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace LandaRia {
    /// <summary>
    /// Interaction logic for choiceDialogInitWindow.xaml
    /// </summary>
    public partial class choiceDialogInitWindow : System.Windows.Window {
        /// <summary>
        /// Static so the caller can read the choice after the window has closed. Closing by any
        /// other route leaves the previous value in place.
        /// </summary>
        public static int ok_flag;

        public choiceDialogInitWindow ()
        {
            InitializeComponent ();
            this.Loaded += new System.Windows.RoutedEventHandler (choiceDialogInitWindow_Loaded);

            // Only 0 and 2 are mapped. Any other value keeps the window's default resize mode.
            if (MainWindow.resize_mode == 0) {
                this.ResizeMode = System.Windows.ResizeMode.NoResize;
            }
            else if (MainWindow.resize_mode == 2) {
                this.ResizeMode = System.Windows.ResizeMode.CanResize;
            }

            label1.Foreground = System.Windows.Media.Brushes.OrangeRed;

            exitButton.MouseEnter += new MouseEventHandler (exitButton_MouseEnter);
            exitButton.MouseLeave += new MouseEventHandler (exitButton_MouseLeave);
            exitButton.MouseDown += new MouseButtonEventHandler (exitButton_MouseDown);

            resetButton.MouseEnter += new MouseEventHandler (resetButton_MouseEnter);
            resetButton.MouseLeave += new MouseEventHandler (resetButton_MouseLeave);
            resetButton.MouseDown += new MouseButtonEventHandler (resetButton_MouseDown);
        }

        private void choiceDialogInitWindow_Loaded (object sender, System.EventArgs e)
        {
            // Runs the placement restore again once the window has loaded.
            this.OnSourceInitialized (e);
        }

        private void choiceDialogInitWindow_Closing (object sender,
          System.ComponentModel.CancelEventArgs e)
        {
            // The placement is captured while the window still exists, then saved so the next
            // instance can restore it.
            LandaRia.Properties.Settings.Default.choiceDialogInitWindowPlacement
            = WindowPlacement.GetPlacement (this);
            LandaRia.Properties.Settings.Default.Save ();
        }

        protected override void OnSourceInitialized (System.EventArgs e)
        {
            // The base call comes first so the native window exists before the placement is
            // applied to it.
            base.OnSourceInitialized (e);
            WindowPlacement.SetPlacement (this,
              LandaRia.Properties.Settings.Default.choiceDialogInitWindowPlacement);
        }

        /// <summary>
        /// The hand cursor shows while the pointer is over or pressing the button, and the arrow
        /// returns on leave. The reset button's handlers below do the same.
        /// </summary>
        private void exitButton_MouseEnter (object sender, System.EventArgs e)
        {
            exitButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void exitButton_MouseLeave (object sender, System.EventArgs e)
        {
            exitButton.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void exitButton_MouseDown (object sender, System.EventArgs e)
        {
            exitButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void exitButton_Click (object sender, RoutedEventArgs e)
        {
            // 0 tells the caller the reset was declined.
            ok_flag = 0;
            Close ();
        }

        private void resetButton_MouseEnter (object sender, System.EventArgs e)
        {
            resetButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void resetButton_MouseLeave (object sender, System.EventArgs e)
        {
            resetButton.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void resetButton_MouseDown (object sender, System.EventArgs e)
        {
            resetButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void resetButton_Click (object sender, RoutedEventArgs e)
        {
            // 1 tells the caller the reset was confirmed.
            ok_flag = 1;
            Close ();
        }
    }
}
