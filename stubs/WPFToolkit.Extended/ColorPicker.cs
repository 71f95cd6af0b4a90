// Stand-in for the Extended WPF Toolkit's ColorPicker: a drop-down of colour swatches whose
// choice is SelectedColor.
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A ComboBox whose items are SolidColorBrush swatches, one for each public static Colors
    /// property. SelectedColor and the selected item keep each other in step, and a colour that is
    /// not yet listed is added as a new swatch and selected.
    /// </summary>
    public class ColorPicker : ComboBox
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public ColorPicker()
        {
            FrameworkElementFactory swatch = new FrameworkElementFactory(typeof(Rectangle));
            swatch.SetValue(Rectangle.WidthProperty, 32.0);
            swatch.SetValue(Rectangle.HeightProperty, 14.0);
            swatch.SetBinding(Shape.FillProperty, new System.Windows.Data.Binding());
            ItemTemplate = new DataTemplate { VisualTree = swatch };
            foreach (PropertyInfo property in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
                AddSwatch((Color)property.GetValue(null, null));
            ShowColor(SelectedColor);
        }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ColorPicker)d).ShowColor((Color)e.NewValue);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SolidColorBrush swatch = SelectedItem as SolidColorBrush;
            if (swatch != null)
                SelectedColor = swatch.Color;
        }

        private void ShowColor(Color color)
        {
            foreach (SolidColorBrush swatch in Items)
            {
                if (swatch.Color == color)
                {
                    SelectedItem = swatch;
                    return;
                }
            }
            SelectedItem = AddSwatch(color);
        }

        private SolidColorBrush AddSwatch(Color color)
        {
            SolidColorBrush swatch = new SolidColorBrush(color);
            Items.Add(swatch);
            return swatch;
        }
    }
}
