/*
 * Presents a material-selection panel for a quote: the user picks a material and a shape, enters
 * net weight and waste percentage, and the panel computes total weight and cost, including a
 * markup held by the embedded RiepilogoMateriale1 summary control. At construction, costs from
 * db_material_TALBETRO.xml in the common application data folder are merged into listaMateriali.
 * The quote type assigned through tipoDistinta then decides which shape buttons appear and which
 * materials the combo offers. Assigning SelectedRadioButton swaps the illustration and dimension
 * fields and refilters the combo by geometry code. Edits to net weight or waste, a new material
 * choice and a markup change signalled by the summary control all end in CalcolaDistinta, which
 * writes rounded totals back into the summary.
 */
using Bralarex.UserControls.Cs;
using Quotaci.Models;
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using ValtaVio.Tabelle;

namespace Bralarex.Talbetro.Controls
{
    /// <summary>
    /// Interaction logic for.xaml
    /// </summary>
    public partial class PannelMorfologiaMeccanicaComplessa : UserControl
    {
        #region CAMPI e PROPIERT

        /// <summary>
        /// Backing field for tipoDistinta; assigning the property rather than this field is what
        /// refreshes the shape buttons and the material list.
        /// </summary>
        private TipoPreventivoTalbetro _tipoDistinta;

        /// <summary>
        /// Master list of materials. The constructor creates it before CaricaFieXml so that file
        /// costs can be merged into it, and ImpostaMateriali and ImpostaMateriale2 filter it into
        /// the combo.
        /// </summary>
        public SottoFamiglieMateriali listaMateriali { get; set; }

        public TipoPreventivoTalbetro tipoDistinta
        {
            get { return this._tipoDistinta; }
            set
            {
                // Every assignment, even of an unchanged value, reruns ImpostaMateriali so the
                // shape buttons and combo contents match the quote type.
                this._tipoDistinta = value;
                Boolean risultato = true;

                ImpostaMateriali();
            }
        }

        /// <summary>
        /// Material last chosen in the combo; CalcolaDistinta multiplies its Costo by the weight,
        /// and while it is null the computed cost stays zero. Clearing the combo selection does not
        /// reset it.
        /// </summary>
        public RecordMaterialeDettagli materialePredefinito{get;set;}


        /// <summary>
        /// Cost of the weight including waste but before markup, as last computed by
        /// CalcolaDistinta; zero when no material has been chosen, and not rounded.
        /// </summary>
        public double CostoPesoNoRicarica { get; set; }


        public double myRicaricaMateriale
        {
            // Passes straight through to the summary control's markup percentage, so this property
            // and CalcolaDistinta always read the same value.
            get { return RiepilogoMateriale1.myRicarica; }
            set { RiepilogoMateriale1.myRicarica = value; }
        }

        /// <summary>
        /// Proprietà costo peso valuta con ricarica
        /// </summary>
        public double CostoPesoTotale
        {
            // Markup-inclusive cost that CalcolaDistinta last stored in the summary control,
            // already rounded to two decimals.
            get { return RiepilogoMateriale1.CostoTotale; }
        }

        /// <summary>
        /// Il peso di un elemento
        /// </summary>
        public double PesoTotale
        {
            // Weight including waste that CalcolaDistinta last stored in the summary control,
            // already rounded to two decimals.
            get { return RiepilogoMateriale1.PesoTotale; }
        }

        /// <summary>
        /// Indica il radiobutton selezionato, se quadro/lamiera, tondo, o tubo
        /// </summary>
        /// 
        private FormaGeometricaEnum _SelectedRadioButton;
        public FormaGeometricaEnum SelectedRadioButton
        {
            get
            {
                return this._SelectedRadioButton;
            }
            set
            {
                // Assigning a shape reruns ImpostaMateriale2, which replaces the picture, shows
                // the dimension fields for that shape and narrows the combo to materials with the
                // matching geometry code.
                this._SelectedRadioButton = value;
                ImpostaMateriale2();
            }
        }

        #region Proprieta' 

        /// <summary>
        /// Waste percentage, kept as a dependency property so XAML can bind to it;
        /// txtSfrido_TextChanged writes it and CalcolaDistinta reads it, so a value of 5 adds 5% to
        /// the net weight.
        /// </summary>
        public Double mySfrido2
        {
            get { return (Double)GetValue(myTextProperty); }
            set { SetValue(myTextProperty, value); }
        }

        public static readonly DependencyProperty myTextProperty = DependencyProperty.Register("mySfrido2", typeof(double), typeof(PannelMorfologiaMeccanicaComplessa));

        /// <summary>
        /// Net weight of one piece, written from txtPesoNetto and multiplied by the waste factor in
        /// CalcolaDistinta.
        /// </summary>
        public Double myPesoNetto
        {
            get { return (Double)GetValue(myPesoNettoProperty); }
            set { SetValue(myPesoNettoProperty, value); }
        }

        public static readonly DependencyProperty myPesoNettoProperty = DependencyProperty.Register("myPesoNetto", typeof(double), typeof(PannelMorfologiaMeccanicaComplessa));

        /// <summary>
        /// Length, maximum and minimum diameter are bindable dimensions; the constructor sets them
        /// to zero and ImpostaMateriale2 decides which of their text boxes are visible for the
        /// current shape.
        /// </summary>
        public Double myLunghezza
        {
            get { return (Double)GetValue(myLunghezzaProperty); }
            set { SetValue(myLunghezzaProperty, value); }
        }

        public static readonly DependencyProperty myLunghezzaProperty = DependencyProperty.Register("myLunghezza", typeof(double), typeof(PannelMorfologiaMeccanicaComplessa));


        public Double myDiaMax
        {
            get { return (Double)GetValue(myDiaMaxProperty); }
            set { SetValue(myDiaMaxProperty, value); }
        }

        public static readonly DependencyProperty myDiaMaxProperty = DependencyProperty.Register("myDiaMax", typeof(double), typeof(PannelMorfologiaMeccanicaComplessa));

        public Double myDiaMIn
        {
            get { return (Double)GetValue(myDiaMinProperty); }
            set { SetValue(myDiaMinProperty, value); }
        }

        public static readonly DependencyProperty myDiaMinProperty = DependencyProperty.Register("myDiaMin", typeof(double), typeof(PannelMorfologiaMeccanicaComplessa));
        #endregion  Fine Porprieta'

        /// <summary>
        /// Database context whose default currency code is appended to the cost-per-kg caption in
        /// Traduci; ComboMaterialePrincipale_SelectionChanged creates a new one if it is still
        /// null.
        /// </summary>
        public Quotaci.Models.MekDBContext_NODB CurrentDatabase2
        {
            get
            {
                return (Quotaci.Models.MekDBContext_NODB)GetValue(CurrentDBProperty);
            }
            set
            {
                this.SetValue(CurrentDBProperty, value);
            }
        }

        //// Dependency Property
        public static readonly DependencyProperty CurrentDBProperty =
            DependencyProperty.Register("CurrentDatabase2", typeof(Quotaci.Models.MekDBContext_NODB),
            typeof(PannelMorfologiaMeccanicaComplessa), new PropertyMetadata(
                    null));


        // Property Changed Callback
        public static void OnCurrentOrderPropertyChanged(
            DependencyObject Sender, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion Fine Campi e Proprieta'

        #region public PannelMorfologiaMeccanicaComplessa()

        public PannelMorfologiaMeccanicaComplessa()
        {
            InitializeComponent();

            // Must exist before CaricaFieXml, which merges file costs into it, and before
            // ImpostaMateriali filters it for the combo.
            this.listaMateriali = new SottoFamiglieMateriali();



            if (this != null)
            {
                this.CaricaFieXml();
            }

            // Going through the property runs ImpostaMateriali with the enum's default value; any
            // type other than BiSerie or SottoStampo leaves the buttons as declared and gives the
            // combo the full list.
            this.tipoDistinta = default(TipoPreventivoTalbetro);

            ImpostaMateriali();

            // Makes this control the binding source, so XAML bindings resolve against properties
            // such as mySfrido2 and myPesoNetto.
            this.DataContext = this;

            // While CurrentDatabase2 is still null, Traduci skips the cost-per-kg caption, so it
            // must be called again once a database is set for the currency code to appear.
            Traduci();

            // Only weight and cost are computed here, so the summary's total-surface label is
            // hidden.
            RiepilogoMateriale1.lblFinale_SuperficeTotale.Visibility = Visibility.Hidden;

            //propago al metodo che grtalcola i pesi-costi del Materiale-Totale.
            RiepilogoMateriale1.eseguitoAggiornamentoMarkup += new CambiaBoleano(RiepilogoMateriale1_eseguitoAggiornamentoMarkup);

            // Dimensions start at zero; the summary's update event hooked just above routes markup
            // changes into CalcolaDistinta.
            myDiaMax = 0;
            myDiaMIn = 0;
            myLunghezza = 0;
        }

        private void ImpostaMateriali()
        {
            // BiSerie hides all three shape buttons and checks rdbQuadro; SottoStampo hides only
            // rdbQuadro and shows the round and tube buttons. Any other quote type leaves button
            // visibility as it already was.
            switch (tipoDistinta)
            {
                case TipoPreventivoTalbetro.BiSerie:
                    {
                        this.rdbQuadro.Visibility = Visibility.Hidden;
                        this.rdbTondo.Visibility = Visibility.Hidden;
                        this.rdbTubo.Visibility = Visibility.Hidden;
                        this.rdbQuadro.IsChecked = true;
                        break; 
                    }
                case TipoPreventivoTalbetro.SottoStampo:
                    {
                        this.rdbQuadro.Visibility = Visibility.Hidden;
                        this.rdbTondo.Visibility = Visibility.Visible;
                        this.rdbTubo.Visibility = Visibility.Visible;
                        break;
                    }
            }
            //Nel caso di BiSerie e Sotto Stampo caricano una lista specifica

            //Altrimenti faccio vedere tutto
            if (ComboMaterialePrincipale != null && listaMateriali != null)
            {
                // The null checks let this run before the XAML elements or the list exist. BiSerie
                // offers only geometry code 2, the code ImpostaMateriale2 uses for Piatto;
                // SottoStampo offers codes 1 and 3, its Tondo and Tubo codes. The filtered cases
                // hand the combo a new list, while the default case hands it listaMateriali
                // itself.
                switch (tipoDistinta)
                {
                    case TipoPreventivoTalbetro.BiSerie:
                        {
                            ComboMaterialePrincipale.ItemsSource = listaMateriali.Where(m => m.GeometriaMateriali.Codice == 2).ToList<RecordMaterialeDettagli>();
                            break;
                        }
                    case TipoPreventivoTalbetro.SottoStampo:
                        {
                            ComboMaterialePrincipale.ItemsSource = listaMateriali.Where(m => m.GeometriaMateriali.Codice == 1 || m.GeometriaMateriali.Codice == 3).ToList<RecordMaterialeDettagli>();
                            break;
                        }
                    default:
                        {
                           ComboMaterialePrincipale.ItemsSource=listaMateriali;
                            break;
                        }
                }
            }
        }

        #endregion

        #region Metodi pubblici

        /// <summary>
        /// per indicare all'inizio che non si è selezionato alcun Materiale
        /// </summary>
        public void DefaultInizio()
        {
            // If a material was selected, clearing SelectedValue raises the selection handler with
            // a null item, which it ignores, so materialePredefinito and the computed totals keep
            // their previous values; only the two value labels are reset to 0.
            this.ComboMaterialePrincipale.SelectedValue = null;
            this.lblPesoSpecificoGenerale_Valore.Content = 0;
            this.lblCostoPesoGenerale_Valore.Content = 0;
        }

        #endregion

        #region Al caricamento imposta le etichette col cliente linguaggio

        /// <summary>
        /// Fills captions from the Vocabolario resources. Each element is null-checked, so the
        /// method can run at any time, and it also asks the summary control and listaMateriali to
        /// translate their own texts.
        /// </summary>
        public void Traduci()
        {
            if (CurrentDatabase2 != null)
            {
                if (lblCostoPesoGenerale != null)
                {
                    lblCostoPesoGenerale.Content = Bralarex.Risorse.Vocabolario.CostKg + " (" + CurrentDatabase2.ValutaDefault.CURRCODE3 + ")";
                }
            }

            if (this.labelSelezionaIlMateriale != null)
            {
                this.labelSelezionaIlMateriale.Text = Bralarex.Risorse.Vocabolario.MaterialSelect;
            }

            if (lblPesoSpecificoGenerale != null)
            {
                this.lblPesoSpecificoGenerale.Content = Bralarex.Risorse.Vocabolario.SpecificWeight;
            }

            if (lblSfridoGenerale != null)
            {
                this.lblSfridoGenerale.Text = Bralarex.Risorse.Vocabolario.Waste + "(%)";
            }

            if (this.RiepilogoMateriale1 != null)
            {
                this.RiepilogoMateriale1.Traduci();
            }
            if (this.listaMateriali!=null)
            {
                this.listaMateriali.Traduci();
            }

            if (this.lblPesoNetto != null)
            {
                this.lblPesoNetto.Text = Bralarex.Risorse.Vocabolario.weightNet;
            }

            if (this.rdbQuadro != null)
            {
                this.rdbQuadro.Content = Bralarex.Risorse.Vocabolario.square+"/"+Bralarex.Risorse.Vocabolario.Lamiera;
            }

            if (this.rdbTondo != null)
            {
                this.rdbTondo.Content = Bralarex.Risorse.Vocabolario.cylinder;
            }

            if (this.rdbTubo != null)
            {
                this.rdbTubo.Content = Bralarex.Risorse.Vocabolario.tube;
            }
        }

        #endregion

        #region EVENTI  e TextBox

        /// <summary>
        /// Indica che è cambiato il materiale e devo ricalcolare la parte RIepilogo matetiale
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboMaterialePrincipale_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CurrentDatabase2 == null)
            {
                // The database is created here if still missing, before the selected item is read.
                CurrentDatabase2 = new Quotaci.Models.MekDBContext_NODB();
            }

            ComboBox combo = (sender as ComboBox);

            // Reads the combo's SelectedValue rather than the sender; it is null when the
            // selection is cleared, and then nothing below runs.
            RecordMaterialeDettagli elem = (RecordMaterialeDettagli)ComboMaterialePrincipale.SelectedValue;

            if (elem != null)
            {
                this.materialePredefinito = elem;

                // Specific weight and cost per kg are shown only for these three quote types; for
                // any other type the labels keep their current visibility, yet the totals are
                // still recomputed.
                if (tipoDistinta == TipoPreventivoTalbetro.BiSerie || tipoDistinta == TipoPreventivoTalbetro.ModalitaStandard || tipoDistinta == TipoPreventivoTalbetro.SottoStampo)
                {
                    this.lblPesoSpecificoGenerale.Visibility = Visibility.Visible;
                    this.lblPesoSpecificoGenerale_Valore.Content = elem.PesoSpecifico;
                    this.lblCostoPesoGenerale.Visibility = Visibility.Visible;
                    this.lblCostoPesoGenerale_Valore.Content = elem.Costo;
                }

                CalcolaDistinta();
            }
        }

        /// <summary>
        /// Mi trova quando cambia lo sfrido gli faccio aggiornare i dati in coerenza con la Ricarica.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSfrido_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty or unparseable text leaves numero at 0, because TryParse writes 0 on failure,
            // so an invalid entry resets waste to zero; parsing follows the current culture's
            // decimal separator.
            double numero = 0;
            if (this.txtSfrido.Text.Trim().Count() > 0)
            {
                double.TryParse(this.txtSfrido.Text.Trim(), out numero);
            }

            this.mySfrido2 = numero;

            CalcolaDistinta();
        }

        /// <summary>
        /// Mi trova quando aggiorno il valore  refresh aggiornando la ricarica-percentuale con Peso e Costo presupponendo una ricarica.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPesoNetto_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same rule as the waste box: empty or unparseable text gives a net weight of 0 before
            // the totals are recomputed.
            double numero = 0;
            if (this.txtPesoNetto.Text.Trim().Count() > 0)
            {
                double.TryParse(this.txtPesoNetto.Text.Trim(), out numero);
            }

            this.myPesoNetto = numero;

            CalcolaDistinta();
        }

        /// <summary>
        /// Metodo che gestesce il calcola della distinta
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RiepilogoMateriale1_eseguitoAggiornamentoMarkup(object sender, EventArgs e)
        {
            //Mi hanno segnalato che c'è un cambiamento in BoolenaNotify
            //quindi aggiroano le cose
            CalcolaDistinta();
        }
        #endregion

        #region Metodi per Cacolare Materiale Principale
        /// <summary>
        /// Calcolo peso e costo specifico pesi/valuta/sfrido PER LA DISTINTA GENERALE.
        /// </summary>
        public void CalcolaDistinta()
        {
            // Waste is a percentage on top of net weight: a net weight of 10 with waste 5 gives 10
            // × (1 + 5/100) = 10.5.
            double pesoNettoInclusoSfrido = this.myPesoNetto * (1 + (this.mySfrido2 / 100));


            double costo = 0;

            //imposto il Costo di Riferimento Zero anche se il matreiale non è selezioanto
            CostoPesoNoRicarica = 0;

            if (this.materialePredefinito != null)
            {
                // Costo is a price per unit of weight: 10.5 × 2 = 21, which is also kept as the
                // pre-markup cost.
                costo = pesoNettoInclusoSfrido * this.materialePredefinito.Costo;
                CostoPesoNoRicarica = costo;
            }

            // The markup is read from the summary control on every call, so a markup change there
            // takes effect the next time this runs.
            double ricarica = RiepilogoMateriale1.myRicarica;
            // Markup applies after waste: 21 × (1 + 20/100) = 25.2. With no material chosen costo
            // is 0, so the total is 0 whatever the markup.
            costo = costo * (1 + (ricarica / 100));

            // Rounding to two decimals happens only when the results are stored in the summary;
            // this runs on every keystroke in the weight and waste boxes.
            RiepilogoMateriale1.CostoTotale = Math.Round(costo, 2);
            RiepilogoMateriale1.PesoTotale = Math.Round(pesoNettoInclusoSfrido, 2);
        }
        #endregion Fine Metodi per Materiali Principale
     
        #region Procedura che apre e legge il file XML

        public void CaricaFieXml()
        {
            // Only the common application data path feeds the file location below; the per-user
            // path is not combined into it.
            string dataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string dataPathAllUsers = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            if (this != null)
            {
                // Costs come from a file shared by all users, in Bralarex\Brinelio\data under the
                // common application data folder. Missing folders are created first.
                string DataPathComune = dataPathAllUsers; //Default

                //**Controllo che sul Data Comune ci siano le cartelle Bralarex\Brinelio\data. Normalmente se faccio un setup le trova.
                //Se non le trova le crea, perchè senza, non può proseguire
                #region ComuneData

                string DataPathLocaleMecarts = System.IO.Path.Combine(DataPathComune, "Bralarex");
                //Nel DataCmune Cartella Bralarex in ProgramData
                if (!System.IO.Directory.Exists(DataPathLocaleMecarts))
                {
                    System.IO.Directory.CreateDirectory(DataPathLocaleMecarts);
                }

                DataPathLocaleMecarts = System.IO.Path.Combine(DataPathLocaleMecarts, "Brinelio");

                //Cartella Brinelio in ProgramData
                if (!System.IO.Directory.Exists(DataPathLocaleMecarts))
                {
                    System.IO.Directory.CreateDirectory(DataPathLocaleMecarts);
                }

                DataPathLocaleMecarts = System.IO.Path.Combine(DataPathLocaleMecarts, "data");

                //Cartella data in Brinelio
                if (!System.IO.Directory.Exists(DataPathLocaleMecarts))
                {
                    System.IO.Directory.CreateDirectory(DataPathLocaleMecarts);
                }

                //Percorso Fle Xml
                string FilePathConfigXml = System.IO.Path.Combine(DataPathLocaleMecarts, "db_material_TALBETRO.xml");
                #endregion

                // A missing file is not an error, and the list keeps whatever costs it already
                // had. An exception thrown while reading or merging is caught and discarded here,
                // so construction continues; LeggiFileConfigXml may already have shown a message
                // for a bad entry.
                try
                {
                    if (File.Exists(FilePathConfigXml) == true)
                    {
                        LeggiFileConfigXml(FilePathConfigXml);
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
        #endregion

        #region Metodi per Cacolare Materiale Principale  LeggiFileConfigXml

        /// <summary>
        /// Expects a root element whose children may include a DecimalSeparator element with a
        /// value attribute and a Materials element whose children carry name and cost attributes.
        /// Entries are parsed into listaCosti, and then each material already in listaMateriali
        /// takes the cost of the entry with the same three codes. Being virtual, it can be
        /// overridden to read another format.
        /// </summary>
        public virtual void LeggiFileConfigXml(string nomefile)
        {
            //Leggo il Percorso Fle
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            doc.XmlResolver = null;
            try
            {
                doc.Load(nomefile);
            }
            catch (Exception thr)
            {

            }

            XmlElement root = doc.DocumentElement;
            List<RecordMaterialeDettagli> listaCosti = new List<RecordMaterialeDettagli>();
            RecordMaterialeDettagli materiale = null;

            String ComponenteCodice = "";
            int tipoMateriale = 0;
            int tipoForma = 0;
            int tipoCodice = 0;

            String ComponenteStringaCosto = "";
            // Separator assumed in the file when no DecimalSeparator element precedes the
            // materials, or when its value is missing or not exactly one character.
            char DecimalSeparatorXlm = ',';

            System.Globalization.NumberFormatInfo numberFormatInfoTest = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name).NumberFormat;
            char DecimalSeparator = System.Convert.ToChar(numberFormatInfoTest.NumberDecimalSeparator);

            // Elements are handled in document order, so a DecimalSeparator element only affects
            // Materials elements that come after it.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == "Application")
                {
                }

                if (node.Name == "DecimalSeparator")
                {
                    try
                    {
                        DecimalSeparatorXlm = System.Convert.ToChar(node.Attributes["value"].Value);
                    }
                    catch
                    {
                        DecimalSeparatorXlm = ',';
                    }
                }

                if (node.Name == "Materials")
                {
                    foreach (XmlNode node2 in node.ChildNodes)
                    {

                        ComponenteCodice = "";
                        try
                        {
                            // A child without a name attribute, or a node with no attributes,
                            // throws here and is skipped by the outer catch with no message.
                            ComponenteCodice = node2.Attributes["name"].Value.ToString();

                            materiale = new RecordMaterialeDettagli();

                            try
                            {
                                // The name is read as fixed-width digits: the first three minus
                                // 100 give the material code, the fourth the geometry code, and
                                // the next four minus 1000 the item code; 10521007 gives material
                                // 5, geometry 2, item 7. Characters after the eighth are ignored.
                                // A shorter name, a non-digit, or a missing or unparseable cost
                                // shows the exception message and drops the entry.
                                tipoMateriale = System.Convert.ToInt32(ComponenteCodice.Substring(0, 3)) - 100;
                                tipoForma = System.Convert.ToInt32(ComponenteCodice.Substring(3, 1));
                                tipoCodice = System.Convert.ToInt32(ComponenteCodice.Substring(4, 4)) - 1000;
                                materiale.RecordMateriale.Codice = tipoMateriale;
                                materiale.GeometriaMateriali.Codice = tipoForma;
                                materiale.Codice = tipoCodice;

                                ComponenteStringaCosto = "";
                                // With ',' as the file separator and a culture that uses '.', a
                                // cost of 12,5 becomes 12.5 before it is parsed.
                                ComponenteStringaCosto = node2.Attributes["cost"].Value.ToString().Trim().Replace(DecimalSeparatorXlm, DecimalSeparator);
                                materiale.Costo = System.Convert.ToDouble(ComponenteStringaCosto);
                                
                                listaCosti.Add(materiale);
                            }
                            catch(Exception e)
                            {
                                System.Windows.MessageBox.Show(e.Message);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            //**Se ha pescato dal File XML aggiorna listamateriali 
            if (listaCosti.Count > 0)
            {
                // Costs are merged only into materials already in listaMateriali. File entries
                // with no matching material are ignored, and nothing changes when the file yielded
                // no valid entries.
                if (listaMateriali.Count > 0)
                {
                    double CostoSpecifico = 0;
                    foreach (RecordMaterialeDettagli m1 in listaMateriali)
                    {
                        CostoSpecifico = 0;

                        //metodo LINQ
                        try
                        {
                            // When codes repeat in the file, the first matching entry wins. When
                            // none matches, FirstOrDefault returns null, reading Costo throws, and
                            // the catch leaves that material's cost as it was.
                            CostoSpecifico = listaCosti.Where(m => m.RecordMateriale.Codice == m1.RecordMateriale.Codice && m.GeometriaMateriali.Codice == m1.GeometriaMateriali.Codice && m.Codice == m1.Codice).FirstOrDefault().Costo;
                            m1.Costo = CostoSpecifico;
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        #endregion

        #region Metodi ImpostaMateriale1   ImpostaMateriale2

        /// <summary>
        /// Mi prende le immaggini quando cambio il radiobutton e mi cambia il materiale
        /// </summary>
        ///    
        private void ImpostaMateriale2()
        {
            #region Creo l'immagine
            // Runs whenever SelectedRadioButton is assigned. The picture comes from a pack URI
            // into this assembly's images, and setting UriSource must sit between BeginInit and
            // EndInit. Each shape also sets FormaGeometricaNumerica, the geometry code that
            // filters the combo at the end: Tondo 1, Piatto 2, Tubo 3, anything else 0.
            BitmapImage myBitmapImage = new BitmapImage();
            myBitmapImage.BeginInit();

            int FormaGeometricaNumerica = 0;
            switch (this.SelectedRadioButton)
            {
                #region Impostazione Tondo

                case FormaGeometricaEnum.Tondo:
                    {
                        myBitmapImage.UriSource = new Uri(@"/Bralarex.Talbetro.Controls;component/images/tondo02.png", System.UriKind.RelativeOrAbsolute);
                        FormaGeometricaNumerica = 1;
                        lblLunghezza.Visibility = Visibility.Visible;
                        this.txtLunghezza.Visibility = Visibility.Visible;
                        this.txtLunghezza.IsEnabled = true;

                        this.lblDiametroMax.Visibility = Visibility.Visible;
                        this.txtDiametroMax.Visibility = Visibility.Visible;
                        this.txtDiametroMax.IsEnabled = true;

                        this.lblDiametroMin.Visibility = Visibility.Hidden;
                        this.txtDiametroMin.Visibility = Visibility.Hidden;
                        this.txtDiametroMin.IsEnabled = false;
                        break;
                    }
                #endregion Fine Impostazionie

                #region Impostazione Quadro
                // Piatto shows only the length field and a blank image; the diameter fields are
                // hidden, but their IsEnabled is left as the previous shape set it.
                case FormaGeometricaEnum.Piatto:
                    {
                        myBitmapImage.UriSource = new Uri(@"/Bralarex.Talbetro.Controls;component/images/trasparente.png", System.UriKind.RelativeOrAbsolute);
                        FormaGeometricaNumerica = 2;
                        lblLunghezza.Visibility = Visibility.Visible;
                        this.txtLunghezza.Visibility = Visibility.Visible;
                        this.txtLunghezza.IsEnabled = true;

                        this.lblDiametroMax.Visibility = Visibility.Hidden;
                        this.txtDiametroMax.Visibility = Visibility.Hidden;

                        this.lblDiametroMin.Visibility = Visibility.Hidden;
                        this.txtDiametroMin.Visibility = Visibility.Hidden;
                        break;
                    }
                #endregion Fine Impostazionie

                #region Impostazione Tubo

                case FormaGeometricaEnum.Tubo:
                    {
                        myBitmapImage.UriSource = new Uri(@"/Bralarex.Talbetro.Controls;component/images/tubo02.png", System.UriKind.RelativeOrAbsolute);
                        FormaGeometricaNumerica = 3;
                        lblLunghezza.Visibility = Visibility.Visible;
                        this.txtLunghezza.Visibility = Visibility.Visible;
                        this.txtLunghezza.IsEnabled = true;

                        this.lblDiametroMax.Visibility = Visibility.Visible;
                        this.txtDiametroMax.Visibility = Visibility.Visible;
                        this.txtDiametroMax.IsEnabled = true;

                        this.lblDiametroMin.Visibility = Visibility.Visible;
                        this.txtDiametroMin.Visibility = Visibility.Visible;
                        this.txtDiametroMin.IsEnabled = true;
                        break;
                    }
                #endregion Fine Impostazionie

                // With no known shape, every dimension field is hidden and FormaGeometricaNumerica
                // stays 0, so the combo lists only materials with geometry code 0.
                default:
                    {
                        myBitmapImage.UriSource = new Uri(@"/Bralarex.Talbetro.Controls;component/images/trasparente.png", System.UriKind.RelativeOrAbsolute);
                        lblLunghezza.Visibility = Visibility.Hidden;
                        this.txtLunghezza.Visibility = Visibility.Hidden;

                        this.lblDiametroMax.Visibility = Visibility.Hidden;
                        this.txtDiametroMax.Visibility = Visibility.Hidden;

                        this.lblDiametroMin.Visibility = Visibility.Hidden;
                        this.txtDiametroMin.Visibility = Visibility.Hidden;
                        break;
                    }
            }

            myBitmapImage.EndInit();
            Image1.Source = myBitmapImage;
            #endregion

            // Replaces whatever filter ImpostaMateriali applied by quote type; whichever of the
            // two runs last decides the combo contents.
            ComboMaterialePrincipale.ItemsSource = listaMateriali.Where(m => m.GeometriaMateriali.Codice == FormaGeometricaNumerica).ToList<RecordMaterialeDettagli>();
        }
        #endregion

        #region gotFocus

        /// <summary>
        /// Mi copre l'immagine indicando cosa inserire.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDimensioni_GotFocus(object sender, RoutedEventArgs e)
        {
            #region Creo l'immagine
            // Picks a hint picture from the Name of the focused TextBox together with the current
            // shape, so renaming a box in XAML sends it to the blank-image default.
            BitmapImage myBitmapImage = new BitmapImage();
            myBitmapImage.BeginInit();

            string NomeUscopo = ((System.Windows.Controls.TextBox)(sender)).Name;

            switch (NomeUscopo)
            {
                #region Lunghezza
                case "txtLunghezza":
                    {
                        // Length hints differ by shape; Piatto gets the blank image, matching the
                        // one ImpostaMateriale2 shows for it.
                        switch (this.SelectedRadioButton)
                        {
                            case FormaGeometricaEnum.Tondo:
                                {
                                    myBitmapImage.UriSource = new Uri(@"/Bralarex.Talbetro.Controls;component/images/tondo02Lungh.png", UriKind.RelativeOrAbsolute);
                                    break;
                                }
                            case FormaGeometricaEnum.Piatto:
                                {
                                    myBitmapImage.UriSource = new Uri(@"/Bralarex.Talbetro.Controls;component/images/trasparente.png", System.UriKind.RelativeOrAbsolute);
                                    break;
                                }
                            case FormaGeometricaEnum.Tubo:
                                {
                                    myBitmapImage.UriSource = new Uri(@"/Bralarex.Talbetro.Controls;component/images/tubo02Lungh.png", UriKind.RelativeOrAbsolute);
                                    break;
                                }
                        }
                        break;
                    }

                #endregion lunghezza

                #region DiaMax

                case "txtDiametroMax":
                    {
                        // Only the round and tube shapes have a maximum-diameter picture;
                        // ImpostaMateriale2 hides the diameter fields for Piatto.
                        switch (this.SelectedRadioButton)
                        {
                            case FormaGeometricaEnum.Tondo:
                                {
                                    myBitmapImage.UriSource = new Uri(@"/Bralarex.Talbetro.Controls;component/images/tondo02DiaMax.png", UriKind.RelativeOrAbsolute);
                                    break;
                                }
                            case FormaGeometricaEnum.Tubo:
                                {
                                    myBitmapImage.UriSource = new Uri(@"/Bralarex.Talbetro.Controls;component/images/tubo02DiaMax.png", UriKind.RelativeOrAbsolute);
                                    break;
                                }
                        }
                        break;
                    }
                #endregion

                #region DiaMin
                case "txtDiametroMin":
                    {
                        // Only a tube has an inner diameter, so only Tubo has a picture for this
                        // box.
                        switch (this.SelectedRadioButton)
                        {
                            case FormaGeometricaEnum.Tubo:
                                {
                                    myBitmapImage.UriSource = new Uri(@"/Bralarex.Talbetro.Controls;component/images/tubo02DiaMin.png", UriKind.RelativeOrAbsolute);
                                    break;
                                }
                        }
                        break;
                    }
                #endregion

                default:
                    {
                        myBitmapImage.UriSource = new Uri(@"/Bralarex.Talbetro.Controls;component/images/trasparente.png", System.UriKind.RelativeOrAbsolute);
                        break;
                    }
            }

            myBitmapImage.EndInit();
            // The hint replaces the shape picture set by ImpostaMateriale2 until another box takes
            // focus or the shape changes.
            Image1.Source = myBitmapImage;
            #endregion
        }
        #endregion

      
    }
}
