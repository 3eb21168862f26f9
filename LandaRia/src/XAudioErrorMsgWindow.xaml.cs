/*
 * Shows an audio error notice with an orange-red heading and a Close button, and keeps its screen
 * placement across runs. The constructor picks the resize behaviour from MainWindow.resize_mode
 * and hooks Loaded. Placement is read from application settings when the window source is
 * initialized and again on Loaded. It is written back and saved when the window closes, so the
 * next instance opens where this one was left.
 */
using System;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for XAudioErrorMsgWindow.xaml
    /// </summary>
    public partial class XAudioErrorMsgWindow : System.Windows.Window
    {
        public XAudioErrorMsgWindow()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(XAudioErrorMsgWindow_Loaded);

            // A resize_mode of 0 locks the size and 2 allows resizing; any other value keeps the
            // window's default ResizeMode.
            if (MainWindow.resize_mode == 0) { ResizeMode = ResizeMode.NoResize; }

            //This is the windows mode that allows full windows functionality.
            else if (MainWindow.resize_mode == 2) { ResizeMode = ResizeMode.CanResize; }
            label1.Opacity = 100;
            label1.Visibility = Visibility.Visible;
            label1.Foreground = System.Windows.Media.Brushes.OrangeRed;
            closeButton.Focus();

        }
        
        void XAudioErrorMsgWindow_Loaded(object sender, EventArgs e)
        {
            OnSourceInitialized(e);
        }

        private void XAudioErrorMsgWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // persist window placement details to application settings
            Properties.Settings.Default.XAudioErrorMsgWindowPlacement = WindowPlacement.GetPlacement(this);
            Properties.Settings.Default.Save();
        }
        
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // load the placement details from application settings and set the initial window placement
            WindowPlacement.SetPlacement(this, Properties.Settings.Default.XAudioErrorMsgWindowPlacement);
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();       
        }
    }
}
