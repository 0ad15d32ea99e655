/*
 * A quote header control shows labelled fields for creation date, description, item and quantity.
 * Traduci fills the labels from Vocabolario, and DefaultInizio resets the inputs. The constructor
 * also starts a separate thread that runs Conta.
 */
namespace Bralarex.Talbetro.Controls
{
    using System.Timers;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for P24Header.xaml
    /// </summary>
    public partial class P24Header : UserControl
    {
        static int i = 0;
        /// <summary>
        /// Unlike the other pages, this constructor does not call Traduci, so the labels keep their
        /// XAML text until a caller calls it.
        /// </summary>
        public P24Header()
        {
            InitializeComponent();

            Thread thread = new Thread(Conta);
            thread.Start();
        }

        private void Conta()
        {
            System.Timers.Timer aTimer = new System.Timers.Timer(10000);

            aTimer.Interval = 2000;
            aTimer.Enabled = true;
            aTimer.Start();

            for (int i=10;i>0;i--)
            {
                Thread.Sleep(1000);
            }
        }

        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            i++;
        }

        #region Metodi generali

        /// <summary>
        /// Traduce gli indirizzi grafici delle pagine del preventivo
        /// </summary>
        public void Traduci()
        {
            // data creazione
            lblDataCreazione.Content = Bralarex.Risorse.Vocabolario.DateCreation;

            // descrizione
            lblDescrizione.Content = Bralarex.Risorse.Vocabolario.Description;

            // articolo
            lblItem.Content = Bralarex.Risorse.Vocabolario.Item;

            // quantità
            lblQty.Content = Bralarex.Risorse.Vocabolario.Qty;
        }

        /// <summary>
        /// Resetta i dati iniziali
        /// </summary>
        public void DefaultInizio()
        {
            txtArticolo.Text = "";
            txtDescrizione.Text = "";
            // Quantity resets to "1" while the article and description are cleared to empty.
            txtQuantita.Text = "1";
            txtDataCreazione.Now();
        }
        #endregion
    }
}
