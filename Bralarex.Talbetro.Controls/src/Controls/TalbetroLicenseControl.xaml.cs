namespace Bralarex.Talbetro.Controls
{
    using System.Net.Mail;
    using System.Net.Mime;
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Controls;
    using Xceed.Wpf.Toolkit;

    /// <summary>
    /// Logica di interazione per TalbetroLicenseControl.xaml
    /// </summary>
    public partial class TalbetroLicenseControl : System.Windows.Controls.UserControl
    {
        public TalbetroLicenseControl()
        {
            // Loads the layout from TalbetroLicenseControl.xaml, so it must run before any code
            // uses the control's content.
            InitializeComponent();
        }
    }
}
