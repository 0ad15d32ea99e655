/*
 * Builds a WPF panel of editable material costs, with one tab per material family and, inside each
 * tab, one column per geometry holding a row per material taken from listaMateriali. Each
 * generated control stores its family, geometry and material codes as fixed-width digits in its
 * Name, and Traduci, CreaFileConfigXml and LeggiFileConfigXml read those digits back out of the
 * name to find the matching record. On the first Loaded event the grid is built, translated, and
 * then synchronised with an XML file under the common application data folder: the file is written
 * from the grid if it is missing, then read back into the text boxes. AggiornaFileConfigXml
 * rewrites that file from whatever the boxes currently hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Globalization;

using Bralarex.Risorse;

using ValtaVio.Tabelle;

using BraveRix;


namespace Bralarex.Talbetro.Controls
{
    /// <summary>
    /// Logica di interazione per PannelGestioneMateriali1.xaml
    /// </summary>
   
    public partial class PannelGestioneMateriali1 : UserControl
    {
        /// <summary>
        /// Full path of the XML cost file; stays empty until CaricaFieXml sets it, and
        /// AggiornaFileConfigXml depends on that value.
        /// </summary>
        string fileXml = "";
        /// <summary>
        /// Source of the rows and descriptions: a record shows up only when its
        /// RecordMateriale.Codice is 1..NumeroFamiglieMateriali and its GeometriaMateriali.Codice
        /// is 1..5, so it must be assigned before the control loads for any material rows to
        /// appear.
        /// </summary>
        public SottoFamiglieMateriali listaMateriali { get; set; }

        /// <summary>
        /// Number of tabs Disegna creates; families are numbered from 1, giving tab codes 101..108,
        /// which are the codes Traduci has headers for.
        /// </summary>
        int NumeroFamiglieMateriali = 8;

        #region Costruttore e eventi

        public PannelGestioneMateriali1()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.IsLoaded)
            {
                // With no list supplied, an empty one is created so the LINQ queries in Disegna
                // and Traduci run without a null source and simply produce no material rows.
                if (listaMateriali == null)
                {
                    listaMateriali = new SottoFamiglieMateriali();

                }

                // Loaded can fire again when the control is re-attached to the visual tree; the
                // tab count guard keeps the grid from being built twice. The order matters:
                // Traduci and CaricaFieXml find controls by scanning the tabs Disegna creates.
                if (myTabControl.Items.Count < 1)
                {
                    Disegna();
                    Traduci();
                    CaricaFieXml();
                }

            }

        }

        #endregion

        private void Disegna()
        {
            TabItem innerTabItem = null;
            Grid innerGriglia = null;
            Grid innerGrigliaC = null;
            RowDefinition innerRiga = null;

            TextBoxUnsignedDec innerTestoMateriale = null;

            int numerorighe = 1;

            Image innerImagem = null;

            //*********************************************************************
            // LOOP PER CADA FAMIGLIA DI MATERIALI (una tab per ogni famiglia)
            //*********************************************************************
            for (int i = 1; i < this.NumeroFamiglieMateriali + 1; i++)
            {
                //************************
                // CORPO
                //************************
                innerTabItem = new TabItem();
                // The tab code is 100 + family, so family 3 gives "tabPage103"; Traduci reads
                // these three digits at offset 7 to choose the header.
                innerTabItem.Name = "tabPage" + (100+i).ToString();
                innerTabItem.Header = i.ToString();
                innerGriglia = new Grid();
                innerGriglia.Name = "grigliaPage" + (100 + i).ToString();
                innerGriglia.Background = Brushes.Transparent;
                innerGriglia.ShowGridLines = true;

                //****************************
                // colonne (una per geometria)
                //****************************
                ColumnDefinition innerCol = null;

                // Five equal star columns, one per geometry code 1..5 (round, square, tube, square
                // tube, hexagon in the cases below).
                for (int h = 0; h < 5; h++)
                {
                    innerCol = new ColumnDefinition();
                    innerCol.Name = "grigliaCol" + (100 + i).ToString() + h.ToString();
                    innerCol.Width = new GridLength(20, GridUnitType.Star);
                    innerGriglia.ColumnDefinitions.Add(innerCol);
                }

                Label innerLabel = null;

                for (int j = 0; j < 5; j++)
                {
                    innerGrigliaC = new Grid();
                    innerGrigliaC.Name = "grigliaColonna" + (100 + i).ToString() + (j + 1).ToString();
                    innerGrigliaC.Background = Brushes.Transparent;
                    // Column j of the outer grid holds geometry j + 1.
                    innerGrigliaC.SetValue(Grid.ColumnProperty, (int)(j));

                    innerCol = new ColumnDefinition();
                    innerCol.Name = "grigliaColonnaCol" + (100 + i).ToString() + (j + 1).ToString() + "Tst";
                    // Inside each geometry column, 80% goes to the text (shape or material name)
                    // and 20% to the icon or cost box.
                    innerCol.Width = new GridLength(80, GridUnitType.Star);
                    innerGrigliaC.ColumnDefinitions.Add(innerCol);

                    innerCol = new ColumnDefinition();
                    innerCol.Name = "grigliaColonnaCol" + (100 + i).ToString() + (j + 1).ToString() + "Val";
                    innerCol.Width = new GridLength(20, GridUnitType.Star);
                    innerGrigliaC.ColumnDefinitions.Add(innerCol);

                    innerRiga = new RowDefinition();
                    innerRiga.Name = "grigliaColonnaRow" + (100 + i).ToString() + (j + 1).ToString();
                    // Row 0 is the 25-pixel header row holding the shape label and icon; material
                    // rows are appended after it.
                    innerRiga.Height = new GridLength(25, GridUnitType.Pixel);
                    innerGrigliaC.RowDefinitions.Add(innerRiga);

                    //****************
                    // ETICHETTA
                    //****************
                    innerLabel = new Label();
                    innerLabel.BorderThickness = new Thickness(0.0000,0.0000,0.0000,0.0000);
                    innerLabel.BorderBrush = Brushes.Black;
                    innerLabel.FontSize = 12;
                    // "labelForma" is 10 characters, followed by the 3-digit family code and the
                    // 1-digit geometry, so the geometry digit sits at index 13 (e.g.
                    // "labelForma1032" for family 3, geometry 2).
                    innerLabel.Name = "labelForma" + (100 + i).ToString() + (j + 1).ToString();
                    innerLabel.SetValue(Grid.ColumnProperty, 0);
                    innerLabel.SetValue(Grid.RowProperty, 0);
                    innerGrigliaC.Children.Add(innerLabel);

                    //***************
                    // IMMAGINE
                    //***************
                    innerImagem = new Image();
                    innerImagem.Name = "contenitoreImage" + (100 + i).ToString() + (j + 1).ToString();
                    BitmapImage myBitmapImage = new BitmapImage();
                    myBitmapImage.BeginInit();
                    // Chooses the icon from the geometry code j + 1; the images are loaded as pack
                    // resources of this assembly.
                    switch (j+1)
                    {
                        //Tondo
                        case 1:
                            myBitmapImage.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/tondo32x32.png", UriKind.RelativeOrAbsolute);
                            break;
                        //Quadro
                        case 2:
                            myBitmapImage.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/quadro32x32.png", UriKind.RelativeOrAbsolute);
                            break;
                        //Tubo
                        case 3:
                            myBitmapImage.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/tubo32x32.png", UriKind.RelativeOrAbsolute);
                            break;
                        //Tubo Quadro
                        case 4:
                            myBitmapImage.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/tuboquadro32x32.png", UriKind.RelativeOrAbsolute);
                            break;
                        //Esagono
                        case 5:
                            myBitmapImage.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/esagono32x32.png", UriKind.RelativeOrAbsolute);
                            break;
                        default:
                            myBitmapImage.UriSource = new Uri("/Bralarex.Talbetro.Controls;component/images/trasparente.png", UriKind.RelativeOrAbsolute);
                            break;
                    }


                    
                    myBitmapImage.EndInit();
                    innerImagem.Source = myBitmapImage;
                    innerImagem.SetValue(Grid.ColumnProperty, 1);
                    innerImagem.SetValue(Grid.RowProperty, 0);
                    innerGrigliaC.Children.Add(innerImagem);

                    numerorighe = 1;

                    // One extra 25-pixel row is needed for each material matching this family and
                    // geometry.
                    numerorighe = ( from m in listaMateriali  where  m.RecordMateriale.Codice == i && m.GeometriaMateriali.Codice == j+1 select m).Count();
                    for (int h = 0; h < numerorighe; h++)
                    {
                        innerRiga = new RowDefinition();
                        innerRiga.Name = "grigliaColonnaRow" + (100 + i).ToString() + (j + 1).ToString() + (1000+h).ToString();
                        innerRiga.Height = new GridLength(25, GridUnitType.Pixel);
                        innerGrigliaC.RowDefinitions.Add(innerRiga);
                    }

                    //Dati per ogni colonna di materiale della sottofamiglia corrente
                    int c = 0;
                    // The same filter as the row count above, so every material gets its own row;
                    // rows follow the order of listaMateriali.
                    foreach (RecordMaterialeDettagli r in from m in listaMateriali where m.RecordMateriale.Codice == i && m.GeometriaMateriali.Codice == j+1 select m)
                    {
                        //*******************
                        //NOME MATERIALE
                        //*******************
                        innerLabel = new Label();
                        innerLabel.BorderThickness = new Thickness(0.0000, 0.0000, 0.0000, 0.0000);
                        innerLabel.BorderBrush = Brushes.Black;
                        // Name layout: "labelMateriale" (14 chars) + 3-digit family + 1-digit
                        // geometry + 4-digit 1000 + material code, e.g. family 3, geometry 2, code
                        // 5 gives "labelMateriale10321005". It stays fixed-width only while the
                        // family is below 900 and the code is 0..8999.
                        innerLabel.Name = "labelMateriale" + (100+r.RecordMateriale.Codice).ToString()  + (j + 1).ToString() + (1000 + r.Codice).ToString();
                        // Incremented before use, so the first material goes in row 1, just under
                        // the header in row 0.
                        c++;
                        innerLabel.SetValue(Grid.ColumnProperty, 0);
                        innerLabel.SetValue(Grid.RowProperty, c);
                        innerGrigliaC.Children.Add(innerLabel);

                        //*******************
                        //CELLA MATERIALE
                        //*******************
                        innerTestoMateriale = new TextBoxUnsignedDec();
                        // Same code suffix as the matching label, with a prefix of the same
                        // 14-character length, so both names are parsed by the same offsets.
                        innerTestoMateriale.Name = "testoMateriale" + (100 + r.RecordMateriale.Codice).ToString() + (j + 1).ToString() + (1000 + r.Codice).ToString();
                        innerTestoMateriale.SetValue(Grid.ColumnProperty, 1);
                        innerTestoMateriale.SetValue(Grid.RowProperty, c);
                        // Initial cost shown in current-culture format; LeggiFileConfigXml may
                        // overwrite it with the value from the file.
                        innerTestoMateriale.Text = r.Costo.ToString();
                        innerGrigliaC.Children.Add(innerTestoMateriale);

                    }


                    innerGriglia.Children.Add(innerGrigliaC);


                }




                innerTabItem.Content = innerGriglia;
                // Each tab's content is the outer grid, whose children are all inner column grids;
                // the later scans cast them on that basis.
                myTabControl.Items.Add(innerTabItem);
            }
        }

        #region Metodo Traduci
        /// <summary>
        /// traduce la griglia (i banner di ogni materia)
        /// </summary>
        public void Traduci()
        {
            // Declared outside the loop: if a tab name fails to parse, the code from the previous
            // tab is still in place and picks the header.
            int indiceFamiglia = 0;
            string NomeControllo = "";
            int Famiglia = 0;
            int Geometria = 0;
            int Codice = 0;

            foreach (TabItem tI in myTabControl.Items)
            {
                NomeControllo = tI.Name;
                try
                {
                    // Characters 7..9 of "tabPage103" are "103"; cases 101..108 map families 1..8
                    // to translated names.
                    indiceFamiglia = Convert.ToInt32(NomeControllo.Substring(7, 3));
                }
                catch
                {
                }

                //************
                // intestazione tab (famiglia)
                //************
                switch (indiceFamiglia)
                {
                    case 101:
                        tI.Header = Vocabolario.Steel;
                        break;
                    case 102:
                        tI.Header = Vocabolario.SteelStainless;
                        break;
                    case 103:
                        tI.Header = Vocabolario.SteelSatin;
                        break;
                    case 104:
                        tI.Header = Vocabolario.Aluminum;
                        break;
                    case 105:
                        tI.Header = Vocabolario.SteelRolled;
                        break;
                    case 106:
                        tI.Header = Vocabolario.Plastics;
                        break;
                    case 107:
                        tI.Header = Vocabolario.Brass;
                        break;
                    case 108:
                        tI.Header = Vocabolario.Bronze;
                        break;
                }

                foreach (Grid gr in ((Grid)tI.Content).Children)
                {
                    foreach (FrameworkElement fe in gr.Children)
                    {
                        //************
                        // label
                        //************
                        if (fe.GetType().ToString() == "System.Windows.Controls.Label")
                        {
                            NomeControllo = "";
                            NomeControllo = fe.Name;

                            //************
                            // label forma (geometria)
                            //************
                            if (NomeControllo.Substring(0, 10) == "labelForma")
                            {
                                try
                                {
                                    switch (NomeControllo.Substring(13, 1))
                                    {
                                        case "1":
                                            ((Label)fe).Content = Vocabolario.cylinder;
                                            break;
                                        case "2":
                                            ((Label)fe).Content = Vocabolario.square;
                                            break;
                                        case "3":
                                            ((Label)fe).Content = Vocabolario.tube;
                                            break;
                                        case "4":
                                            ((Label)fe).Content = Vocabolario.squaretube;
                                            break;
                                        case "5":
                                            ((Label)fe).Content = Vocabolario.hexagon;
                                            break;
                                        case "6":
                                            break;
                                    }
                                }
                                catch
                                {
                                }
                            }

                            //************
                            // label materiale
                            //************
                            if (NomeControllo.Substring(0, 14) == "labelMateriale")
                            {
                                Famiglia = 0;
                                Geometria = 0;
                                Codice = 0;
                                try
                                {
                                    Famiglia = Convert.ToInt32(NomeControllo.Substring(14, 3)) - 100;
                                    Geometria = Convert.ToInt32(NomeControllo.Substring(17, 1));
                                    // Example: "labelMateriale10321005" gives 103 − 100 = 3, "2",
                                    // 1005 − 1000 = 5. If no record matches, FirstOrDefault yields
                                    // null, the exception is caught, and the label stays empty.
                                    Codice = Convert.ToInt32(NomeControllo.Substring(18, 4)) - 1000;

                                    ((Label)fe).Content = (from m in listaMateriali where m.RecordMateriale.Codice == Famiglia && m.GeometriaMateriali.Codice == Geometria && m.Codice == Codice select m).FirstOrDefault().Descrizione;
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion



        public void CaricaFieXml()
        {
            string CartellaBralarex = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string CartellaValtaVioommune = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            if (this  != null)
            {
              
                // Builds CommonApplicationData\Bralarex\Brinelio\data one level at a time,
                // creating each missing directory before going a level deeper.
                string PercorsoCartellaValtaVioommune = CartellaValtaVioommune;

                string p = PercorsoCartellaValtaVioommune;

                p = System.IO.Path.Combine(p, "Bralarex");
                if (!System.IO.Directory.Exists(p))
                {
                    System.IO.Directory.CreateDirectory(p);
                }


                p = System.IO.Path.Combine(p, "Brinelio");
                if (!System.IO.Directory.Exists(p))
                {
                    System.IO.Directory.CreateDirectory(p);
                }

                p = System.IO.Path.Combine(p, "data");
                if (!System.IO.Directory.Exists(p))
                {
                    System.IO.Directory.CreateDirectory(p);
                }


                // The same path is kept in fileXml for later rewrites by AggiornaFileConfigXml.
                fileXml = System.IO.Path.Combine(p, "db_material_TALBETRO.xml");


                try
                {
                    // A missing file is seeded from the costs currently shown, which at this point
                    // are those from listaMateriali.
                    if (!System.IO.File.Exists(fileXml))
                    {
                        CreaFileConfigXml(fileXml);
                    }
                }
                catch
                {
                }
                finally
                {
                    // Runs in finally so the file is read whether or not creating it failed; a
                    // failed read is reported by LeggiFileConfigXml itself.
                    LeggiFileConfigXml(fileXml);
                }

            }




        }

        public virtual void CreaFileConfigXml(string nomefile)
        {

            // A null encoding makes XmlTextWriter write UTF-8; an existing file at this path is
            // overwritten.
            XmlTextWriter writer = new XmlTextWriter(nomefile, null);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument(false);
            writer.WriteComment(System.DateTime.Now.Date.ToString());

            writer.WriteStartElement("Configuration");

            writer.WriteStartElement("Application");
            writer.WriteStartAttribute("name");
            writer.WriteString("TALBETRO");
            writer.WriteEndAttribute();
            writer.WriteEndElement();

            // The writing culture's decimal separator is stored so a reader in another culture can
            // convert the cost strings.
            NumberFormatInfo nfi = new CultureInfo(CultureInfo.CurrentCulture.Name).NumberFormat;


            writer.WriteStartElement("DecimalSeparator");
            writer.WriteStartAttribute("value");
            writer.WriteString(nfi.NumberDecimalSeparator.ToString());
            writer.WriteEndAttribute();
            writer.WriteEndElement();


            writer.WriteStartElement("Materials");

            // Filled in two passes over each inner grid: a material label creates a record, then
            // the cost box with the same code suffix fills in its Costo.
            List<RecordMaterialeDettagli> listaS = new List<RecordMaterialeDettagli>();

            RecordMaterialeDettagli mS = null;

            string NomeControllo = "";
            int Famiglia = 0;
            int Geometria = 0;
            int Codice = 0;
            string Costo = "";

            //Popola dataset 
            foreach (TabItem tI in myTabControl.Items)
            {
                foreach (Grid gr in ((Grid)tI.Content).Children)
                {

                    foreach (FrameworkElement fe in gr.Children)
                    {

                        //************
                        // label
                        //************
                        if (fe.GetType().ToString() == "System.Windows.Controls.Label")
                        {
                            NomeControllo = "";
                            NomeControllo = fe.Name;

                            //************
                            // label materiale
                            //*************    
                            if (NomeControllo.Substring(0, 14) == "labelMateriale")
                            {
                                Famiglia = 0;
                                Geometria = 0;
                                Codice = 0;
                                // Only the codes are set from the name; Costo stays at its default
                                // until the matching box is found.
                                mS = new RecordMaterialeDettagli();
                                try
                                {
                                    Famiglia = Convert.ToInt32(NomeControllo.Substring(14, 3)) - 100;
                                    Geometria = Convert.ToInt32(NomeControllo.Substring(17, 1));
                                    Codice = Convert.ToInt32(NomeControllo.Substring(18, 4)) - 1000;


                                    mS.RecordMateriale.Codice = Famiglia;
                                    mS.GeometriaMateriali.Codice = Geometria;
                                    mS.Codice = Codice;


                                    listaS.Add(mS);
                                }
                                catch
                                {
                                }

                            }
                           
                        }

                        //************
                        // TextBoxUnsignedDec
                        //************
                        if (fe.GetType().ToString() == "BraveRix.TextBoxUnsignedDec")
                        {
                            NomeControllo = "";
                            NomeControllo = fe.Name;

                            //************
                            // TextBoxUnsignedDec testomateriale
                            //*************    
                            if (NomeControllo.Substring(0, 14) == "testoMateriale")
                            {
                                Famiglia = 0;
                                Geometria = 0;
                                Codice = 0;
                                try
                                {
                                    Famiglia = Convert.ToInt32(NomeControllo.Substring(14, 3)) - 100;
                                    Geometria = Convert.ToInt32(NomeControllo.Substring(17, 1));
                                    Codice = Convert.ToInt32(NomeControllo.Substring(18, 4)) - 1000;

                                    //****************************************
                                    //individua il campo corrispondente della lista
                                    //****************************************
                                    mS = null;
                                    // Looks up the record created from the label with the same
                                    // family, geometry and code; a box with no matching label is
                                    // skipped.
                                    mS = (from m in listaS where m.RecordMateriale.Codice == Famiglia && m.GeometriaMateriali.Codice == Geometria && m.Codice == Codice select m).FirstOrDefault();


                                    if (mS != null)
                                    {
                                        // An empty box is written back as "0" so that the
                                        // conversion below succeeds; this also changes the text on
                                        // screen.
                                        if (((BraveRix.TextBoxUnsignedDec)fe).Text.Trim().Length == 0)
                                            ((BraveRix.TextBoxUnsignedDec)fe).Text = "0";

                                        // Parsed with the current culture; text that fails to
                                        // convert is caught and the record keeps its default cost.
                                        mS.Costo = Convert.ToDouble(((BraveRix.TextBoxUnsignedDec)fe).Text);
                                    }
                                }
                                catch
                                {

                                }

                            }
                           
                        }




                    }
                }
            }

            //verifico se ho popolato il dataset
            if (listaS.Count > 0)
            {

                //ok, scrivo
                foreach (RecordMaterialeDettagli r in listaS)
                {
                    writer.WriteStartElement("Material");
                    writer.WriteStartAttribute("name");
                    // Name is the 8-digit key: family 3, geometry 2, code 5 gives "10321005", the
                    // same digits as the control names without the prefix.
                    writer.WriteString((100 + r.RecordMateriale.Codice).ToString() + r.GeometriaMateriali.Codice.ToString()  +  (1000 + r.Codice).ToString());
                    writer.WriteEndAttribute();

                    writer.WriteStartAttribute("cost");
                    // Written in the current culture's format, which matches the DecimalSeparator
                    // value recorded above.
                    writer.WriteString(r.Costo.ToString());
                    writer.WriteEndAttribute();
                    writer.WriteEndElement();
                }
            }

            // Closes Materials, then the Configuration root below.
            writer.WriteEndElement();

            writer.WriteEndElement();


            writer.Flush();
            writer.Close();




        }
        /// <summary>
        /// Reads the cost file into a temporary list, then copies each cost into the text box with
        /// the same code; boxes with no entry keep their current text.
        /// </summary>
        public virtual void LeggiFileConfigXml(string nomefile)
        {


            XmlDocument FileDati = new XmlDocument();
            // With no resolver set, external resources such as DTDs or external entities are not
            // fetched during Load.
            FileDati.XmlResolver = null;

            try
            {
                FileDati.Load(nomefile);
            }
            catch (Exception ex)
            {
                // On a failed load the document stays empty, so DocumentElement is null and the
                // method returns below.
                MessageBox.Show(ex.Message);
            }


            XmlElement radice = FileDati.DocumentElement;

            if (radice == null)
                return;


            //Popola dataset 
            List<RecordMaterialeDettagli> listaS = new List<RecordMaterialeDettagli>();

            RecordMaterialeDettagli mS = null;

            string value = "";
            string NomeControllo = "";
            int Famiglia = 0;
            int Geometria = 0;
            int Codice = 0;

            // Used when the file has no DecimalSeparator element or its value can't be read as a
            // single character.
            char valueSep = ',';

            NumberFormatInfo nfi = new CultureInfo(CultureInfo.CurrentCulture.Name).NumberFormat;
            char BralarexDecimalSeparator = Convert.ToChar(nfi.NumberDecimalSeparator);

            foreach (XmlNode c in radice.ChildNodes)
            {
                // Since nodes are read in document order, this element has to come before
                // Materials for its separator to apply; CreaFileConfigXml writes it in that order.
                if (c.Name == "DecimalSeparator")
                {
                    try
                    {
                        valueSep = Convert.ToChar(c.Attributes["value"].Value);
                    }
                    catch
                    {
                        valueSep = ',';

                    }
                }


                if (c.Name == "Materials")
                {
                    foreach (XmlNode sc in c.ChildNodes)
                    {
                        NomeControllo = "";
                        try
                        {
                            // Nodes without a name attribute (comments, text, or malformed
                            // entries) throw here and are skipped silently by the outer catch.
                            NomeControllo = sc.Attributes["name"].Value.ToString();

                            mS = new RecordMaterialeDettagli();

                            try
                            {
                                // "10321005" splits into 103 − 100 = 3, 2 and 1005 − 1000 = 5, the
                                // inverse of the name written by CreaFileConfigXml.
                                Famiglia = Convert.ToInt32(NomeControllo.Substring(0, 3)) - 100;
                                Geometria = Convert.ToInt32(NomeControllo.Substring(3, 1));
                                Codice = Convert.ToInt32(NomeControllo.Substring(4, 4)) - 1000;


                                mS.RecordMateriale.Codice = Famiglia;
                                mS.GeometriaMateriali.Codice = Geometria;
                                mS.Codice = Codice;

                                value = "";
                                // Rewrites the file's separator to the local one: "12,5" written
                                // with ',' and read in a '.' culture becomes "12.5", which parses
                                // as 12.5.
                                value = sc.Attributes["cost"].Value.ToString().Trim().Replace(valueSep, BralarexDecimalSeparator);

                                mS.Costo = Convert.ToDouble(value);

                                listaS.Add(mS);
                            }
                            catch (Exception eccezione)
                            {
                                // A bad code or cost shows a message box for that entry, and
                                // reading carries on with the next Material.
                                MessageBox.Show(eccezione.Message);
                            }



                        }
                        catch
                        {
                            //campi N/P
                        }
                    }

                }
            }



            //verifico se ho popolato il dataset
            if (listaS.Count > 0)
            {

                //cerco tutti i TestoMateriali
                foreach (TabItem tI in myTabControl.Items)
                {
                    foreach (Grid gr in ((Grid)tI.Content).Children)
                    {

                        foreach (FrameworkElement fe in gr.Children)
                        {

                            //************
                            // TextBoxUnsignedDec
                            //************
                            if (fe.GetType().ToString() == "BraveRix.TextBoxUnsignedDec")
                            {
                                NomeControllo = "";
                                NomeControllo = fe.Name;

                                //************
                                // TextBoxUnsignedDec testomateriale
                                //*************    
                                if (NomeControllo.Substring(0, 14) == "testoMateriale")
                                {
                                    Famiglia = 0;
                                    Geometria = 0;
                                    Codice = 0;
                                    try
                                    {
                                        Famiglia = Convert.ToInt32(NomeControllo.Substring(14, 3)) - 100;
                                        Geometria = Convert.ToInt32(NomeControllo.Substring(17, 1));
                                        // Same offsets as in Traduci; when no entry matches,
                                        // FirstOrDefault yields null, the exception is caught and
                                        // the box keeps its text.
                                        Codice = Convert.ToInt32(NomeControllo.Substring(18, 4)) - 1000;

                                        ((BraveRix.TextBoxUnsignedDec)fe).Text = (from m in listaS where m.RecordMateriale.Codice == Famiglia && m.GeometriaMateriali.Codice == Geometria && m.Codice == Codice select m).FirstOrDefault().Costo.ToString();
                                    }
                                    catch (Exception)
                                    {
                                    }

                                }
                            }




                        }
                    }
                }

            }

        }
        /// <summary>
        /// Saves the current box values by deleting the file and writing it again; only acts once
        /// loaded, and relies on fileXml having been set by CaricaFieXml.
        /// </summary>
        public virtual void AggiornaFileConfigXml()
        {
            if (this  != null)
            {
                if (this.IsLoaded)
                {
                    try
                    {
                        if (System.IO.File.Exists(fileXml))
                        {
                            System.IO.File.Delete(fileXml);
                        }
                    }
                    catch
                    {

                    }
                    finally
                    {
                        // Runs in finally, so the file is rewritten even when deleting it failed.
                        CreaFileConfigXml(fileXml);
                    }
                }
            }

        }
    }



}
