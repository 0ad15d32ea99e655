// Stand-in for the About box of Gat.Controls: the view's code; the link opens in the default browser.
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Gat.Controls
{
    public partial class AboutControlView : UserControl
    {
        public AboutControlView()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(e.Uri.AbsoluteUri);
        }
    }
}
