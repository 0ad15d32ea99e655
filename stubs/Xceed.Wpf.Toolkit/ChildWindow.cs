// Stand-in for the ChildWindow of the Xceed WPF Toolkit: a panel drawn on WindowBackground with a close
// button; it shows only while WindowState is Open.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    public enum WindowState { Closed, Open }

    /// <summary>
    /// Unlike the Xceed ChildWindow, this has no Caption, IsModal, Show, Close or Closed event, and
    /// it cannot be dragged.
    /// </summary>
    public class ChildWindow : ContentControl
    {
        public static readonly RoutedCommand ComandoChiudi = new RoutedCommand();

        public static readonly DependencyProperty WindowStateProperty = DependencyProperty.Register("WindowState", typeof(WindowState), typeof(ChildWindow), new PropertyMetadata(WindowState.Closed));
        public WindowState WindowState { get { return (WindowState)GetValue(WindowStateProperty); } set { SetValue(WindowStateProperty, value); } }

        public static readonly DependencyProperty WindowBackgroundProperty = DependencyProperty.Register("WindowBackground", typeof(Brush), typeof(ChildWindow));
        public Brush WindowBackground { get { return (Brush)GetValue(WindowBackgroundProperty); } set { SetValue(WindowBackgroundProperty, value); } }

        static ChildWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ChildWindow), new FrameworkPropertyMetadata(typeof(ChildWindow)));
        }

        public ChildWindow()
        {
            CommandBindings.Add(new CommandBinding(ComandoChiudi, (s, e) => WindowState = WindowState.Closed));
        }
    }
}
