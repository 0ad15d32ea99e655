/*
 * Runs the e-mail sender against a local SMTP server and parses the UBL invoice XML back with
 * namespace-qualified paths. The SMTP helper plays the server on a pool thread so the blocking
 * send on the test thread has something to talk to. The test reads its transcript only after the
 * send returns and the task has been waited on.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Bralarex.Function.Site;
using Bralarex.XmlDoc;
using Xunit;

namespace Talbetro.Tests
{
    public class FunctionSiteXmlDocTests
    {
        /// <summary>
        /// A one-message SMTP listener on 127.0.0.1: answers each command and returns the whole dialogue.
        /// </summary>
        private static Task<string> AscoltaSmtp(TcpListener listener)
        {
            // Task.Run lets AcceptTcpClient block on a pool thread while the test thread calls
            // SendEmail. The listener must already be started, or the client would find nothing to
            // connect to.
            return Task.Run(() =>
            {
                // Only lines sent by the client are appended, never the server's replies, so the
                // transcript shows what the client did.
                StringBuilder ricevuto = new StringBuilder();
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                using (StreamReader reader = new StreamReader(stream, Encoding.ASCII))
                using (StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    writer.WriteLine("220 localhost ready");
                    bool inData = false;
                    string line;
                    try
                    {
                        while ((line = reader.ReadLine()) != null)
                        {
                            ricevuto.AppendLine(line);
                            if (inData)
                            {
                                // Inside DATA every header and body line is recorded but not
                                // answered; a lone dot ends the message and gets the one reply.
                                if (line == ".") { inData = false; writer.WriteLine("250 queued"); }
                                continue;
                            }
                            string cmd = line.ToUpperInvariant();
                            // The EHLO reply offers AUTH but never STARTTLS, which the credentials
                            // scenario depends on.
                            if (cmd.StartsWith("EHLO")) { writer.WriteLine("250-localhost"); writer.WriteLine("250 AUTH PLAIN LOGIN"); }
                            else if (cmd.StartsWith("DATA")) { inData = true; writer.WriteLine("354 go ahead"); }
                            else if (cmd.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                            else writer.WriteLine("250 ok");
                        }
                    }
                    catch (IOException) { } // the client hung up first (no STARTTLS offered): keep what it sent
                }
                return ricevuto.ToString();
            });
        }

        [Fact]
        public void SendEmail_DeliversToSmtpServer_OrReturnsTheError()
        {
            // Port 0 lets the system pick a free port, read back from LocalEndpoint, so runs never
            // collide on a fixed one.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int porta = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task<string> dialogo = AscoltaSmtp(listener);

            string esito = SiteEmailManager.SendEmail("from@example.com", "to@example.com", "Talbetro", "Suggestion", "Please add turning", serverSmtp: "127.0.0.1", portaServer: porta);

            // SendEmail reports success as an empty string and failure as error text.
            Assert.Equal("", esito);
            // The ten-second bound fails the test instead of hanging it when the client never
            // sends QUIT or the final dot.
            Assert.True(dialogo.Wait(10000));
            string testo = dialogo.Result;
            listener.Stop();
            Assert.Contains("from@example.com", testo);
            Assert.Contains("to@example.com", testo);
            // The assertion requires the subject to be built as subject, a dash, and the sender
            // name in brackets.
            Assert.Contains("Suggestion - [Talbetro]", testo);
            Assert.Contains("Please add turning", testo);

            // nothing listens on the port any more: the error text comes back instead of ""
            esito = SiteEmailManager.SendEmail("from@example.com", "to@example.com", "Talbetro", "Suggestion", "body", serverSmtp: "127.0.0.1", portaServer: porta);
            // The stopped listener refuses the connection, and the returned text must name the
            // recipient.
            Assert.NotEqual("", esito);
            Assert.Contains("destinatario to@example.com", esito);

            // with a user and password set, a server that offers no STARTTLS gets no AUTH: the error comes back instead
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            dialogo = AscoltaSmtp(listener);
            esito = SiteEmailManager.SendEmail("from@example.com", "to@example.com", "Talbetro", "Suggestion", "body", serverSmtp: "127.0.0.1", portaServer: ((IPEndPoint)listener.LocalEndpoint).Port, utenteSmtp: "utente", pwdSmtp: "segreta");
            Assert.NotEqual("", esito);
            Assert.True(dialogo.Wait(10000));
            listener.Stop();
            // The transcript holds only client lines, so the server's own AUTH advertisement
            // cannot match here: the check is that the client sent no AUTH command.
            Assert.DoesNotContain("AUTH", dialogo.Result);
        }

        [Fact]
        public void Invoice_CreateXml_IsWellFormedWithPartiesAndLines()
        {
            Ubl_Mec_Invoice fattura = new Ubl_Mec_Invoice();
            fattura.ID = "F-7";
            fattura.IssueDate = "2026-12-14";
            Ubl_Mec_InvoiceLine riga = new Ubl_Mec_InvoiceLine();
            riga.IDRiga = "1";
            riga.Item.Name = "Staffa";
            riga.Price.PriceAmount = "12.50";
            fattura.lista.Add(riga);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(fattura.CreateXml());

            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            // The prefixes are local to the queries; only the namespace URIs must match those of
            // the generated XML.
            ns.AddNamespace("inv", "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2");
            ns.AddNamespace("cac", "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
            ns.AddNamespace("cbc", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
            Assert.Equal("F-7", doc.SelectSingleNode("/inv:Invoice/cbc:ID", ns).InnerText);
            Assert.NotNull(doc.SelectSingleNode("/inv:Invoice/cac:AccountingSupplierParty/cac:Party", ns));
            Assert.NotNull(doc.SelectSingleNode("/inv:Invoice/cac:AccountingCustomerParty/cac:Party", ns));
            Assert.Equal("Staffa", doc.SelectSingleNode("/inv:Invoice/cac:InvoiceLine/cac:Item/cbc:Name", ns).InnerText);
            Assert.Equal("12.50", doc.SelectSingleNode("/inv:Invoice/cac:InvoiceLine/cac:Price/cbc:PriceAmount", ns).InnerText);
        }
    }
}
