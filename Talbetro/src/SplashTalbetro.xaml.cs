/*
 * A startup splash window that lets the user reach the main ribbon window only through a licence
 * check. On load, CaricaDatiLicenza makes sure a data folder exists under the common
 * application-data folder. If no licence file is there, it starts the licence form; otherwise it
 * passes the file to LeggiFileConfigXml, which takes the licence string for the newest version of
 * this application listed by the server and checks it through ControlloLicenza. Each licence form
 * created here minimizes the splash while loaded, and when closed it restores the splash and runs
 * CaricaDatiLicenza again. Once LancioLicenzaFatto is set, no automatic path opens the form again;
 * only the licence button does.
 */
using System;
using System.Linq;
using ValtaVio;
using ValtaVio.Funzioni;
using System.Xml;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Win32;

namespace Talbetro
{
    /// <summary>
    /// Logica di interazione per SplashTalbetro.xaml
    /// </summary>
    public partial class SplashTalbetro : Window
    {
        /// <summary>
        /// Created in the constructor. It supplies the application list and the licence checks.
        /// </summary>
        private BralarexLicenseServer server { get; set; }
        /// <summary>
        /// Holds the licence text read from the file. It is copied to the main window when the user
        /// logs in.
        /// </summary>
        public string LicenzaStringa { get; set; }
        /// <summary>
        /// Set to true the first time a licence form is created here and never reset. Each
        /// automatic path checks it first.
        /// </summary>
        public Boolean LancioLicenzaFatto = false;

        /// <summary>
        /// Used to pick this application's entry from the server list and to build the licence file
        /// name.
        /// </summary>
        String appName = "TALBETRO";
        /// <summary>
        /// The newest server entry named appName, or null when the server lists none.
        /// </summary>
        ValtaVio.Funzioni.applicazioneBralarex myapp = null;

        private MainWindowRibbon window;
        private FormLicenzeTalbetro license_window;

        /// <summary>
        /// The server must exist before Window_Loaded runs CaricaDatiLicenza, which reads it.
        /// </summary>
        public SplashTalbetro()
        {
            this.InitializeComponent();
            this.server = new BralarexLicenseServer();
        }

        private void move(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        private void btnClose1_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }
        private void btnBralarex_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Copies the licence string to the new main window before showing it, then closes the
        /// splash.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            window = new MainWindowRibbon();
            window.LicenzaStringa = LicenzaStringa;
            window.Show();
            Close();
        }
        /// <summary>
        /// Opens the licence form even if an automatic path already did. Setting the flag stops
        /// later automatic checks from opening another.
        /// </summary>
        private void Button_Licenze_Click(object sender, RoutedEventArgs e)
        {
            LancioLicenzaFatto = true;
            license_window = new FormLicenzeTalbetro();
            license_window.Loaded += new RoutedEventHandler(windowLic_Loaded);
            license_window.Closed += new EventHandler(license_window_Closed);
            license_window.Show();
        }
        /// <summary>
        /// Resets the buttons to a disabled login state, then finds and reads the licence file.
        /// Login is enabled again only if LeggiFileConfigXml accepts the licence. This runs on
        /// window load and after each licence form closes.
        /// </summary>
        private void CaricaDatiLicenza()
        {
            btnLogin.IsEnabled = false;
            btnLogin.Visibility = System.Windows.Visibility.Visible;
            btnLicenza.Visibility = System.Windows.Visibility.Hidden;

            // Versione is text, so the ordering compares strings: "9" sorts above "10".
            myapp = server.applicazioni.Where(a => a.Nome == appName).OrderByDescending(a => a.Versione).FirstOrDefault();

            String myAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            String myCommonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            if (this != null)
            {
                String pth;
                pth = myCommonAppDataPath;

                // Builds a three-level folder chain under the common application-data folder,
                // creating each level that is missing.
                pth = System.IO.Path.Combine(pth, "Bralarex");
                if (!Directory.Exists(pth))
                {
                    System.IO.Directory.CreateDirectory(pth);
                }

                pth = System.IO.Path.Combine(pth, "Brinelio");
                if (!Directory.Exists(pth))
                {
                    System.IO.Directory.CreateDirectory(pth);
                }

                pth = System.IO.Path.Combine(pth, "data");
                if (!Directory.Exists(pth))
                {
                    System.IO.Directory.CreateDirectory(pth);
                }

                // There is one licence file per application name, for example lic_TALBETRO.xml.
                String fileconfig = System.IO.Path.Combine(pth, "lic_" + appName + ".xml");

                // Any exception while checking for the file or starting a new licence is
                // swallowed. The finally block still reads the file if it exists by then.
                try
                {
                    if (!System.IO.File.Exists(fileconfig))
                    {
                        // With no file and no form launched yet, a form gets the usual handlers,
                        // and CreaNuovaLicenza is called on it instead of Show.
                        if (!LancioLicenzaFatto)
                        {
                            LancioLicenzaFatto = true;
                            license_window = new FormLicenzeTalbetro();
                            license_window.Loaded += new RoutedEventHandler(windowLic_Loaded);
                            license_window.Closed += new EventHandler(license_window_Closed);
                            license_window.CreaNuovaLicenza();
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    if (System.IO.File.Exists(fileconfig))
                    {
                        LeggiFileConfigXml(fileconfig);
                    }
                }
            }
        }
        /// <summary>
        /// Scans the root's Application children for one whose name matches the server entry, and
        /// stores its text in LicenzaStringa. A node that also matches the version ends the scan
        /// with val_lic set. If no name matches, the version never matches or the text is blank,
        /// the licence form opens once. Otherwise ControlloLicenza decides whether login is
        /// enabled. The method is virtual, so a subclass can replace the file format.
        /// </summary>
        public virtual void LeggiFileConfigXml(string nomefile)
        {
            bool trovato = false;
            bool val_lic = false;
            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                // Load the XML file in the doc X
                xmlDoc.Load(nomefile);
            }
            catch (Exception ec)
            {
                System.Windows.MessageBox.Show(ec.Message);
            }

            // Get the documents node
            XmlElement root = xmlDoc.DocumentElement;
            foreach (XmlNode fileNode in root.ChildNodes)
            {
                if (fileNode.Name == "Application")
                {
                    try
                    {
                        // Missing name or version attributes, or a null myapp, throw here. The
                        // exception is swallowed, so that node is skipped and trovato stays false.
                        if (fileNode.Attributes["name"].Value.ToString() == myapp.Nome)
                        {
                            trovato = true;

                            // A node with the matching name but another version still records
                            // non-empty text, but the scan goes on. For example, file version
                            // "1.0" against server version "2.0" leaves val_lic false.
                            if ((fileNode.InnerText != null) && (fileNode.InnerText.Trim().Length > 0))
                            {
                                LicenzaStringa = fileNode.InnerText;
                            }

                            if (fileNode.Attributes["version"].Value == myapp.Versione)
                            {
                                if ((fileNode.InnerText != null) && (fileNode.InnerText.Trim().Length > 0))
                                {
                                    LicenzaStringa = fileNode.InnerText;
                                }
                                else
                                {
                                    // Empty text on the matching version clears any string taken
                                    // from an earlier node.
                                    LicenzaStringa = "";
                                }
                                val_lic = true;
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }

            if (trovato)
            {
                // The left test comes first, so a null LicenzaStringa is only reached when val_lic
                // is true, and then it has been set.
                if ((val_lic == false) || (LicenzaStringa.Trim().Length == 0))
                {
                    if (!LancioLicenzaFatto)
                    {
                        LancioLicenzaFatto = true;
                        license_window = new FormLicenzeTalbetro();
                        license_window.Loaded += new RoutedEventHandler(windowLic_Loaded);
                        license_window.Closed += new EventHandler(license_window_Closed);
                        license_window.Show();
                    }
                }
                else
                {
                    try
                    {
                        //verifica se licenza attiva
                        btnLogin.IsEnabled = ControlloLicenza(myapp.Nome, LicenzaStringa, myapp.Versione);

                        // A rejected licence swaps the login button for the licence button.
                        if (!btnLogin.IsEnabled)
                        {
                            btnLogin.Visibility = System.Windows.Visibility.Hidden;
                            btnLicenza.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                    catch
                    {
                        // An exception from the check is handled the same way as a missing
                        // licence.
                        if (!LancioLicenzaFatto)
                        {
                            LancioLicenzaFatto = true;
                            license_window = new FormLicenzeTalbetro();
                            license_window.Loaded += new RoutedEventHandler(windowLic_Loaded);
                            license_window.Closed += new EventHandler(license_window_Closed);
                            license_window.Show();
                        }
                    }
                }
            }
            else
            {
                if (!LancioLicenzaFatto)
                {
                    LancioLicenzaFatto = true;
                    license_window = new FormLicenzeTalbetro();
                    license_window.Loaded += new RoutedEventHandler(windowLic_Loaded);
                    license_window.Closed += new EventHandler(license_window_Closed);
                    license_window.Show();
                }
            }
        }
        /// <summary>
        /// Returns the server's verdict. A licence the server types as Test is also rejected when
        /// the string read from the registry key parses above 10 or fails to parse. If nothing
        /// could be read, the verdict stands.
        /// </summary>
        private Boolean ControlloLicenza(String app, String licenza, String versione)
        {
            Boolean rit = false;
            rit = server.ControlloLicenza(app, licenza, versione, 0);
            if (rit)
            {
                //Controlla se è stata raggiunta la versione test
                String tipo_lic = server.DammiTipoLicenza(licenza);
                if (tipo_lic == tipoLIcenzaApp.Test.ToString())
                {
                    string valore;

                    try
                    {
                        String chiaveA = "SOFTWARE\\Contoso\\Programmi\\BRINELIO";
                        // Tries the 32-bit registry view first. Any exception, including one from
                        // a missing key, falls back to the 64-bit view, and a second failure
                        // leaves valore null.
                        RegistryKey localMachine32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                        using (RegistryKey rk = localMachine32.OpenSubKey(chiaveA))
                        {
                            valore = rk.ToString();
                        }
                    }
                    catch
                    {
                        try
                        {
                            String chiaveA = "SOFTWARE\\Contoso\\Programmi\\BRINELIO";
                            RegistryKey localMachine64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                            using (RegistryKey rk = localMachine64.OpenSubKey(chiaveA))
                            {
                                valore = rk.ToString();
                            }
                        }
                        catch
                        {
                            valore = null;
                        }
                    }

                    if (valore != null)
                    {
                        try
                        {
                            // For example, "11" rejects and "10" passes; non-numeric text rejects
                            // through the catch.
                            if (Convert.ToInt32(valore) > 10)
                            {
                                return false;
                            }
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }
            }

            return rit;
        }

        /// <summary>
        /// Minimizes the splash while a licence form is on screen.
        /// </summary>
        private void windowLic_Loaded(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// Restores the splash and runs the whole licence load again, so the licence file is read
        /// anew after the form closes.
        /// </summary>
        private void license_window_Closed(object sender, EventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Normal;

            this.CaricaDatiLicenza();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.CaricaDatiLicenza();
        }

        /// <summary>
        /// Only on the 3rd, 10th, 17th and 24th of the month, builds a message from the machine
        /// name, user name, local IPv4 address and public address. It sends the message over SMTP,
        /// using the password from the SmtpPasswordControllo app setting. Every failure along the
        /// way is ignored.
        /// </summary>
        private void InviaEmailControllo()
        {
            DateTime adesso = DateTime.Now;
            if ((adesso.Day == 3) || (adesso.Day == 10) || (adesso.Day == 17) || (adesso.Day == 24))
            {
                String st = "";
                String srvr = "";
                st = st + System.Environment.MachineName + " - ";
                st = st + System.Environment.UserName + " - ";
                try
                {
                    // A failure here drops only this part; the rest of the message is still built.
                    st = st + this.GetInternalAddress() + " - ";
                }
                catch
                {
                }
                srvr = "BRINELIO";
                st += "<BR>";
                try
                {
                    st += this.GetPublicIP();
                }
                catch
                {
                }
                try
                {
                    String dest = Bralarex.Function.Site.SiteEmailManager.SendEmail("info@contoso.example", "info@contoso.example", "", srvr, st, "", "smtp.mailhost.example", 25, "info@contoso.example", System.Configuration.ConfigurationManager.AppSettings["SmtpPasswordControllo"], "BRINELIO", "");
                }
                catch
                {
                }

            }

        }

        /// <summary>
        /// Returns the last IPv4 address listed for the local host name, or "?" when there is none.
        /// </summary>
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
        /// Downloads a page from an external IP-echo service and returns the text between "Address:
        /// " and "&lt;/body&gt;". Network exceptions reach the caller.
        /// </summary>
        public string GetPublicIP()
        {
            string externalIP = "";
            System.Net.WebRequest request = System.Net.WebRequest.Create("http://checkip.dyndns.org/");
            using (System.Net.WebResponse response = request.GetResponse())
            {
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    externalIP = reader.ReadToEnd();
                }
            }
            // The +9 skips the length of the "Address: " marker, so the result starts at the
            // address itself.
            int first = externalIP.IndexOf("Address: ") + 9;
            int last = externalIP.LastIndexOf("</body>");
            externalIP = externalIP.Substring(first, last - first);

            return externalIP;
        }
    }

        
}
