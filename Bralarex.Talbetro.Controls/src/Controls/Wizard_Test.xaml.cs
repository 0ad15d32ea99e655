/*
 * Wraps an Xceed Toolkit wizard in a WPF UserControl, with handlers shaped for the wizard's
 * finish, page-change, next and previous routed events and for the control's Loaded event.
 */
using Xceed.Wpf.Toolkit;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Bralarex.Talbetro.Controls
{
    /// <summary>
    /// UserControl programmato per la dimostrazione e test del Wizard
    /// </summary>
    public partial class Wizard_Test : UserControl
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public Wizard_Test()
        {
            // Builds the XAML-defined visual tree and hooks up any handlers named there.
            InitializeComponent();
        }

        #region Eventi

        private void Wizard_Finish(object sender, RoutedEventArgs e)
        {
            
        }

        private void Wizard_PageChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// CancelRoutedEventArgs lets a handler stop the move forward by setting Cancel.
        /// </summary>
        private void Wizard_Next(object sender, Xceed.Wpf.Toolkit.Core.CancelRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Setting Cancel here would keep the wizard on its current page.
        /// </summary>
        private void Wizard_Previous(object sender, Xceed.Wpf.Toolkit.Core.CancelRoutedEventArgs e)
        {
        }
        #endregion Eventi

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
           
        }
    }
}
