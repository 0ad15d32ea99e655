/*
 * Holds a cost-settings panel whose text boxes carry hourly process costs, per-kilogram costs,
 * per-quantity costs and three markup values, and keeps them in an XML file under the machine-wide
 * application-data folder. The constructor fills any empty or zero box with a built-in default.
 * CaricaFieXml then fixes the file path, writes a file from those defaults when none exists, and
 * loads the file back into the boxes. Saving deletes and rewrites the whole file from the current
 * box texts, and also asks the embedded materials panel to save its own settings. The file path is
 * set only by CaricaFieXml, so it has to run before any save.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Globalization;


namespace Bralarex.Talbetro.Controls
{
    /// <summary>
    /// Interaction logic for GrigliaConfigP22.xaml
    /// </summary>
    public partial class GrigliaConfigP22 : UserControl
    {

        /// <summary>
        /// Written as the text of the Version element when the file is created; when it is null the
        /// element gets "0.0" instead.
        /// </summary>
        public string versionAttualeDatabase { get; set; }

        /// <summary>
        /// Gives every cost and markup box a starting value when its text is empty, blank or parses
        /// to zero; a box that already holds a non-zero number keeps it. These defaults also become
        /// the content of a newly created file, because CreaFileConfigXml writes the box texts as
        /// they stand.
        /// </summary>
        public GrigliaConfigP22()
        {
            // Must run first so the named text boxes declared in the markup exist before their
            // Text is read.
            this.InitializeComponent();


            //attivato se non e' stata mai salvata
            if (this.txtCostoOrariofase_TaglioLaser.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_TaglioLaser.Text) == 0)
            {
                this.txtCostoOrariofase_TaglioLaser.Text = "135";
            }

            if (this.txtCostoOrariofase_TaglioLaserAzoto.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_TaglioLaserAzoto.Text) == 0)
            {
                this.txtCostoOrariofase_TaglioLaserAzoto.Text = "135";
            }

            // The oxygen laser default (110) is lower than the generic and nitrogen laser defaults
            // (135 each).
            if (this.txtCostoOrariofase_TaglioLaserOssigeno.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_TaglioLaserOssigeno.Text) == 0)
            {
                this.txtCostoOrariofase_TaglioLaserOssigeno.Text = "110";
            }

            if (this.txtCostoOrariofase_Saldatura.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_Saldatura.Text) == 0)
            {
                this.txtCostoOrariofase_Saldatura.Text = "45";
            }

            if (this.txtCostoOrariofase_Piegatura.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_Piegatura.Text) == 0)
            {
                this.txtCostoOrariofase_Piegatura.Text = "55";
            }


            if (this.txtCostoOrariofase_SaldaturaTIG.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_SaldaturaTIG.Text) == 0)
            {
                this.txtCostoOrariofase_SaldaturaTIG.Text = "50";
            }

            if (this.txtCostoOrariofase_SaldaturaMIGMAG.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_SaldaturaMIGMAG.Text) == 0)
            {
                this.txtCostoOrariofase_SaldaturaMIGMAG.Text = "40";
            }

            if (this.txtCostoOrariofase_StaffaggioPuntatura.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_StaffaggioPuntatura.Text) == 0)
            {
                this.txtCostoOrariofase_StaffaggioPuntatura.Text = "45";
            }

            if (this.txtCostoOrariofase_StaffaggioPuntaturaTIG.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_StaffaggioPuntaturaTIG.Text) == 0)
            {
                this.txtCostoOrariofase_StaffaggioPuntaturaTIG.Text = "50";
            }

            if (this.txtCostoOrariofase_StaffaggioPuntaturaMIGMAG.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_StaffaggioPuntaturaMIGMAG.Text) == 0)
            {
                this.txtCostoOrariofase_StaffaggioPuntaturaMIGMAG.Text = "40";
            }



            // The remaining hourly boxes follow the same rule: empty, blank or zero text gets the
            // default shown.
            if (this.txtCostoOrariofase_FinituraManuale.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_FinituraManuale.Text) == 0)
            {
                this.txtCostoOrariofase_FinituraManuale.Text = "35";
            }


            if (this.txtCostoOrariofase_collaudo.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_collaudo.Text) == 0)
            {
                this.txtCostoOrariofase_collaudo.Text = "38";
            }

            if (this.txtCostoOrariofase_Taglio.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_Taglio.Text) == 0)
            {
                this.txtCostoOrariofase_Taglio.Text = "35";
            }

            if (this.txtCostoOrariofase_LavorazioneMacchUten.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_LavorazioneMacchUten.Text) == 0)
            {
                this.txtCostoOrariofase_LavorazioneMacchUten.Text = "70";
            }

            if (this.txtCostoOrariofase_Sbavatura.Text.Trim().Length == 0 || Convert.ToDouble(this.txtCostoOrariofase_Sbavatura.Text) == 0)
            {
                this.txtCostoOrariofase_Sbavatura.Text = "58";
            }

            // The two lathe boxes have no txtCostoOrariofase_ prefix but are hourly costs too and
            // are stored in the same hourly section of the file.
            if (this.txtTornioCNC250.Text.Trim().Length == 0 || Convert.ToDouble(this.txtTornioCNC250.Text) == 0)
            {
                this.txtTornioCNC250.Text = "45";
            }

            if (this.txtTornioCNC250Motorizzato.Text.Trim().Length == 0 || Convert.ToDouble(this.txtTornioCNC250Motorizzato.Text) == 0)
            {
                this.txtTornioCNC250Motorizzato.Text = "55";
            }
            //-------------------------------------------------------------------

            if (this.txtDecappaggioKg.Text.Trim().Length == 0 || Convert.ToDouble(this.txtDecappaggioKg.Text) == 0)
            {
                // Per-kilogram costs; both default to 1.
                this.txtDecappaggioKg.Text = "1";
            }

            if (this.txtSatinaturaKg.Text.Trim().Length == 0 || Convert.ToDouble(this.txtSatinaturaKg.Text) == 0)
            {
                this.txtSatinaturaKg.Text = "1";
            }
            //-------------------------------------------------------------------

            if (this.txtTaglioComponentiNumero.Text.Trim().Length == 0 || Convert.ToDouble(this.txtTaglioComponentiNumero.Text) == 0)
            {
                // Per-quantity values; the component counts below default to fractional values
                // rather than whole numbers.
                this.txtTaglioComponentiNumero.Text = "2";
            }

            if (this.txtControlloPezzi.Text.Trim().Length == 0 || Convert.ToDouble(this.txtControlloPezzi.Text) == 0)
            {
                this.txtControlloPezzi.Text = "1";
            }

            if (this.txtStaffaggioComponentiNumero.Text.Trim().Length == 0 || Convert.ToDouble(this.txtStaffaggioComponentiNumero.Text) == 0)
            {
                // The quotient is turned into text with the current culture, so 34.0 / 100.0 shows
                // as "0.34" under a culture using a point and as "0,34" under one using a comma;
                // the same text is later written to the file unchanged.
                this.txtStaffaggioComponentiNumero.Text = (34.0 / 100.0).ToString();
            }

            if (this.txtSaldaturaTIGComponenti.Text.Trim().Length == 0 || Convert.ToDouble(this.txtSaldaturaTIGComponenti.Text) == 0)
            {
                this.txtSaldaturaTIGComponenti.Text = (116.0 / 100.0).ToString();
            }

            if (this.txtSaldaturaMIGMAGComponenti.Text.Trim().Length == 0 || Convert.ToDouble(this.txtSaldaturaMIGMAGComponenti.Text) == 0)
            {
                this.txtSaldaturaMIGMAGComponenti.Text = (144.0 / 100.0).ToString();
            }


            //-------------------------------------------------------------------

            if (this.txtMarkup1.Text.Trim().Length == 0 || Convert.ToDouble(this.txtMarkup1.Text) == 0)
            {
                // Markup defaults 15, 20 and 25, saved with ids 1, 2 and 3 in the General section.
                this.txtMarkup1.Text = "15";
            }

            if (this.txtMarkup2.Text.Trim().Length == 0 || Convert.ToDouble(this.txtMarkup2.Text) == 0)
            {
                this.txtMarkup2.Text = "20";
            }

            if (this.txtMarkup3.Text.Trim().Length == 0 || Convert.ToDouble(this.txtMarkup3.Text) == 0)
            {
                this.txtMarkup3.Text = "25";
            }


        }

        /// <summary>
        /// Full path of the settings file; empty until CaricaFieXml builds it, and reused by
        /// AggiornaFileConfigXml for its delete-and-rewrite.
        /// </summary>
        private string fileXml = "";
        /// <summary>
        /// Set to true by txt_TextChanged and cleared at the end of CreaFileConfigXml once the file
        /// has been written.
        /// </summary>
        private Boolean modificato = false;
        /// <summary>
        /// Builds the settings file path, creates the file from the current box values if it does
        /// not exist yet, and then loads it into the boxes. On first run the created file holds the
        /// constructor defaults, so the load simply reads them back.
        /// </summary>
        public void CaricaFieXml()
        {


            string appConfigFullName = "";


            System.Environment.SpecialFolder tipodir = Environment.SpecialFolder.ApplicationData;
            string direcotoryApplicationData = Environment.GetFolderPath(tipodir);

            // The file lives under the machine-wide application-data folder, shared by every user
            // account on the machine.
            tipodir = Environment.SpecialFolder.CommonApplicationData;
            string direcotoryApplicationDataAllUsers = Environment.GetFolderPath(tipodir);



            if (this != null)
            {
                // directory dell'applicazione per tutti gli utenti
                string direcotoryApplicationData_exe = direcotoryApplicationDataAllUsers;



                // Builds the folder chain one level at a time, creating each missing level, so the
                // final data folder exists before the file path under it is used.
                string currentAppDirectory = System.IO.Path.Combine(direcotoryApplicationData_exe, "Bralarex");
                if (!System.IO.Directory.Exists(currentAppDirectory))
                {
                    System.IO.Directory.CreateDirectory(currentAppDirectory);
                }
                currentAppDirectory = System.IO.Path.Combine(currentAppDirectory, "Brinelio");
                if (!System.IO.Directory.Exists(currentAppDirectory))
                {
                    System.IO.Directory.CreateDirectory(currentAppDirectory);
                }

                currentAppDirectory = System.IO.Path.Combine(currentAppDirectory, "data");
                if (!System.IO.Directory.Exists(currentAppDirectory))
                {
                    System.IO.Directory.CreateDirectory(currentAppDirectory);
                }
                // Kept in the field so later saves through AggiornaFileConfigXml write to the same
                // path.
                this.fileXml = System.IO.Path.Combine(currentAppDirectory, "db_TALBETRO.xml");

                // Creation errors are swallowed and the finally block reads the file in any case;
                // if nothing can be loaded, LeggiFileConfigXml shows the error message and the
                // boxes keep the constructor defaults.
                try
                {
                    if (!System.IO.File.Exists(fileXml))
                    {
                        CreaFileConfigXml(this.fileXml);
                    }
                }
                catch
                {
                }
                finally
                {
                    LeggiFileConfigXml(this.fileXml);
                }
            }
        }

        /// <summary>
        /// Writes the whole settings document from the current text box texts, replacing nomefile,
        /// then clears modificato. Texts are written exactly as shown, with no parsing, so each
        /// number carries whatever decimal separator its box holds; the DecimalSeparator element
        /// records the current culture's separator so LeggiFileConfigXml can translate it on a
        /// later load. Layout: a Configuration root holding Version, Application, DecimalSeparator
        /// and the sections ProcessHourlyCost, ProcessCostWeight, ProcessCostQuantity and
        /// General/Markups.
        /// </summary>
        public virtual void CreaFileConfigXml(string nomefile)
        {
            // A null encoding makes XmlTextWriter write UTF-8 and leave the encoding attribute out
            // of the XML declaration.
            XmlTextWriter myXmlTextWriter = new XmlTextWriter(nomefile, null);

            myXmlTextWriter.Formatting = Formatting.Indented;

            // Passing false writes standalone="no" in the XML declaration.
            myXmlTextWriter.WriteStartDocument(false);

            // The date is formatted by the current culture; the comment sits before the root
            // element, so LeggiFileConfigXml, which walks only the root's children, never sees it.
            myXmlTextWriter.WriteComment((DateTime.Now.Date).ToString());
            myXmlTextWriter.WriteStartElement("Configuration");

            myXmlTextWriter.WriteStartElement("Version");

            // Falls back to "0.0" when no version has been assigned to versionAttualeDatabase.
            myXmlTextWriter.WriteString(versionAttualeDatabase != null ? versionAttualeDatabase : "0.0");

            myXmlTextWriter.WriteEndElement();

            // Fixed name attribute identifying the application that wrote the file.
            myXmlTextWriter.WriteStartElement("Application");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("TALBETRO");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();


            // Records the current culture's decimal separator, for example "," under an Italian
            // culture, so the reader knows which character the stored numbers use.
            NumberFormatInfo nfi = (new CultureInfo(CultureInfo.CurrentCulture.Name)).NumberFormat;

            myXmlTextWriter.WriteStartElement("DecimalSeparator");
            myXmlTextWriter.WriteStartAttribute("value");
            myXmlTextWriter.WriteString(nfi.NumberDecimalSeparator.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();




            // Each Process element pairs a fixed name with its box's text; LeggiFileConfigXml
            // matches on these names, not on order, so a name changed here must be changed in the
            // reader too.
            myXmlTextWriter.WriteStartElement("ProcessHourlyCost");

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("LaserCutting");
            myXmlTextWriter.WriteEndAttribute();

            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_TaglioLaser.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("LaserCuttingAzote");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_TaglioLaserAzoto.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("LaserCuttingOxygen");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_TaglioLaserOssigeno.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();


            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("Bending");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_Piegatura.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();


            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("WeldingProcess");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_Saldatura.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("WeldingProcessTIG");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_SaldaturaTIG.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("WeldingProcessMIGMAG");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_SaldaturaMIGMAG.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();


            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("StaffaggioPuntatura");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_StaffaggioPuntatura.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("StaffaggioPuntaturaTIG");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_StaffaggioPuntaturaTIG.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("StaffaggioPuntaturaMIGMAG");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_StaffaggioPuntaturaMIGMAG.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();



            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("ManualFinishing");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_FinituraManuale.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();


            // MeasurementParts is also used as a name in ProcessCostQuantity; the reader keeps the
            // two apart because it handles each section separately, sending this one to the hourly
            // inspection box and the other to txtControlloPezzi.
            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("MeasurementParts");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_collaudo.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("Cutting");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_Taglio.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();


            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("Machining_with_machine_tool");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_LavorazioneMacchUten.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("Deburring_Cleaning");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtCostoOrariofase_Sbavatura.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            // Lathe entries are written last in the hourly section but, since matching is by name,
            // their position has no effect on loading.
            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("LatheCNC250");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtTornioCNC250.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("LatheCNC250Motorized");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("hourlycost");
            myXmlTextWriter.WriteString(this.txtTornioCNC250Motorizzato.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            // Closes ProcessHourlyCost; every Process element above was opened and closed in
            // pairs, so this end tag matches the section start.
            myXmlTextWriter.WriteEndElement();


            // Per-weight section; the value attribute is weightcost instead of hourlycost.
            myXmlTextWriter.WriteStartElement("ProcessCostWeight");

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("DecappaggioKg");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("weightcost");
            myXmlTextWriter.WriteString(this.txtDecappaggioKg.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("Satin_finishKg");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("weightcost");
            myXmlTextWriter.WriteString(this.txtSatinaturaKg.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteEndElement();

            // Per-quantity section; the value attribute is quantitycost.
            myXmlTextWriter.WriteStartElement("ProcessCostQuantity");

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("CuttingComponents");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("quantitycost");
            myXmlTextWriter.WriteString(this.txtTaglioComponentiNumero.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            // Same name as the hourly inspection entry, distinguished only by being inside
            // ProcessCostQuantity.
            myXmlTextWriter.WriteString("MeasurementParts");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("quantitycost");
            myXmlTextWriter.WriteString(this.txtControlloPezzi.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("StaffaggioPuntaturaComponents");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("quantitycost");
            myXmlTextWriter.WriteString(this.txtStaffaggioComponentiNumero.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("WeldingProcessTIGComponents");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("quantitycost");
            myXmlTextWriter.WriteString(this.txtSaldaturaTIGComponenti.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Process");
            myXmlTextWriter.WriteStartAttribute("name");
            myXmlTextWriter.WriteString("WeldingProcessMIGMAGComponents");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("quantitycost");
            myXmlTextWriter.WriteString(this.txtSaldaturaMIGMAGComponenti.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();


            // Closes ProcessCostQuantity before the General section begins.
            myXmlTextWriter.WriteEndElement();



            // Markups nest one level deeper than the other sections, under General/Markups, and
            // are keyed by an id attribute of 1, 2 or 3 instead of a name.
            myXmlTextWriter.WriteStartElement("General");

            myXmlTextWriter.WriteStartElement("Markups");

            myXmlTextWriter.WriteStartElement("Markup");
            myXmlTextWriter.WriteStartAttribute("id");
            myXmlTextWriter.WriteString("1");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("value");
            myXmlTextWriter.WriteString(this.txtMarkup1.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Markup");
            myXmlTextWriter.WriteStartAttribute("id");
            myXmlTextWriter.WriteString("2");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("value");
            myXmlTextWriter.WriteString(this.txtMarkup2.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteStartElement("Markup");
            myXmlTextWriter.WriteStartAttribute("id");
            myXmlTextWriter.WriteString("3");
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteStartAttribute("value");
            myXmlTextWriter.WriteString(this.txtMarkup3.Text.ToString());
            myXmlTextWriter.WriteEndAttribute();
            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteEndElement();

            myXmlTextWriter.WriteEndElement();



            // Closes the Configuration root; Flush then Close push the text to disk and release
            // the file, so a following read sees the complete document.
            myXmlTextWriter.WriteEndElement();
            myXmlTextWriter.Flush();
            myXmlTextWriter.Close();

            // Clears the change flag now that the file matches the boxes.
            this.modificato = false;
        }

        /// <summary>
        /// Writes one Option element carrying the given nome and value attributes, with no child
        /// content, and returns the same writer so calls can be chained.
        /// </summary>
        public virtual XmlTextWriter ScriviNodo(string nome, string valore, XmlTextWriter myXmlTextWriter)
        {
            myXmlTextWriter.WriteStartElement("Option", null);

            myXmlTextWriter.WriteStartAttribute("nome");
            myXmlTextWriter.WriteString(nome);
            myXmlTextWriter.WriteEndAttribute();

            myXmlTextWriter.WriteStartAttribute("value");
            myXmlTextWriter.WriteString(valore);
            myXmlTextWriter.WriteEndAttribute();


            myXmlTextWriter.WriteEndElement();

            return myXmlTextWriter;

        }


        /// <summary>
        /// Loads nomefile and copies each recognised value into its text box, leaving boxes with no
        /// matching entry untouched. Numbers in the three process sections have the file's decimal
        /// separator replaced by the current culture's, so a file saved under one culture loads
        /// under another; markup values are only trimmed. Each node is handled inside a try block,
        /// so a node lacking an expected attribute is skipped without stopping the rest.
        /// </summary>
        public virtual void LeggiFileConfigXml(string nomefile)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps the load from fetching external resources, such as a
            // referenced DTD.
            doc.XmlResolver = null;
            try
            {
                // A load failure shows the exception message and carries on to the root check
                // below.
                doc.Load(nomefile);
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }


            // With no root element there is nothing to read, and every box keeps its current text.
            XmlElement elem = doc.DocumentElement;
            if (elem == null)
            {
                return;
            }



            // Default source separator when the file has no usable DecimalSeparator element.
            char deciamlSeparatorToReplace = ',';
            NumberFormatInfo nfi = (new CultureInfo(CultureInfo.CurrentCulture.Name)).NumberFormat;
            // Target separator: the current culture's decimal separator as a single character.
            char deciamlSeparatorReplaced = Convert.ToChar(nfi.NumberDecimalSeparator);


            // Sections are handled in document order, and in files written by CreaFileConfigXml
            // DecimalSeparator comes before the value sections, so the source separator is known
            // before any number is converted; in a file where it came later, the earlier sections
            // would be converted with the default ','.
            foreach (XmlNode nodoPadre in elem.ChildNodes)
            {
                if (nodoPadre.Name == "Application")
                {

                }

                // Reads the separator recorded when the file was written.
                if (nodoPadre.Name == "DecimalSeparator")
                {
                    try
                    {
                        // A missing value attribute, or a value that is not exactly one character,
                        // throws here and the default ',' is kept.
                        deciamlSeparatorToReplace = Convert.ToChar(nodoPadre.Attributes["value"].Value);
                    }
                    catch
                    {
                        deciamlSeparatorToReplace = ',';
                    }

                }


                if (nodoPadre.Name == "ProcessHourlyCost")
                {
                    foreach (XmlNode nodo in nodoPadre.ChildNodes)
                    {
                        // One try covers all name tests for a node, so a node without a name
                        // attribute, such as a comment or text node whose Attributes is null, is
                        // skipped entirely.
                        try
                        {
                            if (nodo.Attributes["name"].Value.ToString() == "LaserCutting")
                            {
                                // Example: with "," recorded and a current separator ".", the
                                // stored "  12,5 " is trimmed to "12,5" and becomes "12.5"; when
                                // both separators are the same, Replace leaves the text unchanged.
                                this.txtCostoOrariofase_TaglioLaser.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "LaserCuttingAzote")
                            {
                                this.txtCostoOrariofase_TaglioLaserAzoto.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "LaserCuttingOxygen")
                            {
                                this.txtCostoOrariofase_TaglioLaserOssigeno.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "Bending")
                            {
                                this.txtCostoOrariofase_Piegatura.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "WeldingProcess")
                            {
                                this.txtCostoOrariofase_Saldatura.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "WeldingProcessTIG")
                            {
                                this.txtCostoOrariofase_SaldaturaTIG.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "WeldingProcessMIGMAG")
                            {
                                this.txtCostoOrariofase_SaldaturaMIGMAG.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "StaffaggioPuntaturaTIG")
                            {
                                this.txtCostoOrariofase_StaffaggioPuntaturaTIG.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "StaffaggioPuntaturaMIGMAG")
                            {
                                this.txtCostoOrariofase_StaffaggioPuntaturaMIGMAG.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "StaffaggioPuntatura")
                            {
                                this.txtCostoOrariofase_StaffaggioPuntatura.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "ManualFinishing")
                            {
                                this.txtCostoOrariofase_FinituraManuale.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            // In this section MeasurementParts fills the hourly inspection box.
                            if (nodo.Attributes["name"].Value.ToString() == "MeasurementParts")
                            {
                                this.txtCostoOrariofase_collaudo.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "Cutting")
                            {
                                this.txtCostoOrariofase_Taglio.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "Machining_with_machine_tool")
                            {
                                this.txtCostoOrariofase_LavorazioneMacchUten.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "Deburring_Cleaning")
                            {
                                this.txtCostoOrariofase_Sbavatura.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "LatheCNC250")
                            {
                                this.txtTornioCNC250.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                            if (nodo.Attributes["name"].Value.ToString() == "LatheCNC250Motorized")
                            {
                                this.txtTornioCNC250Motorizzato.Text = (nodo.Attributes["hourlycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }

                        }
                        catch
                        {
                        }
                    }
                }


                // Markup values are copied trimmed, with no decimal separator replacement.
                if (nodoPadre.Name == "General")
                {
                    foreach (XmlNode nodo in nodoPadre.ChildNodes)
                    {
                        if (nodo.Name == "Markups")
                        {
                            foreach (XmlNode nodo2 in nodo.ChildNodes)
                            {
                                if (nodo2.Name == "Markup")
                                {
                                    try
                                    {
                                        // The id tests are independent, so if several Markup
                                        // elements carry the same id the last one in the file
                                        // wins.
                                        if (nodo2.Attributes["id"].Value.ToString() == "1")
                                        {
                                            this.txtMarkup1.Text = (nodo2.Attributes["value"].Value.ToString().Trim());
                                        }

                                        if (nodo2.Attributes["id"].Value.ToString() == "2")
                                        {
                                            this.txtMarkup2.Text = (nodo2.Attributes["value"].Value.ToString().Trim());
                                        }

                                        if (nodo2.Attributes["id"].Value.ToString() == "3")
                                        {
                                            this.txtMarkup3.Text = (nodo2.Attributes["value"].Value.ToString().Trim());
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


                // Here each name test has its own try block; since the names are distinct, a node
                // can match at most one of them.
                if (nodoPadre.Name == "ProcessCostWeight")
                {
                    foreach (XmlNode nodo in nodoPadre.ChildNodes)
                    {
                        try
                        {
                            if (nodo.Attributes["name"].Value.ToString() == "DecappaggioKg")
                            {
                                this.txtDecappaggioKg.Text = (nodo.Attributes["weightcost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                        }
                        catch
                        {
                        }


                        try
                        {
                            if (nodo.Attributes["name"].Value.ToString() == "Satin_finishKg")
                            {
                                this.txtSatinaturaKg.Text = (nodo.Attributes["weightcost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Per-quantity values, matched by name and converted with the same separator
                // replacement as the hourly costs.
                if (nodoPadre.Name == "ProcessCostQuantity")
                {
                    foreach (XmlNode nodo in nodoPadre.ChildNodes)
                    {
                        try
                        {
                            if (nodo.Attributes["name"].Value.ToString() == "CuttingComponents")
                            {
                                this.txtTaglioComponentiNumero.Text = (nodo.Attributes["quantitycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // The quantity-section MeasurementParts goes to txtControlloPezzi, not
                            // to the hourly inspection box filled in the first section.
                            if (nodo.Attributes["name"].Value.ToString() == "MeasurementParts")
                            {
                                this.txtControlloPezzi.Text = (nodo.Attributes["quantitycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                        }
                        catch
                        {
                        }


                        try
                        {
                            if (nodo.Attributes["name"].Value.ToString() == "StaffaggioPuntaturaComponents")
                            {
                                this.txtStaffaggioComponentiNumero.Text = (nodo.Attributes["quantitycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (nodo.Attributes["name"].Value.ToString() == "WeldingProcessTIGComponents")
                            {
                                this.txtSaldaturaTIGComponenti.Text = (nodo.Attributes["quantitycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (nodo.Attributes["name"].Value.ToString() == "WeldingProcessMIGMAGComponents")
                            {
                                this.txtSaldaturaMIGMAGComponenti.Text = (nodo.Attributes["quantitycost"].Value.ToString().Trim()).Replace(deciamlSeparatorToReplace, deciamlSeparatorReplaced);
                            }
                        }
                        catch
                        {
                        }
                    }
                }



            }

        }

        /// <summary>
        /// Rewrites the settings file from the current boxes, but only while the control is loaded.
        /// The existing file is deleted first; a failed delete is ignored and the write in the
        /// finally block still runs. fileXml is set by CaricaFieXml, which must have run before
        /// this is called.
        /// </summary>
        public virtual void AggiornaFileConfigXml()
        {
            if ((this != null) && (this.IsLoaded))
            {
                try
                {
                    if (System.IO.File.Exists(fileXml))
                    {
                        // Removes the old file before CreaFileConfigXml writes the new one to the
                        // same path.
                        System.IO.File.Delete(fileXml);
                    }
                }
                catch
                {
                }
                finally
                {
                    CreaFileConfigXml(fileXml);
                }
            }
        }

        /// <summary>
        /// Saves this panel's file and then the materials panel's settings; the second call runs
        /// only if the first returns without throwing.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            AggiornaFileConfigXml();
            // The materials panel persists its own data through its own AggiornaFileConfigXml.
            this.PannelloGestioneMateriali.AggiornaFileConfigXml();
        }

        /// <summary>
        /// Applies translated texts once the control is loaded, when the named elements and the
        /// materials panel are in place.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.IsLoaded)
            {
                Traduci();
            }
        }

        /// <summary>
        /// Sets tab headers and labels from the Risorse.Vocabolario strings; several labels reuse
        /// one base string with a suffix such as " TIG", " MIG/MAG" or " 250". Calling it again
        /// only reassigns the same properties.
        /// </summary>
        public void Traduci()
        {

            this.TabCostoAlKilo.Header = Risorse.Vocabolario.CostWeight;
            this.TabCostoMateriali.Header = Risorse.Vocabolario.CostMaterialsWeight;
            this.TabCostoOrario.Header = Risorse.Vocabolario.HourlyCost;
            this.TabCostoQuantita.Header = Risorse.Vocabolario.CostQuantity;
            this.TabGenerale.Header = Risorse.Vocabolario.General;

            this.lblTaglioLaserGenerico.Text = Risorse.Vocabolario.LaserCutting;
            this.lblTaglioLaserAzoto.Text = Risorse.Vocabolario.LaserCutting + " " + Risorse.Vocabolario.Azote;
            this.lblTaglioLaserOssigeno.Text = Risorse.Vocabolario.LaserCutting + " " + Risorse.Vocabolario.Oxygen;

            this.lblSaldaturaGenerica.Text = Risorse.Vocabolario.WeldingProcess;
            this.lblSaldaturaTIG.Text = Risorse.Vocabolario.WeldingProcess + " TIG";
            this.lblSaldaturaMIGMAG.Text = Risorse.Vocabolario.WeldingProcess + " MIG/MAG";

            this.lblFinituraManuale.Text = Risorse.Vocabolario.ManualFinishing;

            this.lblStaffaggioPuntatura.Text = Risorse.Vocabolario.StaffaggioPuntatura;
            this.lblStaffaggioPuntaturaTIG.Text = Risorse.Vocabolario.StaffaggioPuntatura + " TIG";
            this.lblStaffaggioPuntaturaMIGMAG.Text = Risorse.Vocabolario.StaffaggioPuntatura + " MIG/MAG";

            // Measurement_parts labels both this hourly inspection row and the per-piece check row
            // in the quantity tab.
            this.lblCollaudoCostoOrario.Text = Risorse.Vocabolario.Measurement_parts;
            this.lblSbavaturaCostoOrario.Text = Risorse.Vocabolario.Deburring_Cleaning;

            this.lblTornioCNC250.Text = Risorse.Vocabolario.latheCNC + " 250";
            this.lblTornioCNC250Motorizzato.Text = Risorse.Vocabolario.latheCNCMotorized + " 250";

            // Tab costo al kg
            this.lblDecappaggioKg.Text = Risorse.Vocabolario.Decapaggio;
            this.lblSatinaturaKg.Text = Risorse.Vocabolario.Satin_finish;

            // Tab costo in quantita
            this.lblTaglioComponentiNumero.Text = Risorse.Vocabolario.CuttingComponents;
            this.lblControlloPezzi.Text = Risorse.Vocabolario.Measurement_parts;
            this.lblSaldaturaTIGComponenti.Text = Risorse.Vocabolario.WeldingProcessComponents + " TIG";
            this.lblSaldaturaMIGMAGComponenti.Text = Risorse.Vocabolario.WeldingProcessComponents + " MIG/MAG";

            // The materials panel is translated only when it exists and is already loaded.
            if ((this.PannelloGestioneMateriali != null) && (this.PannelloGestioneMateriali.IsLoaded))
            {
                this.PannelloGestioneMateriali.Traduci();
            }
        }

       



        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Handler for text changes in the value boxes.
        /// </summary>
        private void txt_TextChanged(object sender, TextChangedEventArgs e)
        {

            // Marks the settings as changed; CreaFileConfigXml clears the mark after writing the
            // file.
            this.modificato = true;
        }

    }
}
