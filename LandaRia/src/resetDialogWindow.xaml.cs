/*
 * Shows a two-button reset confirmation and reports the choice through the static ok_flag: OK sets
 * 1, Cancel sets 0, and both then close the window. The window restores its saved placement when
 * its source is initialized and saves it again on closing. Each button shows a hand cursor while
 * the pointer is over it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using System.Windows.Threading;
using System.Windows.Interop;
using Microsoft.Win32;
using System.Windows.Ink;
using System.ComponentModel;
using System.Windows.Media.Effects;


namespace LandaRia
{
    /// <summary>
    /// Interaction logic for resetDialogWindow.xaml
    /// </summary>
    public partial class resetDialogWindow : Window
    {
        /// <summary>
        /// Static, so the value outlives the dialog and is shared by every instance. Closing with
        /// the title bar leaves the value from the last button press, or 0 if no button was ever
        /// pressed.
        /// </summary>
        public static int ok_flag = 0;

        public resetDialogWindow()
        {
            InitializeComponent();
            this.Loaded += this.resetDialogWindow_Loaded;
            // Follows the same resize_mode rule as the graph window: 0 locks the size, 2 allows
            // resizing, and other values keep the existing setting.
            if (MainWindow.resize_mode == 0)
            {
                this.ResizeMode = ResizeMode.NoResize;
            }
            else if (MainWindow.resize_mode == 2)
            {
                this.ResizeMode = ResizeMode.CanResize;
            }
            label1.Foreground = Brushes.OrangeRed;
            okButton.MouseEnter += okButton_MouseEnter;
            okButton.MouseLeave += okButton_MouseLeave;
            okButton.MouseDown += okButton_MouseDown;
            cancelButton.MouseEnter += cancelButton_MouseEnter;
            cancelButton.MouseLeave += cancelButton_MouseLeave;
            cancelButton.MouseDown += cancelButton_MouseDown;
        }
        private void resetDialogWindow_Loaded(object sender, EventArgs e)
        {
            this.OnSourceInitialized(e);
        }
        void resetDialogWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Saved on every close, whichever way the dialog is closed.
            Properties.Settings.Default.resetDialogWindowPlacement = WindowPlacement.GetPlacement(this);
            Properties.Settings.Default.Save();
        }
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            WindowPlacement.SetPlacement(this, Properties.Settings.Default.resetDialogWindowPlacement);
        }
        private void okButton_MouseEnter(object sender, EventArgs e)
        {
            okButton.Cursor = System.Windows.Input.Cursors.Hand;
        }
        private void okButton_MouseLeave(object sender, EventArgs e)
        {
            okButton.Cursor = System.Windows.Input.Cursors.Arrow;
        }
        private void okButton_MouseDown(object sender, EventArgs e)
        {
            // Pressing the button keeps the hand cursor rather than switching back to the arrow.
            okButton.Cursor = System.Windows.Input.Cursors.Hand;
        }
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Set before Close, so the choice is already in place when the closing and closed
            // handlers run.
            ok_flag = 1;
            this.Close();
        }
        private void cancelButton_MouseEnter(object sender, EventArgs e)
        {
            cancelButton.Cursor = System.Windows.Input.Cursors.Hand;
        }
        private void cancelButton_MouseLeave(object sender, EventArgs e)
        {
            cancelButton.Cursor = System.Windows.Input.Cursors.Arrow;
        }
        private void cancelButton_MouseDown(object sender, EventArgs e)
        {
            cancelButton.Cursor = System.Windows.Input.Cursors.Hand;
        }
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            ok_flag = 0;
            this.Close();
        }
    }
}
