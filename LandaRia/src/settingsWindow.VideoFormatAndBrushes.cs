/*
 * Turns a choice in the video-format combo box into a render-window size, and provides two helpers
 * that build WPF brushes from colours. The selection handler writes its results straight into
 * settings read through MainWindow: the format text, the index, the width and the height. The
 * render window's size is therefore held there rather than in this window. Indices 0 to 5 are
 * sizes labelled 4:3 and 6 to 12 are 16:9 sizes, and each preset is shrunk to fit monitor_width
 * and monitor_height using its format's ratio. colourvec_to_brush converts float channels to bytes
 * and hands the colour to ToBrush, and the constructor uses it to paint colour pickers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace LandaRia
{
    public partial class settingsWindow : Window
    {
        /// <summary>
        /// Runs whenever the video-format selection changes, including when the constructor assigns
        /// videoformatCBx.SelectedIndex, if this handler is attached to that control. Each branch
        /// writes a preset width and height and records the index, then clamps in two steps. First
        /// the width is limited to the monitor width and the height is recomputed from the ratio.
        /// Then the height is limited to the monitor height and the width is recomputed the same
        /// way. Because the height check reads the already clamped height, one selection can be
        /// resized twice.
        /// </summary>
        void videoformatCBx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // The hint goes back to its default text on every selection. A clamping branch below
            // replaces it with a maximised message only when the preset does not fit the monitor.
            f2_Label.Foreground = new SolidColorBrush(Colors.Navy);
            f2_Label.Content = "F1 toggles max window";
            // This is stored before any index test, so it changes even when no branch matches. The
            // as string cast yields null when the selected item is not a string, and also when
            // nothing is selected.
            MainWindow.videoformat_string = cb.SelectedItem as string;

            // SelectedIndex is -1 when nothing is selected. That value, and any index above 12,
            // matches no branch, so the earlier width, height and videoformat_index stay as they
            // were.
            if (videoformatCBx.SelectedIndex == 0)
            {
                // The index records the preset chosen, so it stays the same even when the clamping
                // below shrinks the size to something that no longer equals this preset.
                MainWindow.GL_window_width = 320; MainWindow.GL_window_height = 240; MainWindow.videoformat_index = videoformatCBx.SelectedIndex;
                if (MainWindow.GL_window_width > MainWindow.monitor_width)
                {
                    // Width clamp for the 4:3 formats. On a monitor 1024 wide, a 1600x1200 preset
                    // becomes width 1024 and height (1024 / 4) * 3 = 768. When the width is not a
                    // multiple of 4, the result depends on how the field type divides.
                    MainWindow.GL_window_width = MainWindow.monitor_width; MainWindow.GL_window_height = (MainWindow.GL_window_width / 4) * 3;
                    f2_Label.Content = "Window is maximised 4:3";
                }
                // This runs after the width clamp and sees its result. On a 1024x600 monitor the
                // 1600x1200 preset first becomes 1024x768. Then 768 exceeds 600, so the height
                // becomes 600 and the width (600 / 3) * 4 = 800, giving 800x600.
                if (MainWindow.GL_window_height > MainWindow.monitor_height)
                {
                    MainWindow.GL_window_height = MainWindow.monitor_height; MainWindow.GL_window_width = (MainWindow.GL_window_height / 3) * 4;
                    f2_Label.Content = "Window is maximised 4:3";
                }
            }
            else if (videoformatCBx.SelectedIndex == 1)
            {
                MainWindow.GL_window_width = 640; MainWindow.GL_window_height = 480; MainWindow.videoformat_index = videoformatCBx.SelectedIndex;
                if (MainWindow.GL_window_width > MainWindow.monitor_width)
                {
                    MainWindow.GL_window_width = MainWindow.monitor_width; MainWindow.GL_window_height = (MainWindow.GL_window_width / 4) * 3;
                    f2_Label.Content = "Window is maximised 4:3";
                }
                if (MainWindow.GL_window_height > MainWindow.monitor_height)
                {
                    MainWindow.GL_window_height = MainWindow.monitor_height; MainWindow.GL_window_width = (MainWindow.GL_window_height / 3) * 4;
                    f2_Label.Content = "Window is maximised 4:3";
                }
            }
            else if (videoformatCBx.SelectedIndex == 2)
            {
                MainWindow.GL_window_width = 800; MainWindow.GL_window_height = 600; MainWindow.videoformat_index = videoformatCBx.SelectedIndex;
                if (MainWindow.GL_window_width > MainWindow.monitor_width)
                {
                    MainWindow.GL_window_width = MainWindow.monitor_width; MainWindow.GL_window_height = (MainWindow.GL_window_width / 4) * 3;
                    f2_Label.Content = "Window is maximised 4:3";
                }
                if (MainWindow.GL_window_height > MainWindow.monitor_height)
                {
                    MainWindow.GL_window_height = MainWindow.monitor_height; MainWindow.GL_window_width = (MainWindow.GL_window_height / 3) * 4;
                    f2_Label.Content = "Window is maximised 4:3";
                }
            }
            else if (videoformatCBx.SelectedIndex == 3)
            {
                MainWindow.GL_window_width = 960; MainWindow.GL_window_height = 720; MainWindow.videoformat_index = videoformatCBx.SelectedIndex;
                if (MainWindow.GL_window_width > MainWindow.monitor_width)
                {
                    MainWindow.GL_window_width = MainWindow.monitor_width; MainWindow.GL_window_height = (MainWindow.GL_window_width / 4) * 3;
                    f2_Label.Content = "Window is maximised 4:3";
                }
                if (MainWindow.GL_window_height > MainWindow.monitor_height)
                {
                    MainWindow.GL_window_height = MainWindow.monitor_height; MainWindow.GL_window_width = (MainWindow.GL_window_height / 3) * 4;
                    f2_Label.Content = "Window is maximised 4:3";
                }
            }
            else if (videoformatCBx.SelectedIndex == 4)
            {
                // 1280x1024 is not itself a 4:3 size, but the clamps below still use 4:3. On a
                // 1024x768 monitor it becomes width 1024 and height (1024 / 4) * 3 = 768, and that
                // height then passes the height check.
                MainWindow.GL_window_width = 1280; MainWindow.GL_window_height = 1024; MainWindow.videoformat_index = videoformatCBx.SelectedIndex;
                if (MainWindow.GL_window_width > MainWindow.monitor_width)
                {
                    MainWindow.GL_window_width = MainWindow.monitor_width; MainWindow.GL_window_height = (MainWindow.GL_window_width / 4) * 3;
                    f2_Label.Content = "Window is maximised 4:3";
                }
                if (MainWindow.GL_window_height > MainWindow.monitor_height)
                {
                    MainWindow.GL_window_height = MainWindow.monitor_height; MainWindow.GL_window_width = (MainWindow.GL_window_height / 3) * 4;
                    f2_Label.Content = "Window is maximised 4:3";
                }
            }
            else if (videoformatCBx.SelectedIndex == 5)
            {
                MainWindow.GL_window_width = 1600; MainWindow.GL_window_height = 1200; MainWindow.videoformat_index = videoformatCBx.SelectedIndex;
                if (MainWindow.GL_window_width > MainWindow.monitor_width)
                {
                    MainWindow.GL_window_width = MainWindow.monitor_width; MainWindow.GL_window_height = (MainWindow.GL_window_width / 4) * 3;
                    f2_Label.Content = "Window is maximised 4:3";
                }
                if (MainWindow.GL_window_height > MainWindow.monitor_height)
                {
                    MainWindow.GL_window_height = MainWindow.monitor_height; MainWindow.GL_window_width = (MainWindow.GL_window_height / 3) * 4;
                    f2_Label.Content = "Window is maximised 4:3";
                }
            }
            else if (videoformatCBx.SelectedIndex == 6)
            {
                // From here the presets are 16:9. The clamps rescale with 16 and 9 instead of 4
                // and 3, keep the same width-then-height order and show the 16:9 message.
                MainWindow.GL_window_width = 640; MainWindow.GL_window_height = 360; MainWindow.videoformat_index = videoformatCBx.SelectedIndex;
                if (MainWindow.GL_window_width > MainWindow.monitor_width)
                {
                    MainWindow.GL_window_width = MainWindow.monitor_width; MainWindow.GL_window_height = (MainWindow.GL_window_width / 16) * 9;
                    f2_Label.Content = "Window is maximised 16:9";
                }
                if (MainWindow.GL_window_height > MainWindow.monitor_height)
                {
                    MainWindow.GL_window_height = MainWindow.monitor_height; MainWindow.GL_window_width = (MainWindow.GL_window_height / 9) * 16;
                    f2_Label.Content = "Window is maximised 16:9";
                }
            }
            else if (videoformatCBx.SelectedIndex == 7)
            {
                MainWindow.GL_window_width = 800; MainWindow.GL_window_height = 450; MainWindow.videoformat_index = videoformatCBx.SelectedIndex;
                if (MainWindow.GL_window_width > MainWindow.monitor_width)
                {
                    MainWindow.GL_window_width = MainWindow.monitor_width; MainWindow.GL_window_height = (MainWindow.GL_window_width / 16) * 9;
                    f2_Label.Content = "Window is maximised 16:9";
                }
                if (MainWindow.GL_window_height > MainWindow.monitor_height)
                {
                    MainWindow.GL_window_height = MainWindow.monitor_height; MainWindow.GL_window_width = (MainWindow.GL_window_height / 9) * 16;
                    f2_Label.Content = "Window is maximised 16:9";
                }
            }
            else if (videoformatCBx.SelectedIndex == 8)
            {
                MainWindow.GL_window_width = 960; MainWindow.GL_window_height = 540; MainWindow.videoformat_index = videoformatCBx.SelectedIndex;
                if (MainWindow.GL_window_width > MainWindow.monitor_width)
                {
                    MainWindow.GL_window_width = MainWindow.monitor_width; MainWindow.GL_window_height = (MainWindow.GL_window_width / 16) * 9;
                    f2_Label.Content = "Window is maximised 16:9";
                }
                if (MainWindow.GL_window_height > MainWindow.monitor_height)
                {
                    MainWindow.GL_window_height = MainWindow.monitor_height; MainWindow.GL_window_width = (MainWindow.GL_window_height / 9) * 16;
                    f2_Label.Content = "Window is maximised 16:9";
                }
            }
            else if (videoformatCBx.SelectedIndex == 9)
            {
                MainWindow.GL_window_width = 1024; MainWindow.GL_window_height = 576; MainWindow.videoformat_index = videoformatCBx.SelectedIndex;
                if (MainWindow.GL_window_width > MainWindow.monitor_width)
                {
                    MainWindow.GL_window_width = MainWindow.monitor_width; MainWindow.GL_window_height = (MainWindow.GL_window_width / 16) * 9;
                    f2_Label.Content = "Window is maximised 16:9";
                }
                if (MainWindow.GL_window_height > MainWindow.monitor_height)
                {
                    MainWindow.GL_window_height = MainWindow.monitor_height; MainWindow.GL_window_width = (MainWindow.GL_window_height / 9) * 16;
                    f2_Label.Content = "Window is maximised 16:9";
                }
            }
            else if (videoformatCBx.SelectedIndex == 10)
            {
                MainWindow.GL_window_width = 1280; MainWindow.GL_window_height = 720; MainWindow.videoformat_index = videoformatCBx.SelectedIndex;
                if (MainWindow.GL_window_width > MainWindow.monitor_width)
                {
                    MainWindow.GL_window_width = MainWindow.monitor_width; MainWindow.GL_window_height = (MainWindow.GL_window_width / 16) * 9;
                    f2_Label.Content = "Window is maximised 16:9";
                }
                if (MainWindow.GL_window_height > MainWindow.monitor_height)
                {
                    MainWindow.GL_window_height = MainWindow.monitor_height; MainWindow.GL_window_width = (MainWindow.GL_window_height / 9) * 16;
                    f2_Label.Content = "Window is maximised 16:9";
                }
            }
            else if (videoformatCBx.SelectedIndex == 11)
            {
                MainWindow.GL_window_width = 1920; MainWindow.GL_window_height = 1080; MainWindow.videoformat_index = videoformatCBx.SelectedIndex;
                if (MainWindow.GL_window_width > MainWindow.monitor_width)
                {
                    MainWindow.GL_window_width = MainWindow.monitor_width; MainWindow.GL_window_height = (MainWindow.GL_window_width / 16) * 9;
                    f2_Label.Content = "Window is maximised 16:9";
                }
                if (MainWindow.GL_window_height > MainWindow.monitor_height)
                {
                    MainWindow.GL_window_height = MainWindow.monitor_height; MainWindow.GL_window_width = (MainWindow.GL_window_height / 9) * 16;
                    f2_Label.Content = "Window is maximised 16:9";
                }
            }
            else if (videoformatCBx.SelectedIndex == 12)
            {
                MainWindow.GL_window_width = 2560; MainWindow.GL_window_height = 1440; MainWindow.videoformat_index = videoformatCBx.SelectedIndex;
                if (MainWindow.GL_window_width > MainWindow.monitor_width)
                {
                    // With a 2560x1440 preset on a 1920x1080 monitor, the width becomes 1920 and
                    // the height (1920 / 16) * 9 = 1080. The height check then does nothing,
                    // because 1080 is not greater than 1080.
                    MainWindow.GL_window_width = MainWindow.monitor_width; MainWindow.GL_window_height = (MainWindow.GL_window_width / 16) * 9;
                    f2_Label.Content = "Window is maximised 16:9";
                }
                if (MainWindow.GL_window_height > MainWindow.monitor_height)
                {
                    // Height-only case: on a 2560x1080 monitor the 2560 width passes its check.
                    // The height of 1440 exceeds 1080, so the height becomes 1080 and the width
                    // (1080 / 9) * 16 = 1920.
                    MainWindow.GL_window_height = MainWindow.monitor_height; MainWindow.GL_window_width = (MainWindow.GL_window_height / 9) * 16;
                    f2_Label.Content = "Window is maximised 16:9";
                }
            }
        }

        #region converter_functions
        /// <summary>
        /// Copies the four channels of color into a new Color and wraps it in a new
        /// SolidColorBrush. The brush has the same alpha, red, green and blue values, and each call
        /// returns a separate brush object.
        /// </summary>
        public static System.Windows.Media.Brush ToBrush(Color color)
        {
            return new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        /// <summary>
        /// Builds a brush from a colour_float plus a separate alpha. Red, green, blue and alpha
        /// each go through MainWindow.float_to_byte, and the resulting bytes form the Color that
        /// ToBrush wraps. The constructor calls this with alpha 1.0f to paint the colour-picker
        /// backgrounds.
        /// </summary>
        public static System.Windows.Media.Brush colourvec_to_brush(colour_float colour, float alpha)
        {
            // Color.FromArgb takes alpha first and then red, green and blue, so the alpha argument
            // is converted ahead of the three colour channels.
            var asColor = Color.FromArgb(MainWindow.float_to_byte(alpha), MainWindow.float_to_byte(colour.red),
                                         MainWindow.float_to_byte(colour.green), MainWindow.float_to_byte(colour.blue));
            return ToBrush(asColor);
        }
        #endregion
    }
}
