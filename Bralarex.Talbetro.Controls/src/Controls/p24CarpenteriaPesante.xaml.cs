/*
 * A heavy-carpentry quote page offers three combo boxes for component count, maximum size and test
 * type. Their items come from the three public Observable_ collections. The caller must fill those
 * collections, and may set the three current-value properties, before the control loads, because
 * UserControl_Loaded binds the lists and preselects the stored values only then. Each
 * SelectionChanged handler writes the chosen item back to its property. Choosing a test type with
 * a Codice above zero enables the placements text box.
 */
namespace Bralarex.Talbetro.Controls
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for P24CarpenteriaPesante.xaml
    /// </summary>
    public partial class P24CarpenteriaPesante : UserControl
    {

        // Carpenteria pesante
        #region numero componenti

        public ObservableCollection<ValtaVio.Tabelle.ValoreBetweenInteri> Observable_NumerositaDistinta { get; set; }

        #endregion
        #region massimo ingombro

        /// <summary>
        /// Read only in UserControl_Loaded; replacing this collection after load does not change
        /// the combo box's items.
        /// </summary>
        public ObservableCollection<ValtaVio.Tabelle.ValoreBetweenInteri> Observable_MassimoIngombro { get; set; }

        #endregion
        #region qualità collaudo

        public ObservableCollection<ValtaVio.Tabelle.RecordInLingua> Observable_QualitàCollaudo { get; set; }

        #endregion

        #region RengeNumeroComponenti

        /// <summary>
        /// Holds the current component-count choice: set by the caller before load to preselect an
        /// item, then overwritten on every selection change.
        /// </summary>
        public ValtaVio.Tabelle.ValoreBetweenInteri RengeNumeroComponenti { get; set; }

        #endregion
        #region RangeMassimoIngombro

        public ValtaVio.Tabelle.ValoreBetweenInteri RengeMassimoIngombro { get; set; }

        #endregion
        #region QualitaCollaudo

        public ValtaVio.Tabelle.RecordInLingua TipoDiCollaudo { get; set; }

        #endregion

        /// <summary>
        /// Only labels are set here; the combo items are bound later, in UserControl_Loaded.
        /// </summary>
        public P24CarpenteriaPesante()
        {
            InitializeComponent();
            Traduci();
        }
        #region Metodi generali

        /// <summary>
        /// Traduce gli indirizzi grafici delle pagine del preventivo
        /// </summary>
        public void Traduci()
        {
            /////////////////////////////////////////////////////////
            // CARPENTERIA PESANTE  

            // subtitolo
            lblSubTitolo.Content = "";

            // numero componenti
            lblNumeroComponenti.Content = Bralarex.Risorse.Vocabolario.NumberComponents;

            // massimo ingombro
            lblMassimoIngombro.Content = Bralarex.Risorse.Vocabolario.MaximumSize + Environment.NewLine + "(" + Bralarex.Risorse.Vocabolario.Millimeter + ")";

            // tipo di collaudo
            lblTipoCollaudo.Content = Bralarex.Risorse.Vocabolario.Measurement_parts;

            // numero piazzamenti
            lblNumeroPiazzamenti.Content = Bralarex.Risorse.Vocabolario.number_of_machining + Environment.NewLine + "/" + Bralarex.Risorse.Vocabolario.number_of_placings;
        }

        public void DefaultInizio()
        {
        }
        #endregion

        private void ComboNumerositaComponenti_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The direct cast gives null when the selection is cleared and throws
            // InvalidCastException if the selected value is of another type.
            RengeNumeroComponenti = (ValtaVio.Tabelle.ValoreBetweenInteri)ComboNumerositaComponenti.SelectedValue;
        }

        private void ComboMassimoIngombro_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RengeMassimoIngombro = (ValtaVio.Tabelle.ValoreBetweenInteri)ComboMassimoIngombro.SelectedValue;
        }

        private void ComboTipoCollaudo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TipoDiCollaudo = (ValtaVio.Tabelle.RecordInLingua)ComboTipoCollaudo.SelectedValue;

            // The text box is disabled both when no test type is selected and when its Codice is
            // zero or negative. For example, Codice 0 disables it and Codice 2 enables it.
            if ((TipoDiCollaudo != null) && (TipoDiCollaudo.Codice > 0))
            {
                txtNumeroPiazzamenti.IsEnabled = true;
            }
            else
            {
                txtNumeroPiazzamenti.IsEnabled = false;
            }
        }

        /// <summary>
        /// Loaded can fire more than once, for example when the control is added to the visual tree
        /// again, and each time it rebinds the lists and reapplies the stored values.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // IMPOSTA LE Observable collection dei combobox
            ComboNumerositaComponenti.ItemsSource = Observable_NumerositaDistinta;
            // The three lists are bound only here, so collections assigned after load are not
            // shown.
            ComboMassimoIngombro.ItemsSource = Observable_MassimoIngombro;
            ComboTipoCollaudo.ItemsSource = Observable_QualitàCollaudo;

            // NELL'ITEMSOURCE HO PASSATO UNA COLLEZIONE DI OGGETTI CHE SONO STATI PASSATI IN ValoreBetweenInteri, QUINDI
            // UTILIZZIAMO QUESTO PER IMPOSTARE SELECTEDVALUE CHE DEVE ESSERE DELLO STESSO OGGETTO Valorebetweeninteri
            ComboNumerositaComponenti.SelectedValue = RengeNumeroComponenti;
            // The text is also set from Descrizione so that the box shows the stored choice. A
            // null choice clears the text.
            if (RengeNumeroComponenti != null)
                ComboNumerositaComponenti.Text = RengeNumeroComponenti.Descrizione;
            else
                ComboNumerositaComponenti.Text = null;

            ComboMassimoIngombro.SelectedValue = RengeMassimoIngombro;
            if (RengeMassimoIngombro != null)
                ComboMassimoIngombro.Text = RengeMassimoIngombro.Descrizione;
            else
                ComboMassimoIngombro.Text = null;

            // The stored test type is reapplied in the same way as the two ranges above.
            ComboTipoCollaudo.SelectedValue = TipoDiCollaudo;
            if (TipoDiCollaudo != null)
                ComboTipoCollaudo.Text = TipoDiCollaudo.Descrizione;
            else
                ComboTipoCollaudo.Text = null;
        }
    }
}
