/*
 * A closable panel with a title label: its close button raises clickSullaChiusura, passing the
 * title text and this control so the host knows which panel to remove.
 */
using System.Windows;
using System.Windows.Controls;

namespace BraveRix
{
    /// <summary>
    /// Logica di interazione per ControlloForm.xaml
    /// </summary>
    public partial class ControlloForm : UserControl
    {
        public event delegatoChiudiControlloForm clickSullaChiusura;
        
        public ControlloForm()
        {
            InitializeComponent();
        }

        public ControlloForm(string title)
            : this()
        {
            Title.Content = title;
        }

        private void BtnChisura_Click(object sender, RoutedEventArgs e)
        {
            if (clickSullaChiusura != null)
            {
                // Title.Content must be non-null when the button is clicked, because ToString is
                // called on it.
                clickSullaChiusura(this, new delegatoChiudiControlloFormeEventArgs(Title.Content.ToString(), this));
            }
        }
    }
}
