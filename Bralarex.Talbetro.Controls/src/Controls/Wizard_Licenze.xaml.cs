/*
 * A WPF wizard control that shows, saves and requests a license key for one application.
 * CaricaDatiLicenza must run first: it picks the application's entry from a new license server
 * object, builds the shared license file path, creates that file with a fresh key if it is
 * missing, and loads the matching Application node into the license panel. It also reads the
 * user's e-mail address from a per-user config file. The fields set there (server, myapp,
 * fileLicenze and the user file path) are used later by the save and Finish handlers, the
 * page-change license check, and the request and close buttons. Saving raises eseguitoSalvatggio,
 * and closing raises chiudiSenzaSalvare.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Cs = Bralarex.UserControls.Cs;
using Xceed.Wpf.Toolkit.Core;
using System.Xml;
using System.IO;

namespace Bralarex.Talbetro.Controls
{
    /// <summary>
    /// Interaction logic for Wizard_Licenze.xaml
    /// </summary>
    public partial class Wizard_Licenze : UserControl
    {

        /// <summary>
        /// Raised with value true after the license text has been passed to AggiornaFileConfigXml,
        /// from either the save button or the wizard's Finish.
        /// </summary>
        public event Cs.CambiaBoleano eseguitoSalvatggio;
        /// <summary>
        /// Raised with value true by the close button, and by the request button when the first
        /// e-mail send returns an empty string.
        /// </summary>
        public event Cs.CambiaBoleano chiudiSenzaSalvare;
        // percorsi dell applicazione
        ValtaVio.Funzioni.applicazioneBralarex myapp = null;
        /// <summary>
        /// Path of the lic_ file. It stays empty until CaricaDatiLicenza or GetNomeFile sets it,
        /// and it is the file that the save and Finish handlers rewrite.
        /// </summary>
        string fileLicenze = "";
        /// <summary>
        /// Set by UtenteConfig to the user's Personal folder.
        /// </summary>
        string dirUtente = "";
        /// <summary>
        /// Set only inside UtenteConfig, which runs only when the e-mail box is empty at load.
        /// Until then it is empty, yet btnChiudi_Click and btnSenEmail_Click may still pass it to
        /// AggiornaFileConfigUtenteXmlNodo.
        /// </summary>
        string file_config_utente_xml = "";
        /// <summary>
        /// The address read from the per-user file. An empty value is how the close and send
        /// handlers decide that the address still has to be stored.
        /// </summary>
        string EmailAddressUser = "";
       
         /// <summary>
         /// Company file beside the license file. It is read only when it already exists and is
         /// never created here.
         /// </summary>
         string fileCompany = "";

       public string Applicazione { get; set; }

       /// <summary>
       /// Null until CaricaDatiLicenza runs. Wizard_PageChanged tests it for null before checking a
       /// key.
       /// </summary>
       ValtaVio.Funzioni.BralarexLicenseServer server { get; set; }
     
       
        /// <summary>
        /// The save button starts disabled. The handler subscribed here enables it only while the
        /// license panel reports a valid key.
        /// </summary>
        public Wizard_Licenze()
        {
            InitializeComponent();
            Traduci();

            this.PanelLicenzaApplicazione.LicenzaValida += new Cs.CambiaBoleano(PanelLicenzaApplicazione_LicenzaValida);

            btnVaiASalvareLaLicenza.IsEnabled = false;
        }

        void PanelLicenzaApplicazione_LicenzaValida(object sender, EventArgs e)
        {
            // Assumes the panel always sends CambiaBoleanoEventArgs. Its Valore turns the save
            // button on or off.
            btnVaiASalvareLaLicenza.IsEnabled = ((Cs.CambiaBoleanoEventArgs)e).Valore;
        }
        /// <summary>
        /// CaricaDati della Licenza, recuperati dalla Classe BralarexLicenseServer
        /// </summary>
        public void CaricaDatiLicenza(string app)
        {
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // tutti gli utenti
            string commonAppDta = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            if (this != null)
            {
                // A new server object is built on every call, so reloading replaces the one the
                // page-change check uses.
                server = new ValtaVio.Funzioni.BralarexLicenseServer();

                // Among the entries whose Nome equals app exactly, this takes the one with the
                // highest Versione under that type's default ordering. An unknown name gives null,
                // and then nothing below runs and no message appears.
                myapp = server.applicazioni.Where(a => a.Nome == app).OrderByDescending(a => a.Versione).FirstOrDefault();
                if (myapp != null)
                {
                    // Each level of the shared data folder is created when missing, so the license
                    // file can be written into it.
                    string rootfolder = commonAppDta;
                    string folder = System.IO.Path.Combine(rootfolder, "Bralarex");
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    folder = System.IO.Path.Combine(folder, "Brinelio");
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    folder = System.IO.Path.Combine(folder, "data");
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    
                    // For example, app "Talbetro" gives
                    // CommonApplicationData\Bralarex\Brinelio\data\lic_Talbetro.xml. GetNomeFile must
                    // build the same path.
                    fileLicenze = System.IO.Path.Combine(folder, "lic_" + app + ".xml");

                    // Built from the same folder and app name as the license file, with a company_
                    // prefix instead of lic_.
                    fileCompany = System.IO.Path.Combine(folder, "company_" + app + ".xml");
                    // A failure while creating the file is only shown in a message box. The
                    // finally block still loads the file if it now exists, or reports that it is
                    // missing.
                    try
                    {
                        if (!System.IO.File.Exists(fileLicenze))
                        {
                            // CreaFileConfigXml needs server and myapp, which are both set just
                            // above.
                            CreaFileConfigXml(fileLicenze);
                        }
                    }
                    catch (Exception ex) { MessageBox.Show(ex.ToString()); }
                    finally
                    {
                        if (System.IO.File.Exists(fileLicenze))
                        {
                            // Fills the license panel when the file holds a node for myapp's name.
                            LeggiFileConfigXml(fileLicenze, app);
                        }
                        else
                        {
                            MessageBox.Show("error : license file not found");
                        }
                    }
// leggi dati azienda dal file xml se presente            
                    try
                    {
                        if (System.IO.File.Exists(fileCompany))
                        {
                            // Exceptions from reading the company file only produce a message and
                            // do not stop the e-mail lookup below.
                            LeggiDatiAziendaDBXml(fileCompany);
                        }
                    }
                    catch (Exception ex) { MessageBox.Show(ex.ToString()); }

                    // get info mail user
                    if (this.pannelDatiIscrizione.txtEmailAddress.Text.ToString().Trim().Length == 0)
                    {
                        // Runs only when the e-mail box is still empty. If no address is stored,
                        // EmailAddressUser stays empty and the box is cleared to empty.
                        UtenteConfig();
                        this.pannelDatiIscrizione.txtEmailAddress.Text = EmailAddressUser;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the same license path as CaricaDatiLicenza without contacting the server,
        /// creating the folders if needed. It also overwrites the fileLicenze field, so a later
        /// save writes to the returned file.
        /// </summary>
        public string GetNomeFile(string app)
        {
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // tutti gli utenti
            string commonAppDta = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            

               string rootfolder = commonAppDta;
                string folder = System.IO.Path.Combine(rootfolder, "Bralarex");
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                folder = System.IO.Path.Combine(folder, "Brinelio");
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                folder = System.IO.Path.Combine(folder, "data");
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                fileLicenze = System.IO.Path.Combine(folder, "lic_" + app + ".xml");
             
           

            return fileLicenze;
        }

        /// <summary>
        /// Metodo che scrive il file di licenza con quello caricato a database
        /// </summary>
        /// <param name="nomefile"></param>
        public virtual void CreaFileConfigXml(string nomefile)
        {
                // Asks the server for a new key with the same fixed arguments that
                // LeggiFileConfigXml uses when a node holds no key. This needs server and myapp to
                // be non-null.
                string lic = server.DammiUnaLicenza(myapp.Nome, ValtaVio.Funzioni.tipoLIcenzaApp.Cliente, 0, 0, 30, myapp.Versione, "", "");
                // Creates the file or overwrites an existing one. A null encoding makes the writer
                // use UTF-8.
                XmlTextWriter myXmlTextWriter = new XmlTextWriter(nomefile, null);
                myXmlTextWriter.Formatting = Formatting.Indented;
                // Writes the XML declaration with standalone="no".
                myXmlTextWriter.WriteStartDocument(false);

                // A date comment at the top of the file. No reader in this class looks at it.
                myXmlTextWriter.WriteComment(DateTime.Now.Date.ToString());

                // Scrive l'elemento radice.
                myXmlTextWriter.WriteStartElement("Licenses");

                // The result is a Licenses root holding one Application element with name and
                // version attributes and the key as its text. LeggiFileConfigXml and
                // AggiornaFileConfigXml search for exactly this shape.
                myXmlTextWriter.WriteStartElement("Application");
                myXmlTextWriter.WriteStartAttribute("name");
                myXmlTextWriter.WriteString(myapp.Nome.ToString());
                myXmlTextWriter.WriteEndAttribute();

                myXmlTextWriter.WriteStartAttribute("version");
                myXmlTextWriter.WriteString(myapp.Versione);
                myXmlTextWriter.WriteEndAttribute();

                myXmlTextWriter.WriteString (lic);
               
                myXmlTextWriter.WriteEndElement();
                

                // Chiude l'elemento radice.
                myXmlTextWriter.WriteEndElement();
                // Scrive il contenuto dell'oggetto XmlTextWriter in un file e chiude il file.
                myXmlTextWriter.Flush();
                // Closing releases the file, so LeggiFileConfigXml can load it straight afterwards
                // in CaricaDatiLicenza.
                myXmlTextWriter.Close(); 
        }

        /// <summary>
        /// Writes one empty Option element with nome and value attributes at the writer's current
        /// position. It returns the same writer so calls can be chained.
        /// </summary>
        public virtual XmlTextWriter ScriviNodo(string nome, string valore, XmlTextWriter myXmlTextWriter )
        {

            // scrive nodo
            
            // Scrive la serie di elementi al livello secondario.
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
        /// Metodo per operare il controllo su file di licenza
        /// il Metodo nell'App deve valorizzare il nodo App o nuovo che sia, 
        /// </summary>
        /// <param name="nomefile"></param>
        public virtual void LeggiFileConfigXml(string nomefile, string nomeApp)
        {
            // The loop keeps the text of Application nodes whose name equals myapp.Nome and stops
            // at the first one whose version also matches. For example, a file with only name X,
            // version 1.0 and key K, loaded while myapp is X 2.0, ends with nodoTrovato true,
            // trovaVersione false and licenza K.
            bool nodoTrovato = false;
            bool trovaVersione = false;
            string licenza = "";
            XmlDocument myXmlDocument = new XmlDocument();
            // With no resolver, DTDs or external entities referenced by the file are not fetched.
            myXmlDocument.XmlResolver = null;
            // carica documento
            try
            {
                myXmlDocument.Load(nomefile);
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }

            XmlElement myXmlElement = myXmlDocument.DocumentElement;
            // scandisce tutti i nodi
            foreach (System.Xml.XmlNode node in myXmlElement.ChildNodes)
            {
                if (node.Name == "Application")
                {
                    try
                    {

                        // A node without a name or version attribute throws here, and the empty
                        // catch skips it. If the name matched before version failed, the key read
                        // from that node is still kept.
                        if (node.Attributes["name"].Value.ToString() == myapp.Nome )
                        {
                            nodoTrovato = true;
                            if (node.InnerText != null)
                            {
                                if (node.InnerText.Trim().Length > 0)
                                {
                                    // The key is stored untrimmed. A blank node does not replace a
                                    // key taken from an earlier node with the same name.
                                    licenza = node.InnerText;
                                }
                            }
                            // aggiorna versione?
                            if (node.Attributes["version"].Value.ToString().Trim() == myapp.Versione.Trim())
                            {
                                trovaVersione = true;
                                // Stopping here keeps the key of the exact-version node, so later
                                // nodes cannot replace it.
                                break;
                                
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }



            // se c'è il nodo

            if (nodoTrovato)
            {
                if (licenza.Trim().Length == 0)
                {

                    // Only when no node with this name held any text is a new key requested from
                    // the server.
                    licenza = server.DammiUnaLicenza(myapp.Nome, ValtaVio.Funzioni.tipoLIcenzaApp.Cliente, 0, 0, 30, myapp.Versione, "", "");
                }

                // trova la versione?
                if (!trovaVersione)
                {
                    // In the 1.0/2.0 example, this adds a node for X 2.0 that carries key K
                    // forward. The variable named version holds the name attribute and the one
                    // named name holds version, but the values written are correct.
                    System.Xml.XmlNode NewNode = myXmlDocument.CreateElement("Application");
                    NewNode.InnerText = licenza;
                    System.Xml.XmlAttribute version = myXmlDocument.CreateAttribute ("name");
                    version.Value = myapp.Nome;
                    System.Xml.XmlAttribute name = myXmlDocument.CreateAttribute("version");
                    name.Value = myapp.Versione;

                    NewNode.Attributes.Append(version);
                    NewNode.Attributes.Append(name);                    
                    // aggiunge nodo
                    myXmlElement.AppendChild(NewNode);

                    myXmlDocument.Save(nomefile);

                    // After the save, the second pass finds the node just added and takes the else
                    // branch, so the recursion goes one level deep.
                    LeggiFileConfigXml(nomefile, nomeApp); 
                }
                else
                {
                    // The panel is filled only after an exact name and version match. When the
                    // file has no node with myapp's name, this whole block is skipped and the
                    // panel keeps its previous text.
                    this.PanelLicenzaApplicazione.txtSosftware.Text = myapp.Nome;
                    this.PanelLicenzaApplicazione.txtVersione.Text = myapp.Versione;
                    this.PanelLicenzaApplicazione.txtLicenza.Text = licenza;
                }

            }
        }
        /// <summary>
        /// Metodo ausiliario per aggiornare la licenza nel file di configurazione @File lic_...
        /// </summary>
        /// <param name="nomefile"></param>
        /// <param name="licenza"></param>
        public virtual void AggiornaFileConfigXml(string nomefile, string licenza)
        {
            if (this != null)
            {
                // Before the control is loaded, nothing is written and no message appears.
                if (this.IsLoaded)
                {
                    XmlDocument myXmlDocument = new XmlDocument();
                    myXmlDocument.XmlResolver = null;
                    // carica documento
                    try
                    {
                        myXmlDocument.Load(nomefile);
                    }
                    catch (Exception er)
                    {
                        MessageBox.Show(er.Message);
                    }

                    XmlElement myXmlElement = myXmlDocument.DocumentElement;
                    // scandisce tutti i nodi
                    foreach (System.Xml.XmlNode node in myXmlElement.ChildNodes)
                    {
                        if (node.Name == "Application")
                        {
                            try
                            {

                                // Only a node that matches both name and version is replaced. If
                                // none matches, the file is left unchanged.
                                if (node.Attributes["name"].Value.ToString() == myapp.Nome && node.Attributes["version"].Value.ToString().Trim() == myapp.Versione.Trim())
                                {

                                    // A fresh node is built instead of editing the old one, so it
                                    // carries only the name and version attributes plus the new
                                    // key.
                                    System.Xml.XmlNode NewNode = myXmlDocument.CreateElement("Application");
                                    NewNode.InnerText = licenza;
                                    System.Xml.XmlAttribute version = myXmlDocument.CreateAttribute("name");
                                    version.Value = myapp.Nome;
                                    System.Xml.XmlAttribute name = myXmlDocument.CreateAttribute("version");
                                    name.Value = myapp.Versione;

                                    NewNode.Attributes.Append(version);
                                    NewNode.Attributes.Append(name);
                                         // sostituisce nodo
                                   myXmlElement.ReplaceChild(NewNode, node);
                                   myXmlDocument.Save(nomefile);

                                 // Leaving after the first replacement means at most one node
                                 // changes per call, and the loop does not continue over a list it
                                 // has just modified.
                                 break;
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

        private void LeggiDatiAziendaDBXml(string nomefile)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            myXmlDocument.XmlResolver = null;
            // carica documento
            try
            {
                myXmlDocument.Load(nomefile);
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }

            XmlElement myXmlElement = myXmlDocument.DocumentElement;
            // scandisce tutti i nodi
            foreach (System.Xml.XmlNode node in myXmlElement.ChildNodes)
            {
                if (node.Name == "Company")
                {
                    try
                    {

                    }
                    catch 
                    {
                        
                    }


                }
            }
        }

         // metodi ausiliari usati per l'invo della licenza , 
        // carica la config registrata in USER con l'indirizzo email
        private void UtenteConfig()
        {
         

           // The user's file is Personal\Bralarex\Ambiente\config_TALBETRO.xml. If it is missing,
           // EmailAddressUser stays empty, and any exception while reading is swallowed.
           dirUtente  = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
             // crea folder "Bralarex
           string imgFolder = System.IO.Path.Combine(dirUtente, "Bralarex");
           if (!Directory.Exists(imgFolder))
           {
               Directory.CreateDirectory(imgFolder);
           }
           // crea folder temporanei
           string TempFolder = "";
           TempFolder = System.IO.Path.Combine(imgFolder, "Temp");
           if (!Directory.Exists(TempFolder))
           {
               Directory.CreateDirectory(TempFolder);
           }
           // crea folder  
           TempFolder = System.IO.Path.Combine(imgFolder, "Ambiente");
           if (!Directory.Exists(TempFolder))
           {
               Directory.CreateDirectory(TempFolder);
           }

           // The file name is fixed and does not depend on the application passed to
           // CaricaDatiLicenza.
           file_config_utente_xml = System.IO.Path.Combine(TempFolder, "config_TALBETRO.xml");
          
           try 
           {
               if (System.IO.File.Exists(file_config_utente_xml))
               {
                   // Fills EmailAddressUser when the file has an EmailAddress node.
                   LeggiFileConfigXmlUtente(file_config_utente_xml);
               }
           }
           catch
           {

           }
        }
        /// <summary>
        /// Legge l'indirizzo email dal file di configurazione utente
        /// </summary>
        /// <param name="nomefile"></param>
        public virtual void LeggiFileConfigXmlUtente(string nomefile)
        {
// crea e legge file xml                  

           XmlDocument myXmlDocument = new XmlDocument();
           myXmlDocument.XmlResolver = null;
           string valore = "";
             // carica documento
            try 
            {
                myXmlDocument.Load(nomefile);
            }
            catch (Exception er)
            {
                // A load failure is reported here. With nothing loaded, the following statements
                // throw, and when called from UtenteConfig that exception is swallowed there.
                MessageBox.Show(er.Message);
            }

            XmlElement myXmlElement = myXmlDocument.DocumentElement;
            // scandisce tutti i nodi
            foreach (System.Xml.XmlNode node in myXmlElement.ChildNodes)
            {
                if (node.Name == "EmailAddress")             
                {
                    try
                    {
                        // A node without a value attribute throws here and falls back to an empty
                        // string.
                        valore = node.Attributes["value"].Value.ToString();
                    }
                    catch
                    {
                        valore = "";
                    }
                    // Each EmailAddress child overwrites the field, so the last one wins, and a
                    // node without value clears an address read earlier.
                    EmailAddressUser = valore;
                }
              
            }
        }
        /// <summary>
        /// config app Utente
        /// </summary>
        /// <param name="fileXml"></param>
        public void AggiornaFileConfigUtenteXmlNodo(string fileXml)
        {
            try
            {                
                // Create a new XmlDocument object.
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                // Load an XML file into the XmlDocument object.
                doc.Load(fileXml);

                // Selects the EmailAddress nodes.
                XmlNodeList myNodeLIst;
                // Matches EmailAddress elements under any Configuration element in the document.
                // No node is created when none exist, and the file is then saved unchanged.
                myNodeLIst = doc.SelectNodes("//Configuration/EmailAddress");

                if (myNodeLIst.Count > 0)
                {
                    // modifica nodi
                    foreach (XmlNode node in myNodeLIst)
                    {
                        // Every matching node gets the current box text. EmailAddressUser is not
                        // updated here, so it stays empty and the next close or send writes the
                        // file again.
                        node.Attributes["value"].Value = this.pannelDatiIscrizione.txtEmailAddress.Text;
                    }
                }

                // salva file
                doc.Save(fileXml);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                // Malformed XML is reported through this first catch. Any other failure, such as a
                // missing value attribute, goes to the general catch before the save is reached.
                MessageBox.Show(xmlEx.Message.ToString());
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }
        

        private void Wizard_Finish(object sender, RoutedEventArgs e)
        {
            // Writes the panel's key back into the matching node. The event below is raised even
            // when that call wrote nothing.
            AggiornaFileConfigXml(fileLicenze, this.PanelLicenzaApplicazione.txtLicenza.Text);
            if (eseguitoSalvatggio != null)
            {
                eseguitoSalvatggio(this, new Cs.CambiaBoleanoEventArgs(true));

            }
        }

        /// <summary>
        /// cambio pagina del wizard,compreso la presa in carico della licenza per il controllo
        /// </summary>
        private void Wizard_PageChanged(object sender, RoutedEventArgs e)
        {
            // The key is checked only when the page named PaginaControllo becomes current and the
            // control, the wizard and server all exist.
            if (this != null && this.IsLoaded && myWizard != null && myWizard.IsLoaded && server != null && myWizard.CurrentPage.Name == "PaginaControllo")
            {
                bool result = false;
               

                try
                {

                    // Software, key and version come from the panel, so a key the user has edited
                    // is what gets checked. Any exception leaves result false.
                    result = server.ControlloLicenza(this.PanelLicenzaApplicazione.txtSosftware.Text, this.PanelLicenzaApplicazione.txtLicenza.Text, this.PanelLicenzaApplicazione.txtVersione.Text, 0);


                }
                catch
                {
                    

                }

                if (result)
                {
                    // licenza valida
                }
                else
                {
                    // licenza non valida
                }

                
            }
        }

        private void Wizard_Next(object sender, CancelRoutedEventArgs e)
        {
        }

        private void Wizard_Previous(object sender, CancelRoutedEventArgs e)
        {
           
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
           
            if  (this != null)
            {
              
                // Reapplies the localized texts at load, on top of the call made in the
                // constructor.
                Traduci();
            }
        }

        private void btnVaiASalvareLaLicenza_Click(object sender, RoutedEventArgs e)
        {
            // Does the same work as Wizard_Finish. It can only be clicked while the panel reports
            // a valid key.
            AggiornaFileConfigXml(fileLicenze, this.PanelLicenzaApplicazione.txtLicenza.Text);
            if (eseguitoSalvatggio != null)
            {
                eseguitoSalvatggio(this, new Cs.CambiaBoleanoEventArgs(true));

            }
        }

        private void btnChiudi_Click(object sender, RoutedEventArgs e)
        {
            // The address is stored only when none was read at load and the box holds a valid
            // address. The close event is raised either way.
            if (EmailAddressUser.Trim().Length == 0 && this.pannelDatiIscrizione.txtEmailAddress.IsValidEmail())
            {
                // aggiorna il file user
                AggiornaFileConfigUtenteXmlNodo(file_config_utente_xml);

            }

            if (chiudiSenzaSalvare != null)
            {
                chiudiSenzaSalvare(this, new Cs.CambiaBoleanoEventArgs(true));

            }
        }

       

        private void btnVaiARicheiedereUnaLicenza_Click(object sender, RoutedEventArgs e)
        {
            // Jumps to the PaginaDati page and copies the panel's current key into that page's
            // box, which the request e-mail sends as codice.
            myWizard.ForzaPagina("PaginaDati");
            this.txtLicenza.Text = this.PanelLicenzaApplicazione.txtLicenza.Text;
        }

        public void Traduci()
        {
            // The label is built by joining three resource strings with single spaces.
            this.lblVaiASalvareLaLIcenza.Content = Bralarex.Risorse.Vocabolario.MessageInsertCode;
            this.lblVaiASalvareLaLIcenza.Content += " " + Bralarex.Risorse.Vocabolario._and;
            this.lblVaiASalvareLaLIcenza.Content += " " + Bralarex.Risorse.Vocabolario.Save;

            this.btnVaiASalvareLaLicenza.Content = Bralarex.Risorse.Vocabolario.Save;

            this.lblVaiARicheiedereUnaLicenza.Content = Bralarex.Risorse.Vocabolario.MessageRequestCode;
            this.btnVaiARicheiedereUnaLicenza.Content = Bralarex.Risorse.Vocabolario.MessageRequestCode;

            this.IntroPage.Title = Bralarex.Risorse.Vocabolario.LicenseKey;
            this.LastPage.Title = Bralarex.Risorse.Vocabolario.Result;
            this.PaginaDati.Title = Bralarex.Risorse.Vocabolario.CreateANewAccount;

            this.btnChiudiPannello.Content = Bralarex.Risorse.Vocabolario.Close;

            this.lblSendMessage.Content = Bralarex.Risorse.Vocabolario.MessageMoreInformation;
            this.btnSenEmail.Content = Bralarex.Risorse.Vocabolario.send;
        }

        private void btnSenEmail_Click(object sender, RoutedEventArgs e)
        {
            // An invalid address makes the button do nothing at all.
            if (this.pannelDatiIscrizione.txtEmailAddress.IsValidEmail())
            {
                string fromMessage = "postmaster@licensing.example";
                string toMessage = this.pannelDatiIscrizione.txtEmailAddress.Text;
                string subject = Bralarex.Risorse.Vocabolario.LicenseKey;
                // Needs myapp to be set by CaricaDatiLicenza, because the application name becomes
                // the product sent with both messages.
                string userProduct = myapp.Nome;
                
                string culture = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();

                // The fields are joined with <BR>, so the body is meant to be read as HTML.
                string messageText = "user : " + this.pannelDatiIscrizione.txtRagioneSociale.Text;
                string RagioneSociale = this.pannelDatiIscrizione.txtRagioneSociale.Text;

                messageText += "<BR>";
                messageText += "email : " + toMessage;
                messageText += "<BR>";
                messageText += "codice : " + txtLicenza.Text;
                messageText += "<BR>";
                messageText += "cultura : " + culture;
                messageText += "<BR>";
                messageText += "ragione sociale : " + RagioneSociale;

                // The first message goes from the fixed sender address to itself and carries the
                // user's company, e-mail, key and UI culture.
                string ris = Bralarex.Function.Site.SiteEmailManager.SendEmail(
                    fromMessage,
                    fromMessage,
                    userProduct,
                    subject,
                    messageText,
                    "",
                    "smtpout.licensing.example",
                    25,
                    "smtp@licensing.example",
                    "<SMTP_PASSWORD>",
                    "www.licensing.example",
                    culture);

                // The second message thanks the user by company name and is sent to the address
                // typed in the box.
                string messageText2 = "<p>" + Bralarex.Risorse.Vocabolario.Dear + " " + RagioneSociale + ", </p>";
                messageText2 += "<BR>";
                messageText2 += Bralarex.Risorse.Vocabolario.Thankyou;
                messageText2 += "<BR>";
                messageText2 += Bralarex.Risorse.Vocabolario.LicenseKeyReuestSentence1 + " " + userProduct;
                messageText2 += "<BR>";
                messageText2 += Bralarex.Risorse.Vocabolario.ConnectedSoon;


                string ris2 = Bralarex.Function.Site.SiteEmailManager.SendEmail(
                   fromMessage,
                   toMessage,
                   userProduct,
                   subject,
                   messageText2,
                   "",
                   "smtpout.licensing.example",
                   25,
                   "smtp@licensing.example",
                   "<SMTP_PASSWORD>",
                   "",
                   culture);

             
                // se non c'è il file utente lo salva
                
                if(EmailAddressUser.Trim().Length==0)
                {
                    // Stores the typed address when none was read at load, whatever the sends
                    // returned.
                    AggiornaFileConfigUtenteXmlNodo(file_config_utente_xml);

                }
                
                // Only an empty result from the first send closes the control. The second send's
                // result, ris2, is not looked at.
                if (ris.Length == 0)
                {
                    // inviato al server sito ,esco
                    if (chiudiSenzaSalvare != null)
                    {
                        chiudiSenzaSalvare(this, new Cs.CambiaBoleanoEventArgs(true));

                    }
                }
            }
        }

    }
}
