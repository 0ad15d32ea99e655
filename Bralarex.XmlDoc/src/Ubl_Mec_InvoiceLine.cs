/*
 * Builds a UBL invoice line as an XML fragment string. It writes the cbc:ID, then inserts the XML
 * text returned by Item and Price, passing them the same language and writer settings. Finally it
 * strips the XML declaration and the cac and cbc namespace declarations, so the fragment can be
 * placed raw inside a parent document that declares those prefixes.
 */
using System;
using System.IO;
using System.Xml;

namespace Bralarex.XmlDoc
{
    /// <summary>
    /// Writes a cac:InvoiceLine with ID, the Item and the Price.
    /// </summary>
    public class Ubl_Mec_InvoiceLine
    {
        public string IDRiga { get; set; }
        public Ubl_Mec_Item Item { get; set; }
        public Ubl_Mec_Price Price { get; set; }

        public Ubl_Mec_InvoiceLine()
        {
            Item = new Ubl_Mec_Item();
            Price = new Ubl_Mec_Price();
            IDRiga = "1";
        }

        public virtual string GetXml(string NazioneLingua = "", XmlWriterSettings settings = null)
        {
            // A blank language becomes en-US before it is handed to Item and Price.
            if (NazioneLingua.Trim().Length == 0)
            {
                NazioneLingua = "en-US";
            }
            if (settings == null)
            {
                // Without caller settings, the output is indented with attributes on new lines,
                // and these same settings are passed down to the children.
                settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.NewLineOnAttributes = true;
            }
            using (StringWriter sw = new System.IO.StringWriter())
            {
                string output;
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    writer.WriteStartElement("cac", "InvoiceLine", "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
                    writer.WriteStartElement("cbc", "ID", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    writer.WriteString(IDRiga);
                    writer.WriteEndElement();
                    // WriteRaw inserts the child text without checking it, so Item and Price must
                    // return well-formed fragments with no declaration of their own.
                    writer.WriteRaw(Item.GetXml(NazioneLingua, settings));
                    writer.WriteRaw(Price.GetXml(NazioneLingua, settings));
                    writer.WriteEndElement(); //InvoiceLine
                }

                // A StringWriter makes the declaration say utf-16. It is renamed here so that the
                // next Replace matches it and removes it.
                output = sw.ToString().Replace("utf-16", "utf-8");

                output = output.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "");
                // With these declarations removed, the fragment is namespace-valid only when it is
                // embedded where the cac and cbc prefixes are already declared.
                output = output.Replace(@"xmlns:cac=""urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2""", "");
                output = output.Replace(@"xmlns:cbc=""urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2""", "");
                return output;
            }
        }
    }
}
