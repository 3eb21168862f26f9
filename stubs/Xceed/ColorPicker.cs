// Stand-in for the ColorPicker of the Extended WPF Toolkit (Xceed), which no package registry serves here.
// Only what settingsWindow uses: a Control with the dependency property SelectedColor (Color?) and the
// routed event SelectedColorChanged. It shows its Background as a swatch; clicking it opens a small popup
// of colour swatches, and choosing one sets SelectedColor, which raises SelectedColorChanged.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    public class ColorPicker : Control
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color?), typeof(ColorPicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(SelectedColorChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color?>), typeof(ColorPicker));

        /// <summary>
        /// Only these 24 fixed colours can be chosen, with no advanced or recent-colours mode,
        /// unlike the toolkit's picker, whose AvailableColors and StandardColors lists are
        /// settable.
        /// </summary>
        static readonly Color[] palette =
        {
            Colors.Black, Colors.DimGray, Colors.Gray, Colors.Silver, Colors.White, Colors.Maroon,
            Colors.Red, Colors.OrangeRed, Colors.Orange, Colors.Gold, Colors.Yellow, Colors.Olive,
            Colors.Lime, Colors.Green, Colors.Teal, Colors.Cyan, Colors.DeepSkyBlue, Colors.Blue,
            Colors.Navy, Colors.Purple, Colors.Magenta, Colors.HotPink, Colors.Brown, Colors.Tan
        };

        readonly Popup popup = new Popup { StaysOpen = false, Placement = PlacementMode.Bottom };

        public ColorPicker()
        {
            var swatch = new FrameworkElementFactory(typeof(Border));
            // The swatch shows Background, not SelectedColor, so choosing a colour leaves it
            // unchanged in this stub; the toolkit's picker displays the selected colour.
            swatch.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            swatch.SetValue(Border.BorderBrushProperty, Brushes.Gray);
            swatch.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            Template = new ControlTemplate(typeof(ColorPicker)) { VisualTree = swatch };
            Background = Brushes.White;
            MinWidth = 40;
            MinHeight = 20;
            IsEnabledChanged += (s, e) => Opacity = IsEnabled ? 1.0 : 0.5;

            var grid = new UniformGrid { Columns = 6, Background = Brushes.White };
            foreach (Color c in palette)
            {
                var b = new Button { Width = 22, Height = 22, Margin = new Thickness(1), Background = new SolidColorBrush(c), ToolTip = c.ToString() };
                b.Click += (s, e) => { popup.IsOpen = false; SelectedColor = c; };
                grid.Children.Add(b);
            }
            popup.Child = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = grid };
            popup.PlacementTarget = this;
        }

        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            popup.IsOpen = true;
            e.Handled = true;
        }

        static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ColorPicker)d;
            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color?>((Color?)e.OldValue, (Color?)e.NewValue, SelectedColorChangedEvent));
        }
    }
}
