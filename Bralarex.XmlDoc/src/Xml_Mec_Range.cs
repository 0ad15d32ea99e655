/*
 * Serialises a min/max pair as a bralarex element whose local name is TagName, with bralarex:Min
 * and bralarex:Max children. Unlike the UBL fragments, it strips only the cac and cbc
 * declarations, which this output never contains. The xmlns:bralarex declaration therefore stays
 * on the element.
 */
using System;
using System.Xml;
using System.IO;
using System.Globalization;
namespace Bralarex.XmlDoc
{
    /// <summary>
    /// Rappresenta il rango di valori per le opzioni
    /// </summary>
    public class Xml_Mec_Range
    {
        /// <summary>
        /// BralarexRange, Options...
        /// </summary>
        public string TagName { get; set; }
        /// <summary>
        /// Set from ints by the constructor, so by default they hold whole numbers.
        /// </summary>
        public decimal Min { get; set; }
        public decimal Max { get; set; }

        /// <summary>
        /// Example: new Xml_Mec_Range(0, 10, "Options") writes bralarex:Options with Min 0 and Max
        /// 10; whole decimals print with no separator, so the dot swap changes nothing.
        /// </summary>
        public Xml_Mec_Range(int min, int max, string name)
        {
            TagName = name;
            Min = (decimal)min;
            Max = (decimal)max;
        }

        /// <summary>
        /// Xml under element
        /// </summary>
        /// <param name="NazioneLingua"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public virtual string GetXml(string NazioneLingua = "", XmlWriterSettings settings = null)
        {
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
                // An empty name, the default, gives the invariant culture; unlike the UBL classes
                // there is no en-US fallback, and an unknown name throws.
                System.Globalization.NumberFormatInfo numberFormat = culture.NumberFormat;
                string output;
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    // A null or empty TagName makes the writer throw.
                    writer.WriteStartElement("bralarex", TagName, "urn:bralarex");
                    writer.WriteStartElement("bralarex", "Min", "urn:bralarex");
                    // Decimal.ToString uses the culture picked here, so the swap always gives a dot.
                    writer.WriteString(Min.ToString(numberFormat).Replace(numberFormat.NumberDecimalSeparator, "."));
                    writer.WriteEndElement();
                    writer.WriteStartElement("bralarex", "Max", "urn:bralarex");
                    writer.WriteString(Max.ToString(numberFormat).Replace(numberFormat.NumberDecimalSeparator, "."));
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                // The UTF-16 label from the StringWriter is renamed so the next Replace can drop
                // the declaration.
                output = sw.ToString().Replace("utf-16", "utf-8");

                output = output.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "");
                output = output.Replace(@"xmlns:cac=""urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2""", "");
                output = output.Replace(@"xmlns:cbc=""urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2""", "");
                return output;
            }
        }


    }
}
