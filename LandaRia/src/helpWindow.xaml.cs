/*
 * Shows a help window with two hyperlinks and a Close button, and opens each link in the user's
 * default browser rather than inside the window. Resize behaviour comes from
 * MainWindow.resize_mode. Placement is restored from application settings on source initialization
 * and on Loaded, and saved on closing. The Close button gets focus, and shows a hand cursor while
 * hovered or pressed.
 */
using System;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows;
using System.Diagnostics;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for helpWindow.xaml
    /// </summary>
    public partial class helpWindow : System.Windows.Window
    {
        public helpWindow()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(helpWindow_Loaded);

             if (MainWindow.resize_mode == 0) { ResizeMode = ResizeMode.NoResize; }

             //This is the windows mode that allows full windows functionality.
             else if (MainWindow.resize_mode == 2) { ResizeMode = ResizeMode.CanResize; }

            closeButton.Focus();
            closeButton.MouseEnter += new System.Windows.Input.MouseEventHandler(closeButton_MouseEnter);
            closeButton.MouseLeave += new System.Windows.Input.MouseEventHandler(closeButton_MouseLeave);
            closeButton.MouseDown += new System.Windows.Input.MouseButtonEventHandler(closeButton_MouseDown);

        }
        
        void helpWindow_Loaded(object sender, EventArgs e)
        {
            OnSourceInitialized(e);
        }

        /// <summary>
        /// Saving here means every way of closing, whether the Close button or the title bar,
        /// records the window's last placement.
        /// </summary>
        private void helpWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // persist window placement details to application settings
            Properties.Settings.Default.helpWindowPlacement = WindowPlacement.GetPlacement(this);
            Properties.Settings.Default.Save();
        }
        
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // load the placement details from application settings and set the initial window placement
            WindowPlacement.SetPlacement(this, Properties.Settings.Default.helpWindowPlacement);
        }

        /// <summary>
        /// Passes the link's absolute URI to Process.Start, which hands it to the Windows shell so
        /// the registered browser opens it. Setting Handled stops WPF from trying to navigate the
        /// window itself.
        /// </summary>
        private void almenoLink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            string navigateUri = e.Uri.AbsoluteUri;

            ProcessStartInfo sInfo = new ProcessStartInfo(navigateUri);
            sInfo.UseShellExecute = true;
            System.Diagnostics.Process.Start(sInfo);
            e.Handled = true;
        }

        /// <summary>
        /// Takes the same steps as the other link handler, for the second hyperlink. The target
        /// comes from the event, not from this method, so changing the address only needs the XAML.
        /// </summary>
        private void almenoManualLink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            string navigateUri = e.Uri.AbsoluteUri;

            ProcessStartInfo sInfo = new ProcessStartInfo(navigateUri);
            sInfo.UseShellExecute = true;
            System.Diagnostics.Process.Start(sInfo);
            e.Handled = true;
        }

        private void closeButton_MouseEnter(object sender, EventArgs e)
        {
            closeButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void closeButton_MouseLeave(object sender, EventArgs e)
        {
            closeButton.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void closeButton_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            closeButton.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();       
        }

        private void helpWindow1_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
