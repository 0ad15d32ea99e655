/*
 * A title bar whose close button raises clickSullaChiusura with its title and its parent, so
 * handlers receive the hosting panel rather than the header.
 */
using System.Windows;
using System.Windows.Controls;

namespace BraveRix
{
    /// <summary>
    /// Logica di interazione per ControlloHeaderForm.xaml
    /// </summary>
    public partial class ControlloHeaderForm : UserControl
    {
        public event delegatoChiudiControlloForm clickSullaChiusura;
       
        public ControlloHeaderForm()
        {
            InitializeComponent();
        }

        public ControlloHeaderForm(string title)
            : this()
        {
            Title.Content = title;
        }
      

        private void BtnChisura_Click(object sender, RoutedEventArgs e)
        {
            if (clickSullaChiusura != null)
            {
                // The parent must be a UserControl or null, because any other parent type makes
                // this cast throw.
                clickSullaChiusura(this, new delegatoChiudiControlloFormeEventArgs(Title.Content.ToString(),(UserControl) this.Parent));
            }
        }

       
    }
}
