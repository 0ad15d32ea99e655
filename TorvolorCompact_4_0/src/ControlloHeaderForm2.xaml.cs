/*
 * A title bar variant whose close click raises clickSullaChiusura with only the title text,
 * passing no control in the event arguments, so a handler must find the panel to close from the
 * title alone.
 */
using System.Windows;
using System.Windows.Controls;

namespace BraveRix
{
    /// <summary>
    /// Logica di interazione per ControlloHeaderForm2.xaml
    /// </summary>
   
        public partial class ControlloHeaderForm2 : UserControl
        {
            
            public event delegatoChiudiControlloForm clickSullaChiusura;
           
            public ControlloHeaderForm2()
            {
                InitializeComponent();
            }

            public ControlloHeaderForm2(string title)
                : this()
            {
                Title.Content = title;
            }
          

            private void BtnChisura_Click(object sender, RoutedEventArgs e)
            {
                if (clickSullaChiusura != null)
                {
                    // This calls ToString on Title.Content, which must be set by then.
                    clickSullaChiusura(this, new delegatoChiudiControlloFormeEventArgs(Title.Content.ToString()));
                }
            }
    }
}
