/*
 * Re-raises the embedded header's close click as clickSullaChiusuraSullHeader, with this control
 * as sender and in the event arguments, so the host removes the whole panel rather than only its
 * header.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BraveRix
{
    /// <summary>
    /// Logica di interazione per ControlloFormDocumenti.xaml
    /// </summary>
    public partial class ControlloFormDocumenti : UserControl
    {
        public event delegatoChiudiControlloForm clickSullaChiusuraSullHeader;
        
        public ControlloFormDocumenti()
        {
            InitializeComponent();

            
        }

        public ControlloFormDocumenti(string title)
            : this()
        {
            Header.Title.Content = title;
            
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The subscription is made on Loaded rather than in the constructor, so header clicks
            // before the first load are not forwarded.
            Header.clickSullaChiusura += new delegatoChiudiControlloForm(Header_clickSullaChiusura);
           
        }

        private void Header_clickSullaChiusura(object sender, EventArgs e)
        {
            
            if (clickSullaChiusuraSullHeader != null)
            {
                clickSullaChiusuraSullHeader(this, new delegatoChiudiControlloFormeEventArgs(Header.Title.Content.ToString(), this));
            }
        }
    }
}
