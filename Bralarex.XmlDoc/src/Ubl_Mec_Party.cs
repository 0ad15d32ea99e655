/*
 * Returns, as a string fragment, an empty cac:Party wrapped in a cac element whose local name is
 * ElementName. The XML declaration and the cac namespace declaration are removed, so the text can
 * be embedded raw in a document that already declares cac.
 */
using System;
using System.IO;
using System.Xml;

namespace Bralarex.XmlDoc
{
    /// <summary>
    /// Writes a party of the document (AccountingSupplierParty, AccountingCustomerParty) with its cac:Party.
    /// </summary>
    public class Ubl_Mec_Party
    {
        public string ElementName { get; set; }

        public Ubl_Mec_Party(string elementName)
        {
            ElementName = elementName;
        }

        public virtual string GetXml()
        {
            using (StringWriter sw = new System.IO.StringWriter())
            {
                string output;
                // No settings are passed, so the output is not indented, unlike the invoice line
                // when that uses its default settings.
                using (XmlWriter writer = XmlWriter.Create(sw))
                {
                    writer.WriteStartElement("cac", ElementName, "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
                    writer.WriteStartElement("cac", "Party", "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                // The StringWriter's utf-16 declaration is renamed so that the next Replace finds
                // it and removes it.
                output = sw.ToString().Replace("utf-16", "utf-8");

                output = output.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "");
                // Both elements carry the cac prefix, so this is the only namespace declaration
                // written.
                output = output.Replace(@"xmlns:cac=""urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2""", "");
                return output;
            }
        }
    }
}
