/*
 * Serialises a UBL cac:Price holding a single cbc:PriceAmount. It returns a fragment with no XML
 * declaration and no cac or cbc namespace declarations, ready for raw splicing under a parent that
 * declares those prefixes.
 */
using System;
using System.Xml;
using System.IO;
using System.Globalization;

namespace Bralarex.XmlDoc
{
    public class Ubl_Mec_Price
    {
        /// <summary>
        /// Held as text, so no number formatting is applied; only the culture's decimal separator
        /// is swapped for a dot.
        /// </summary>
        public string PriceAmount { get; set; }


        public virtual string GetXml(string NazioneLingua = "", XmlWriterSettings settings = null)
        {
            // Blank or whitespace names become en-US; null throws on Trim.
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
                    writer.WriteStartElement("cac", "Price", "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
                    writer.WriteStartElement("cbc", "PriceAmount", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    // A null amount yields an empty element. Example: under it-IT "12,50" becomes
                    // "12.50", but under en-US the comma is left as it is.
                    writer.WriteString((PriceAmount ?? string.Empty).Replace(numberFormat.NumberDecimalSeparator, "."));
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                // Renaming the UTF-16 label lets the following Replace find the declaration and
                // drop it.
                output = sw.ToString().Replace("utf-16", "utf-8");

                output = output.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "");
                output = output.Replace(@"xmlns:cac=""urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2""", "");
                output = output.Replace(@"xmlns:cbc=""urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2""", "");
                return output;
            }
        }
    }
}
