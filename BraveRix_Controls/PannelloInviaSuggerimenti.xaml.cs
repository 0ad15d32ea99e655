/*
 * A child window that sends a suggestion by email together with the sender's address. When it
 * loads with an empty address box, it reads the address stored in config_TALBETRO.xml, the file
 * PanelAccount01 writes, and fills the box with it. Sending requires a valid address and an SMTP
 * send with a password taken from the application settings. After a successful send, if no address
 * was stored, the typed one is written into the file's EmailAddress element. Failures show a
 * message box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using System.Threading;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using Xceed.Wpf.Toolkit;

using Bralarex.Function.Site;
using Bralarex.Risorse;
using Bralarex.UserControls.Cs;

using System.Net.Mail;


namespace BraveRix
{
     public partial class PannelloInviaSuggerimenti : ChildWindow
    {
        public PannelloInviaSuggerimenti()
        {
            InitializeComponent();          
        }
        public PannelloInviaSuggerimenti(string title) : this()
        {
        }

        public void Traduci()
        {
            btnSenEmail.Content = Vocabolario.send;
            lblEmailAddress.Content = Bralarex.Risorse.Vocabolario.EmailAddress;
            lblSuggerimento.Content = Bralarex.Risorse.Vocabolario.Suggestions;
        }

        public event CambiaBoleano HoInviatoUnAggiornamento;
        string dirUtente = "";
        string file_config_utente_xml = "";
        /// <summary>
        /// Address read from the config file; an empty value means none was stored, and
        /// btnSenEmail_Click uses that to decide whether to write the typed address back.
        /// </summary>
        string EmailAddressUser = "";

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            // The file is read only when the box is empty, so a preset address is kept. Only in
            // that case is file_config_utente_xml set.
            if (this.txtEmailAddress.Text.ToString().Trim().Length == 0)
            {
                UtenteConfig();
                this.txtEmailAddress.Text = this.EmailAddressUser;
            }
        }


        public event delegatoChiudiControlloForm clickSullaChiusuraSullHeader;
 
        private void Header_clickSullaChiusura(object sender, EventArgs e)
        {            
        }

        private void btnSenEmail_Click(object sender, RoutedEventArgs e)
        {
            // If the address fails IsValidEmail, the click does nothing and shows no message.
            if (txtEmailAddress.IsValidEmail())
            {
                string to = "postmaster@mailservice.example";
                string from = "postmaster@mailservice.example";
                string subject = "suggerimento";

                string EmailUtente = this.txtEmailAddress.Text;
                string LicenseKey = Vocabolario.LicenseKey;
                string linguaSuggerimenti = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();
                // The address and the suggestion are joined with an HTML line break; the
                // suggestion text is added as typed.
                string sbody = "email : " + EmailUtente;
                sbody += "<BR>";
                sbody += txtSuggerimanto.Text;
 
                //Send e-mail
                string Status = SiteEmailManager.SendEmail(from, to, "", subject, sbody, "", "smtpout.mailservice.example", 25, "smtp@mailservice.example", System.Configuration.ConfigurationManager.AppSettings["SmtpPasswordSuggerimenti"], "www.mailservice.example", linguaSuggerimenti);
                // An empty status string from SendEmail means success; any other value shows the
                // generic error text.
                if (Status.Length == 0)
                {
                    // Writes back only when the file held no address. It relies on
                    // file_config_utente_xml having been set during load.
                    if ((this.EmailAddressUser.Trim().Length==0) && this.txtEmailAddress.IsValidEmail())
                    {
                        this.AggiornaFileConfigUtenteXmlNodo(this.file_config_utente_xml);
                    } 
                }
                else
                {
                    System.Windows.MessageBox.Show(Vocabolario.Error);
                } 
            }
        
        }
        /// <summary>
        /// Creates the same Bralarex, Temp and Ambiente folders as the account panel, but never
        /// creates the file; it reads the file only if it exists. Read errors, including a failed
        /// load, are swallowed by the catch below.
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
            string fileconfig = Path.Combine(dirScrittura,"config_TALBETRO.xml"); this.file_config_utente_xml = fileconfig;
            try
            {
                if (File.Exists(fileconfig))
                {
                    LeggiFileConfigXmlUtente(fileconfig);
                }
            }
            catch
            {

            }

        }



        /// <summary>
        /// Keeps only the EmailAddress value, and the last such element wins. If the load fails,
        /// the message is shown and root is null. The loop then throws, and UtenteConfig's catch
        /// absorbs that.
        /// </summary>
        public virtual void LeggiFileConfigXmlUtente(string nomefile)
        {
            System.Xml.XmlDocument XmlD = new System.Xml.XmlDocument();
            XmlD.XmlResolver = null;
            string valore = "";
            System.Xml.XmlElement root;
            try
            {
                XmlD.Load(nomefile);
            }
            catch (Exception ed) { System.Windows.MessageBox.Show(ed.Message); }

            root = XmlD.DocumentElement;
            foreach (XmlNode nodo in root.ChildNodes)
            {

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
                    this.EmailAddressUser = valore;
                }
               
            }

        }

        /// <summary>
        /// Sets the value attribute of every EmailAddress element directly under Configuration,
        /// then saves the file. If no such element exists, the file is saved unchanged, because no
        /// element is added. An element with no value attribute throws, and the message is shown by
        /// the general catch.
        /// </summary>
        public void AggiornaFileConfigUtenteXmlNodo (string fileXml)
        {
                        try
                        {
                            System.Xml.XmlDocument docc = new System.Xml.XmlDocument();
                            docc.XmlResolver = null;
                            docc.Load(fileXml);

                            System.Xml.XmlNodeList nodeListcc = docc.SelectNodes("//Configuration/EmailAddress");

                            if (nodeListcc.Count > 0)
                            {

                                foreach (XmlNode nodocc in nodeListcc)
                                {
                                    nodocc.Attributes["value"].Value = this.txtEmailAddress.Text.ToString();
                                }
                            }

                            docc.Save(fileXml);
                        }
                        catch (XmlException xex)
                        {
                            System.Windows.MessageBox.Show(xex.Message.ToString());
                        }
                        catch (Exception ex)
                        {
                            System.Windows.MessageBox.Show(ex.Message.ToString());
                        }

        }

     }
}
