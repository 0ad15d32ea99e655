/*
 * A WPF control that edits a list of machining steps in a grid and writes their summed cost into a
 * summary grid it contains. Observable_ciclo feeds the grid GrigliaFasi1 when the grid loads.
 * Observable_riepilogoCiclo reads and writes the collection held by Griglia_Output. After each
 * cell edit, the row is committed and the summary is recalculated. Setting quotation chooses which
 * columns are shown. Setting CurrentDatabase rewrites the column headers with the default currency
 * code.
 */
using Xceed.Wpf.Toolkit;
using System.Collections.ObjectModel;
using System;
using System.Windows;
using System.Windows.Controls;
using ValtaVio.Tabelle;
using System.Linq;

namespace Bralarex.Talbetro.Controls
{
    /// <summary>
    /// Interaction logic for LavorazioniP22.xaml
    /// </summary>
    public partial class LavorazioniP22 : UserControl
    {
        /// <summary>
        /// Reentrancy guard for CommitEdit. It is true only while a row commit is running.
        /// </summary>
        private bool EditCommited = false;

        public ObservableCollection<LavorazioneP22> Observable_ciclo { get; set; }
        /// <summary>
        /// Has no backing field. Both accessors go straight to Griglia_Output, so this works only
        /// after InitializeComponent has created that child.
        /// </summary>
        public ObservableCollection<ValoreCiclo> Observable_riepilogoCiclo
        {
            get { return this.Griglia_Output.Observable_riepilogoCiclo; }
            set { this.Griglia_Output.Observable_riepilogoCiclo = value; }
        }


        private PreventivoTalbetro _quotation = null;
        public PreventivoTalbetro quotation
        {
            get
            {
                return _quotation;
            }
            set
            {
                // Clearing the quotation with null keeps the current column visibility, because
                // Impostazioni runs only for a non-null value.
                _quotation = value;

                if (value != null)
                {
                    Impostazioni();
                }
            }
        }

        public LavorazioniP22()
        {
            InitializeComponent();
        }

        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // The grid is bound once, on load. Observable_ciclo must already be set by then, and
            // assigning a new collection later does not rebind the grid.
            GrigliaFasi1.ItemsSource = Observable_ciclo;
            // Creating a context here goes through the CLR setter, so Traduci runs and the headers
            // get translated even if no database was supplied.
            if (this.CurrentDatabase == null)
                this.CurrentDatabase = new Quotaci.Models.MekDBContext_NODB();
            
        }

        public void DefaultInizio()
        {
        }

        public void Impostazioni()
        {
            // All three columns are made visible first, so switching from a MultiPhase quotation
            // to another type shows them again.
            this.ColCostoOrario.Visibility = System.Windows.Visibility.Visible;
            this.ColTempoLavorazione.Visibility = System.Windows.Visibility.Visible;
            this.ColTempoSetup.Visibility = System.Windows.Visibility.Visible;

            if (_quotation != null)
            {
                if (_quotation.tipoPreventivo == TipoPreventivoTalbetro.MultiPhase)
                {
                    this.ColCostoOrario.Visibility = System.Windows.Visibility.Hidden;
                    this.ColTempoLavorazione.Visibility = System.Windows.Visibility.Hidden;
                    this.ColTempoSetup.Visibility = System.Windows.Visibility.Hidden;
                }
            }

        }

        #region Database

        /// <summary>
        /// Deependency Property Database
        /// </summary>
        public static readonly DependencyProperty CurrentDBProperty = DependencyProperty.Register(
            "CurrentDatabase", typeof(Quotaci.Models.MekDBContext_NODB),
            typeof(LavorazioniP22),
            new PropertyMetadata(null)
            );


        /// <summary>
        /// Database 
        /// </summary>
        public Quotaci.Models.MekDBContext_NODB CurrentDatabase
        {
            get
            {
                return (Quotaci.Models.MekDBContext_NODB)GetValue(CurrentDBProperty);
            }
            set
            {
                // Only assignments through this CLR wrapper call Traduci. A value set on
                // CurrentDBProperty through WPF bindings or SetValue does not pass through here.
                SetValue(CurrentDBProperty, value);
                this.Traduci();
            }
        }

        /// <summary>
        /// Quando reimposto l'ordine 
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        public static void OnCurrentOrderPropertyChanged(DependencyObject Sender, DependencyPropertyChangedEventArgs e)
        {
            LavorazioniP22 Senderobj = Sender as LavorazioniP22;
            Quotaci.Models.MekDBContext_NODB NewOrder = e.NewValue as Quotaci.Models.MekDBContext_NODB;
            Quotaci.Models.MekDBContext_NODB OldOrder = e.OldValue as Quotaci.Models.MekDBContext_NODB;

            if (OldOrder != null && Senderobj != null)
            {
            }
            if (NewOrder != null && Senderobj != null)
            {
            }
        }

        public void Traduci()
        {
            // Every cost header ends with the default currency's three-letter code in parentheses,
            // and the time headers state their unit. The total header has no line break before its
            // code.
            if (this.CurrentDatabase != null)
            {
                this.ColFase.Header = Bralarex.Risorse.Vocabolario.Task;
                this.ColCostoOrario.Header = Bralarex.Risorse.Vocabolario.HourlyCost + System.Environment.NewLine + "(" + this.CurrentDatabase.ValutaDefault.CURRCODE3 + ")";
                this.ColCostoProporzionale.Header = Bralarex.Risorse.Vocabolario.CostProcessing + System.Environment.NewLine + "(" + this.CurrentDatabase.ValutaDefault.CURRCODE3 + ")";
                this.ColCostoInvProporzionale.Header = Bralarex.Risorse.Vocabolario.CostSetup + System.Environment.NewLine + "(" + this.CurrentDatabase.ValutaDefault.CURRCODE3 + ")";
                this.ColCostoAPezzo.Header = Bralarex.Risorse.Vocabolario.CostAdded + System.Environment.NewLine + "(" + this.CurrentDatabase.ValutaDefault.CURRCODE3 + ")";
                this.ColTempoLavorazione.Header = Bralarex.Risorse.Vocabolario.TimeProcessing + System.Environment.NewLine + "(" + Bralarex.Risorse.Vocabolario.HundredthsOfhour + ")";
                this.ColTempoSetup.Header = Bralarex.Risorse.Vocabolario.TimeSetUp + System.Environment.NewLine + "(" + Bralarex.Risorse.Vocabolario.HundredthsOfhour + ")";
                ColCostoTotale.Header = Bralarex.Risorse.Vocabolario.Total + "(" + this.CurrentDatabase.ValutaDefault.CURRCODE3 + ")";            
            }

            // Runs even when there is no database, so the summary grid is translated regardless.
            Griglia_Output.Traduci();
        }

        #endregion

        /// <summary>
        /// La somma dei Costi proporzionali lavorazione Morfologia deve andare nel Riepilogo Ciclo (valore riferimento id 4).
        /// </summary>
        private void CalcolaLavorazioni()
        {
            // Adds up the per-unit morphology machining cost of every step and rounds the sum to
            // two decimals. For example, 3.2 + 1.456 = 4.656, which becomes 4.66. The summary must
            // contain an entry with id 4 to receive it.
            double CCCMorfologia = Observable_ciclo.Sum(v => v.CostoLavorazioneMorfologiaUnitaria);
            this.Observable_riepilogoCiclo.Where(v => v.id.Equals(4)).FirstOrDefault().Valore = Math.Round(CCCMorfologia, 2);
        }
        
        private void MyDataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
        }

        private void CommitEdit()
        {
            if (!EditCommited)
            {
                // Committing the row can raise the cell edit-ending event again, which would call
                // back into this method. The flag makes that nested call do nothing.
                EditCommited = true;
                GrigliaFasi1.CommitEdit(DataGridEditingUnit.Row, true);
                EditCommited = false;
            }
        }

        private void GrigliaFasi1_CurrentCellChanged(object sender, EventArgs e)
        {            
        }

        private void GrigliaFasi1_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // The commit pushes the edited value into the bound item first, so the sum that
            // follows sees the new number rather than the old one.
            CommitEdit();
            CalcolaLavorazioni();
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
        }

        private void GrigliaFasi1_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
        }
        public void ToString()
        {
            if (this.Observable_ciclo != null)
            {
                if (this.Observable_ciclo.Count > 0)
                {
                    string Output = "";

                    foreach (LavorazioneP22 Mt in Observable_ciclo)
                    {
                        Output = Output + Mt.ToString() + System.Environment.NewLine;
                    }
                }
            }
        }


    }
}
