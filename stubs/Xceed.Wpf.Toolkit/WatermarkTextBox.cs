// Stand-in for the WatermarkTextBox of the Xceed WPF Toolkit: a TextBox that shows Watermark while it is empty.
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark", typeof(object), typeof(WatermarkTextBox));
        public object Watermark { get { return GetValue(WatermarkProperty); } set { SetValue(WatermarkProperty, value); } }

        static WatermarkTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WatermarkTextBox), new FrameworkPropertyMetadata(typeof(WatermarkTextBox)));
        }
    }
}
