// Stand-in for the IntegerUpDown of the Xceed WPF Toolkit: a number box (Value as int?, empty is null)
// with up and down buttons that step the value by one.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    public class IntegerUpDown : Control
    {
        public static readonly RoutedCommand ComandoSu = new RoutedCommand();
        public static readonly RoutedCommand ComandoGiu = new RoutedCommand();

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int?), typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public int? Value { get { return (int?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }

        static IntegerUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IntegerUpDown), new FrameworkPropertyMetadata(typeof(IntegerUpDown)));
        }

        public IntegerUpDown()
        {
            CommandBindings.Add(new CommandBinding(ComandoSu, (s, e) => Value = (Value ?? 0) + 1));
            CommandBindings.Add(new CommandBinding(ComandoGiu, (s, e) => Value = (Value ?? 0) - 1));
        }
    }
}
