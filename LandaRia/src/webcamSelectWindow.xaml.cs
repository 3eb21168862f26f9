/*
 * Modal dialog that lists the webcams in MainWindow.videoDevices_list (filled by the caller just
 * before ShowDialog). When it closes (OK, a double click or the title bar) the highlighted entry
 * becomes MainWindow.webcam_select_index and the tick box becomes MainWindow.webcam_select_once_flag,
 * which the caller then uses and writes to the webcam selection file. Like the other dialogs, it
 * takes its resize mode from MainWindow.resize_mode; like graphWindow, it hooks its own Closed to
 * MainWindow's handler (wcSWin_Closed), which releases MainWindow.wcSWin.
 */
using System;
using System.Linq;
using System.Windows;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for webcamSelectWindow.xaml
    /// </summary>
    public partial class webcamSelectWindow : Window
    {
        public webcamSelectWindow()
        {
            InitializeComponent();
            this.Closed += new EventHandler(MainWindow.wcSWin_Closed);

            if (MainWindow.resize_mode == 0) { ResizeMode = ResizeMode.NoResize; }
            else if (MainWindow.resize_mode == 2) { ResizeMode = ResizeMode.CanResize; }

            webcamListBx.ItemsSource = MainWindow.videoDevices_list;
            if (MainWindow.webcam_select_index >= 0 && MainWindow.webcam_select_index < MainWindow.videoDevices_list.Count)
                webcamListBx.SelectedIndex = MainWindow.webcam_select_index;
            else
                webcamListBx.SelectedIndex = 0;
            selectOnceChBx.IsChecked = MainWindow.webcam_select_once_flag;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void webcamListBx_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (webcamListBx.SelectedIndex >= 0) Close();
        }

        private void webcamSelectWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (webcamListBx.SelectedIndex >= 0)
                MainWindow.webcam_select_index = webcamListBx.SelectedIndex;
            MainWindow.webcam_select_once_flag = selectOnceChBx.IsChecked == true;

            // keep the main window's tick box in step with the flag
            MainWindow mainwin = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is MainWindow) as MainWindow;
            if (mainwin != null) mainwin.selectOnceChBx.IsChecked = MainWindow.webcam_select_once_flag;
        }
    }
}
