/*
 * Shows an error message with a single Close button that takes keyboard focus when the window is
 * constructed. Its resize behaviour follows MainWindow.resize_mode: 0 is fixed, 2 is resizable,
 * and any other value leaves it unchanged. Its screen placement is read from application settings
 * when the source is initialized and on Loaded. On closing it is written back and saved, so the
 * next error dialog reopens in the same spot.
 */
using System;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for errorDialogWindow.xaml
    /// </summary>
    public partial class errorDialogWindow : System.Windows.Window
    {


        public errorDialogWindow()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(errorDialogWindow_Loaded);

            if (MainWindow.resize_mode == 0) { ResizeMode = ResizeMode.NoResize; }

            //This is the windows mode that allows full windows functionality.
            else if (MainWindow.resize_mode == 2) { ResizeMode = ResizeMode.CanResize; }
            closeButton.Focus();

        }
        
        void errorDialogWindow_Loaded(object sender, EventArgs e)
        {
            OnSourceInitialized(e);
        }

        private void errorDialogWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // persist window placement details to application settings
            Properties.Settings.Default.errorDialogWindowPlacement = WindowPlacement.GetPlacement(this);
            Properties.Settings.Default.Save();
        }
        
        /// <summary>
        /// Runs once when the native window handle exists and again through the Loaded handler, so
        /// the stored placement is applied both times.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // load the placement details from application settings and set the initial window placement
            WindowPlacement.SetPlacement(this, Properties.Settings.Default.errorDialogWindowPlacement);
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();       
        }
    }
}
