using ControlliMekerp;
using System.Windows;
using System.Windows.Controls;
using Bralarex.Risorse;
using Bralarex.Resources;


namespace BraveRix
{
    /// <summary>
    /// Interaction logic for QAnagraficoDati01.xaml
    /// </summary>
    public partial class QAnagraficoDati01 : UserControl
    {
        #region Costruttori
        public QAnagraficoDati01()
        {
            InitializeComponent();
        }
        #endregion

        #region Pulsanti
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this == null) return;
            // Loaded fires again whenever the control re-enters the tree, so the texts follow the
            // language current at that moment.
            this.Traduci();
        }

        // Traduce in lingua le scritte di questo controllo,
        // in relazione al valore corrente della lingua utente
        public void Traduci()
        {
            lblRagioneSociale.Content = Vocabolario.DefaultCompanyName;
            // The watermark shows only while the field is empty, so setting it leaves typed text
            // untouched.
            txtRagioneSociale.Watermark = Vocabolario.CompanyName;
            lblEmailAddress.Content = Vocabolario.EmailAddress;
        }
        #endregion
    }
}
