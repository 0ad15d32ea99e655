/*
 * Shows a material summary: setting the weight, cost or area total stores the value and writes it
 * to its label with a unit or currency suffix. The markup percentage typed by the user is parsed,
 * kept in a dependency property, echoed to a label and announced through an event. The constructor
 * builds the visual tree before zeroing the totals.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Bralarex.Risorse;
using ControlliMekerp;
using BraveRix;
namespace Bralarex.Talbetro.Controls
{
    public partial class P22_RiepilogoMaterriale : ControlliMekerp.ControlloBaseA
    {
        #region ATTRIBUTI
        private double _peso = 0.00;
        private double _costo = 0.00;
        private double _area = 0.00;
        public double PesoTotale
        {
            get
            {
                return _peso;
            }
            set
            {
                // The label gets the value's plain ToString with no rounding, then the kilogram
                // unit text.
                this.lblFinale_PesoTotale.Content = value.ToString() + " " + Vocabolario.Kilogram;
                this._peso = value;
            }
        }
        public double CostoTotale
        {
            get
            {
                return _costo;
            }
            set
            {
                this.lblFinale_CostoPesoTotale.Content = value.ToString() + " ";
                this._costo = value;
                // The currency code is added only when a database and its default currency exist;
                // otherwise the label keeps a trailing space.
                if (this.CurrentDatabase != null && this.CurrentDatabase.ValutaDefault != null)
                    this.lblFinale_CostoPesoTotale.Content += this.CurrentDatabase.ValutaDefault.CURRCODE3;
            }
        }

        public double AreaTotale
        {
            get
            {
                return _area;
            }
            set
            {
                this.lblFinale_SuperficeTotale.Content = value.ToString() + " " + Vocabolario.Squaremeter;
                this._area = value;
            }
        }

        #region myText
        /// <summary>
        /// Registered under the name myRicarica with no metadata, so no change callback runs.
        /// </summary>
        public static readonly DependencyProperty myTextProperty = DependencyProperty.Register("myRicarica", typeof(double), typeof(P22_RiepilogoMaterriale));
        public double myRicarica
        {
            get { return (double)GetValue(myTextProperty); }
            set
            {
                SetValue(myTextProperty, value);
            }
        }
        #endregion


        public event Bralarex.UserControls.Cs.CambiaBoleano eseguitoAggiornamentoMarkup;
        #endregion

        #region CNTR
        public P22_RiepilogoMaterriale()
            : base()
        {
            InitializeComponent();
            myRicarica = 0D;
            this.Traduci();
            // Must follow InitializeComponent because the total setters write into labels.
            DefaultInizio();
        }
        public void Traduci()
        {
            labelRiepilogo.Text = Vocabolario.Summary + "  " + Vocabolario.Material;
            lblPeso.Text = Vocabolario.weight;
            lblCostoKilo.Text = Vocabolario.CostKgTotal;
            lblRicaricaMateriale.Text = Vocabolario.Markup +"(%)";
        }
        public void DefaultInizio()
        {
            this.PesoTotale = 0;
            this.CostoTotale = 0;
            this.AreaTotale = 0;
        }
        #endregion

        #region METODI
        private void txtRicarica_TextChanged(object sender, TextChangedEventArgs e)
        {
            double ricarica = 0;
            // Blank or whitespace-only text counts as 0. Text that fails to parse leaves the
            // previous markup untouched and raises nothing.
            if (this.txtRicarica.Text.Trim().Length > 0)
                if (!double.TryParse(this.txtRicarica.Text.Trim(), out ricarica))
                    return;
            this.myRicarica = ricarica;
            this.lblRicaricaMaterialeValore.Content = myRicarica.ToString();
            // The event fires only while the text box is visible; otherwise the value and label
            // update silently. For example, typing 15 stores 15, shows "15" and raises the event
            // with true.
            if (this.txtRicarica.Visibility == System.Windows.Visibility.Visible)
            {
                {
                    if (eseguitoAggiornamentoMarkup != null)
                        eseguitoAggiornamentoMarkup(this, new Bralarex.UserControls.Cs.CambiaBoleanoEventArgs(true));
                }
            }
        }
        #endregion
    }
}
