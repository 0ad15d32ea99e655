/*
 * Hosts the main ribbon window of a quotation tool. The constructor builds one wizard tab per
 * quotation type, and ribbon selection routes either to a single shared Wizard_P22 or to the
 * configuration, account, licence and calculator panels shown in ViewWindow. The wizard is created
 * on first use and re-targeted with ImpostaDati for each tab. The UI language is read from an XML
 * file under the user's Documents folder and written back there, and every label is re-applied
 * through Traduci whenever App raises its language-change event. Quotations are saved as .p23 XML
 * and printed by turning that XML into XSL-FO with an XSLT template and rendering a PDF. On load
 * the window checks the version of a shared database XML file, compares its own file version with
 * one published in Azure Table storage, and logs the run to another Azure table on a background
 * task.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Windows.Controls.Ribbon;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Quotaci.Models;
using Bralarex.Talbetro.Controls;
using ValtaVio.Tabelle;
using BraveRix;
using Microsoft.WindowsAzure.Storage.Table;
using System.Net.NetworkInformation;
using System.Net;
using System.Xml;
using System.Windows.Threading;
using System.IO;
using System.Threading;
using System.Data.SQLite;


namespace Talbetro
{
    /// <summary>
    /// Interaction logic for MainWindowRibbon.xaml
    /// </summary>
    public partial class MainWindowRibbon : RibbonWindow
    {
        /// <summary>
        /// Working directory captured in the constructor; PrintMenuItem_Click looks for the source
        /// copy of the XSLT template under its Data\Docs subfolder.
        /// </summary>
        private string dirPath = "";
        /// <summary>
        /// Documents folder path set by UtenteConfig. PrintMenuItem_Click refuses to run with
        /// "Error 0001" while it is still empty.
        /// </summary>
        private string dirUtente = "";
        /// <summary>
        /// Full path of config_TALBETRO.xml, set in UtenteConfig and reused by RibbonWindow_Closing
        /// to write the language back.
        /// </summary>
        private string file_config_utente_xml = "";
        /// <summary>
        /// One context per window, handed to the wizard wherever it is created, so every quotation
        /// tab in this window works against the same instance.
        /// </summary>
        public MekDBContext_NODB MyDatabase { get; set; }
        /// <summary>
        /// Single wizard shared by all quotation tabs. It stays null until a quotation tab is
        /// selected or a file is opened, so every use elsewhere checks it first.
        /// </summary>
        private Wizard_P22 myWizardP22 = null;
        /// <summary>
        /// Result of EsisteFileDBXml at load; false makes the configuration page open first.
        /// </summary>
        private bool EsisteFileDB = false;
        /// <summary>
        /// Raw culture code read from the config file, for example "fr-FR". It is compared with the
        /// live UI culture on closing and sent with the usage log.
        /// </summary>
        private string LinguaNelConfigCodice = "";
        /// <summary>
        /// Display name matching LinguaNelConfigCodice. For example "fr-FR" gives "French", and any
        /// unlisted code gives "Italian".
        /// </summary>
        private string LinguaNelConfigDescri = "";
        /// <summary>
        /// Taken from an EmailAddress node in the config file; the usage log sends it only when it
        /// is non-empty.
        /// </summary>
        private string EmailAddressUser = "";
        /// <summary>
        /// Wrap panel that hosts the calculator. It is created at the end of the constructor,
        /// outside the try block, so it exists even if setup fails.
        /// </summary>
        private MekerpContenitoreWrapPanel mwp = null;
        /// <summary>
        /// Panels below are built on first use and kept, so their state survives switching away,
        /// and Traduci can re-label the ones that already exist.
        /// </summary>
        private GrigliaConfigP22 configuratore = null;
        private PanelAccount01 accountForm = null;
        private Wizard_Licenze configuratoreLicenza = null;
        /// <summary>
        /// Licence text included in each usage record that LogSuAzure writes.
        /// </summary>
        public string LicenzaStringa { get; set; }
        /// <summary>
        /// One calculator instance reused across clicks of the calculator button.
        /// </summary>
        private Xceed.Wpf.Toolkit.Calculator calc = null;
        /// <summary>
        /// File version of the executing assembly. ControllaNuovaVersione fills it synchronously in
        /// Loaded before the logging task starts, so the log sees the value.
        /// </summary>
        private string versionLocale = "";
        /// <summary>
        /// Index of the last ribbon tab handled by FunzioneDiSelezioneRibbon. A quotation is
        /// recalculated only when this differs from the newly selected index.
        /// </summary>
        private int NumeroTabAttualmenteAttiva = 0;
        /// <summary>
        /// This is the database version this build expects. EsisteFileDBXml compares db_TALBETRO.xml
        /// against it and the configuration grid receives it, so changing it changes which existing
        /// files count as current.
        /// </summary>
        private string versionAttualeDatabase = "1.4";
        /// <summary>
        /// Startup runs three steps in this order: the database check (which may open
        /// configuration), the synchronous update check with its prompt, and then logging in the
        /// background.
        /// </summary>
        private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // EsisteFileDBXml is false when db_TALBETRO.xml is missing, has no version, or IsToUpdate
            // returns true for its version. In that case the configuration page opens before the
            // version check can show its prompt.
            EsisteFileDB = EsisteFileDBXml();
            if (EsisteFileDB == false)
            {
                // primo caricamento ->  settaggi
                MyEstensioni.PerformClick(RibbonButtonConfiguration);
            }
            
            // Runs on the UI thread and blocks it for the Azure lookup; it also sets
            // versionLocale, which LogSuAzure needs.
            ControllaNuovaVersione();

            // The task is not awaited. LogSuAzure catches its own failures, so a network problem
            // never reaches the window.
            System.Threading.Tasks.Task task1 = System.Threading.Tasks.Task.Run(() => LogSuAzure());
        }

        /// <summary>
        /// Persists the language only when it changed during the session, which avoids rewriting
        /// the file on every exit.
        /// </summary>
        private void RibbonWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // CurrentUICulture follows App.SwitchLanguage. Suppose the config held "it-IT" and the
            // user picked German: lan is "de-DE", it differs, and the file is updated.
            string lan = Thread.CurrentThread.CurrentUICulture.ToString();

            if (lan !=LinguaNelConfigCodice)
            {
                // AggiornaFileConfigXml writes only while IsLoaded is still true, and the window
                // is still loaded when Closing fires.
                AggiornaFileConfigXml(file_config_utente_xml);
            }
        }


        public MainWindowRibbon()
        {
            // One WebClient for the window, with the completion handler attached once here.
            // DownloadFile_NuovaVersione reuses it rather than attaching a handler per download.
            wbc = new System.Net.WebClient();
            wbc.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(wbc_DownloadFileCompleted);

            // setting db
            MyDatabase = new MekDBContext_NODB();
            // eventi su selezione lingua
                
            try
            {
                // Subscribing to the application-wide event lets a language switch made in any
                // window re-label this one through Traduci.
                App.Instance.LanguageChangedEvent += new EventHandler(Instance_LanguageChangedEvent);

                // Every named control used below comes from the XAML, so nothing that touches them
                // may run before this call.
                InitializeComponent();

                

                // These display names must match the case labels in RibbonGallery_SelectionChanged
                // and LeggiFileConfigXml. A name missing from those switches is treated as English
                // when selected.
                SiteFilterComboBoxLingue.Items.Add("Italian");
                SiteFilterComboBoxLingue.Items.Add("English");
                SiteFilterComboBoxLingue.Items.Add("French");
                SiteFilterComboBoxLingue.Items.Add("German");
                SiteFilterComboBoxLingue.Items.Add("Romanian");
                SiteFilterComboBoxLingue.Items.Add("Russian");
                SiteFilterComboBoxLingue.Items.Add("Spanish");
                SiteFilterComboBoxLingue.Items.Add("Swedish");
                

                // This is the process working directory, which is not necessarily the executable's
                // folder when the program is started from elsewhere.
                dirPath = GetApplicationPath();

                AziendaConfig();
                // Runs after InitializeComponent because LeggiFileConfigXml sets the selection of
                // a selector declared in XAML.
                UtenteConfig();

                // Tabs 1 to 5 must keep the XAML order that FunzioneDiSelezioneRibbon maps to
                // TipoPreventivoTalbetro values.
                CreaRibbonConWizardP22( RibbonTab1, TipoPreventivoTalbetro.TRAVI_PROFILI);
                // Each call appends generated ribbon groups to an existing XAML tab. The tab name
                // becomes the prefix of every generated control name, which keeps names unique
                // across tabs.
                CreaRibbonConWizardP22(RibbonTab2, TipoPreventivoTalbetro.PESANTE_TUBO);
                CreaRibbonConWizardP22(RibbonTab3, TipoPreventivoTalbetro.FRESATRICE);
                
                // RibbonTab4 gets no generated groups here, while FunzioneDiSelezioneRibbon still
                // maps index 4 to TORNITURA_A_PEZZO.
                CreaRibbonConWizardP22(RibbonTab5, TipoPreventivoTalbetro.CABLAGGIO);

                // When the saved language is already the current one, no switch reaches Traduci,
                // so the labels and the tab headers that FunzioneDiSelezioneRibbon reads are set
                // here.
                this.Traduci();

            }
            catch (Exception ex)
            {

            }


            // Exceptions from the setup above are swallowed, so the window can open partially
            // built; this line runs either way.
            mwp = new MekerpContenitoreWrapPanel();
            
        }

        /// <summary>
        /// Used by NewMenuItem_Click to open a second window on the same tab.
        /// </summary>
        public MainWindowRibbon(int selectedRibbon) : this()
        {
            myRibbon.SelectedIndex = selectedRibbon;
            // Called directly because myRibbon_SelectionChanged ignores changes made before the
            // window is loaded, and this constructor runs before loading.
            FunzioneDiSelezioneRibbon();
        }

        private void Instance_LanguageChangedEvent(object sender, EventArgs e)
        {   
            // SwitchLanguage changes the thread's UI culture before raising the event, so the
            // Vocabolario lookups in Traduci return the new language.
            this.Traduci();
        }


        /// <summary>
        /// Re-reads every static label and tab header from the Vocabolario resources, relabels the
        /// generated wizard buttons by walking the visual tree, and forwards to each child panel
        /// that has been created.
        /// </summary>
        private void Traduci()
        {
            // link ribbon

            this.NewMenuItem.Header = Bralarex.Risorse.Vocabolario.New;
            this.OpenMenuItem.Header = Bralarex.Risorse.Vocabolario.Open;
            this.SaveMenuItem.Header = Bralarex.Risorse.Vocabolario.Save;
            this.SaveAsMenuItem.Header = Bralarex.Risorse.Vocabolario.SaveAs;
            this.PrintMenuItem.Header = Bralarex.Risorse.Vocabolario.Print;
            this.ExitMenuItem.Header = Bralarex.Risorse.Vocabolario.Close;
          
            this.OpenButton.Label = Bralarex.Risorse.Vocabolario.Open;
            this.ExitButton.Label = Bralarex.Risorse.Vocabolario.Close;

            // Tab headers are also read by FunzioneDiSelezioneRibbon and passed to ImpostaDati, so
            // the wizard title follows the language too.
            this.RibbonTabAccount.Header = Bralarex.Risorse.Vocabolario.Information;
            this.RibbonTab0.Header = Bralarex.Risorse.Vocabolario.General;
            this.RibbonTab1.Header = Bralarex.Risorse.Vocabolario.metal_structural_work_light;
            this.RibbonTab2.Header = Bralarex.Risorse.Vocabolario.metal_structural_work_heavy;
            this.RibbonTab3.Header = Bralarex.Risorse.Vocabolario.milling;
            this.RibbonTab5.Header = Bralarex.Risorse.Vocabolario.Wiring;

            // TEXT IDentifier
            this.RibbonButtonConfiguration.Label = Bralarex.Risorse.Vocabolario.Configuration;
            this.RibbonButtonLicenza.Label = Bralarex.Risorse.Vocabolario.LicenseKey;
            this.RibbonButtonAbout.Label = Bralarex.Risorse.Vocabolario.About;
            this.RibbonButtonAccount.Label = Bralarex.Risorse.Vocabolario.User;
            this.RibbonButtonCalc.Label = Bralarex.Risorse.Vocabolario.Calculator;
            this.RibbonButtonSuggestion.Label = Bralarex.Risorse.Vocabolario.Suggestions;

            // The generated buttons have no fields of their own, so they are found by searching
            // the window's visual tree.
            TraduciRibbonAggiuntivo(this);

            if (myWizardP22 != null)
            {
                myWizardP22.Traduci();
            }

            if (configuratore!=null)
            {
                configuratore.Traduci();
            }

            if (configuratoreLicenza != null)
            {
                configuratoreLicenza.Traduci();
            }
            // Only the most recently opened suggestions panel is held here, so earlier panels
            // still in the wrap panel are not re-translated.
            if (FormSuggerimenti!=null)
            {
                this.FormSuggerimenti.Traduci();
            }
        }


        /// <summary>
        /// Depth-first recursive walk of the visual tree. It only reaches elements that are in the
        /// visual tree at the moment of the call.
        /// </summary>
        public static void TraduciRibbonAggiuntivo(Visual myVisual)
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(myVisual); i++)
            {
                Visual childVisual = (Visual)VisualTreeHelper.GetChild(myVisual, i);

                // controllo ribbon button con wizard
                if (childVisual.GetType().ToString().StartsWith("BraveRix.RibbonButtonWizardPage"))
                {
                    // The keys are the page names set in CreaRibbonConWizardP22; adding a page
                    // there means adding its case here, or the button loses its label.
                    switch (((RibbonButtonWizardPage)childVisual).NomePaginaWizardDaComandare)
                    {
                        case "IntroPage":
                            ((Microsoft.Windows.Controls.Ribbon.RibbonButton)((RibbonButtonWizardPage)childVisual)).Label = Bralarex.Risorse.Vocabolario.Itemdetails;
                            break;
                        case "PaginaComponenti":
                            ((Microsoft.Windows.Controls.Ribbon.RibbonButton)((RibbonButtonWizardPage)childVisual)).Label = Bralarex.Risorse.Vocabolario.BillOfMaterials;
                            break;
                        case "PaginaDatiAggiuntiviCarpenteria":
                            ((Microsoft.Windows.Controls.Ribbon.RibbonButton)((RibbonButtonWizardPage)childVisual)).Label = Bralarex.Risorse.Vocabolario.AdditionalData;
                            break;
                        case "PaginaCiclo":
                            ((Microsoft.Windows.Controls.Ribbon.RibbonButton)((RibbonButtonWizardPage)childVisual)).Label = Bralarex.Risorse.Vocabolario.ProductionCycle;
                            break;
                        case "LastPage":
                            ((Microsoft.Windows.Controls.Ribbon.RibbonButton)((RibbonButtonWizardPage)childVisual)).Label = Bralarex.Risorse.Vocabolario.Result;
                            break;
                        case "PaginaMorfologiaMeccanica":
                            ((Microsoft.Windows.Controls.Ribbon.RibbonButton)((RibbonButtonWizardPage)childVisual)).Label = Bralarex.Risorse.Vocabolario.Material;
                            break;
                        case "PaginaMorfologiaMeccanica2":
                            ((Microsoft.Windows.Controls.Ribbon.RibbonButton)((RibbonButtonWizardPage)childVisual)).Label = Bralarex.Risorse.Vocabolario.Material;
                            break;
                        case "PaginaDistintaBaseCablaggio":
                            ((Microsoft.Windows.Controls.Ribbon.RibbonButton)((RibbonButtonWizardPage)childVisual)).Label = Bralarex.Risorse.Vocabolario.BillOfMaterials;
                            break;

                        case "PaginaDatiAggiuntiviCarpenteriaPesante":
                            ((Microsoft.Windows.Controls.Ribbon.RibbonButton)((RibbonButtonWizardPage)childVisual)).Label = Bralarex.Risorse.Vocabolario.AdditionalData;
                            break;
                        case "PaginaDatiAggiuntiviTornituraAPeso":
                            ((Microsoft.Windows.Controls.Ribbon.RibbonButton)((RibbonButtonWizardPage)childVisual)).Label = Bralarex.Risorse.Vocabolario.AdditionalData;
                            break;
                        // An unknown page name gets an empty label instead of keeping the text it
                        // had.
                        default:
                            ((Microsoft.Windows.Controls.Ribbon.RibbonButton)((RibbonButtonWizardPage)childVisual)).Label = "";
                            break;
                    }

                }

                // The special checkbox buttons translate themselves through their own Traduci.
                if (childVisual.GetType().ToString().StartsWith("BraveRix.RibbonSpecialCheckBoxButton"))
                {
                    ((RibbonSpecialCheckBoxButton)childVisual).Traduci();
                }

                // The recursion also descends into matched buttons, so a button nested inside
                // another one is relabelled as well.
                TraduciRibbonAggiuntivo(childVisual);
            }
        }
        #region LINGUA
        /// <summary>
        /// Maps the gallery's display name to a culture code and asks App to switch. The App event
        /// then reaches Traduci in every subscribed window.
        /// </summary>
        private void RibbonGallery_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            RibbonGallery selector = e.OriginalSource as RibbonGallery;
            // SelectionChanged bubbles up from nested selectors, so events whose original source
            // is not a RibbonGallery are ignored.
            if (selector == null)
                return;
            string lan = null;
            // The cases must use the same display names that the constructor adds to the language
            // selector.
            switch (selector.SelectedItem.ToString() )
                {
                case "Italian":
                    lan = ("it-IT");
                        break;
                case "Romanian":
                    lan = ("ro-RO");                    
                        break;
                case "Spanish":
                    lan = ("es-ES");
                        break;
                case "French":
                    lan = ("fr-FR");
                        break;
                case "German":
                    lan = ("de-DE");
                        break;
                case "Swedish":
                    lan = ("sv-SE");
                        break;
                case "Russian":
                    lan = ("ru-RU");
                        break;
                // "English" and any name not listed above both map to "en-US".
                default:
                    lan = ("en-US");
                        break;
                }

                // Every branch of the switch assigns a non-empty code, so this check always
                // passes.
                if (lan.Trim().Length > 0)
                {
                    App.Instance.SwitchLanguage(lan);
                }


        }

        #endregion


        #region PAGINE STARTUP

        private void AziendaConfig()
        {
        }



        /// <summary>
        /// Creates the Temp, Ambiente and Docs folders under the data folder in Documents, and
        /// loads Ambiente\config_TALBETRO.xml, creating it first if absent.
        /// </summary>
        private void UtenteConfig()
        {
            // Documents\Bralarex
            dirUtente = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Creates the folders one level at a time from the top. CreateDirectory would also
            // create missing parents, but each level is checked on its own.
            string dirDati = Path.Combine(dirUtente, "Bralarex");
            if (!Directory.Exists(dirDati))
            {
                Directory.CreateDirectory(dirDati);
            }

            // Documents\Bralarex\Temp
            string dirTemp = "";
            dirTemp = Path.Combine(dirDati, "Temp");
            if (!Directory.Exists(dirTemp))
            {
                Directory.CreateDirectory(dirTemp);
            }
           
            // Documents\Bralarex\Ambiente
            string dirAmbiente = "";
            dirAmbiente = Path.Combine(dirDati, "Ambiente");
            if (!Directory.Exists(dirAmbiente))
            {
                Directory.CreateDirectory(dirAmbiente);
            }

            // The path is kept in a field so that closing can write the language back to the same
            // file.
            string utenteConfigFileXml = Path.Combine(dirAmbiente, "config_TALBETRO.xml");
            file_config_utente_xml = utenteConfigFileXml;

            // A failure to create the file is swallowed. LeggiFileConfigXml then shows the load
            // error and returns without reading anything.
            try
            {
                if (!File.Exists(utenteConfigFileXml))
                {
                    // A new file records the current UI culture, so a first run keeps the language
                    // the system started with.
                    this.CreaFileConfigXml(utenteConfigFileXml);    
                }

            }
            catch
            {


            }
            
            this.LeggiFileConfigXml(utenteConfigFileXml);

            // Documents\Bralarex\Ambiente
            dirAmbiente = "";
            dirAmbiente = Path.Combine(dirDati, "Ambiente");
            if (!Directory.Exists(dirAmbiente))
            {
                Directory.CreateDirectory(dirAmbiente);
            }

            // Documents\Bralarex\Docs
            string dirDocs = "";
            // Docs receives the XSLT template that printing copies in on first use, and Temp
            // receives the print intermediates.
            dirDocs = Path.Combine(dirDati, "Docs");
            if (!Directory.Exists(dirDocs))
            {
                Directory.CreateDirectory(dirDocs);
            }

        }
        #endregion


        #region CONFIGURAZIONE XA LINGUA E PERCORSI-CARICA-SALVA
        /// <summary>
        /// configurazione salvataggio e carico
        /// </summary>
        /// <param name="nomefile"></param>
        public virtual void CreaFileConfigXml(string nomefile)
        {
            // Writes the minimal document; with the culture "it-IT" the result is
            // <Configuration><Language value="it-IT"/></Configuration> after a date comment.
            string filename;

            // A null encoding makes XmlTextWriter write UTF-8.
            XmlTextWriter textWriter = new XmlTextWriter(nomefile, null);
            textWriter.Formatting = Formatting.Indented;

            //Scrivo l'inizio del documento
            textWriter.WriteStartDocument(false);

            //Scrivo un commento
            textWriter.WriteComment(DateTime.Now.Date.ToString());

            textWriter.WriteStartElement("Configuration");

            // language settings
            textWriter.WriteStartElement("Language");
            textWriter.WriteStartAttribute("value");
            // Reusing the variable named filename, this holds the culture code, for example
            // "en-US".
            filename = Thread.CurrentThread.CurrentUICulture.ToString();
            textWriter.WriteString(filename);
            textWriter.WriteEndAttribute();
            textWriter.WriteEndElement();

            // Closes Configuration, the root that LeggiFileConfigXml and AggiornaFileConfigXmlNodo
            // navigate from.
            textWriter.WriteEndElement();
            
            // Scrivo il file su disco e chiudo il documento
            textWriter.Flush();
            textWriter.Close();

        }

        /// <summary>
        /// Reads only the direct children of the root. A Language node sets both language fields
        /// and the selector, and an EmailAddress node sets EmailAddressUser.
        /// </summary>
        public virtual void LeggiFileConfigXml(string nomefile)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, no external DTDs or entities are fetched while loading.
            xmldoc.XmlResolver = null;
            string valore;

            try
            {
                xmldoc.Load(nomefile);

            }
            catch (Exception ex)
            {
                // After a failed load the document stays empty, so DocumentElement is null and the
                // next check returns.
                MessageBox.Show(ex.Message);
            }

            // prendiamo il nodo documento
            XmlElement root = xmldoc.DocumentElement;
            if (root == null)
            {
                return;
            }
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == "Language")
                {
                    try
                    {
                        // A Language node without a value attribute throws NullReferenceException
                        // here, and the catch falls back to "it-IT".
                        valore = node.Attributes["value"].Value.ToString();
                    }
                    catch
                    {

                        valore = "it-IT";
                    }

                    string lingua = "";
                    // Unlisted codes show as Italian, while LinguaNelConfigCodice keeps the raw
                    // value. For example "pt-BR" displays "Italian" but is still compared as
                    // "pt-BR" when the window closes.
                    switch (valore)
                    {
                        case "es-ES":
                            lingua = "Spanish";
                            break;
                        case "fr-FR":
                            lingua = "French";
                            break;
                        case "de-DE":
                            lingua = "German";
                            break;
                        case "sv-SE":
                            lingua = "Swedish";
                            break;
                        case "en-US":
                            lingua = "English";
                            break;
                        case "ro-RO":
                            lingua = "Romanian";
                            break;
                        case "ru-RU":
                            lingua = "Russian";
                            break;
                        default:
                            lingua = "Italian";
                            break;

                    }
                    LinguaNelConfigDescri = lingua;
                    LinguaNelConfigCodice = valore;
                    // Sets the second language selector to the display name, which must exist
                    // among that selector's items to be selected.
                    SiteFilterComboBoxLingue1.SelectedItem = lingua;

                }

                // CreaFileConfigXml never writes this node, so a value is present only if the file
                // gained it by other means.
                if (node.Name == "EmailAddress")
                {
                    try
                    {
                        valore = node.Attributes["value"].Value.ToString();
                    }
                    catch
                    {

                        valore = "";
                    }
                    EmailAddressUser = valore;
                }
        
            }

        }

        /// <summary>
        /// The IsLoaded guard keeps a window that is not loaded from writing its culture into the
        /// shared file.
        /// </summary>
        public virtual void AggiornaFileConfigXml(string fileXml)
        {
            if (this != null)
            {
                if (this.IsLoaded==true)
                {
                    this.AggiornaFileConfigXmlNodo(fileXml);
                }
            }
        }

        /// <summary>
        /// Loads the file, overwrites the value attribute of every Language node under
        /// Configuration with the current UI culture, and saves in place.
        /// </summary>
        public void AggiornaFileConfigXmlNodo(string fileXml)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                //carica il documento
                xmldoc.Load(fileXml);

                //prende la lista dei nodi con nome Valore dell'attributo
                XmlNodeList myNodi = xmldoc.SelectNodes("//Configuration/Language");

                // With no Language node the file is still saved, unchanged in content.
                if (myNodi.Count > 0)
                {
                    //modifica della configurazione
                    foreach (XmlNode node in myNodi)
                    {
                        // A Language node without a value attribute throws here, and the general
                        // catch shows the message while the file stays as it was.
                        node.Attributes["value"].Value = Thread.CurrentThread.CurrentUICulture.ToString();
                    }
                }

                //salva il file
                xmldoc.Save(fileXml);

            }
            catch (System.Xml.XmlException xmlEx)
            {
                MessageBox.Show(xmlEx.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }

        }


        #endregion





        #region RIBBON MENU

        private static string GetApplicationPath()
        {
            // Returns the working directory, which PrintMenuItem_Click treats as the location of
            // the Data folder.
            return Environment.CurrentDirectory;
        }

        private void CaricaMenu()
        {

        }

        private void CreateRibbon(System.Data.DataTable dt)
        {

        }

        private void ribbon_cliccatoIlBottone(object sender, EventArgs e)
        {
        }

        private void c_clickSullaChiusura(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens an independent window on the same tab. It has its own wizard and database context,
        /// and shares only the App language event.
        /// </summary>
        private void NewMenuItem_Click(object sender, RoutedEventArgs e)
        {
            int index = myRibbon.SelectedIndex;
            MainWindowRibbon win2 = new MainWindowRibbon(index);
            win2.Show();
        }

        /// <summary>
        /// Loads a .p23 file into the shared wizard and then, for two quotation types, moves the
        /// ribbon to the matching tab.
        /// </summary>
        private void OpenMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDlg = new Microsoft.Win32.OpenFileDialog();
            openFileDlg.DefaultExt = ".p23";
            openFileDlg.Filter = "P23 documents (.p23)|*.p23";
            Nullable<bool> result = openFileDlg.ShowDialog();
            if (result == true)
            {
                string filename = openFileDlg.FileName;
                if (filename.Trim().Length > 0)
                {
                    // Same lazy creation as in FunzioneDiSelezioneRibbon; the page-change handler
                    // is attached only here, at creation, so it is never attached twice.
                    if (myWizardP22 == null)
                    {
                        myWizardP22 = new Wizard_P22();
                        myWizardP22.MyDatabase = MyDatabase;
                        myWizardP22.CambiataWizardPage += myWizardP22_CambiataWizardPage;
                    }
                    myWizardP22.CaricaFileXmlSalvato(filename);

                    // Changing SelectedIndex raises SelectionChanged, and
                    // FunzioneDiSelezioneRibbon then shows the wizard and calls ImpostaDati.
                    // Setting the index the tab already has raises no event. Other types leave the
                    // tab and ViewWindow unchanged.
                    switch (myWizardP22.quotation.tipoPreventivo)
                    {
                        case TipoPreventivoTalbetro.TRAVI_PROFILI:
                            myRibbon.SelectedIndex = 1;
                            break;
                        case TipoPreventivoTalbetro.PESANTE_TUBO:
                            myRibbon.SelectedIndex = 2;
                            break;
                        default:
                            break;
                    }

                }
                
            }
        }

        private void ExitMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }



        /// <summary>
        /// Recalculates and then writes the quotation as .p23 XML. The path is the wizard's
        /// remembered file, or one chosen in a dialog the first time.
        /// </summary>
        private void SaveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (myWizardP22 != null && myWizardP22.quotation != null)
            {
                // Recalculating first makes the saved figures match the current inputs.
                this.myWizardP22.CalcolaDatiPreventivo();

                string filePath_temp = myWizardP22.fileName;
                string filePath = "";

                if (filePath_temp.Trim().Length == 0)
                {
                    Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                    dlg.FileName = "Document";
                    // The suggested name is the item code and the ordered quantity, for example
                    // code "A100" and quantity 25 give "A100_25".
                    dlg.FileName = myWizardP22.quotation.RecordArticolo2.Codice + "_" + myWizardP22.quotation.QtaOrdinata.ToString();
                    dlg.DefaultExt = ".p23";
                    dlg.Filter = "P23 documents (.p23)|*.p23";
                    Nullable<bool> result = dlg.ShowDialog();
                    // A cancelled dialog leaves filePath empty, so nothing is written and no
                    // message appears.
                    if (result == true)
                    {
                        filePath = dlg.FileName;
                    }
                }
                else
                {
                    filePath = filePath_temp;
                }

                if (filePath.Trim().Length > 0)
                {
                    // Two cultures are used: StampaBrinelio gets the formatting culture and
                    // CreateXml gets the UI language, and the two can differ.
                    Bralarex.XmlDoc.Xml_Mec_Brinelio p23 = ControlliMekerp.WrapperUBLServer.StampaBrinelio(this.myWizardP22.quotation, System.Globalization.CultureInfo.CurrentCulture.Name);
                    // crea xml p23
                    string linguaInterfaccia = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();

                    // A null result skips writing and leaves the remembered file name as it was.
                    string testoXml = p23.CreateXml(linguaInterfaccia);

                    if (testoXml != null)
                    {
                        File.WriteAllText(filePath, testoXml);
                        // Remembering the path makes the next Save write there without a dialog.
                        myWizardP22.fileName = filePath;
                    }
                    // The message depends only on whether a file exists at the path afterwards, so
                    // a file left by an earlier save also counts as success.
                    if (File.Exists(filePath))
                    {
                        MessageBox.Show(Bralarex.Risorse.Vocabolario.Success);

                    }
                    else
                    {
                        MessageBox.Show(Bralarex.Risorse.Vocabolario.Error);
                    }

                }
            }
            else
            {
                MessageBox.Show("Error 0002 : " + Bralarex.Risorse.Vocabolario.no_data);
            }
                
        }

        /// <summary>
        /// Always shows the save dialog. It suggests code_quantity for a quotation never saved, and
        /// code_quantity_creation-date once a file name is known.
        /// </summary>
        private void SaveAsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (myWizardP22 != null && myWizardP22.quotation != null)
            {
                this.myWizardP22.CalcolaDatiPreventivo();

                string filePath_temp = myWizardP22.fileName;
                string filePath = "";
                if (filePath_temp.Trim().Length == 0)
                {
                    filePath = myWizardP22.quotation.RecordArticolo2.Codice + "_" + myWizardP22.quotation.QtaOrdinata.ToString();
                }
                else
                {
                    // Adds the creation date's string form so that a copy does not suggest the
                    // name already in use.
                    filePath = myWizardP22.quotation.RecordArticolo2.Codice + "_" + myWizardP22.quotation.QtaOrdinata.ToString() + "_" + myWizardP22.quotation.DataCreazione.ToString();

                }
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.FileName = filePath;
                dlg.DefaultExt = ".p23";
                dlg.Filter = "P23 documents (.p23)|*.p23";
                Nullable<bool> result = dlg.ShowDialog();
                if (result == true)
                {
                    // On confirmation the chosen path becomes the wizard's current file, so a
                    // later Save writes to it.
                    filePath = dlg.FileName;
                    if (filePath.Trim().Length > 0)
                    {
                        Bralarex.XmlDoc.Xml_Mec_Brinelio p23 = ControlliMekerp.WrapperUBLServer.StampaBrinelio(this.myWizardP22.quotation, System.Globalization.CultureInfo.CurrentCulture.Name);

                        string linguaInterfaccia = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();

                        string testoXml = p23.CreateXml(linguaInterfaccia);

                        if (testoXml != null)
                        {
                            File.WriteAllText(filePath, testoXml);
                            myWizardP22.fileName = filePath;

                        }
                        if (File.Exists(filePath))
                        {
                            MessageBox.Show(Bralarex.Risorse.Vocabolario.Success);

                        }
                        else
                        {
                            MessageBox.Show(Bralarex.Risorse.Vocabolario.Error);
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Error 0002 : " + Bralarex.Risorse.Vocabolario.no_data);
            }
            
        }

        /// <summary>
        /// Print pipeline: recalculate, make sure the XSLT template is under Documents, write the
        /// quotation XML to Temp, transform it to XSL-FO, render a PDF with Fonet, and open it with
        /// the default viewer.
        /// </summary>
        private void PrintMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (myWizardP22 != null && myWizardP22.quotation != null)
            {
                this.myWizardP22.CalcolaDatiPreventivo();

                // Empty only when UtenteConfig never set the folder; that case ends with "Error
                // 0001".
                if (this.dirUtente.Trim().Length > 0)
                {
                    string dirBralarex = Path.Combine(this.dirUtente, "Bralarex");
                    string dirTemp = Path.Combine(dirBralarex, "Temp");
                    string dirDocs = Path.Combine(dirBralarex, "Docs");
                    string htmlTemplate = Path.Combine(dirDocs, "p23_v2_0.xslt");

                    try
                    {
                        // The template is copied from the working directory's Data\Docs only when
                        // absent, so an existing copy under Documents is kept. A missing source
                        // makes File.Copy throw, and the catch below shows the message.
                        if (!File.Exists(htmlTemplate))
                        {
                            string origine_dirData = Path.Combine(this.dirPath, "Data");
                            string origine_dirDocs = Path.Combine(origine_dirData, "Docs");
                            string origine_htmlTemplate = Path.Combine(origine_dirDocs, "p23_v2_0.xslt");
                            System.IO.File.Copy(origine_htmlTemplate, htmlTemplate);
                        }

                        System.Xml.Xsl.XslCompiledTransform xslt = new System.Xml.Xsl.XslCompiledTransform();
                        xslt.Load(htmlTemplate);

                        string filePath = myWizardP22.fileName;
                        // All intermediate names derive from this one. Code "A100" and quantity 25
                        // with no saved file give Temp\A100_25.xml, A100_25_fo.xml and
                        // A100_25.pdf.
                        if (filePath.Trim().Length == 0)
                        {
                            filePath = myWizardP22.quotation.RecordArticolo2.Codice + "_" + myWizardP22.quotation.QtaOrdinata.ToString();
                        }
                        else
                        {
                            filePath = myWizardP22.quotation.RecordArticolo2.Codice + "_" + myWizardP22.quotation.QtaOrdinata.ToString() + "_" + myWizardP22.quotation.DataCreazione.ToString();
                        }

                        filePath = filePath + ".xml";
                        string filePath_temp = Path.Combine(dirTemp,filePath);


                        Bralarex.XmlDoc.Xml_Mec_Brinelio p23 = ControlliMekerp.WrapperUBLServer.StampaBrinelio(this.myWizardP22.quotation, System.Globalization.CultureInfo.CurrentCulture.Name);
                        // crea xml p23
                        string linguaInterfaccia = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();

                        string testoXml = p23.CreateXml(linguaInterfaccia);

                        // When the result is null nothing is written, and the transform reads
                        // whatever file is already at that path, or fails if there is none.
                        if (testoXml != null)
                        {
                            File.WriteAllText(filePath_temp, testoXml);
                        }
                        

                        using (StringWriter writer = new StringWriter())
                        {
                            // The transform output goes to a string writer, which always reports
                            // UTF-16.
                            xslt.Transform(filePath_temp, null, writer);

                            string xmlstring = writer.ToString();
                            // The declaration written through the StringWriter says utf-16, while
                            // File.WriteAllText writes UTF-8 by default. The replacement makes the
                            // declaration match the bytes on disk.
                            string xmlstring2 = xmlstring.Replace("utf-16", "utf-8");

                            FileInfo fileInfo = new FileInfo(filePath_temp);
                            string nomefile = Path.GetFileNameWithoutExtension(filePath_temp);
                            string percorso = fileInfo.DirectoryName;
                            string fo_filePath = Path.Combine(percorso, nomefile + "_fo.xml");
                            string pdf_filePath = Path.Combine(percorso, nomefile + ".pdf");

                            // FileInfo.OpenWrite does not truncate, so writing over a longer old
                            // PDF would leave its trailing bytes. Deleting it first avoids that.
                            if (File.Exists(pdf_filePath))
                            {
                                File.Delete(pdf_filePath);
                            }

                            File.WriteAllText(fo_filePath, xmlstring2);

                            if (File.Exists(fo_filePath))
                            {
                                Fonet.FonetDriver driver = new Fonet.FonetDriver();
                                Fonet.Render.Pdf.PdfRendererOptions options = new Fonet.Render.Pdf.PdfRendererOptions();

                                // Subset embeds only the glyphs the document uses.
                                options.FontType = Fonet.Render.Pdf.FontType.Subset;
                                options.Kerning = false;

                                driver.Options = options;

                                XmlDocument documentoFo = new XmlDocument();
                                // As with the config file, no external resources are resolved
                                // while the FO document loads.
                                documentoFo.XmlResolver = null;

                                documentoFo.Load(fo_filePath);
                                
                                FileInfo pdf = new FileInfo(pdf_filePath);

                                FileStream output = pdf.OpenWrite();
                            
                                driver.Render(documentoFo, output);

                                // The stream is closed before the viewer starts, so the PDF is
                                // complete and not locked.
                                output.Close();
                                output.Dispose();

                                if (File.Exists(pdf_filePath))
                                {
                                    // Opens the PDF with whatever application is associated with
                                    // the extension.
                                    System.Diagnostics.Process.Start(pdf_filePath);
                                }


                                // A rendered PDF ends the method here.
                                return;
                            }
                        }
                    }
                    catch (Exception xx)
                    {
                        MessageBox.Show(xx.Message.ToString());

                    }
                }
                else
                {
                    MessageBox.Show("Error 0001");
                }
            }
            else
            {
                MessageBox.Show("Error 0002 : " + Bralarex.Risorse.Vocabolario.no_data);
            }
        }

       



        #region scrittura xml estensione p23



        public void ThreadProc()
        {

        }


        #endregion


        #region RIBBON TRAVI E PROFILI
        /// <summary>
        /// SelectionChanged also bubbles from nested selectors, so only events raised by the Ribbon
        /// itself switch content.
        /// </summary>
        private void myRibbon_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is Microsoft.Windows.Controls.Ribbon.Ribbon)
            {
                // Selections made while the window is being built are ignored. The constructor
                // taking an index calls FunzioneDiSelezioneRibbon itself.
                if (this.IsLoaded == true)
                {
                    this.FunzioneDiSelezioneRibbon();
                }
            }
        }

        /// <summary>
        /// Shows content for the selected tab. Index 0 restores its last panel, and indexes 1 to 5
        /// point the shared wizard at one quotation type, recalculating when the tab actually
        /// changed.
        /// </summary>
        private void FunzioneDiSelezioneRibbon()
        {
            int index = myRibbon.SelectedIndex;

            if (index > -1)
            {
                switch (index)
                {
                    case 0:

                        // Tab 0 must be a RibbonTabBralarex. SelectedItemName holds the last panel
                        // that was opened there, and PerformClick re-runs that panel's click
                        // handler.
                        switch (((RibbonTabBralarex)myRibbon.SelectedItem).SelectedItemName)
                        {
                            case "GrigliaConfigP22":
                                MyEstensioni.PerformClick(RibbonButtonConfiguration);
                                break;
                            case "PanelAccount01":
                                MyEstensioni.PerformClick(RibbonButtonAccount);
                                break;
                            case "Wizard_Licenze":
                                MyEstensioni.PerformClick(RibbonButtonLicenza);
                                break;
                            case "Calculator":
                                MyEstensioni.PerformClick(RibbonButtonCalc);
                                break;
                            default:
                                // With no remembered panel, tab 0 shows nothing.
                                ViewWindow.Content = null;
                                break;
                        }

                        break;
                    case 1:
                        if (myWizardP22 == null)
                        {
                            myWizardP22 = new Wizard_P22();
                            myWizardP22.MyDatabase = MyDatabase;
                            myWizardP22.CambiataWizardPage += myWizardP22_CambiataWizardPage;
                        }
                        
                        // The same wizard instance serves every quotation tab; ImpostaDati
                        // re-targets it with the tab header as title and the tab's quotation type.
                        ViewWindow.Content = myWizardP22;
                        myWizardP22.ImpostaDati(((Microsoft.Windows.Controls.Ribbon.RibbonTab)myRibbon.SelectedItem).Header.ToString(), TipoPreventivoTalbetro.TRAVI_PROFILI);
                        break;
                    case 2:
                        if (myWizardP22 == null)
                        {
                            myWizardP22 = new Wizard_P22();
                            myWizardP22.MyDatabase = MyDatabase;
                            myWizardP22.CambiataWizardPage += myWizardP22_CambiataWizardPage;
                        }
                        
                        ViewWindow.Content = myWizardP22;
                        myWizardP22.ImpostaDati(((Microsoft.Windows.Controls.Ribbon.RibbonTab)myRibbon.SelectedItem).Header.ToString(), TipoPreventivoTalbetro.PESANTE_TUBO);
                        break;
                    case 3:
                        if (myWizardP22 == null)
                        {
                            myWizardP22 = new Wizard_P22();
                            myWizardP22.MyDatabase = MyDatabase;
                            myWizardP22.CambiataWizardPage += myWizardP22_CambiataWizardPage;
                        }

                        ViewWindow.Content = myWizardP22;
                        myWizardP22.ImpostaDati(((Microsoft.Windows.Controls.Ribbon.RibbonTab)myRibbon.SelectedItem).Header.ToString(), TipoPreventivoTalbetro.FRESATRICE);
                        break;
                    case 4:
                        if (myWizardP22 == null)
                        {
                            myWizardP22 = new Wizard_P22();
                            myWizardP22.MyDatabase = MyDatabase;
                            myWizardP22.CambiataWizardPage += myWizardP22_CambiataWizardPage;
                        }

                        ViewWindow.Content = myWizardP22;
                        myWizardP22.ImpostaDati(((Microsoft.Windows.Controls.Ribbon.RibbonTab)myRibbon.SelectedItem).Header.ToString(), TipoPreventivoTalbetro.TORNITURA_A_PEZZO);
                        break;
                    case 5:
                        if (myWizardP22 == null)
                        {
                            myWizardP22 = new Wizard_P22();
                            myWizardP22.MyDatabase = MyDatabase;
                            myWizardP22.CambiataWizardPage += myWizardP22_CambiataWizardPage;
                        }

                        ViewWindow.Content = myWizardP22;
                        myWizardP22.ImpostaDati(((Microsoft.Windows.Controls.Ribbon.RibbonTab)myRibbon.SelectedItem).Header.ToString(), TipoPreventivoTalbetro.CABLAGGIO);
                        break;
                    default:
                        break;
                }

                // The recalculation follows ImpostaDati, so it runs for the newly set type. Moving
                // from tab 1 to tab 2 recalculates, reselecting tab 2 does not, and coming from
                // tab 0 into a quotation tab also recalculates.
                if (index == 1 || index == 2 || index == 3 || index == 4 || index == 5)
                {
                    if (NumeroTabAttualmenteAttiva != index)
                    {
                        this.myWizardP22.CalcolaDatiPreventivo();
                    }
                }
                // Updated for every index, tab 0 included, so the next comparison uses the tab the
                // user just left.
                NumeroTabAttualmenteAttiva = index;



            }
        }

        private void MenuItem_Style_Click(object sender, RoutedEventArgs e)
        {

        }


       
        #endregion

        #region CONFIGURATION
        /// <summary>
        /// Builds the configuration grid once. The database version must be assigned before
        /// CaricaFieXml, which runs only at creation.
        /// </summary>
        private void RibbonConfigButton_Click(object sender, RoutedEventArgs e)
        {
            if (configuratore == null)
            {
                configuratore = new GrigliaConfigP22();
                configuratore.versionAttualeDatabase = versionAttualeDatabase;
                configuratore.CaricaFieXml();
                
            }
            // Recording the panel name lets FunzioneDiSelezioneRibbon reopen it when tab 0 is
            // selected again.
            ViewWindow.Content = configuratore;
            ((RibbonTabBralarex)myRibbon.SelectedItem).SelectedItemName = "GrigliaConfigP22";
        }
        #endregion
        #region Account
        /// <summary>
        /// Built once and centred; the name stored below lets tab 0 restore it.
        /// </summary>
        private void RibbonAccountButton_Click(object sender, RoutedEventArgs e)
        {
            if (accountForm == null)
            {
                accountForm = new PanelAccount01();
                accountForm.HorizontalAlignment = HorizontalAlignment.Center;
            }


            ViewWindow.Content = accountForm;
            ((RibbonTabBralarex)myRibbon.SelectedItem).SelectedItemName = "PanelAccount01";

        }
        #endregion
        #region Licenza
        /// <summary>
        /// The handlers are attached only when the panel is created, so repeat clicks do not stack
        /// them. CaricaDatiLicenza reloads the licence data on every click.
        /// </summary>
        private void RibbonLicenseButton_Click(object sender, RoutedEventArgs e)
        {
            if (configuratoreLicenza == null)
            {
                configuratoreLicenza = new Wizard_Licenze();
                configuratoreLicenza.eseguitoSalvatggio += configuratore_eseguitoSalvatggio;
                configuratoreLicenza.chiudiSenzaSalvare += configuratore_chiudiSenzaSalvare;
            }
            configuratoreLicenza.CaricaDatiLicenza("TALBETRO");
            ViewWindow.Content = configuratoreLicenza;
            ((RibbonTabBralarex)myRibbon.SelectedItem).SelectedItemName = "Wizard_Licenze";


        }


        /// <summary>
        /// Cancelling and saving in the licence panel both leave ViewWindow empty.
        /// </summary>
        void configuratore_chiudiSenzaSalvare(object sender, EventArgs e)
        {
            ViewWindow.Content = null;
        }

        void configuratore_eseguitoSalvatggio(object sender, EventArgs e)
        {
            ViewWindow.Content = null;
        }

        #endregion
        #region INFORMAZIONI
        /// <summary>
        /// Builds an about dialog from the view model that the view exposes as the "ViewModel"
        /// resource. Any failure, such as a missing resource or image, is swallowed.
        /// </summary>
        private void RibbonAboutButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Gat.Controls.AboutControlView aboutView = new Gat.Controls.AboutControlView();
                Gat.Controls.AboutControlViewModel aboutVM = (Gat.Controls.AboutControlViewModel)aboutView.FindResource("ViewModel");

                // Sets the properties of the view model.
                aboutVM.ApplicationLogo = new BitmapImage(new Uri(@"pack://application:,,,/images/metal-600487_640.jpg"));
                aboutVM.Hyperlink = new Uri(@"http://www.vendor.example");
                aboutVM.AdditionalNotes = "email : info@vendor.example - tel : 000.000.000000";
                aboutVM.HyperlinkText = "BRALAREX SRL SOCIO UNICO";
                aboutVM.Publisher = "BRALAREX SRL SOCIO UNICO";
                aboutVM.PublisherLogo = new BitmapImage(new Uri(@"pack://application:,,,/images/logobralarex_640_x_220.png"));
                aboutVM.Title = "BRINELIO";

                // Sets the view of the ViewModel's parent — the window to show in a dialog.
                aboutVM.Window.Content = aboutView;
                // Shows the window.
                aboutVM.Window.Show();

            }
            catch
            {

            }
        }
        #endregion


        #region SUGGERIMENTI
        /// <summary>
        /// Holds only the most recently created suggestions panel, for Traduci.
        /// </summary>
        private PannelloInviaSuggerimenti FormSuggerimenti = null;
        /// <summary>
        /// Each click creates a new panel and adds it to the shared wrap panel. Earlier panels stay
        /// there until the close handler removes them.
        /// </summary>
        private void RibbonSuggestionButton_Click(object sender, RoutedEventArgs e)
        {
            FormSuggerimenti = new PannelloInviaSuggerimenti();

            FormSuggerimenti.WindowState = Xceed.Wpf.Toolkit.WindowState.Open;
            FormSuggerimenti.WindowBackground = new System.Windows.Media.BrushConverter().ConvertFrom("#FF90C3E6") as System.Windows.Media.SolidColorBrush;

            if (stackpanel2 == null)
            {
                stackpanel2 = new WrapPanel();
            }
            ViewWindow.Content = stackpanel2;

            stackpanel2.Children.Add(FormSuggerimenti);
        }

        private ScrollViewer scroller=null;
        private WrapPanel stackpanel2=null;
        /// <summary>
        /// Expects delegatoChiudiControlloFormeEventArgs carrying the control to remove; any other
        /// argument type throws InvalidCastException.
        /// </summary>
        private void c_clickSullaChiusuraControlloGenerico(object sender, EventArgs e)
        {
            UserControl ee = ((delegatoChiudiControlloFormeEventArgs)e)._oggetto;
            stackpanel2.Children.Remove(ee);
        }
        #endregion
        #region RIBBONCALC

        /// <summary>
        /// Removes the calculator from the wrap panel before adding it again, because a WPF element
        /// that already has a parent cannot be added a second time.
        /// </summary>
        private void RibbonCalcButton_Click(object sender, RoutedEventArgs e)
        {
            for (var i = 0;  i < VisualTreeHelper.GetChildrenCount(this.mwp); i++)
            {
                Visual childVisual = (Visual)VisualTreeHelper.GetChild(this.mwp, i);
                if (childVisual.GetType().ToString().StartsWith("Xceed.Wpf.Toolkit.Calculator"))
                {
                    this.mwp.Children.Remove( (UIElement)childVisual);
                }
                
                
            }

            if (calc == null)
            {
                calc = new Xceed.Wpf.Toolkit.Calculator();
                // Caps the calculator at 300 by 300 so that it does not stretch across the wrap
                // panel.
                calc.MaxHeight = 300;
                calc.MaxWidth = 300;
                
            }
            this.mwp.Children.Add(calc);
            ViewWindow.Content = mwp;

            ((RibbonTabBralarex)myRibbon.SelectedItem).SelectedItemName = "Calculator";

        }
        #endregion

        #endregion

        #region Controllo file db esiste

        /// <summary>
        /// Returns true only if db_TALBETRO.xml exists under CommonApplicationData, both versions are
        /// non-empty, and IsToUpdate(versionAttualeDatabase, file version) is false. Any exception
        /// gives false. LeggiVersioneDBXml builds the same folder chain, so both must change
        /// together.
        /// </summary>
        private bool EsisteFileDBXml()
        {
            string dirAppicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string dirProgramData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            if (this != null)
            {
                #region prende il riferimento al database
                // [unità]:\ProgramData\Bralarex\Brinelio\data\db_TALBETRO.xml
                string my_dataRootPath = dirProgramData;
                
                // Checking for the file also creates the ProgramData folder chain as a side
                // effect.
                string mekdata_dataRootPath = Path.Combine(my_dataRootPath, "Bralarex");
                if (!Directory.Exists(mekdata_dataRootPath))
                {
                    Directory.CreateDirectory(mekdata_dataRootPath);
                }
                mekdata_dataRootPath = Path.Combine(mekdata_dataRootPath, "Brinelio");
                if (!Directory.Exists(mekdata_dataRootPath))
                {
                    Directory.CreateDirectory(mekdata_dataRootPath);
                }
                mekdata_dataRootPath = Path.Combine(mekdata_dataRootPath, "data");
                if (!Directory.Exists(mekdata_dataRootPath))
                {
                    Directory.CreateDirectory(mekdata_dataRootPath);
                }
                string mekdata_XmlFilePath = Path.Combine(mekdata_dataRootPath, "db_TALBETRO.xml");
                #endregion
                try
                {
                    if (File.Exists(mekdata_XmlFilePath))
                    {
                        #region controlla il numero di versione è aggiornato
                        // LeggiVersioneDBXml returns "0.0" when the file has no Version child.
                        string versioneDB=  this.LeggiVersioneDBXml();
                        if ((versioneDB.Trim().Length > 0) && (versionAttualeDatabase.Trim().Length > 0))
                        {
                            ValtaVio.Funzioni.VersioneBralarex versionetecnico = new ValtaVio.Funzioni.VersioneBralarex();
                            string VersioneAttuale = versionAttualeDatabase;
                            // The build's version is passed first and the file's second, the same
                            // order ControllaNuovaVersione uses with the published version first.
                            if (versionetecnico.IsToUpdate(VersioneAttuale, versioneDB) == true)
                            {
                                return false;
                            }
                            return true;
                        }
                        #endregion
                    }
                }
                catch
                {
                }
            }
            
            return false;
        }


        private bool ConnessioneDB_Sqlite()
        {
            string dirAppicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string dirProgramData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            if (this != null)
            {

                string my_dataRootPath = dirProgramData;
                
                string mekdata_dataRootPath = Path.Combine(my_dataRootPath, "Bralarex");
                if (!Directory.Exists(mekdata_dataRootPath))
                {
                    Directory.CreateDirectory(mekdata_dataRootPath);
                }

                mekdata_dataRootPath = Path.Combine(mekdata_dataRootPath, "data");
                if (!Directory.Exists(mekdata_dataRootPath))
                {
                    Directory.CreateDirectory(mekdata_dataRootPath);
                }
                MessageBox.Show("sono qui");
                string mekdata_slitefilepath = Path.Combine(mekdata_dataRootPath, "mekerp_sqlite,db");
                bool mekdata_slitefilepath_ifnotexist = false;
                string connectionString = "Data Source={0};Version=3;New={1};";
                if (!File.Exists(mekdata_slitefilepath))
                {
                    mekdata_slitefilepath_ifnotexist = true;
                }
                connectionString = string.Format(connectionString, mekdata_slitefilepath, mekdata_slitefilepath_ifnotexist.ToString());

                SQLiteConnection myconnection = new SQLiteConnection(connectionString);
                try
                {
                    myconnection.Open();
                    myconnection.Close();
                }
                catch (Exception ex)
                {
                }

                MekDBContext myMysqliteContexct = DbHelper.GetDbContext(mekdata_slitefilepath, "sqlite3");
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Rebuilds the same ProgramData path as EsisteFileDBXml and returns the text of the root's
        /// Version child, for example "1.4" from
        /// &lt;Root&gt;&lt;Version&gt;1.4&lt;/Version&gt;&lt;/Root&gt;.
        /// </summary>
        private string LeggiVersioneDBXml()
        {
            string dirAppicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string dirProgramData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            #region prende il riferimento al database
            // [unità]:\ProgramData\Bralarex\Brinelio\data\db_TALBETRO.xml
            string my_dataRootPath = dirProgramData;
            string mekdata_dataRootPath = Path.Combine(my_dataRootPath, "Bralarex");
            if (!Directory.Exists(mekdata_dataRootPath))
            {
                Directory.CreateDirectory(mekdata_dataRootPath);
            }
            mekdata_dataRootPath = Path.Combine(mekdata_dataRootPath, "Brinelio");
            if (!Directory.Exists(mekdata_dataRootPath))
            {
                Directory.CreateDirectory(mekdata_dataRootPath);
            }
            mekdata_dataRootPath = Path.Combine(mekdata_dataRootPath, "data");
            if (!Directory.Exists(mekdata_dataRootPath))
            {
                Directory.CreateDirectory(mekdata_dataRootPath);
            }
            string mekdata_XmlFilePath = Path.Combine(mekdata_dataRootPath, "db_TALBETRO.xml");
            #endregion
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            string valore;

            try
            {
                xmldoc.Load(mekdata_XmlFilePath);

            }
            catch (Exception ex)
            {
                // After a failed load DocumentElement is null and the loop below throws. When
                // called from EsisteFileDBXml, that method's catch turns the exception into false.
                MessageBox.Show(ex.Message);
            }

            // prendiamo il nodo documento
            XmlElement root = xmldoc.DocumentElement;
            valore = "0.0";
            foreach (XmlNode node in root.ChildNodes)
            {
                // If several Version children exist, the last one wins.
                if (node.Name == "Version")
                {
                    try
                    {
                        valore = node.InnerText;
                    }
                    catch
                    {

                      
                    }
                }
            }
            return valore;
        }

        #region Aggiorna Toolbox

        #region CreaRibbonConWizardP23
        /// <summary>
        /// Crea il ribbon nella tabcontrol con tab 1 in poi
        /// </summary>
        /// <param name="tab"></param>
        private void CreaRibbonConWizardP22(Microsoft.Windows.Controls.Ribbon.RibbonTab tab, TipoPreventivoTalbetro tipoPreventivo)
        {

            // Appends groups in a fixed order: intro, a type-specific material or
            // bill-of-materials page, type-specific additional data, cycle, result, a spacer, back
            // and forward. CABLAGGIO gets no additional-data group.
            Microsoft.Windows.Controls.Ribbon.RibbonGroup rGroup = new Microsoft.Windows.Controls.Ribbon.RibbonGroup();
            RibbonButtonWizardPage rb = null;
            Microsoft.Windows.Controls.Ribbon.RibbonButton rb1 = null;
            RibbonSpecialCheckBoxButton chkBox1 = null;

            #region IntroPage
             rb = new RibbonButtonWizardPage();
             // This page name is what ForzaPagina receives and what TraduciRibbonAggiuntivo and
             // AggiornaColoreRibbonButtonWizard match on, so all three must agree.
             rb.NomePaginaWizardDaComandare = "IntroPage";
             rb.Label = Bralarex.Risorse.Vocabolario.Itemdetails;
            
             // For RibbonTab1 this gives "RibbonTab1RibbonButton01", unique across tabs.
             rb.Name = tab.Name + "RibbonButton01";
             
             // The icons come from the window's own resources by key; a missing key yields null
             // and the button shows no image.
             rb.SmallImageSource = (ImageSource)this.Resources["IconaIngranaggio"];
             rb.LargeImageSource = (ImageSource)this.Resources["IconaIngranaggio"];
             rb.Click += new RoutedEventHandler(RibbonWizard1_Click);
             // Press mode fires Click on mouse-down rather than on release.
             rb.ClickMode = ClickMode.Press;
            rGroup.Items.Add(rb);
            tab.Items.Add(rGroup);
            #endregion

            #region Pagina Componenti

             // Only beams and profiles get the bill of materials together with the calculator
             // toggle.
             if (tipoPreventivo == TipoPreventivoTalbetro.TRAVI_PROFILI )
             {
                 rGroup = new Microsoft.Windows.Controls.Ribbon.RibbonGroup();
                 rb = new RibbonButtonWizardPage();
                 rb.NomePaginaWizardDaComandare = "PaginaComponenti";
                 rb.Label = Bralarex.Risorse.Vocabolario.BillOfMaterials;
                 rb.Name = tab.Name + "RibbonButton02";

                 rb.Click += new RoutedEventHandler(RibbonWizard1_Click);
                 rb.ClickMode = ClickMode.Press;
                 rb.SmallImageSource = (ImageSource)this.Resources["IconaLista"];
                 rb.LargeImageSource = (ImageSource)this.Resources["IconaLista"];
                 rGroup.Items.Add(rb);
                 
                 chkBox1 = new RibbonSpecialCheckBoxButton();
                 chkBox1.Tipo = "CALCOLATRICE";
                 chkBox1.Label = "";
                 chkBox1.ToolTip = Bralarex.Risorse.Vocabolario.Calculator;
                 chkBox1.Name = tab.Name + "RibboChkBox01";
                 // Checked and Unchecked share one handler, which reads IsChecked to tell them
                 // apart.
                 chkBox1.Checked += new RoutedEventHandler(chkBox_Checked);
                 chkBox1.Unchecked += new RoutedEventHandler(chkBox_Checked);
                 chkBox1.SmallImageSource = (ImageSource)this.Resources["IconaCalc"];
                 
                 rGroup.Items.Add(chkBox1);
                 
                 tab.Items.Add(rGroup);
             }

             // Heavy tube work and milling each use a material page with a different page name,
             // and each name needs its own case in TraduciRibbonAggiuntivo.
             if (tipoPreventivo == TipoPreventivoTalbetro.PESANTE_TUBO)
             {
                 rGroup = new Microsoft.Windows.Controls.Ribbon.RibbonGroup();
                 rb = new RibbonButtonWizardPage();
                 rb.NomePaginaWizardDaComandare = "PaginaMorfologiaMeccanica";
                 rb.Label = Bralarex.Risorse.Vocabolario.Material;
                 rb.Name = tab.Name + "RibbonButton02";

                 rb.Click += new RoutedEventHandler(RibbonWizard1_Click);
                 rb.ClickMode = ClickMode.Press;
                 rb.SmallImageSource = (ImageSource)this.Resources["IconaBilancia"];
                 rb.LargeImageSource = (ImageSource)this.Resources["IconaBilancia"];
                 rGroup.Items.Add(rb);

                 tab.Items.Add(rGroup);
             }

             if (tipoPreventivo == TipoPreventivoTalbetro.FRESATRICE)
             {
                 rGroup = new Microsoft.Windows.Controls.Ribbon.RibbonGroup();
                 rb = new RibbonButtonWizardPage();
                 rb.NomePaginaWizardDaComandare = "PaginaMorfologiaMeccanica2";
                 rb.Label = Bralarex.Risorse.Vocabolario.Material;
                 rb.Name = tab.Name + "RibbonButton02";

                 rb.Click += new RoutedEventHandler(RibbonWizard1_Click);
                 rb.ClickMode = ClickMode.Press;
                 rb.SmallImageSource = (ImageSource)this.Resources["IconaBilancia"];
                 rb.LargeImageSource = (ImageSource)this.Resources["IconaBilancia"];
                 rGroup.Items.Add(rb);

                 tab.Items.Add(rGroup);
             }

             if (tipoPreventivo == TipoPreventivoTalbetro.CABLAGGIO)
             {
                 rGroup = new Microsoft.Windows.Controls.Ribbon.RibbonGroup();
                 rb = new RibbonButtonWizardPage();
                 rb.NomePaginaWizardDaComandare = "PaginaDistintaBaseCablaggio";
                 rb.Label = Bralarex.Risorse.Vocabolario.BillOfMaterials;
                 rb.Name = tab.Name + "RibbonButton02";

                 rb.Click += new RoutedEventHandler(RibbonWizard1_Click);
                 rb.ClickMode = ClickMode.Press;
                 rb.SmallImageSource = (ImageSource)this.Resources["IconaLista"];
                 rb.LargeImageSource = (ImageSource)this.Resources["IconaLista"];
                 rGroup.Items.Add(rb);

                 tab.Items.Add(rGroup);
             }
             #endregion

            #region Pagina Dati Aggiuntivi
             if ((tipoPreventivo == TipoPreventivoTalbetro.TRAVI_PROFILI ))
             {
                 rGroup = new Microsoft.Windows.Controls.Ribbon.RibbonGroup();
                 rb = new RibbonButtonWizardPage();
                 rb.NomePaginaWizardDaComandare = "PaginaDatiAggiuntiviCarpenteria";
                 rb.Label = Bralarex.Risorse.Vocabolario.AdditionalData;
                 rb.Name = tab.Name + "RibbonButton02B";

                 rb.Click += new RoutedEventHandler(RibbonWizard1_Click);
                 rb.ClickMode = ClickMode.Press;

                 rb.SmallImageSource = (ImageSource)this.Resources["IconaLaser"];
                 rb.LargeImageSource = (ImageSource)this.Resources["IconaLaser"];
                 rGroup.Items.Add(rb);
                 tab.Items.Add(rGroup);
             }

             if ((tipoPreventivo == TipoPreventivoTalbetro.PESANTE_TUBO))
             {
                 rGroup = new Microsoft.Windows.Controls.Ribbon.RibbonGroup();
                 rb = new RibbonButtonWizardPage();
                 rb.NomePaginaWizardDaComandare = "PaginaDatiAggiuntiviCarpenteriaPesante";
                 rb.Label = Bralarex.Risorse.Vocabolario.AdditionalData;
                 rb.Name = tab.Name + "RibbonButton02B";

                 rb.Click += new RoutedEventHandler(RibbonWizard1_Click);
                 rb.ClickMode = ClickMode.Press;

                 rb.SmallImageSource = (ImageSource)this.Resources["IconaLaser"];
                 rb.LargeImageSource = (ImageSource)this.Resources["IconaLaser"];
                 rGroup.Items.Add(rb);
                 tab.Items.Add(rGroup);
             }

             if ((tipoPreventivo == TipoPreventivoTalbetro.FRESATRICE))
             {
                 rGroup = new Microsoft.Windows.Controls.Ribbon.RibbonGroup();
                 rb = new RibbonButtonWizardPage();
                 rb.NomePaginaWizardDaComandare = "PaginaDatiAggiuntiviTornituraAPeso";
                 rb.Label = Bralarex.Risorse.Vocabolario.AdditionalData;
                 rb.Name = tab.Name + "RibbonButton02B";

                 rb.Click += new RoutedEventHandler(RibbonWizard1_Click);
                 rb.ClickMode = ClickMode.Press;

                 rb.SmallImageSource = (ImageSource)this.Resources["IconaTornio"];
                 rb.LargeImageSource = (ImageSource)this.Resources["IconaTornio"];
                 rGroup.Items.Add(rb);
                 tab.Items.Add(rGroup);
             }


             #endregion
            
            #region Pagina Ciclo di lavorazione

             rGroup = new Microsoft.Windows.Controls.Ribbon.RibbonGroup();
             rb = new RibbonButtonWizardPage();
             rb.NomePaginaWizardDaComandare = "PaginaCiclo";
             rb.Label = Bralarex.Risorse.Vocabolario.ProductionCycle;
             rb.Name = tab.Name + "RibbonButton03";

             rb.Click += new RoutedEventHandler(RibbonWizard1_Click);
             rb.ClickMode = ClickMode.Press;
             rb.SmallImageSource = (ImageSource)this.Resources["IconaFabbrica"];
             rb.LargeImageSource = (ImageSource)this.Resources["IconaFabbrica"];
             rGroup.Items.Add(rb);
             tab.Items.Add(rGroup);
            #endregion

            #region Pagina Risultato

             rGroup = new Microsoft.Windows.Controls.Ribbon.RibbonGroup();
             rb = new RibbonButtonWizardPage();
             rb.NomePaginaWizardDaComandare = "LastPage";
             rb.Label = Bralarex.Risorse.Vocabolario.Result;
             rb.Name = tab.Name + "RibbonButton04";


             rb.Click += new RoutedEventHandler(RibbonWizard1_Click);
             rb.ClickMode = ClickMode.Press;
             rb.SmallImageSource = (ImageSource)this.Resources["IconaDollaro"];
             rb.LargeImageSource = (ImageSource)this.Resources["IconaDollaro"];

             rGroup.Items.Add(rb);
             tab.Items.Add(rGroup);
            #endregion

            #region
             rGroup = new Microsoft.Windows.Controls.Ribbon.RibbonGroup();
            // An empty 400-wide group pushes the back and forward buttons to the right.
            rGroup.Width = 400;
            tab.Items.Add(rGroup);
            #endregion
            
            #region vuoto e Indietro
             rGroup = new Microsoft.Windows.Controls.Ribbon.RibbonGroup();


             // Navigation buttons are plain RibbonButtons, so the visual-tree walkers neither
             // relabel nor recolour them; their labels stay empty.
             rb1 = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
             rb1.Label = "";
             rb1.Name = tab.Name + "RibbonButton05";

             rb1.Click += new RoutedEventHandler(Ribbon_Indietro_Click);
             rb1.ClickMode = ClickMode.Press;
             rb1.LargeImageSource = (ImageSource)this.Resources["IconaStepIndietro"];
             rGroup.Items.Add(rb1);
             tab.Items.Add(rGroup);
             #endregion

             #region Vuoto e Avanti
             rGroup = new Microsoft.Windows.Controls.Ribbon.RibbonGroup();



             rb1 = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
             rb1.Label = "";
             rb1.Name = tab.Name + "RibbonButton06";
             
             rb1.Click += new RoutedEventHandler(Ribbon_Avanti_Click);
             rb1.ClickMode = ClickMode.Press;

             rb1.LargeImageSource = (ImageSource)this.Resources["IconaStepAvanti"];
             rGroup.Items.Add(rb1);
             tab.Items.Add(rGroup);
            #endregion
          




        }

        /// <summary>
        /// Always targets the bill-of-materials page. IsChecked == true treats an indeterminate
        /// state as unchecked.
        /// </summary>
        private void chkBox_Checked(object sender, RoutedEventArgs e)
        {
            // Acts only while the wizard is the visible content; with another panel shown the
            // toggle does nothing.
            if (this.ViewWindow.Content == myWizardP22)
            {
                this.myWizardP22.CaricaCalcolatrice("PaginaComponenti", ((System.Windows.Controls.Primitives.ToggleButton)sender).IsChecked == true);
            }
        }

        /// <summary>
        /// Jumps the wizard to the page stored on the clicked button, but only while the wizard is
        /// displayed.
        /// </summary>
        private void RibbonWizard1_Click(object sender, RoutedEventArgs e)
        {
            if (this.ViewWindow.Content == myWizardP22)
            {
                myWizardP22.ForzaPagina(((RibbonButtonWizardPage)sender).NomePaginaWizardDaComandare);
            }
        }

        /// <summary>
        /// Recursive visual-tree walk. An empty page name paints every wizard button, and a
        /// non-empty one paints only buttons whose page name matches exactly.
        /// </summary>
        public static void AggiornaColoreRibbonButtonWizard(Visual myVisual, string nomePagina, Color colore)
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(myVisual); i++)
            {
                Visual childVisual = (Visual)VisualTreeHelper.GetChild(myVisual, i);

                // controllo ribbon button con wizard
                if (childVisual.GetType().ToString().StartsWith("BraveRix.RibbonButtonWizardPage"))
                {
                    if (nomePagina.Trim().Length > 0)
                    {
                        if (((RibbonButtonWizardPage)childVisual).NomePaginaWizardDaComandare == nomePagina)
                        {
                            ((Microsoft.Windows.Controls.Ribbon.RibbonButton)((RibbonButtonWizardPage)childVisual)).Background = new SolidColorBrush(colore);
                        }
                    }
                    else
                    {
                        ((Microsoft.Windows.Controls.Ribbon.RibbonButton)((RibbonButtonWizardPage)childVisual)).Background = new SolidColorBrush(colore);
                    }
                }


                AggiornaColoreRibbonButtonWizard(childVisual, nomePagina, colore);
            }

        }


        #region indietro e avanti
        private void Ribbon_Indietro_Click(object sender, RoutedEventArgs e)
        {
            if (this.ViewWindow.Content == myWizardP22)
            {
                this.myWizardP22.Indietro();
            }
        }


        private void Ribbon_Avanti_Click(object sender, RoutedEventArgs e)
        {
            if (this.ViewWindow.Content == myWizardP22)
            {
                this.myWizardP22.Avanti();
            }
        }
        #endregion
        #endregion


        /// <summary>
        /// Two passes: clear every wizard button to transparent, then paint the button of the new
        /// page pink, so exactly one stays highlighted.
        /// </summary>
        private void myWizardP22_CambiataWizardPage(object sender, EventArgs e)
        {
            AggiornaColoreRibbonButtonWizard(this, "", Colors.Transparent);
            // The event args must be CambiaStringaEventArgs, whose Valore is the page name used on
            // the buttons.
            string nomePagina = ((Bralarex.UserControls.Cs.CambiaStringaEventArgs)e).Valore;
            AggiornaColoreRibbonButtonWizard(this, nomePagina, Colors.Pink);
        }




        #region LOG SU AZURE
        /// <summary>
        /// Runs on a thread-pool thread. It reads or creates one row per user and machine,
        /// refreshes its fields, increments the run count and writes it back, swallowing every
        /// failure.
        /// </summary>
        private void LogSuAzure()
        {
            #region controlli oggetto azure
            Microsoft.WindowsAzure.Storage.CloudStorageAccount storageAccount = null;
            Microsoft.WindowsAzure.Storage.Table.CloudTableClient tableClient = null;
            try
            {
                string storageConnectionString = "DefaultEndpointsProtocol=https;AccountName=<account-name>;AccountKey=<account-key>";
                // A malformed connection string makes Parse throw, and the method then returns
                // without logging.
                storageAccount = Microsoft.WindowsAzure.Storage.CloudStorageAccount.Parse(storageConnectionString);
                tableClient = storageAccount.CreateCloudTableClient();
            }
            catch (Exception ex)
            {
                return;
            }
            #endregion

            if ((storageAccount != null) && (tableClient != null))
            {
                #region aggiungi o modifica tabella  BralarexSoftwareUser
                try
                {
                    #region controlla se il record esiste
                    string partitionKey = "";
                    string rowKey = "BRINELIO";
                    // The key starts empty, so it is always built from user and machine, for
                    // example "user@HOST".
                    if (partitionKey.Trim().Length == 0)
                    {
                        partitionKey = System.Environment.UserName + "@" + System.Environment.MachineName;
                    }

                    CloudTable table = tableClient.GetTableReference("BralarexSoftwareUser");
                    TableOperation retrieveOperation = TableOperation.Retrieve<Quotaci.Azure.BralarexSoftwareUser>(partitionKey, rowKey);

                    // When no row exists the retrieve yields a null Result, which selects the
                    // insert branch below.
                    TableResult retrievedResult = table.Execute(retrieveOperation);
                    Quotaci.Azure.BralarexSoftwareUser updateEntity = null;
                    TableOperation operation = null;

                    updateEntity = (Quotaci.Azure.BralarexSoftwareUser)retrievedResult.Result;
                    #endregion
                    if (updateEntity != null)
                    {
                        #region modifica record esistente
                        updateEntity.Timestamp = System.DateTime.Now;
                        updateEntity.Licenza = this.LicenzaStringa;
                        updateEntity.Lingua = this.LinguaNelConfigCodice;
                        updateEntity.UserName = System.Environment.UserName;
                        updateEntity.MachineName = System.Environment.MachineName;
                        updateEntity.Dominio = System.Environment.UserDomainName;
                        updateEntity.VersioneLocale = this.versionLocale;
                        try
                        {
                            updateEntity.IpInterno = GetInternalAddress();
                        }
                        catch
                        {
                        }

                        try
                        {
                            updateEntity.IpEsterno = GetPublicIP();
                        }
                        catch
                        {

                        }

                        try
                        {
                            // Adds one to the count read from the table; a first run starts at 1
                            // in the insert branch.
                            updateEntity.NumeroEsecuzioni = updateEntity.NumeroEsecuzioni + 1;
                        }
                        catch
                        {
                            updateEntity.NumeroEsecuzioni = 1;
                        }

                        if (this.EmailAddressUser.Trim().Length > 0)
                        {
                            updateEntity.EmailAddress = this.EmailAddressUser;
                        }

                        // Replace sends the ETag of the retrieved entity, so a row changed in
                        // between makes Execute fail, and the outer catch drops the update.
                        operation = TableOperation.Replace(updateEntity);
                        #endregion
                    }
                    else
                    {
                        #region crea nuovo record
                        updateEntity = new Quotaci.Azure.BralarexSoftwareUser(partitionKey, rowKey);
                        updateEntity.Timestamp = System.DateTime.Now;
                        updateEntity.Licenza = this.LicenzaStringa;
                        updateEntity.Lingua = this.LinguaNelConfigCodice;
                        updateEntity.UserName = System.Environment.UserName;
                        updateEntity.MachineName = System.Environment.MachineName;
                        updateEntity.Dominio = System.Environment.UserDomainName;
                        updateEntity.VersioneLocale = this.versionLocale;
                        // The operation is built before the remaining fields are set; it keeps a
                        // reference to the entity, so those later assignments are still sent by
                        // Execute.
                        operation = TableOperation.Insert(updateEntity);

                        try
                        {
                            updateEntity.IpInterno = GetInternalAddress();
                        }
                        catch
                        { }

                        try
                        {
                            updateEntity.IpEsterno = GetPublicIP();
                        }
                        catch
                        { }
                        // The first-access time is set only when the row is created.
                        updateEntity.PrimoAccesso = DateTime.Now;
                        if (this.EmailAddressUser.Trim().Length > 0)
                        {
                            updateEntity.EmailAddress = this.EmailAddressUser;
                        }
                        updateEntity.NumeroEsecuzioni = 1;
                        #endregion
                    }
                    #region salvataggio su Azure
                    if (operation != null)
                    {
                        // Every exception from the table calls ends up in the catch below, so
                        // logging never affects the window.
                        table.Execute(operation);
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                }
                #endregion
            }
        }
        #endregion

        #region Verifica ultima versione
        /// <summary>
        /// Reads this build's file version, looks up the published version in an Azure table, and
        /// offers a download when IsToUpdate says the local copy is behind.
        /// </summary>
        private void ControllaNuovaVersione()
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
            versionLocale = info.FileVersion;
            string versionAzure = "";
            #region controlli oggetto azure
            Microsoft.WindowsAzure.Storage.CloudStorageAccount storageAccount = null;
            Microsoft.WindowsAzure.Storage.Table.CloudTableClient tableClient = null;
            try
            {
                string storageConnectionString = "DefaultEndpointsProtocol=https;AccountName=<account-name>;AccountKey=<account-key>";
                storageAccount = Microsoft.WindowsAzure.Storage.CloudStorageAccount.Parse(storageConnectionString);
                tableClient = storageAccount.CreateCloudTableClient();
            }
            catch (Exception ex)
            {
                return;
            }
            #endregion
            if ((storageAccount != null) && (tableClient != null))
            {
                #region aggiungi o modifica tabella

                #region controlla se il record esiste
                try
                {
                    CloudTable table = tableClient.GetTableReference("BralarexSoftware");
                    // The published version sits in a single row with a fixed partition key and an
                    // empty row key.
                    TableOperation retrieveOperation = TableOperation.Retrieve<Quotaci.Azure.BralarexSoftware>("BRINELIO", "");

                    TableResult retrievedResult = table.Execute(retrieveOperation);



                    if (retrievedResult.Result != null)
                    {
                        versionAzure = ((Quotaci.Azure.BralarexSoftware)retrievedResult.Result).Versione;

                    }
                }
                catch
                {
                }
                #endregion
                #endregion
                #region controlla se c'è una versione più recente
                // When the lookup fails or finds nothing, versionAzure stays empty and no prompt
                // appears.
                if ((versionLocale.Trim().Length > 0) && (versionAzure.Trim().Length > 0))
                {
                    ValtaVio.Funzioni.VersioneBralarex versionetecnico = new ValtaVio.Funzioni.VersioneBralarex();

                    // The published version goes first and the local one second, the same order
                    // EsisteFileDBXml uses with its expected version.
                    if (versionetecnico.IsToUpdate(versionAzure, versionLocale) == true)
                    {
                        string titolo = Bralarex.Risorse.Vocabolario.newVersionAvailable;
                        string messaggio = Bralarex.Risorse.Vocabolario.newVersionAvailable + "." + Environment.NewLine + Bralarex.Risorse.Vocabolario.newVersionAvailable_downloadQuestion;
                        MessageBoxResult result = MessageBox.Show(messaggio, titolo, MessageBoxButton.YesNoCancel);
                        switch (result)
                        {
                            // Only Yes starts a download; No and Cancel both just continue
                            // loading.
                            case MessageBoxResult.Yes:
                                DownloadFile_NuovaVersione();

                                break;
                            case MessageBoxResult.No:
                                break;
                            case MessageBoxResult.Cancel:
                                break;
                        }
                    }

                }

                #endregion
                

            }




        }
        #region DOWNLOAD NUOVA VERSIONE
        System.Net.WebClient wbc;

        /// <summary>
        /// Downloads the installer into a folder on the Desktop, asynchronously. The completion
        /// handler wired in the constructor reports the result.
        /// </summary>
        private void DownloadFile_NuovaVersione()
        {

            string dirForApp = "https://downloads.example/download/";
            string filename = "SetupBrinelio.msi";


            string dirBralarex = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            dirBralarex = Path.Combine(dirBralarex, "Bralarex");
            if (!Directory.Exists(dirBralarex))
            {
                Directory.CreateDirectory(dirBralarex);
            }

            string dirUpdate = null;
            string dirFileSalvare = null;

            dirUpdate = dirForApp + filename;

            dirFileSalvare = Path.Combine(dirBralarex, filename);

            // A WebClient accepts only one operation at a time, so a second call while a download
            // is running throws.
            wbc.DownloadFileAsync(new Uri(dirUpdate), dirFileSalvare);


        }

        /// <summary>
        /// Success is judged only by the installer existing at the expected path; the event
        /// arguments are not read.
        /// </summary>
        void wbc_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {

            string dirBralarex = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            dirBralarex = Path.Combine(dirBralarex, "Bralarex");

            string app_newVersionPath = null;

            string filename = "SetupBrinelio.msi";
            app_newVersionPath = Path.Combine(dirBralarex, filename);

            if (File.Exists(app_newVersionPath))
            {
                string titolo = Bralarex.Risorse.Vocabolario.newVersionAvailable;
                string messaggio = Bralarex.Risorse.Vocabolario.DownloadCompleted + "." + Environment.NewLine;
                messaggio = messaggio + Bralarex.Risorse.Vocabolario.CloseApplication + "." + Environment.NewLine;

                messaggio = messaggio + Bralarex.Risorse.Vocabolario.FileInTheFolder + " " + app_newVersionPath + Environment.NewLine;
                messaggio += Bralarex.Risorse.Vocabolario.onYourDesktop;
                MessageBox.Show(messaggio, titolo);

            }
        }

        #endregion

        #region recupero ip
        private string GetInternalAddress()
        {
            System.Net.IPHostEntry host;
          string localIP = "?";
          host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
          foreach (System.Net.IPAddress ip in host.AddressList)
          {
            if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
            {
              localIP = ip.ToString();
            }
          }
          return localIP;
        }
        /// <summary>
        /// Fetches a small HTML page from a public IP-echo service and returns the text between
        /// "Address: " and "&lt;/body&gt;".
        /// </summary>
        public string GetPublicIP()
        {
          string direction = "";
          WebRequest request = WebRequest.Create("http://checkip.dyndns.org/");
          using (WebResponse response = request.GetResponse())
          using (StreamReader stream = new StreamReader(response.GetResponseStream()))
          {
            direction = stream.ReadToEnd();
          }

          //Search for the ip in the html
          int first = direction.IndexOf("Address: ") + 9;
          int last = direction.LastIndexOf("</body>");
          direction = direction.Substring(first, last - first);

          return direction;
        }
        #endregion

        #endregion

        #endregion
    }
}
