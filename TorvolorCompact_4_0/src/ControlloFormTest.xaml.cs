/*
 * Uses the same forwarding as the documents panel: the header's close click becomes
 * clickSullaChiusuraSullHeader, carrying the header's title and this control so the host can close
 * the whole test panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BraveRix
{
    /// <summary>
    /// Logica di interazione per ControlloFormTest.xaml
    /// </summary>
    public partial class ControlloFormTest : UserControl
    {
        public event delegatoChiudiControlloForm clickSullaChiusuraSullHeader;
        
        public ControlloFormTest()
        {
            InitializeComponent();

            
        }

        public ControlloFormTest(string title)
            : this()
        {
            Header.Title.Content = title;
            
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Every Loaded adds one more subscription, so if Loaded fires again after
            // re-attachment the forwarded event is raised once per subscription.
            Header.clickSullaChiusura += new delegatoChiudiControlloForm(Header_clickSullaChiusura);
           
        }

        private void Header_clickSullaChiusura(object sender, EventArgs e)
        {
            
            // With no subscriber the click is dropped without effect.
            if (clickSullaChiusuraSullHeader != null)
            {
                clickSullaChiusuraSullHeader(this, new delegatoChiudiControlloFormeEventArgs(Header.Title.Content.ToString(), this));
            }
        }
    }
}
