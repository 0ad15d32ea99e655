using System;
using System.IO;
using System.Linq;
using System.Xml;


namespace Bralarex.XmlDoc
{
    /// <summary>
    /// Bralarex Document like Invoice, quotation and order
    /// </summary>
    public class Ubl_Mec_Doc
    {
        #region Invoice Document

        //Element name in the xsd:Invoice2 scheme
        public string NamespaceInvovoice2 { get; set; }
        
        public string UBLVersionID { get; set; }  //Mandatory for FIA > required
        public string ID { get; set; } //Invoice Number - Mandatory for FIA
        public string IssueDate { get; set; } //Mandatory for FIA
        //Metodo: AAAA-MM-GGTHH:MM`
        public string DueDate { get; set; } //OPTIONAL
        //Xml:<cbc:Note>text1, ..., textn <cbc:Note>
        public string Note { get; set; } //OPTIONAL> maxoccurs="unbounded"
        public string DocumentCurrencyCode { get; set; } //Mandatory for FIA -> code="EUR"
        //It is a code "EUR" taken from the ISO 4217 list
        //Xml:<cbc:TaxPointDate> YYYY-MM-DD </cbc:TaxPointDate>
        public string TaxPointDate { get; set; } //OPTIONAL


        #endregion

        /// <summary>
        /// Constructor.
        /// Imposto l'UBLVersionID a 2.1
        /// DocumentCurrencyCode default to EUR
        /// </summary>
        public Ubl_Mec_Doc()
        {

            // The default namespace for the root Invoice element.
            NamespaceInvovoice2 = @"urn:oasis:names:specification:ubl:schema:xsd:Invoice-2";
            
            // These defaults are set before any subclass constructor runs, so a subclass can
            // override them.
            UBLVersionID = "2.1";
            // Note is preset because the output must contain at least one Note.
            Note = "campo note";
            //We need Note at least once.
            DocumentCurrencyCode = "EUR";
        }

        public string Mec_DocumentName { get; set; }

        /// <summary>
        /// The language argument is accepted but not read here.
        /// </summary>
        public string GetBralarexXml(string language)
        {
            using (StringWriter sw = new System.IO.StringWriter())
            {
                string output;
                // Default settings mean no indentation, and the text is spliced raw into the
                // invoice.
                using (XmlWriter writer = XmlWriter.Create(sw))
                {
                    writer.WriteStartElement("bralarex", "Vocabolary", "urn:bralarex"); //si altrimenti se si fa doppia applirebbe il tag se inserito il custom
                    writer.WriteStartElement("bralarex", "DocumentName", "urn:bralarex");
                    writer.WriteString(Mec_DocumentName);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                // The declaration is renamed and then removed.
                output = sw.ToString().Replace("utf-16", "utf-8");

                output = output.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "");
                //Da problemi la dichiarazione del namespace in un figlio.
                output = output.Replace(@"xmlns:bralarex=""urn:bralarex""", "");

                return output;
            }
        }

    }
}
