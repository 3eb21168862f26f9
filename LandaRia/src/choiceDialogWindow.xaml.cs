/*
 * Asks the user an OK/Cancel question and leaves the answer in the static ok_flag, which the
 * caller reads after the window closes. Both buttons show a hand cursor on hover or press and go
 * back to an arrow on leave. Like the other dialogs, it takes its resize mode from
 * MainWindow.resize_mode. It restores its saved placement on source initialization and on Loaded,
 * and saves the placement to application settings on closing.
 */
using System;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for choiceDialogWindow.xaml
    /// </summary>
    public partial class choiceDialogWindow : System.Windows.Window
    {
        public choiceDialogWindow()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(choiceDialogWindow_Loaded);

            if (MainWindow.resize_mode == 0) { ResizeMode = ResizeMode.NoResize; }

            //This is the windows mode that allows full windows functionality.
            else if (MainWindow.resize_mode == 2) { ResizeMode = ResizeMode.CanResize; }
            label1.Foreground = System.Windows.Media.Brushes.OrangeRed;
            okButton.MouseEnter += new System.Windows.Input.MouseEventHandler(okButton_MouseEnter);
            okButton.MouseLeave += new System.Windows.Input.MouseEventHandler(okButton_MouseLeave);
            okButton.MouseDown += new System.Windows.Input.MouseButtonEventHandler(okButton_MouseDown);
            cancelButton.MouseEnter += new System.Windows.Input.MouseEventHandler(cancelButton_MouseEnter);
            cancelButton.MouseLeave += new System.Windows.Input.MouseEventHandler(cancelButton_MouseLeave);
            cancelButton.MouseDown += new System.Windows.Input.MouseButtonEventHandler(cancelButton_MouseDown);

        }
        
        void choiceDialogWindow_Loaded(object sender, EventArgs e)
        {
            OnSourceInitialized(e);
        }

        /// <summary>
        /// Placement is saved in Closing, before the window is torn down, so the OK path, the
        /// Cancel path and closing from the title bar all store where the window was.
        /// </summary>
        private void choiceDialogWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // persist window placement details to application settings
            Properties.Settings.Default.choiceDialogWindowPlacement = WindowPlacement.GetPlacement(this);
            Properties.Settings.Default.Save();
        }
        
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // load the placement details from application settings and set the initial window placement
            WindowPlacement.SetPlacement(this, Properties.Settings.Default.choiceDialogWindowPlacement);
        }

        /// <summary>
        /// Static, so the answer outlives the window and is shared by every instance: OK sets 0 and
        /// Cancel sets 1. Closing any other way leaves the value from the last answer, or 0 if none
        /// was ever given, so a caller reading 0 cannot tell OK from a dismissed dialog.
        /// </summary>
        public static int ok_flag = 0;

        private void okButton_MouseEnter(object sender, EventArgs e)
        {
            okButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void okButton_MouseLeave(object sender, EventArgs e)
        {
            okButton.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Pressing keeps the hand cursor; only MouseLeave restores the arrow.
        /// </summary>
        private void okButton_MouseDown(object sender, EventArgs e)
        {
            okButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            ok_flag = 0;
            Close();       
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
            ok_flag = 1;
            Close();
        }
    }
}
