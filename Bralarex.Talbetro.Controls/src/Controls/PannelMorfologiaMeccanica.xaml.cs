/*
 * Provides a WPF panel where the user picks a material, enters a net weight and a waste
 * percentage, and sees the resulting weight and cost in the embedded summary control
 * RiepilogoMateriale1. At construction, material costs in listaMateriali are overwritten from an
 * XML file under the common application data folder, matched on three codes parsed from each
 * entry's name. The quote type set through tipoDistinta, and later the shape reported by
 * PannelFormaGeometrica1, narrow the combo to materials with particular geometry codes. Each input
 * change (material, waste, net weight, or a markup update from the summary) goes through
 * CalcolaDistinta, which recomputes the totals from materialePredefinito, mySfrido2, myPesoNetto
 * and the summary's markup.
 */
using Bralarex.UserControls.Cs;
using BraveRix;
using Quotaci.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;

namespace Bralarex.Talbetro.Controls
{
    /// <summary>
    /// Logica di interazione per PannelMorfologiaMeccanica.xaml
    /// </summary>
    public partial class PannelMorfologiaMeccanica : UserControl
    {
        ValtaVio.Tabelle.SottoFamiglieMateriali _listaMateriali;
        public ValtaVio.Tabelle.SottoFamiglieMateriali listaMateriali { get { return _listaMateriali; } set { _listaMateriali = value; } }


        /// <summary>
        /// Setting the quote type also pushes it to the shape panel and refilters the material
        /// combo, so one assignment switches both.
        /// </summary>
        public ValtaVio.Tabelle.TipoPreventivoTalbetro tipoDistinta { get { return _tipoDistinta; } set 
            {
                _tipoDistinta = value;
                this.PannelFormaGeometrica1.tipoPreventivo = value;
                this.ImpostaMateriali();
            } 
        }
        public ValtaVio.Tabelle.RecordMaterialeDettagli materialePredefinito { get; set; }
        ValtaVio.Tabelle.TipoPreventivoTalbetro _tipoDistinta;
        /// <summary>
        /// Material cost before markup, written by CalcolaDistinta; it is 0 when no material is
        /// selected.
        /// </summary>
        public double CostoPesoNoRicarica { get; set; }
        /// <summary>
        /// The markup percentage is stored in the summary control and this property only forwards
        /// to it, so CalcolaDistinta reads the same value.
        /// </summary>
        public double myRicaricaMateriale { get { return this.RiepilogoMateriale1.myRicarica; } set { this.RiepilogoMateriale1.myRicarica = value; } }
        public double CostoPesoTotale { get { return this.RiepilogoMateriale1.CostoTotale;} }
        public double PesoTotale { get { return this.RiepilogoMateriale1.PesoTotale; } }


        /// <summary>
        /// Waste as a percentage of net weight, held in a dependency property registered under this
        /// name with a default of 0 and updated from txtSfrido.
        /// </summary>
        public double mySfrido2
        {
            get { return (double)GetValue(myTextProperty); }
            set
            {
                SetValue(myTextProperty, value);
            }
        }

        public static readonly DependencyProperty myTextProperty =
        DependencyProperty.Register("mySfrido2", typeof(double), typeof(PannelMorfologiaMeccanica), new PropertyMetadata(0.0));


        /// <summary>
        /// Net weight entered in txtPesoNetto, default 0; CalcolaDistinta multiplies it by the
        /// waste factor.
        /// </summary>
        public double myPesoNetto
        {
            get { return (double)GetValue(myPesoNettoProperty); }
            set
            {
                SetValue(myPesoNettoProperty, value);
            }
        }

        public static readonly DependencyProperty myPesoNettoProperty =
        DependencyProperty.Register("myPesoNetto", typeof(double), typeof(PannelMorfologiaMeccanica), new PropertyMetadata(0.0));


        public static readonly DependencyProperty CurrentDBProperty =
            DependencyProperty.Register("CurrentDatabase2", typeof(MekDBContext_NODB), typeof(DistintaBaseP22), new PropertyMetadata(null));
        /// <summary>
        /// Database context that supplies the default currency code in Traduci; the material
        /// selection handler creates one when it is still null.
        /// </summary>
        public MekDBContext_NODB CurrentDatabase2
        {
            get { return (MekDBContext_NODB)GetValue(CurrentDBProperty); }
            set
            {
                SetValue(CurrentDBProperty, value);
            }
        }

        public static void OnCurrentOrderPropertyChanged(DependencyObject Sender, DependencyPropertyChangedEventArgs e)
        {
        }
        public PannelMorfologiaMeccanica()
        {
            InitializeComponent();
            // The list must exist before CaricaFieXml runs, because the XML prices are merged into
            // its records.
            listaMateriali = new ValtaVio.Tabelle.SottoFamiglieMateriali();
            if (this != null)
            {

                //Carica i materali dal file XML se esiste
                this.CaricaFieXml();
            }

            // ProductFinToFinish has no case of its own in ImpostaMateriali, so the combo starts
            // with the whole list; the setter also forwards the type to the shape panel.
            this.tipoDistinta = ValtaVio.Tabelle.TipoPreventivoTalbetro.ProductFinToFinish;
            ImpostaMateriali();
            this.DataContext = this;

            // The cost label gets its currency suffix only if a database context is already
            // assigned; otherwise Traduci must be called again later.
            this.Traduci();

            this.RiepilogoMateriale1.lblFinale_SuperficeTotale.Visibility = Visibility.Collapsed;
            // A markup change in the summary triggers a recalculation, because CostoTotale
            // includes the markup.
            this.RiepilogoMateriale1.eseguitoAggiornamentoMarkup += RiepilogoMateriale1_eseguitoAggiornamentoMarkup;
            this.PannelFormaGeometrica1.cambiataForma += PannelFormaGeometrica1_cambiataForma;
        }

        /// <summary>
        /// Filters by geometry code: Product keeps code 2, ForgeFin keeps codes 1 and 3, and every
        /// other type shows the full list unfiltered. It does nothing if the combo or the list is
        /// null.
        /// </summary>
        private void ImpostaMateriali()
        {
            switch (this.tipoDistinta)
            {
                case ValtaVio.Tabelle.TipoPreventivoTalbetro.Product:
                    {
                        if (this.ComboMaterialePrincipale != null && this.listaMateriali != null)
                        {
                            this.ComboMaterialePrincipale.ItemsSource = this.listaMateriali.Where(m => m.GeometriaMateriali.Codice == 2).ToList();
                        }
                    }
                    break;
                case ValtaVio.Tabelle.TipoPreventivoTalbetro.ForgeFin:
                    {
                        if (this.ComboMaterialePrincipale != null && this.listaMateriali != null)
                        {
                            this.ComboMaterialePrincipale.ItemsSource = this.listaMateriali.Where(m => m.GeometriaMateriali.Codice == 1 || m.GeometriaMateriali.Codice == 3).ToList();
                        }
                    }
                    break;
                default:
                    {
                        if (this.ComboMaterialePrincipale != null && this.listaMateriali != null)
                        {
                            this.ComboMaterialePrincipale.ItemsSource = this.listaMateriali;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Replaces the type-based filter with an exact match on the geometry code carried by the
        /// event. For example, a shape value of 3 leaves only materials whose
        /// GeometriaMateriali.Codice is 3. The cast expects a CambiaInteroEventArgs.
        /// </summary>
        private void PannelFormaGeometrica1_cambiataForma(object sender, EventArgs e)
        {
            int FormaGeometricaNumerica = (e as CambiaInteroEventArgs).Valore;
            this.ComboMaterialePrincipale.ItemsSource = this.listaMateriali.Where(m => m.GeometriaMateriali.Codice == FormaGeometricaNumerica).ToList();
        }

        /// <summary>
        /// Clears the selection and the displayed specific weight and cost. materialePredefinito
        /// and the totals stay as they are, because the selection handler ignores a null selection.
        /// </summary>
        public void DefaultInizio()
        {
            this.ComboMaterialePrincipale.SelectedValue = null;
            this.lblPesoSpecificoGenerale_Valore.Content = 0;
            this.lblCostoPesoGenerale_Valore.Content = 0;
        }

        private void ComboMaterialePrincipale_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.CurrentDatabase2 == null)
            {
                // A context is created when none is assigned, so CurrentDatabase2 is non-null from
                // the first selection change on.
                this.CurrentDatabase2 = new MekDBContext_NODB();
            }

            ValtaVio.Tabelle.RecordMaterialeDettagli materialeSelezionato = (ValtaVio.Tabelle.RecordMaterialeDettagli)this.ComboMaterialePrincipale.SelectedValue;
            // A null selection, such as the one after DefaultInizio, keeps the previous material
            // and skips the recalculation.
            if (materialeSelezionato != null)
            {
                this.materialePredefinito = materialeSelezionato;

                // Specific weight and unit cost are shown only for these three quote types; for
                // other types the labels keep their current visibility.
                if (this.tipoDistinta == ValtaVio.Tabelle.TipoPreventivoTalbetro.ForgeFin || this.tipoDistinta == ValtaVio.Tabelle.TipoPreventivoTalbetro.Product
                    || this.tipoDistinta == ValtaVio.Tabelle.TipoPreventivoTalbetro.ProductFin)
                {
                    this.lblPesoSpecificoGenerale.Visibility = Visibility.Visible;
                    this.lblPesoSpecificoGenerale_Valore.Content = materialeSelezionato.PesoSpecifico;

                    this.lblCostoPesoGenerale.Visibility = Visibility.Visible;
                    this.lblCostoPesoGenerale_Valore.Content = materialeSelezionato.Costo;

                }
                this.CalcolaDistinta();
            }
        }

        private void txtSfrido_TextChanged(object sender, TextChangedEventArgs e)
        {
            double SfridoCalcolo = 0;
            // Empty or unparsable text yields 0, since TryParse sets 0 on failure; the text is
            // parsed with the current culture.
            if (this.txtSfrido.Text.Trim().Length > 0)
            {
                double.TryParse(this.txtSfrido.Text.Trim(), out SfridoCalcolo);
            }
            this.mySfrido2 = SfridoCalcolo;
            this.CalcolaDistinta();
        }

        private void txtPesoNetto_TextChanged(object sender, TextChangedEventArgs e)
        {
            double PesoNettoCalcolo = 0;
            if (this.txtPesoNetto.Text.Trim().Length > 0)
            {
                // Same rule as the waste box: blank or invalid input counts as a net weight of 0.
                double.TryParse(this.txtPesoNetto.Text.Trim(), out PesoNettoCalcolo);
            }
            this.myPesoNetto = PesoNettoCalcolo;
            this.CalcolaDistinta();
        }

        private void RiepilogoMateriale1_eseguitoAggiornamentoMarkup(object sender, EventArgs e)
        {
            this.CalcolaDistinta();
        }


        /// <summary>
        /// Gross weight is net weight plus waste, and cost is weight times the material's unit
        /// cost, then raised by the markup percentage. Example: net 10 with waste 5 gives 10.5; a
        /// cost of 2 gives 21 for CostoPesoNoRicarica; a markup of 20 gives 25.2 as CostoTotale.
        /// Both totals are rounded to two decimals.
        /// </summary>
        public void CalcolaDistinta()
        {
            double PesoNettoMateriale = this.myPesoNetto * (1 + this.mySfrido2 / 100);
            double costoMateriale = 0;
            this.CostoPesoNoRicarica = 0;
            // Without a material the cost stays 0, but the weight total is still written.
            if (this.materialePredefinito != null)
            {
                costoMateriale = PesoNettoMateriale * this.materialePredefinito.Costo;
                this.CostoPesoNoRicarica = costoMateriale;
            }
            double Ricarica_con_Materiale = this.RiepilogoMateriale1.myRicarica;
            costoMateriale = costoMateriale * (1 + Ricarica_con_Materiale / 100);
            this.RiepilogoMateriale1.CostoTotale = Math.Round(costoMateriale, 2);
            this.RiepilogoMateriale1.PesoTotale = Math.Round(PesoNettoMateriale, 2);
        }



        public void Traduci()
        {
            if (this.CurrentDatabase2 != null)
            {
                // The currency code comes from the context's default currency, so this label is
                // refreshed only when a context is assigned.
                this.lblCostoPesoGenerale.Content = Bralarex.Risorse.Vocabolario.CostKg + " (" + CurrentDatabase2.ValutaDefault.CURRCODE3 + ")";
            }
            this.labelSelezionaIlMateriale.Text = Bralarex.Risorse.Vocabolario.MaterialSelect;
            this.lblPesoSpecificoGenerale.Content = Bralarex.Risorse.Vocabolario.SpecificWeight;
            this.lblSfridoGenerale.Text = Bralarex.Risorse.Vocabolario.Waste + "(%)";

            // The summary control and the material list translate their own texts.
            this.RiepilogoMateriale1.Traduci();
            if (this.listaMateriali != null)
            {
                this.listaMateriali.Traduci();
            }
            this.lblPesoNetto.Text = Bralarex.Risorse.Vocabolario.weightNet;
        }

        public void CaricaFieXml()
        {
            // The file is CommonApplicationData\Bralarex\Brinelio\data\db_material_TALBETRO.xml. The
            // folders are created even when the file is absent, and then prices stay unchanged.
            var ProgramDate = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            if (this != null)
            {
                string cartellaRadice = ProgramDate;
                string cartelladest = System.IO.Path.Combine(cartellaRadice, "Bralarex");

                if (!System.IO.Directory.Exists(cartelladest))
                {
                    System.IO.Directory.CreateDirectory(cartelladest);
                }
                cartelladest = System.IO.Path.Combine(cartelladest, "Brinelio");
                if (!System.IO.Directory.Exists(cartelladest))
                {
                    System.IO.Directory.CreateDirectory(cartelladest);
                }
                cartelladest = System.IO.Path.Combine(cartelladest, "data");
                if (!System.IO.Directory.Exists(cartelladest))
                {
                    System.IO.Directory.CreateDirectory(cartelladest);
                }
                string fileName = System.IO.Path.Combine(cartelladest, "db_material_TALBETRO.xml");

                // Exceptions from reading the file are swallowed here, so a bad file leaves the
                // control usable with the costs the list already held.
                try
                {
                    if (System.IO.File.Exists(fileName))
                    {
                        this.LeggiFileConfigXml(fileName);
                    }
                }
                catch
                {

                }
                finally
                {

                }

            }

        }


        /// <summary>
        /// Reads material prices from an XML file whose root holds an optional DecimalSeparator
        /// element and a Materials element whose children carry name and cost attributes. It then
        /// copies each matching price into listaMateriali.
        /// </summary>
        public virtual void LeggiFileConfigXml(string nomefile)
        {
            // Create an XML document object  
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the file
            // names.
            xmlDoc.XmlResolver = null;

            // Load the XML file  
            try
            {
                xmlDoc.Load(nomefile);
            }
            catch (System.Exception)
            {
            }

            // Retrieve the root element  
            XmlElement lista = xmlDoc.DocumentElement;

            //Creiamo la lista di materia ottenuti dal file XML
            List<ValtaVio.Tabelle.RecordMaterialeDettagli> materialiDaXml = new List<ValtaVio.Tabelle.RecordMaterialeDettagli>();
            ValtaVio.Tabelle.RecordMaterialeDettagli nuovoRecordMateriale = null;


            // Iterating through the nodes  
            string attributo = "";
            int code1 = 0;
            int code2 = 0;
            int code3 = 0;
            string tmpTestoCosto = "";
            // Decimal separator used inside the file; it stays a comma unless a DecimalSeparator
            // element sets another one.
            char SeparatoreDecimali = ',';

            CultureInfo MiaCultura1 = new CultureInfo(CultureInfo.CurrentCulture.Name);
            NumberFormatInfo info1 = MiaCultura1.NumberFormat;
            char ss1 = Convert.ToChar(info1.NumberDecimalSeparator);


            // Nodes are handled in document order in a single pass, so DecimalSeparator affects
            // only Materials elements that come after it.
            foreach (XmlNode lista_nodo in lista.ChildNodes)
            {
                if (lista_nodo.Name == "DecimalSeparator")
                {
                    try
                    {
                        // A missing attribute, or a value that is not exactly one character, falls
                        // back to a comma.
                        SeparatoreDecimali = Convert.ToChar(lista_nodo.Attributes["value"].Value);
                    }
                    catch
                    {
                        SeparatoreDecimali = ',';
                    }
                }

                if (lista_nodo.Name == "Materials")
                {
                    foreach (XmlNode figlioNodo in lista_nodo.ChildNodes)
                    {
                        attributo = "";
                        try
                        {
                            // An entry without a name attribute throws here, and the outer catch
                            // skips it silently.
                            attributo = figlioNodo.Attributes["name"].Value.ToString();
                            nuovoRecordMateriale = new ValtaVio.Tabelle.RecordMaterialeDettagli();

                            try
                            {
                                // The name packs three codes: digits 0-2 minus 100, digit 3, and
                                // digits 4-7 minus 1000. Example: name 10521003 gives material
                                // code 5, geometry code 2 and code 3.
                                code1 = Convert.ToInt32(attributo.Substring(0, 3)) - 100;
                                code2 = Convert.ToInt32(attributo.Substring(3, 1));
                                code3 = Convert.ToInt32(attributo.Substring(4, 4)) - 1000;
                                nuovoRecordMateriale.RecordMateriale.Codice = code1;
                                nuovoRecordMateriale.GeometriaMateriali.Codice = code2;
                                nuovoRecordMateriale.Codice = code3;

                                tmpTestoCosto = "";
                                // Example: with ',' in the file and '.' in the current culture, a
                                // cost of 12,5 becomes 12.5 before parsing.
                                tmpTestoCosto = figlioNodo.Attributes["cost"].Value.ToString().Trim().Replace(SeparatoreDecimali, ss1);
                                nuovoRecordMateriale.Costo = Convert.ToDouble(tmpTestoCosto);

                                materialiDaXml.Add(nuovoRecordMateriale);
                            }
                            catch (System.Exception myEx)
                            {
                                // A name that is too short or not numeric, or a cost that is
                                // missing or unparsable, shows the exception message and drops
                                // that entry.
                                System.Windows.MessageBox.Show(myEx.Message);
                            }
                        }
                        catch
                        {
                        }

                    }
                }
            }

            //Aggioorniamo il record dei materiali con i dati provenienti del file XML
            if (materialiDaXml.Count > 0 && this.listaMateriali.Count > 0)
            {
                double PriceFromXML = 0;
                // Each material takes the cost of the first XML entry matching all three codes, so
                // later duplicates are ignored. With no match, FirstOrDefault returns null, the
                // access throws, and the catch leaves that material's cost unchanged.
                foreach (ValtaVio.Tabelle.RecordMaterialeDettagli elMatX in this.listaMateriali)
                {
                    PriceFromXML = 0;
                    try
                    {
                        PriceFromXML = materialiDaXml.Where(m => m.RecordMateriale.Codice == elMatX.RecordMateriale.Codice && m.GeometriaMateriali.Codice == elMatX.GeometriaMateriali.Codice && m.Codice == elMatX.Codice).FirstOrDefault().Costo;
                        elMatX.Costo = PriceFromXML;
                    }
                    catch
                    {
                    }
                }
            }

        }
    }
}
