/*
 * Shows a WPF panel that prices a part from its net weight, a waste percentage and the chosen
 * material, with shape-dependent dimension fields and a guide image. At construction it loads the
 * material list, overlays per-material costs from an XML file under the common application data
 * folder, and filters the material combo by quote type. Changing the material, the waste, the net
 * weight or the markup in RiepilogoMateriale1 calls CalcolaDistinta. CalcolaDistinta writes the
 * rounded total weight and cost back into RiepilogoMateriale1, which CostoPesoTotale and
 * PesoTotale read. The radio buttons set SelectedRadioButton, which swaps the image and the
 * visible dimension fields and refilters the combo by shape.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using System.Xml.Serialization;
using System.Xml;
using System.Globalization;


namespace Bralarex.Talbetro.Controls
{
    public partial class PannelMorfologiaMeccanicaTornituraAPeso : UserControl
    {
        #region Dichiarazioni
        //
        #region DependencyProperty
        public static readonly DependencyProperty myTextProperty = DependencyProperty.Register("mySfrido2", typeof(double), typeof(PannelMorfologiaMeccanicaTornituraAPeso));
        /// <summary>
        /// These properties are registered with no metadata, so none has a change callback: setting
        /// one from code does not recompute the totals. Only the text handlers call CalcolaDistinta
        /// after writing them.
        /// </summary>
        public static readonly DependencyProperty myPesoNettoProperty = DependencyProperty.Register("myPesoNetto", typeof(double), typeof(PannelMorfologiaMeccanicaTornituraAPeso));
        public static readonly DependencyProperty myLunghezzaProperty = DependencyProperty.Register("myLunghezza", typeof(double), typeof(PannelMorfologiaMeccanicaTornituraAPeso));
        public static readonly DependencyProperty myDiaMaxProperty = DependencyProperty.Register("myDiaMax", typeof(double), typeof(PannelMorfologiaMeccanicaTornituraAPeso));
        public static readonly DependencyProperty myDiaMinProperty = DependencyProperty.Register("myDiaMin", typeof(double), typeof(PannelMorfologiaMeccanicaTornituraAPeso));
        /// <summary>
        /// A reference-type property registered without metadata starts as null.
        /// ComboMaterialePrincipale_SelectionChanged creates a context on first use, and Traduci
        /// skips the currency label while it is null.
        /// </summary>
        public static readonly DependencyProperty CurrentDBProperty = DependencyProperty.Register("CurrentDatabase2", typeof(Quotaci.Models.MekDBContext_NODB), typeof(PannelMorfologiaMeccanicaTornituraAPeso));
        #endregion
        //
        private ValtaVio.Tabelle.TipoPreventivoTalbetro _tipoDistinta;
        /// <summary>
        /// Backing field for SelectedRadioButton; written only through the property so the image,
        /// the fields and the combo filter stay in step with it.
        /// </summary>
        private FormaGeometricaEnum _SelectedRadioButton;
        #endregion
        //
        //
        #region "Proprietà"

        public ValtaVio.Tabelle.SottoFamiglieMateriali listaMateriali { get; set; }
      
        /// <summary>
        /// Setting the quote type re-runs ImpostaMateriali, which changes the radio button
        /// visibility and the combo's item filter.
        /// </summary>
        public ValtaVio.Tabelle.TipoPreventivoTalbetro tipoDistinta
        {
            get { return _tipoDistinta; }
            set
            {
                _tipoDistinta = value;
                ImpostaMateriali();
            }
        }

        public ValtaVio.Tabelle.RecordMaterialeDettagli materialePredefinito { get; set; }

        public double CostoPesoNoRicarica { get; set; }

        /// <summary>
        /// Pass-through to the summary control, so CalcolaDistinta and callers of this panel share
        /// one markup value.
        /// </summary>
        public double myRicaricaMateriale
        {
            get { return RiepilogoMateriale1.myRicarica; }
            set { RiepilogoMateriale1.myRicarica = value; }
        }

        /// <summary>
        /// Holds the last value CalcolaDistinta wrote, already rounded to two decimals and
        /// including markup; it is stale until a recalculation runs.
        /// </summary>
        public double CostoPesoTotale
        {
            get { return RiepilogoMateriale1.CostoTotale; }
        }

        public double PesoTotale
        {
            get { return RiepilogoMateriale1.PesoTotale; }
        }

        /// <summary>
        /// The setter always calls ImpostaMateriale2. That replaces the combo's ItemsSource, so the
        /// shape filter overrides any filter ImpostaMateriali set earlier.
        /// </summary>
        public FormaGeometricaEnum SelectedRadioButton
        {
            get { return _SelectedRadioButton; }
            set
            {
                _SelectedRadioButton = value;
                ImpostaMateriale2();
            }
        }

        /// <summary>
        /// Read as a percentage by CalcolaDistinta: 5 means the net weight is increased by 5%.
        /// </summary>
        public double mySfrido2
        {
            get { return Convert.ToDouble(GetValue(myTextProperty)); }
            set { SetValue(myTextProperty, value); }
        }

        public double myPesoNetto
        {
            get { return Convert.ToDouble(GetValue(myPesoNettoProperty)); }
            set { SetValue(myPesoNettoProperty, value); }
        }

        public double myLunghezza
        {
            get { return Convert.ToDouble(GetValue(myLunghezzaProperty)); }
            set { SetValue(myLunghezzaProperty, value); }
        }

        public double myDiaMax
        {
            get { return Convert.ToDouble(GetValue(myDiaMaxProperty)); }
            set { SetValue(myDiaMaxProperty, value); }
        }

        public double myDiaMIn
        {
            get { return Convert.ToDouble(GetValue(myDiaMinProperty)); }
            set { SetValue(myDiaMinProperty, value); }
        }

        public Quotaci.Models.MekDBContext_NODB CurrentDatabase2
        {
            get { return (Quotaci.Models.MekDBContext_NODB)GetValue(CurrentDBProperty); }
            set { SetValue(CurrentDBProperty, value); }
        }
        #endregion
        //
        //
        #region EventHandler
        public static void OnCurrentOrderPropertyChanged(DependencyObject Sender, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion
        #region Costruttori
        /// <summary>
        /// Order matters here: controls must exist before the list is filled and filtered, and the
        /// list must exist before CaricaFieXml can copy file costs into it.
        /// </summary>
        public PannelMorfologiaMeccanicaTornituraAPeso()
        {
            InitializeComponent();
            // Created before CaricaFieXml because LeggiFileConfigXml only updates costs on entries
            // already in this list.
            listaMateriali = new ValtaVio.Tabelle.SottoFamiglieMateriali();
            if (this != null)
            {
                // Directory creation inside CaricaFieXml is not in its try block, so an I/O error
                // there propagates out of the constructor.
                CaricaFieXml();
            }
            // Going through the setter already runs ImpostaMateriali once; the next line runs it a
            // second time with the same value.
            tipoDistinta = default(ValtaVio.Tabelle.TipoPreventivoTalbetro);
            ImpostaMateriali();
            // Makes the panel its own binding source, so XAML bindings can reach the dependency
            // properties declared above.
            this.DataContext = this;
            Traduci();
            RiepilogoMateriale1.lblFinale_SuperficeTotale.Visibility = Visibility.Hidden;
            // Recomputes whenever the summary control raises this event, so a new markup is
            // applied to the cost at once.
            RiepilogoMateriale1.eseguitoAggiornamentoMarkup += new Bralarex.UserControls.Cs.CambiaBoleano(RiepilogoMateriale1_eseguitoAggiornamentoMarkup);
            // Dimensions start at zero; the dimension text boxes overwrite them through
            // txtDimensioni_TextChanged.
            this.myDiaMax = 0;
            this.myDiaMIn = 0;
            this.myLunghezza = 0;
        }
        #endregion
        //
        //
        #region Metodi
        


        private void ImpostaMateriali()
        {
            // Quote types other than Materia and Distinte leave the radio buttons as they are.
            switch (tipoDistinta)
            {
                case ValtaVio.Tabelle.TipoPreventivoTalbetro.Materia:
                    rdbQuadro.Visibility = Visibility.Hidden;
                    rdbTondo.Visibility = Visibility.Hidden;
                    rdbTubo.Visibility = Visibility.Hidden;
                    // Checking rdbQuadro raises its Checked event. RadioButton_Checked maps
                    // rdbQuadro to Piatto, so when that handler is attached the shape-based filter
                    // replaces the list set below.
                    rdbQuadro.IsChecked = true;
                    break;
                case ValtaVio.Tabelle.TipoPreventivoTalbetro.Distinte:
                    rdbQuadro.Visibility = Visibility.Hidden;
                    rdbTondo.Visibility = Visibility.Visible;
                    rdbTubo.Visibility = Visibility.Visible;
                    break;
            }
            // This filter keeps materials by geometry code. Code 2 is the number ImpostaMateriale2
            // uses for Piatto, and codes 1 and 3 are the ones it uses for Tondo and Tubo.
            if (ComboMaterialePrincipale != null && listaMateriali != null)
            {
                switch (tipoDistinta)
                {
                    case ValtaVio.Tabelle.TipoPreventivoTalbetro.Materia:
                        ComboMaterialePrincipale.ItemsSource = listaMateriali.Where(m => m.GeometriaMateriali.Codice == 2).ToList();
                        break;
                    case ValtaVio.Tabelle.TipoPreventivoTalbetro.Distinte:
                        ComboMaterialePrincipale.ItemsSource = listaMateriali.Where(m => m.GeometriaMateriali.Codice == 1 || m.GeometriaMateriali.Codice == 3).ToList();
                        break;
                    default:
                        // Any other quote type shows the whole unfiltered list.
                        ComboMaterialePrincipale.ItemsSource = listaMateriali;
                        break;
                }
            }

        }

        /// <summary>
        /// Clearing the selection raises SelectionChanged with a null value, which leaves
        /// materialePredefinito and the summary totals unchanged; only the two value labels are
        /// zeroed.
        /// </summary>
        public void DefaultInizio()
        {
            ComboMaterialePrincipale.SelectedValue = null;
            lblPesoSpecificoGenerale_Valore.Content = 0;
            lblCostoPesoGenerale_Valore.Content = 0;
        }

        /// <summary>
        /// The selected value is assumed to be a RecordMaterialeDettagli, matching the lists that
        /// ImpostaMateriali and ImpostaMateriale2 assign as ItemsSource.
        /// </summary>
        private void ComboMaterialePrincipale_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CurrentDatabase2 != null)
            {
            }
            else
            {
                // Ensures CurrentDatabase2 is not null after the first selection, for Traduci and
                // bindings that read it.
                CurrentDatabase2 = new Quotaci.Models.MekDBContext_NODB();
            }
            ValtaVio.Tabelle.RecordMaterialeDettagli selected = (ValtaVio.Tabelle.RecordMaterialeDettagli)ComboMaterialePrincipale.SelectedValue;
            if (selected != null)
            {
                materialePredefinito = selected;
                // The density and cost labels are refreshed only for these three quote types. The
                // recalculation below runs for every type.
                if (tipoDistinta == ValtaVio.Tabelle.TipoPreventivoTalbetro.Materia ||  tipoDistinta == ValtaVio.Tabelle.TipoPreventivoTalbetro.Distinte || tipoDistinta == ValtaVio.Tabelle.TipoPreventivoTalbetro.Prev_di_Commessa)
                {
                    lblPesoSpecificoGenerale.Visibility = Visibility.Visible;
                    lblPesoSpecificoGenerale_Valore.Content = selected.PesoSpecifico;
                    lblCostoPesoGenerale.Visibility = Visibility.Visible;
                    lblCostoPesoGenerale_Valore.Content = selected.Costo;
                }
                // Recalculates with the newly stored material so the summary reflects its cost per
                // weight.
                CalcolaDistinta();
            }
        }

        private void txtSfrido_TextChanged(object sender, TextChangedEventArgs e)
        {
            double valore = 0;
            if (txtSfrido.Text.Trim().Length > 0)
            {
                // Empty or unparsable text leaves valore at 0, since TryParse sets its out value
                // to 0 on failure. Parsing uses the current culture, so "5,5" reads as 5.5 only
                // where comma is the decimal separator.
                double.TryParse(txtSfrido.Text.Trim(), out valore);
            }
            mySfrido2 = valore;
            CalcolaDistinta();
        }

        private void txtPesoNetto_TextChanged(object sender, TextChangedEventArgs e)
        {
            double valore = 0;
            if (txtPesoNetto.Text.Trim().Length > 0)
            {
                double.TryParse(txtPesoNetto.Text.Trim(), out valore);
            }
            myPesoNetto = valore;
            CalcolaDistinta();
        }

        /// <summary>
        /// The summary control raises this after its markup changes; recomputing here keeps
        /// CostoTotale consistent with the new markup.
        /// </summary>
        private void RiepilogoMateriale1_eseguitoAggiornamentoMarkup(object sender, EventArgs e)
        {
            CalcolaDistinta();
        }

        /// <summary>
        /// Worked example: net 10 and waste 5 give a total weight of 10 × 1.05 = 10.5. A cost of 4
        /// per unit gives 42, and a 20% markup turns that into 50.4. The summary receives 50.4 and
        /// 10.5.
        /// </summary>
        public void CalcolaDistinta()
        {
            //
            //Calcolo peso totale
            double pesoTot = myPesoNetto * (1 + mySfrido2 / 100);

            //
            //Calcolo materiale grezzo
            double CostoMateriale = 0;
            // Reset first, so with no material selected both this and the final cost are 0 while
            // the weight is still written.
            CostoPesoNoRicarica = 0;
            if (materialePredefinito!=null)
            {
                // Cost per unit weight multiplied by the weight including waste; stored before
                // markup in CostoPesoNoRicarica.
                CostoMateriale = pesoTot * materialePredefinito.Costo;
                CostoPesoNoRicarica = CostoMateriale;
            }

            //
            //Costo totale
            double ricaricaMateriale = RiepilogoMateriale1.myRicarica;
            // The markup is a percentage applied after the waste, so both increases compound.
            CostoMateriale = CostoMateriale * (1 + ricaricaMateriale / 100);
            // Rounding happens only when writing to the summary; CostoPesoNoRicarica keeps the
            // unrounded cost.
            RiepilogoMateriale1.CostoTotale = Math.Round(CostoMateriale, 2);
            RiepilogoMateriale1.PesoTotale = Math.Round(pesoTot, 2);
        }

        /// <summary>
        /// Pulls every label text from the resource vocabulary. It also calls Traduci on the
        /// summary control and the material list, so their captions follow the same language.
        /// </summary>
        public void Traduci()
        {
            // The currency code comes from the database context's default currency, so this label
            // is set only once a context exists.
            if (CurrentDatabase2 != null)
            {
                lblCostoPesoGenerale.Content = Bralarex.Risorse.Vocabolario.CostKg + " (" + CurrentDatabase2.ValutaDefault.CURRCODE3 + ")";
            }
            //
            //
            labelSelezionaIlMateriale.Text = Bralarex.Risorse.Vocabolario.MaterialSelect;
            lblPesoSpecificoGenerale.Content = Bralarex.Risorse.Vocabolario.SpecificWeight;
            lblSfridoGenerale.Text = Bralarex.Risorse.Vocabolario.Waste + "(%)";
            RiepilogoMateriale1.Traduci();
            if (listaMateriali != null)
            {
                listaMateriali.Traduci();
            }
            lblPesoNetto.Text = Bralarex.Risorse.Vocabolario.weightNet;
            rdbQuadro.Content = Bralarex.Risorse.Vocabolario.square + '/' + Bralarex.Risorse.Vocabolario.Lamiera;
            rdbTondo.Content = Bralarex.Risorse.Vocabolario.cylinder;
            rdbTubo.Content = Bralarex.Risorse.Vocabolario.tube;
        }

        /// <summary>
        /// Builds CommonApplicationData\Bralarex\Brinelio\data, creating each missing level, then
        /// loads db_material_TALBETRO.xml if it is there. If the file is absent, listaMateriali
        /// keeps its existing costs.
        /// </summary>
        public void CaricaFieXml()
        {
            string systemDOCPth2 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            if (this != null)
            {
                string dirPath = systemDOCPth2;
                string direPath = System.IO.Path.Combine(dirPath, "Bralarex");
                if (!System.IO.Directory.Exists(direPath))
                {
                    System.IO.Directory.CreateDirectory(direPath);
                }
                direPath = System.IO.Path.Combine(direPath, "Brinelio");
                if (!System.IO.Directory.Exists(direPath))
                {
                    System.IO.Directory.CreateDirectory(direPath);
                }
                direPath = System.IO.Path.Combine(direPath, "data");
                if (!System.IO.Directory.Exists(direPath))
                {
                    System.IO.Directory.CreateDirectory(direPath);
                }
                string filePath = System.IO.Path.Combine(direPath, "db_material_TALBETRO.xml");

                try
                {
                    // Any exception thrown while reading the file is swallowed here, leaving costs
                    // as far as the reader got.
                    if (System.IO.File.Exists(filePath))
                    {
                        LeggiFileConfigXml(filePath);
                    }

                }
                catch
                {
                }


            }
        }

        /// <summary>
        /// Reads the material cost file in document order into a temporary list. It then copies
        /// each cost onto the entry of listaMateriali that has the same material, geometry and
        /// detail codes. Note the two lists differ only by the case of the first letter.
        /// </summary>
        public virtual void LeggiFileConfigXml(string nomefile)
        {

            XmlDocument doc = new XmlDocument();
            // With no resolver, the XML loader does not fetch external resources referenced by the
            // document.
            doc.XmlResolver = null;

            try { doc.Load(nomefile); }
            catch (System.Exception) { }
            XmlElement root = doc.DocumentElement;
            //
            //
            List<ValtaVio.Tabelle.RecordMaterialeDettagli> ListaMateriali = new List<ValtaVio.Tabelle.RecordMaterialeDettagli>();
            ValtaVio.Tabelle.RecordMaterialeDettagli record = null;
            string nomerecord = "";
            int RecordMat = 0;
            int RecordGeo = 0;
            int RecordDet = 0;
            string costo = "";
            // Default separator for costs in the file, used until a DecimalSeparator node is met.
            char sep = ',';

            // Costs are converted with the current culture below, so the file's separator is
            // swapped for this culture's decimal character before parsing.
            System.Globalization.NumberFormatInfo format = new CultureInfo(CultureInfo.CurrentCulture.Name).NumberFormat;
            char CharDecimal = Convert.ToChar(format.NumberDecimalSeparator);
            //
            //
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == "Application")
                {

                }
                if (node.Name == "DecimalSeparator")
                {
                    try
                    {
                        // Convert.ToChar throws unless the attribute holds exactly one character,
                        // and that case falls back to a comma.
                        sep = Convert.ToChar(node.Attributes["value"].Value);
                    }
                    catch
                    {
                        sep = ',';
                    }
                }
                if (node.Name == "Materials")
                {
                    foreach (XmlNode node2 in node.ChildNodes)
                    {
                        nomerecord = "";
                        try
                        {
                            // A child without a name attribute throws here and is skipped silently
                            // by the outer catch.
                            nomerecord = node2.Attributes["name"].Value.ToString();
                            record = new ValtaVio.Tabelle.RecordMaterialeDettagli();
                            try
                            {
                                // The name packs three codes in eight characters. For "10521003":
                                // "105" − 100 = 5 for the material, "2" for the geometry and
                                // "1003" − 1000 = 3 for the detail.
                                RecordMat = Convert.ToInt32(nomerecord.Substring(0, 3)) - 100;
                                RecordGeo = Convert.ToInt32(nomerecord.Substring(3, 1));
                                RecordDet = Convert.ToInt32(nomerecord.Substring(4, 4)) - 1000;
                                record.RecordMateriale.Codice = RecordMat;
                                record.GeometriaMateriali.Codice = RecordGeo;
                                record.Codice = RecordDet;
                                costo = "";
                                // Example: with sep ',' and a culture using '.', "3,50" becomes
                                // "3.50" and parses as 3.5.
                                costo = node2.Attributes["cost"].Value.ToString().Trim().Replace(sep, CharDecimal);
                                record.Costo = Convert.ToDouble(costo);
                                ListaMateriali.Add(record);
                            }
                            catch (Exception ex)
                            {
                                // A short name, a non-numeric code or a missing cost shows the
                                // error text and drops only this record.
                                MessageBox.Show(ex.Message);
                            }
                        }
                        catch
                        {
                        }

                    }
                }
            }

            // Nothing is overwritten when either the file held no valid records or the material
            // list is empty.
            if (ListaMateriali.Count > 0 && listaMateriali.Count > 0) 
            {
                double costoMateriale = 0;
                foreach (var material1 in listaMateriali)
                {
                    costoMateriale = 0;
                    try
                    {
                        // If no file record matches, FirstOrDefault returns null and reading Costo
                        // throws before the assignment, so that material keeps its current cost.
                        costoMateriale = ListaMateriali.Where(m => m.RecordMateriale.Codice == material1.RecordMateriale.Codice && m.GeometriaMateriali.Codice == material1.GeometriaMateriali.Codice && m.Codice == material1.Codice).FirstOrDefault().Costo;
                        material1.Costo = costoMateriale;
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// BeginInit opens the bitmap for setup; UriSource must be set before EndInit, which loads
        /// the image. Each shape sets a numeric geometry code used to filter the combo at the end.
        /// </summary>
        private void ImpostaMateriale2()
        {
            BitmapImage bi2 = new BitmapImage();
            bi2.BeginInit();
            int FormaGeometricaNumerica = 0;
            switch (SelectedRadioButton)
            {
                case FormaGeometricaEnum.Tondo:
                    bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/tondo02.png", UriKind.RelativeOrAbsolute);
                    FormaGeometricaNumerica = 1;
                    lblLunghezza.Visibility = Visibility.Visible;
                    txtLunghezza.Visibility = Visibility.Visible;
                    txtLunghezza.IsEnabled = true;
                    lblDiametroMax.Visibility = Visibility.Visible;
                    txtDiametroMax.Visibility = Visibility.Visible;
                    txtDiametroMax.IsEnabled = true;
                    lblDiametroMin.Visibility = Visibility.Hidden;
                    txtDiametroMin.Visibility = Visibility.Hidden;
                    // Tondo uses only length and maximum diameter, so the minimum diameter box is
                    // hidden and disabled.
                    txtDiametroMin.IsEnabled = false; 
                    break;
                case FormaGeometricaEnum.Piatto:
                    bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/trasparente.png", UriKind.RelativeOrAbsolute);
                    FormaGeometricaNumerica = 2;
                    lblLunghezza.Visibility = Visibility.Visible;
                    txtLunghezza.Visibility = Visibility.Visible;
                    txtLunghezza.IsEnabled = true;
                    lblDiametroMax.Visibility = Visibility.Hidden;
                    txtDiametroMax.Visibility = Visibility.Hidden;
                    lblDiametroMin.Visibility = Visibility.Hidden;
                    txtDiametroMin.Visibility = Visibility.Hidden;
                    // Piatto hides both diameter boxes but does not change their IsEnabled state.
                    break;
                case FormaGeometricaEnum.Tubo:
                    bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/tubo02.png", UriKind.RelativeOrAbsolute);
                    FormaGeometricaNumerica = 3;
                    lblLunghezza.Visibility = Visibility.Visible;
                    txtLunghezza.Visibility = Visibility.Visible;
                    txtLunghezza.IsEnabled = true;
                    lblDiametroMax.Visibility = Visibility.Visible;
                    txtDiametroMax.Visibility = Visibility.Visible;
                    txtDiametroMax.IsEnabled = true;
                    lblDiametroMin.Visibility = Visibility.Visible;
                    txtDiametroMin.Visibility = Visibility.Visible;
                    txtDiametroMin.IsEnabled = true;
                    break;
                default:
                    // No shape chosen: all dimension fields are hidden and the code stays 0, so
                    // the combo shows only materials with geometry code 0.
                    bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/trasparente.png", UriKind.RelativeOrAbsolute);
                    lblLunghezza.Visibility = Visibility.Hidden;
                    txtLunghezza.Visibility = Visibility.Hidden;
                    lblDiametroMax.Visibility = Visibility.Hidden;
                    txtDiametroMax.Visibility = Visibility.Hidden;
                    lblDiametroMin.Visibility = Visibility.Hidden;
                    txtDiametroMin.Visibility = Visibility.Hidden;
                    break;
            }
            bi2.EndInit();
            Image1.Source = bi2;
            // This replaces the list set by ImpostaMateriali, so the combo reflects the latest
            // shape choice.
            ComboMaterialePrincipale.ItemsSource = listaMateriali.Where(m => m.GeometriaMateriali.Codice == FormaGeometricaNumerica).ToList();
        }

        #endregion

        /// <summary>
        /// Shared focus handler: it shows the guide image that highlights the dimension being
        /// edited, chosen by box name and current shape. Unmatched combinations get the transparent
        /// image.
        /// </summary>
        private void txtDimensioni_GotFocus(object sender, RoutedEventArgs e)
        {
            BitmapImage bi2 = new BitmapImage();
            bi2.BeginInit();
            // The sender must be a TextBoxUnsignedDec; a different control routed here throws an
            // invalid cast.
            BraveRix.TextBoxUnsignedDec txtBox = (BraveRix.TextBoxUnsignedDec)sender;
            switch (txtBox.Name)
            {
                case "txtLunghezza":
                    switch (SelectedRadioButton)
                    {
                        case FormaGeometricaEnum.Tondo:
                            bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/tondo02Lungh.png", UriKind.RelativeOrAbsolute);
                            break;
                        case FormaGeometricaEnum.Piatto:
                            bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/trasparente.png", UriKind.RelativeOrAbsolute);
                            break;
                        case FormaGeometricaEnum.Tubo:
                            bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/tubo02Lungh.png", UriKind.RelativeOrAbsolute);
                            break;
                        default:
                            bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/trasparente.png", UriKind.RelativeOrAbsolute);
                            break;
                    }
                    break;
                case "txtDiametroMax":
                    switch (SelectedRadioButton)
                    {
                        case FormaGeometricaEnum.Tondo:
                            bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/tondo02DiaMax.png", UriKind.RelativeOrAbsolute);
                            break;
                        case FormaGeometricaEnum.Tubo:
                            bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/tubo02DiaMax.png", UriKind.RelativeOrAbsolute);
                            break;
                        default:
                            bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/trasparente.png", UriKind.RelativeOrAbsolute);
                            break;
                    }
                    break;
                case "txtDiametroMin":
                    switch (SelectedRadioButton)
                    {
                        case FormaGeometricaEnum.Tubo:
                            bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/tubo02DiaMin.png", UriKind.RelativeOrAbsolute);
                            break;
                        default:
                            bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/trasparente.png", UriKind.RelativeOrAbsolute);
                            break;
                    }
                    break;
                default:
                    bi2.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/trasparente.png", UriKind.RelativeOrAbsolute);
                    break;
            }
            bi2.EndInit();
            Image1.Source = bi2;
        }

        /// <summary>
        /// Dimensions are stored without calling CalcolaDistinta, because the cost comes from net
        /// weight and waste only.
        /// </summary>
        private void txtDimensioni_TextChanged(object sender, TextChangedEventArgs e)
        {
            double valore = 0;
            BraveRix.TextBoxUnsignedDec txtBox = (BraveRix.TextBoxUnsignedDec)sender;
            if (txtBox.Text.Trim().Length > 0)
            {
                double.TryParse(txtBox.Text.Trim(), out valore);
            }
            // Boxes with other names parse their text but store nothing.
            switch (txtBox.Name)
            {
                case "txtLunghezza":
                    myLunghezza = valore;
                    break;
                case "txtDiametroMax":
                    myDiaMax = valore;
                    break;
                case "txtDiametroMin":
                    myDiaMIn = valore;
                    break;
            }
        }

        /// <summary>
        /// Three separate checks: a sender that is none of the three buttons leaves
        /// SelectedRadioButton unchanged.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (sender == rdbTondo) SelectedRadioButton = FormaGeometricaEnum.Tondo;
            if (sender == rdbQuadro) SelectedRadioButton = FormaGeometricaEnum.Piatto;
            if (sender == rdbTubo) SelectedRadioButton = FormaGeometricaEnum.Tubo;
        }
    }
}
