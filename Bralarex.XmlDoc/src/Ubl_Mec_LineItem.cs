/*
 * Serialises a UBL cac:LineItem: a cbc:Quantity with a dot separator, then the Price and Item
 * fragments spliced raw in that order. The language and settings given here are passed unchanged
 * to both children. The result has its declaration and its cac and cbc namespace declarations
 * removed, so it can be spliced under a parent that declares those prefixes.
 */
using System;
using System.Xml;
using System.IO;
using System.Globalization;

namespace Bralarex.XmlDoc
{
    /// <summary>
    /// Rappresenta LineItem in Ubl: quantita, prezzo e articolo
    /// </summary>
    public class Ubl_Mec_LineItem
    {
        public Ubl_Mec_Item Item { get; set; }
        public Ubl_Mec_Price Price { get; set; }
        public decimal Quantity { get; set; }

        /// <summary>
        /// Creating Item and Price here keeps GetXml from dereferencing null unless a caller
        /// replaces them.
        /// </summary>
        public Ubl_Mec_LineItem()
        {
            Item = new Ubl_Mec_Item();
            Price = new Ubl_Mec_Price();
        }

        public virtual string GetXml(string NazioneLingua = "", XmlWriterSettings settings = null)
        {
            // Blank or whitespace names fall back to en-US; a null name throws on Trim.
            if (NazioneLingua.Trim().Length == 0)
            {
                NazioneLingua = "en-US";
            }

            if (settings == null)
            {
                settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.NewLineOnAttributes = true;
            }
            using (StringWriter sw = new System.IO.StringWriter())
            {
                //Impostazione della cultura per acquisire il separatore decimale
                var culture = new System.Globalization.CultureInfo(NazioneLingua);
                System.Globalization.NumberFormatInfo numberFormat = culture.NumberFormat;
                string output;
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    writer.WriteStartElement("cac", "LineItem", "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
                    writer.WriteStartElement("cbc", "Quantity", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    // Example: under de-DE 3.25 gives "3,25", then "3.25".
                    writer.WriteString(Quantity.ToString(culture).Replace(numberFormat.NumberDecimalSeparator, "."));
                    writer.WriteEndElement();
                    // Price and Item get the same settings object, so caller-supplied options
                    // shape all three fragments.
                    writer.WriteRaw(Price.GetXml(NazioneLingua, settings));
                    writer.WriteRaw(Item.GetXml(NazioneLingua, settings));
                    writer.WriteEndElement(); //LineItem
                }

                output = sw.ToString().Replace("utf-16", "utf-8");

                output = output.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "");
                output = output.Replace(@"xmlns:cac=""urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2""", "");
                output = output.Replace(@"xmlns:cbc=""urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2""", "");
                return output;
            }
        }
    }
}
