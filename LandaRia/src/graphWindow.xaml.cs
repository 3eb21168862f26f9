/*
 * Draws a block of audio samples as a bar waveform on a canvas and manages the window's title,
 * resize mode and saved placement. A caller picks GraphWaveform_byte or GraphWaveform_short for
 * its sample type. Each clears the canvas, sizes the surrounding panel to the sample count and
 * draws a horizontal baseline. It then draws one 2-pixel bar per sample, with get_scale_ratio
 * turning each sample into a bar height. The placement is read from application settings when the
 * window's source is initialized and written back when the window closes, and closing also
 * notifies MainWindow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

using System.Windows.Threading;
using System.Windows.Interop;
using Microsoft.Win32;
using System.Windows.Ink;
using System.ComponentModel;
using System.Windows.Media.Effects;


namespace LandaRia
{
    public partial class graphWindow : System.Windows.Window
    {
            /// <summary>
            /// Full-scale value for 16-bit samples, a quarter of MainWindow.SHORT_RANGE. A sample
            /// equal to it gets the full height that get_scale_ratio gives, and larger samples give
            /// taller bars because nothing clamps them.
            /// </summary>
            private int MAX_AMPLITUDE_SHORT = MainWindow.SHORT_RANGE / 4;
            /// <summary>
            /// Full-scale value for byte samples, so a byte of 255 maps to the full bar height.
            /// </summary>
            private int MAX_AMPLITUDE_BYTE = MainWindow.BYTE_RANGE;
            /// <summary>
            /// The baseline sits at the canvas height divided by this value; with the 260-pixel
            /// canvas that is 52 pixels from the bottom.
            /// </summary>
            private float height_divisor = 5;

            public graphWindow()
            {
                this.InitializeComponent();
                this.Loaded += this.graphWindow_Loaded;
                this.Closed += graphWindow_Closed;

                // A resize_mode of 0 locks the size and 2 allows resizing; any other value leaves
                // the ResizeMode already set on the window.
                if (MainWindow.resize_mode == 0)
                {
                    this.ResizeMode = ResizeMode.NoResize;
                }
                else if (MainWindow.resize_mode == 2)
                {
                    this.ResizeMode = ResizeMode.CanResize;
                }
            }

            private void graphWindow_Loaded(object sender, EventArgs e)
            {
                // Reapplies the saved placement once the window has loaded, in addition to the
                // call WPF makes when the window's source is created.
                this.OnSourceInitialized(e);
            }

            void graphWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
            {
                // Stores the current placement in user settings and saves them at once, so
                // OnSourceInitialized can restore it the next time the window opens.
                Properties.Settings.Default.graphWindowPlacement = WindowPlacement.GetPlacement(this);
                Properties.Settings.Default.Save();
            }
            protected override void OnSourceInitialized(EventArgs e)
            {
                base.OnSourceInitialized(e);

                // Restores the placement that graphWindow_Closing stored, after base has raised
                // SourceInitialized.
                WindowPlacement.SetPlacement(this, Properties.Settings.Default.graphWindowPlacement);
            }
            private void graphWindow_Closed(object sender, EventArgs e)
            {
                MainWindow.grW_Closed(sender, e);
                // Processes pending Windows messages right after MainWindow has been told the
                // window closed.
                System.Windows.Forms.Application.DoEvents();
            }


            public void change_title(int title_flag)
            {
                // title_flag selects one of six source descriptions, numbered 0 to 5; any other
                // value leaves the title unchanged.
                if (title_flag == 0)
                {
                    this.Title = "OCTAM v.2.0 - Audio data  |  Audio output from AI Engine (default)";
                }
                else if (title_flag == 1)
                {
                    this.Title = "OCTAM v.2.0 - Audio data  |  Direct from web cam";
                }
                else if (title_flag == 2)
                {
                    this.Title = "OCTAM v.2.0 - Audio data  |  Direct from web cam + AI Eng output";
                }
                else if (title_flag == 3)
                {
                    this.Title = "OCTAM v.2.0 - Audio data  |  From AI Engine";
                }
                else if (title_flag == 4)
                {
                    this.Title = "OCTAM v.2.0 - Audio data  |  Output back to AI Engine";
                }
                else if (title_flag == 5)
                {
                    this.Title = "OCTAM v.2.0 - Audio data  |  Audio input to AI Engine";
                }
            }


            /// <summary>
            /// Draws byte samples and always returns 1, even for null or empty input, where the
            /// canvas is simply left cleared. Bar i starts at x = i * 3, so 100 samples make the
            /// panel 100 * 3 + 21 = 321 pixels wide. Bytes are never negative, so every bar rises
            /// from the baseline.
            /// </summary>
            public int GraphWaveform_byte(byte[] data)
            {
                double canvas_width;
                double canvas_height;
                double baseline;
                double ratio;
                double bar_height_max;
                int bar_width = 2;

                int sample_count = 60;
                // Clearing first makes each call replace the previous waveform instead of drawing
                // over it.
                graphCanvas.Children.Clear();


                if (data == null || data.Length == 0)
                    return 1;
                else
                {
                    sample_count = data.Length;
                    canvas_width = graphCanvas.Width;
                    canvas_height = graphCanvas.Height;
                    // baseline is the baseline's height above the bottom, and bar_height_max, three
                    // pixels less, is the height handed to get_scale_ratio; with the 260-pixel
                    // canvas, baseline = 52 and bar_height_max = 49.
                    baseline = canvas_height/ height_divisor;
                    bar_height_max = baseline - (bar_width + 1);

                    // Widens the stack panel to fit every bar plus a margin so the scroll viewer
                    // can scroll across long sample blocks; the canvas keeps its own width and, by
                    // default, does not clip children drawn past it.
                    graphStPl.Width = sample_count * (bar_width + 1) + 20 + 1;
                    graphStPl.Height = canvas_height + 14 + 1;

                    // One brush converted from the hex colour, so every bar shares a single dark fill.
                    System.Windows.Media.SolidColorBrush rectBr = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom("#002E41");

                    System.Windows.Media.SolidColorBrush sldBrush = new System.Windows.Media.SolidColorBrush();
                    sldBrush.Color = System.Windows.Media.Colors.LightSlateGray;

                    Line line1 = new Line();
                    // The baseline spans the canvas width unless the bars run past it: 250 samples
                    // need 750 pixels, more than 600, so the line reaches 760.
                    if (sample_count * (bar_width + 1) > canvas_width)
                    {
                        line1.X2 = sample_count * (bar_width + 1) + 10;
                    }
                    else
                    {
                        line1.X2 = canvas_width;
                    }
                    line1.X1 = 0;
                    line1.Y1 = baseline;
                    line1.Y2 = baseline;
                    line1.Stroke = sldBrush;
                    line1.StrokeThickness = 1;
                    line1.SnapsToDevicePixels = true;
                    line1.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
                    Canvas.SetLeft(line1, 0);
                    // Canvas.SetBottom measures from the canvas bottom, so the line sits baseline
                    // pixels above it.
                    Canvas.SetBottom(line1, line1.Y2);
                    this.graphCanvas.Children.Add(line1);


                    List<Rect> Grec = new List<Rect>();
                    for (int i = 0; i < sample_count; i++)
                    {
                        // Example: a byte of 255 gives 255 / 2.55 = 100 percent, times (49 + 70) /
                        // 100, which is a bar 119 pixels tall, more than twice the baseline height
                        // of 52.
                        ratio = get_scale_ratio(MAX_AMPLITUDE_BYTE, data[i], bar_height_max);

                        double n;
                        // A negative ratio comes from a negative sample. The bar's height is made
                        // positive and its bottom is moved down by that height, so it hangs below
                        // the baseline and ends at it.
                        if (ratio < 0)
                        {
                            ratio *= -1;
                            n = baseline - ratio;
                        }
                        else
                        {
                            n = baseline;
                        }
                        // Rect.Top holds n, the bar's bottom offset, which the drawing loop below
                        // passes to Canvas.SetBottom.
                        Grec.Add(new Rect() { Width = bar_width, Height = ratio, Location = new Point(i * (bar_width + 1), n) });
                    }

                    foreach (Rect rec in Grec)
                    {
                        Rectangle r = new Rectangle();
                        r.Width = rec.Width;
                        r.Height = rec.Height;
                        r.Fill = rectBr;
                        graphCanvas.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        Canvas.SetLeft(r, rec.Left);
                        Canvas.SetBottom(r, rec.Top);
                        graphCanvas.Children.Add(r);
                    }

                }

                return 1;
            }
            /// <summary>
            /// Draws 16-bit samples the same way as GraphWaveform_byte, but scaled against
            /// MAX_AMPLITUDE_SHORT. Unlike bytes, these samples can be negative, so bars appear
            /// both above and below the baseline.
            /// </summary>
            public int GraphWaveform_short(short[] data)
            {
                double canvas_width;
                double canvas_height;
                double baseline;
                double ratio;
                double bar_height_max;
                int bar_width = 2;

                int sample_count = 60;
                graphCanvas.Children.Clear();


                if (data == null || data.Length == 0)
                    return 1;
                else
                {
                    sample_count = data.Length;
                    canvas_width = graphCanvas.Width;
                    canvas_height = graphCanvas.Height;
                    baseline = canvas_height/ height_divisor;
                    bar_height_max = baseline - (bar_width + 1);

                    graphStPl.Width = sample_count * (bar_width + 1) + 20 + 1;
                    graphStPl.Height = canvas_height + 14 + 1;

                    System.Windows.Media.SolidColorBrush rectBr = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom("#002E41");

                    System.Windows.Media.SolidColorBrush sldBrush = new System.Windows.Media.SolidColorBrush();
                    sldBrush.Color = System.Windows.Media.Colors.LightSlateGray;

                    Line line1 = new Line();
                    if (sample_count * (bar_width + 1) > canvas_width)
                    {
                        line1.X2 = sample_count * (bar_width + 1) + 10;
                    }
                    else
                    {
                        line1.X2 = canvas_width;
                    }
                    line1.X1 = 0;
                    line1.Y1 = baseline;
                    line1.Y2 = baseline;
                    line1.Stroke = sldBrush;
                    line1.StrokeThickness = 1;
                    line1.SnapsToDevicePixels = true;
                    line1.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
                    Canvas.SetLeft(line1, 0);
                    Canvas.SetBottom(line1, line1.Y2);
                    this.graphCanvas.Children.Add(line1);


                    List<Rect> Grec = new List<Rect>();
                    for (int i = 0; i < sample_count; i++)
                    {
                        // A negative short gives a negative ratio here, which the next step turns
                        // into a bar below the baseline.
                        ratio = get_scale_ratio(MAX_AMPLITUDE_SHORT, data[i], bar_height_max);

                        double n;
                        if (ratio < 0)
                        {
                            ratio *= -1;
                            n = baseline - ratio;
                        }
                        else
                        {
                            n = baseline;
                        }
                        Grec.Add(new Rect() { Width = bar_width, Height = ratio, Location = new Point(i * (bar_width + 1), n) });
                    }

                    foreach (Rect rec in Grec)
                    {
                        Rectangle r = new Rectangle();
                        r.Width = rec.Width;
                        r.Height = rec.Height;
                        r.Fill = rectBr;
                        graphCanvas.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        Canvas.SetLeft(r, rec.Left);
                        Canvas.SetBottom(r, rec.Top);
                        graphCanvas.Children.Add(r);
                    }

                }

                return 1;
            }



            /// <summary>
            /// Returns val_part as a fraction of val_total, multiplied by height + 70, and works
            /// through percentages. val_total / 100 is one percent, val_part over that is the
            /// percent, and that percent times one percent of height + 70 is the result. The sign
            /// of val_part carries through unchanged, and a val_total of 0 gives an infinite or NaN
            /// result.
            /// </summary>
            private double get_scale_ratio(double val_total, double val_part, double height)
            {
                double one_percent_height, one_percent_total, percent;
                
                double	offset_height = height + 70;
                
                one_percent_total = val_total / 100.0;
                percent = val_part / one_percent_total;
                one_percent_height = offset_height / 100.0;
                return percent * one_percent_height;
            }
        }
}
