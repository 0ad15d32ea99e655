using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Bralarex.XmlDoc
{
    /// <summary>
    /// Expoerted Invoice document
    /// first try to support XRI2 version
    /// </summary>
    public class Ubl_Mec_Invoice : Ubl_Mec_Doc
    {
        /// <summary>
        /// Constructor imposta l'Invoice2, l'UBLVersionID a 2.1 e  DocumentCurrencyCode a EUR
        /// </summary>
        public Ubl_Mec_Invoice()
            : base()
        {


            // 380 is the UBL code for a commercial invoice, used as the default type.
            InvoiceTypeCode = "380"; //Commerc invoice from UBL code list
            AccountingSupplierParty = new Ubl_Mec_Party("AccountingSupplierParty"); //Mandatory for FIA
            AccountingCustomerParty = new Ubl_Mec_Party("AccountingCustomerParty");
            // The line list starts empty so CreateXml can loop over it without a null check.
            lista = new List<Ubl_Mec_InvoiceLine>();
        }

        #region Invoice Document

        //For UBL 2.0 whithout type code we can insert Terms and Debit note (CRN, stesso codice da UBL 2.0 invoice)
        public string InvoiceTypeCode { get; set; } //OPTIONAL user chooses in the list, default on Commercial Invoice (380)

        public Ubl_Mec_Party AccountingSupplierParty { get; set; } //Mandatory for FIA
        public Ubl_Mec_Party AccountingCustomerParty { get; set; }
        #endregion

        public List<Ubl_Mec_InvoiceLine> lista { get; set; }


        /// <summary>
        /// Create the XML document
        /// </summary>	
        /// <returns>Print Server XML</returns>
        public string CreateXml()
        {
            // Defaults the language to Italian.
            return CreateXml("it");
        }

        /// <summary>
        /// Create the XML
        /// </summary>
        /// <param name="language">lingua</param>
        /// <returns></returns>
        public string CreateXml(string language)
        {
            //Setup the writer
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // Encoding has no effect on a StringWriter; the utf-8 label comes from the text swap
            // at the end.
            settings.Encoding = Encoding.UTF8;

            using (StringWriter sw = new System.IO.StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    // Writes a declaration with standalone set to no.
                    writer.WriteStartDocument(false);
                    writer.WriteStartElement("Invoice", NamespaceInvovoice2);
                    // The cac, cbc and bralarex prefixes are declared once on the root, which is
                    // why the child fragments strip their own declarations.
                    writer.WriteAttributeString("xmlns", "cac", null, "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
                    writer.WriteAttributeString("xmlns", "cbc", null, "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    writer.WriteAttributeString("xmlns", "bralarex", null, "urn:bralarex");

                    // These cbc elements are written in UBL order, from UBLVersionID to
                    // DocumentCurrencyCode.
                    writer.WriteStartElement("cbc", "UBLVersionID", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    writer.WriteString(UBLVersionID);
                    writer.WriteEndElement();

                    writer.WriteStartElement("cbc", "ID", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    writer.WriteString(ID);
                    writer.WriteEndElement();

                    writer.WriteStartElement("cbc", "IssueDate", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    writer.WriteString(IssueDate);
                    writer.WriteEndElement();

                    //invoice subscript
                    writer.WriteStartElement("cbc", "InvoiceTypeCode", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    writer.WriteString(InvoiceTypeCode);
                    writer.WriteEndElement();
                    writer.WriteStartElement("cbc", "Note", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    writer.WriteString(Note);
                    writer.WriteEndElement();
                    //Optional tax point date (YYYY-MM-DD)
                    if (!string.IsNullOrEmpty(TaxPointDate))
                    {
                        writer.WriteStartElement("cbc", "TaxPointDate", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                        writer.WriteString(TaxPointDate);
                        writer.WriteEndElement();
                    }
                    //Mandatory Invoice currency code, code="EUR"
                    writer.WriteStartElement("cbc", "DocumentCurrencyCode", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    writer.WriteString(DocumentCurrencyCode);
                    writer.WriteEndElement();

                    // Party fragments are spliced in as raw text, so they must not carry
                    // declarations of their own.
                    writer.WriteRaw(AccountingSupplierParty.GetXml());
                    writer.WriteRaw(AccountingCustomerParty.GetXml());
                    //ciclo per tutte le righe del documento
                    if (lista != null && lista.Count > 0)
                    {
                        foreach (Ubl_Mec_InvoiceLine riga in lista)
                        {
                            writer.WriteRaw(riga.GetXml());
                        }
                    }

                    //writeoptions
                    writer.WriteRaw(GetBralarexXml(language));

                    writer.WriteEndElement();
                }
                // Only the encoding label is rewritten; the declaration is kept for a full
                // document.
                string output = sw.ToString().Replace("utf-16", "utf-8");


                return output;
            }
        }

        /// <summary>
        /// EXAMPLE with LINQ
        /// </summary>
        /// <returns></returns>

        public string CreateXmlwithLINQ()
        {
            // Produces just the declaration with no root element.
            var doc = new System.Xml.Linq.XDocument(
                new System.Xml.Linq.XDeclaration("1.0", "utf-8", "yes"));

            return doc.ToString();
        }



    }
}
