/*
 * A WPF user control that lets the user pick a lathe, a maximum-size range and a type of part
 * inspection from three combo boxes, with labels filled from the localized vocabulary. The caller
 * fills the three observable lists and the preselected values. On Loaded these become the combo
 * sources and selections. The size and inspection selection handlers then write the user's choice
 * back into the matching properties.
 */
using ValtaVio.Tabelle;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Bralarex.Talbetro.Controls
{
    /// <summary>
    /// P24TornituraAPeso.xaml 
    /// </summary>
    public partial class P24TornituraAPeso : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Option lists supplied by the caller; they are attached to the combos in
        /// UserControl_Loaded, so they must be assigned before the control loads.
        /// </summary>
        public ObservableCollection<Tornio> Observable_listaTorni { get; set; }
        public ObservableCollection<ValoreBetweenInteri> Observable_MassimoIngombro { get; set; }
        public ObservableCollection<RecordInLingua> Observable_QualitàCollaudo { get; set; }

        /// <summary>
        /// Current choices: read on Loaded to preselect each combo, then overwritten by the
        /// matching SelectionChanged handler, becoming null when the selection is cleared.
        /// </summary>
        public Tornio TornioProposto { get; set; }
        public ValoreBetweenInteri RengeMassimoIngombro { get; set; }
        public RecordInLingua TipoDiCollaudo { get; set; }

        /// <summary>
        /// Dependency property with a null default and no change callback, so it can be bound
        /// through the DataContext set in the constructor.
        /// </summary>
        public string myTornioPropostoStringa
        {
            get { return (string)GetValue(myTornioPropostoStringaProperty); }
            set { SetValue(myTornioPropostoStringaProperty, value); }
        }

        // Using a DependencyProperty as the backing store for myTornioPropostoStringa.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty myTornioPropostoStringaProperty =
            DependencyProperty.Register("myTornioPropostoStringa", typeof(string), typeof(P24TornituraAPeso), new PropertyMetadata(null));




        public P24TornituraAPeso()
        {
            InitializeComponent();
            // Pointing DataContext at the control itself lets the XAML bind directly to these
            // properties.
            DataContext = this;

            ComboTipoCollaudo.ItemsSource = Observable_QualitàCollaudo;

            Traduci();
        }

        public void Traduci()
        {

            lblSubTitolo.Content = "";
            lblTornio.Content = Bralarex.Risorse.Vocabolario.lathe;
            lblTornio2.Content = Bralarex.Risorse.Vocabolario.lathe;
            lblTipoCollaudo.Content = Bralarex.Risorse.Vocabolario.Measurement_parts;
            // Produces a two-line label, for example the vocabulary's size text, a newline, then
            // the millimetre unit in parentheses.
            lblMassimoIngombro.Content = Bralarex.Risorse.Vocabolario.MaximumSize + Environment.NewLine + "(" + Bralarex.Risorse.Vocabolario.Millimeter + ")";
            lblNumeroPiazzamenti.Content = Bralarex.Risorse.Vocabolario.number_of_machining + Environment.NewLine + "/" + Bralarex.Risorse.Vocabolario.number_of_placings;
        }


        public void DefaultInizio()
    {
        }

        private void ComboTipiTorni_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        private void ComboMassimoIngombro_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RengeMassimoIngombro = (ValoreBetweenInteri)ComboMassimoIngombro.SelectedValue;
        }
        private void ComboTipoCollaudo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TipoDiCollaudo = (RecordInLingua)ComboTipoCollaudo.SelectedValue;
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {


            // Sources are assigned here rather than only in the constructor because the caller's
            // collections are set after construction.
            ComboTipiTorni.ItemsSource =         Observable_listaTorni;
            ComboMassimoIngombro.ItemsSource =   Observable_MassimoIngombro;
            ComboTipoCollaudo.ItemsSource =      Observable_QualitàCollaudo;


            // SelectedValue selects the matching item; Text is then set from Descrizione so the
            // combo shows the description, or is cleared when nothing was proposed.
            ComboTipiTorni.SelectedValue = TornioProposto;
            if ( TornioProposto != null)
            {
                ComboTipiTorni.Text = TornioProposto.Descrizione;
            }
            else
            {
                ComboTipiTorni.Text = null;

            }




            ComboMassimoIngombro.SelectedValue = RengeMassimoIngombro;
            if (RengeMassimoIngombro != null)
            {
                ComboMassimoIngombro.Text = RengeMassimoIngombro.Descrizione;
            }
            else
            {
                ComboMassimoIngombro.Text = null;

            }



            
            ComboTipoCollaudo.SelectedValue = TipoDiCollaudo;
            if (TipoDiCollaudo != null)
            {
                ComboTipoCollaudo.Text = TipoDiCollaudo.Descrizione;
            }
            else
            {
                ComboTipoCollaudo.Text = null;

            }





        }
    }

}
