/*
 * Hosts the WizardLicenze control and closes the window once the control finishes. Window_Loaded
 * loads data for the "TALBETRO" key and subscribes to the control's two events, each of which just
 * calls Close. CreaNuovaLicenza drives the control directly instead, writing its config XML file
 * and closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Bralarex.Talbetro.Controls;
namespace Talbetro
{
    /// <summary>
    /// Interaction logic for FormLicenzeTalbetro.xaml
    /// </summary>
    public partial class FormLicenzeTalbetro : Window
    {
        public FormLicenzeTalbetro()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (this!=null)
            {
                WizardLicenze.CaricaDatiLicenza("TALBETRO");
                WizardLicenze.eseguitoSalvatggio += WizardLicenze_eseguitoSalvatggio;
                WizardLicenze.chiudiSenzaSalvare += WizardLicenze_chiudiSenzaSalvare;
            }
        }

        private void WizardLicenze_chiudiSenzaSalvare(object sender, EventArgs e)
        {
            Close();
        }

        private void WizardLicenze_eseguitoSalvatggio(object sender, EventArgs e)
        {
            Close();
        }

        private void WizardLicenze_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public void CreaNuovaLicenza()
        {
            if (this != null)
            {
                // Data for "TALBETRO" is loaded first, then GetNomeFile for the same key supplies
                // the file name that CreaFileConfigXml writes.
                WizardLicenze.CaricaDatiLicenza("TALBETRO");
                string nomeFile = WizardLicenze.GetNomeFile("TALBETRO");
                WizardLicenze.CreaFileConfigXml(nomeFile);
                // Closes directly, so this path does not rely on the event handlers attached in
                // Window_Loaded.
                Close();
            }
        }
    }
}
