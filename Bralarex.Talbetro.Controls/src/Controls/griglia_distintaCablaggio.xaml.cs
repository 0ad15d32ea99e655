/*
 * User control that shows the Observable_distinta collection in a data grid and acts as its own
 * binding source. When the grid raises Loaded, it runs Impostazioni, hands the collection to
 * GrigliaComponenti1 as its items source, and then sets three column headers from localized
 * Vocabolario resource strings.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using ValtaVio.Tabelle;

namespace Bralarex.Talbetro.Controls
{
    /// <summary>
    /// Logica di interazione per griglia_distintaCablaggio.xaml
    /// </summary>
    public partial class griglia_distintaCablaggio : UserControl
    {
        public ObservableCollection<RecordRigaDBPlus>       Observable_distinta           { get; set; }
      
        public TipoPreventivoTalbetro tipoDistinta { get; set; }
        public griglia_distintaCablaggio()
        {
            InitializeComponent();
            // With the control as its own DataContext, bindings that inherit this context resolve
            // against the control's properties rather than the host's.
            this.DataContext = this;
          
        }

        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {

           

           Impostazioni();
            // The collection is handed over only when Loaded fires, so Observable_distinta must
            // already be set by then; a collection assigned later reaches the grid only on a later
            // Loaded.
            GrigliaComponenti1.ItemsSource = Observable_distinta;
            Traduci();


        }

        public void Impostazioni()
        {
           
      
           
        }
        public void Traduci()
        {
            ColQty.Header = Bralarex.Risorse.Vocabolario.Number; //quantità
            ColDescrizione.Header = Bralarex.Risorse.Vocabolario.Description; //descrizione
            ColMoltiplicatoreQta.Header = Bralarex.Risorse.Vocabolario.Connection_points; //molt
          
         
        }
        private void Observable_distinta_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
           
        }
    }
}
