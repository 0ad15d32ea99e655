/*
 * A WPF panel where the user edits name, surname, email address and language, stored as an XML
 * file under Documents\Bralarex\Ambiente. When it loads, it translates its labels and fills the
 * language list once. It then makes sure the folders exist, writes a starting config file if there
 * is none, and reads that file back into the fields. Saving deletes the file and rewrites it
 * entirely from the current field values. Language is stored as a culture code such as "en-US" but
 * shown as an English name. The code and name read from the file are kept so that an unchanged
 * selection writes back the same code.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;



namespace BraveRix
{
    public partial class PanelAccount01 : System.Windows.Controls.UserControl  
    {
        /// <summary>
        /// Documents folder path, filled in by UtenteConfig each time the control loads.
        /// </summary>
        String dirUtente = "";
        /// <summary>
        /// Culture code exactly as read from the file's Language element, e.g. "pt-BR"; it stays
        /// empty until LeggiFileConfigXml has found that element.
        /// </summary>
        String LinguaNelConfigCodice = "";
        /// <summary>
        /// List name that LinguaNelConfigCodice was mapped to. Any unknown code is mapped to
        /// "Italian", so "pt-BR" gives "Italian" here.
        /// </summary>
        String LinguaNelConfigDescri = "";
 
       /// <summary>
       /// Full path of config_TALBETRO.xml, set by UtenteConfig and used by the Save button; it
       /// stays empty until the control has loaded.
       /// </summary>
       string file_config_utente_xml = "";

        public PanelAccount01()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list has to be filled before UtenteConfig runs, because reading the file selects a
        /// list item by its name string. Loaded can fire again when the control is re-added to the
        /// visual tree, so the Count check stops the names being added twice.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Traduci();
           try
            {
                if (SiteFilterComboBoxLingue1.Items.Count == 0)
                {

                    SiteFilterComboBoxLingue1.Items.Add("Italian");
                    SiteFilterComboBoxLingue1.Items.Add("English");
                    SiteFilterComboBoxLingue1.Items.Add("French");
                    SiteFilterComboBoxLingue1.Items.Add("German");
                    SiteFilterComboBoxLingue1.Items.Add("Romanian");
                    SiteFilterComboBoxLingue1.Items.Add("Spanish");
                    SiteFilterComboBoxLingue1.Items.Add("Swedish");
                }
            }
            catch { 
            
            }

            UtenteConfig();
        }

        /// <summary>
        /// Sets label text and watermarks from the shared resource strings; the email box gets only
        /// its label here, not a watermark.
        /// </summary>
        public void Traduci()
        {
            lblNome.Content = Bralarex.Risorse.Vocabolario.Name;
            txtNome.Watermark = Bralarex.Risorse.Vocabolario.Name;
            lblCognoNome.Content = Bralarex.Risorse.Vocabolario.Surname;
            txtCognoNome.Watermark = Bralarex.Risorse.Vocabolario.Surname;
            lblEmailAddress.Content = Bralarex.Risorse.Vocabolario.EmailAddress;
        }

       
        /// <summary>
        /// Makes sure Bralarex\Temp, Bralarex\Ambiente and Bralarex\Docs exist under Documents, writes
        /// a first config file if none exists, then loads it into the fields.
        /// </summary>
        private void UtenteConfig()
        {

            dirUtente = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string BralarexPath = Path.Combine(dirUtente, "Bralarex");
            if (!Directory.Exists(BralarexPath))
            {
                Directory.CreateDirectory(BralarexPath);
            }
            string dirScrittura = "";
            dirScrittura = Path.Combine(BralarexPath, "Temp"); if (!Directory.Exists(dirScrittura)) { Directory.CreateDirectory(dirScrittura); }
           dirScrittura = Path.Combine(BralarexPath, "Ambiente"); if (!Directory.Exists(dirScrittura)) { Directory.CreateDirectory(dirScrittura); }
            // dirScrittura still points at Ambiente here, so the config file path depends on this
            // order of reassignments.
            string fileconfig = Path.Combine(dirScrittura,"config_TALBETRO.xml"); file_config_utente_xml = fileconfig;
            // Creation errors are swallowed; LeggiFileConfigXml then shows the load error in a
            // message box and returns early because the document has no root.
            try
            {
                if (!File.Exists(fileconfig))
                {
                    CreaFileConfigXml(fileconfig);
                }
            }
            catch { 
            
            }
            LeggiFileConfigXml(fileconfig);
            // dirScrittura is still Ambiente at this point; it is reused for Docs on the next
            // line.
            if (!Directory.Exists(dirScrittura)) { Directory.CreateDirectory(dirScrittura); }
            dirScrittura = Path.Combine(BralarexPath, "Docs"); if (!Directory.Exists(dirScrittura)) { Directory.CreateDirectory(dirScrittura); }
            

        }



        /// <summary>
        /// Writes a whole new file from the current field contents, replacing any file at that
        /// path. Passing null as the encoding makes the writer use UTF-8. The result is a
        /// Configuration root holding Language, Name, SurName and EmailAddress elements, each with
        /// a single value attribute. On first run this is called before the file has been read, so
        /// it writes whatever the boxes and list hold at that moment.
        /// </summary>
        public virtual  void CreaFileConfigXml(string nomefile)
        {
            string Stringa = "";
            System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(nomefile, null);
            writer.Formatting = System.Xml.Formatting.Indented;

            // Write the XML declaration.
            // Dump config data
            writer.WriteStartDocument(false);
            // Stores only the date part, formatted in the current culture, as an XML comment;
            // nothing reads it back.
            writer.WriteComment(System.DateTime.Now.Date.ToString());
            writer.WriteStartElement("Configuration");
            writer.WriteStartElement("Language");
            writer.WriteStartAttribute("value");
            // The culture code of the selected list item is stored, e.g. "en-US", or the UI thread's
            // culture when nothing is selected; LeggiFileConfigXml maps it back to a list name.
            Stringa = CodiceLinguaSelezionata();
            writer.WriteString(Stringa);
            writer.WriteEndAttribute();
            writer.WriteEndElement();
            writer.WriteStartElement("Name");
            writer.WriteStartAttribute("value");
            Stringa = this.txtNome.Text.ToString();
            writer.WriteString(Stringa);
            writer.WriteEndAttribute();
            writer.WriteEndElement();
            writer.WriteStartElement("SurName");
            writer.WriteStartAttribute("value");
            Stringa = this.txtCognoNome.Text.ToString();
            writer.WriteString(Stringa);
            writer.WriteEndAttribute();
            writer.WriteEndElement();
            writer.WriteStartElement("EmailAddress");
            writer.WriteStartAttribute("value");
            Stringa = this.txtEmailAddress.Text.ToString();
            writer.WriteString(Stringa);
            writer.WriteEndAttribute();
            writer.WriteEndElement();



            //end config
            writer.WriteEndElement();
            // Flush and close.
            writer.Flush();
            // Closing releases the file, so LeggiFileConfigXml and a later delete in
            // AggiornaFileConfigXml can open it.
            writer.Close();



        }

        /// <summary>
        /// Fills the fields from the file's top-level elements by name, and ignores any other
        /// elements. If the load fails, the error is shown and DocumentElement is null, so the
        /// method returns without changing anything. An element with no value attribute throws when
        /// its attribute is read; that is caught and the default below is used.
        /// </summary>
        public virtual  void LeggiFileConfigXml(string nomefile)
        {


            System.Xml.XmlDocument XmlD = new System.Xml.XmlDocument();
            XmlD.XmlResolver = null;
            string valore = "";
            System.Xml.XmlElement root;
            try
            {
                XmlD.Load(nomefile);
            }
            catch (Exception ed) { MessageBox.Show(ed.Message); }

            root = XmlD.DocumentElement;
            if (root == null) { return; }
            foreach (XmlNode nodo in root.ChildNodes)
            {

                if (nodo.Name == "Language")
                {
                    try
                    {
                        valore = nodo.Attributes["value"].Value.ToString();
                    }
                    catch
                    {
                        // A Language element with no value falls back to "it-IT", which the switch
                        // below maps to "Italian".
                        valore = "it-IT";
                    }
                    string Language = "";
                    // Example: "ro-RO" gives "Romanian"; "en-GB" is not listed and gives
                    // "Italian".
                    switch (valore)
                    {
                        case "es-ES":
                            Language = "Spanish";
                            break;
                        case "fr-FR":
                            Language = "French";
                            break;
                        case "de-DE":
                            Language = "German";
                            break;
                        case "sv-SE":
                            Language = "Swedish";
                            break;
                        case "en-US":
                            Language = "English";
                            break;
                        case "ro-RO":
                            Language = "Romanian";
                            break;
                        default:
                            Language = "Italian";
                            break;
                    }

                    LinguaNelConfigDescri = Language;
                    LinguaNelConfigCodice = valore;

                    // Selection works by string equality against the names added in
                    // UserControl_Loaded, so these names must match that list exactly.
                    SiteFilterComboBoxLingue1.SelectedItem = Language;
                }

                if (nodo.Name == "Name")
                {
                    try
                    {
                        valore = nodo.Attributes["value"].Value.ToString();
                    }
                    catch
                    {
                        valore = "";
                    }
                    txtNome.Text = valore;
                }


                if (nodo.Name == "SurName")
                {
                    try
                    {
                        valore = nodo.Attributes["value"].Value.ToString();
                    }
                    catch
                    {
                        valore = "";
                    }
                    txtCognoNome.Text = valore;
                }

                if (nodo.Name == "EmailAddress")
                {
                    try
                    {
                        valore = nodo.Attributes["value"].Value.ToString();
                    }
                     catch
                    {
                        valore = "";
                    }
                   txtEmailAddress.Text = valore;
                }                
            }



        }




        /// <summary>
        /// Acts only once the control is loaded, so file_config_utente_xml has already been set by
        /// UtenteConfig. The file is deleted and then rewritten from the finally block, so
        /// rewriting is attempted even when the delete throws. Exceptions from CreaFileConfigXml
        /// are not caught here.
        /// </summary>
        public virtual  void AggiornaFileConfigXml(string fileXml)
        {
            if (this != null && this.IsLoaded)
            {
                
                    try
                    {
                        if (File.Exists(fileXml)) { File.Delete(fileXml); }
                    }
                    catch { }
                    finally
                    {
                        CreaFileConfigXml(fileXml);
                    }
               

            }
        }

        /// <summary>
        /// Turns the selected list name into a culture code. With nothing selected it returns the
        /// UI thread's culture name, e.g. "en-GB". If the selection is still the name loaded from
        /// the file, the stored code is returned unchanged, so "pt-BR" shown as "Italian" stays
        /// "pt-BR". Otherwise "German" gives "de-DE", and any unlisted name gives "it-IT".
        /// </summary>
        private string CodiceLinguaSelezionata()
        {
            string scelta = SiteFilterComboBoxLingue1.SelectedItem as string;
            if (scelta == null) { return System.Threading.Thread.CurrentThread.CurrentUICulture.ToString(); }
            if (scelta == LinguaNelConfigDescri && LinguaNelConfigCodice != "") { return LinguaNelConfigCodice; }
            switch (scelta)
            {
                case "Spanish": return "es-ES";
                case "French": return "fr-FR";
                case "German": return "de-DE";
                case "Swedish": return "sv-SE";
                case "English": return "en-US";
                case "Romanian": return "ro-RO";
                default: return "it-IT";
            }
        }

        /// <summary>
        /// Saves the current field values to the file located during load.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            AggiornaFileConfigXml(this.file_config_utente_xml);
           
        }
    }
}
