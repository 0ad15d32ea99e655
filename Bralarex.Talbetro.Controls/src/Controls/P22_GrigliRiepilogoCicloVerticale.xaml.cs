/*
 * A WPF user control that shows a grid of cycle values, with column headers and a title taken from
 * Vocabolario; the grid's item source is set in the constructor and again when the grid loads.
 */
using System.Collections.ObjectModel;
using ValtaVio;
using System.Windows;
using System.Windows.Controls;
using ValtaVio.Tabelle;
using ValtaVio.Funzioni;
using Bralarex.Risorse;


namespace Bralarex.Talbetro.Controls
{
    public partial class P22_GrigliRiepilogoCicloVerticale : UserControl
    {
        public ObservableCollection<ValoreCiclo> Observable_riepilogoCiclo { get; set; }
        public bool IsModificabile { set; get; }

       

        public P22_GrigliRiepilogoCicloVerticale()
        {
            InitializeComponent();

            GrigliaValori1.ItemsSource = Observable_riepilogoCiclo;
            Traduci();
        }

        public void Traduci()
        {
            ColCosto.Header = Vocabolario.Value;
            ColFase.Header = Vocabolario.Description;
            labelRiepilogo.Text = Vocabolario.Summary;
        }
        
        private void GrigliaValori1_GotFocus(object sender, RoutedEventArgs e)
        { }

        private void GrigliaValori1_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting it again here means a collection assigned to Observable_riepilogoCiclo after
            // construction still reaches the grid, since the constructor bound whatever the
            // property held at that moment.
            GrigliaValori1.ItemsSource = Observable_riepilogoCiclo;
        }

    }
}
