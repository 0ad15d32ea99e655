/*
 * Shows a grid of discount/markup entries bound to Observable_Markup, with its heading and column
 * headers taken from the translated vocabulary. Setting valoreIniziale pushes a base value into
 * every entry already in the collection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using ValtaVio.Tabelle;
using Bralarex.Risorse;

namespace Bralarex.Talbetro.Controls
{
    /// <summary>
    /// Logica di interazione per PannelMarkup.xaml
    /// </summary>
    public partial class PannelMarkup : UserControl
    {
        public ObservableCollection<ScontoMaggiorazione> Observable_Markup { get; set; }

        public int numeroMarkupInGriglia { get; set; }

        public TipoScontoMaggiorazione tipo { get; set; }

        private double _valoreIniziale = 0.0;
        public double valoreIniziale 
        {
            // Write-only: assigning it updates every entry present at that moment; entries added
            // later are not changed here.
            set 
            {
                _valoreIniziale = value;

                if (Observable_Markup != null && Observable_Markup.Count > 0)
                {
                    foreach (ScontoMaggiorazione s in Observable_Markup)
                    {
                        s.valoreIniziale = value;
                    }
                }
            }
        }

        #region Costruttore e eventi

        public PannelMarkup()
        {
            InitializeComponent();

            Observable_Markup = new ObservableCollection<ScontoMaggiorazione>();

            if (this.IsLoaded)
            {
                Traduci();
            }

        }


        /// <summary>
        /// The grid is bound when it loads, so replacing Observable_Markup before then is what the
        /// grid ends up showing.
        /// </summary>
        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            GrigliaMarkup.ItemsSource = Observable_Markup;
            Traduci();
        }

        #endregion





        #region Metodo Traduci

        public void Traduci()
        {
            //**********************
            // intestazione riquadro (riepilogo)
            //**********************
            labelRiepilogo.Text = Bralarex.Risorse.Vocabolario.Markup;


            //**********************
            // header colonne...
            //**********************
            colPercentuale.Header = Bralarex.Risorse.Vocabolario.Markup + " (%)";
            // The percentage column header adds " (%)" to the markup word; the value column uses
            // its translated label as it is.
            colValore.Header = Bralarex.Risorse.Vocabolario.Value;
        }

        #endregion

    }

}
