/*
 * Serialises one product as a UBL cac:Item fragment holding a description, a name, a pack
 * quantity, a pack size and a nested tax category. GetXml builds the fragment in its own
 * StringWriter. It then strips the XML declaration and the cac and cbc namespace declarations, so
 * the text can be spliced with WriteRaw under an ancestor that already declares those prefixes.
 * The parameterless GetXml fixes the culture to en-US. The two-argument one takes any culture name
 * and uses it only for the Quantity decimal separator.
 */
using System;
using System.Xml;
using System.Globalization;
using System.IO;

namespace Bralarex.XmlDoc
{
    /// <summary>
    /// Rappresenta Item in Ubl, schede tecniche
    /// </summary>
    public class Ubl_Mec_Item
    {
        #region cac:Item

        public string Description { get; set; }
        public string Name { get; set; }

        public string PercentVAT { get; set; }
        public string IDVAT { get; set; }
        public decimal Quantity { get; set; }
        public decimal QuantityOfItemsInAPack { get; set; }

        #endregion cac:Item

        /// <summary>
        /// Constructor
        /// </summary>
        public Ubl_Mec_Item()
        {
            // Defaults the pack size to 1, so PackSizeNumericType reads "1" unless a caller sets
            // it.
            QuantityOfItemsInAPack = decimal.One;
        }
        /// <summary>
        /// Xml UBL
        /// </summary>
        /// <returns></returns>
        public virtual string GetXml()
        {
            // A call with no arguments binds to this overload rather than to the one with
            // defaults, so it gets en-US instead of the invariant culture an empty name gives.
            return GetXml("en-US");
        }

        /// <summary>
        /// Qui non ho definito return underelements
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
                // An empty name gives the invariant culture and an unknown name throws; null also
                // throws, since there is no en-US fallback here.
                System.Globalization.NumberFormatInfo numberFormat = culture.NumberFormat;
                string output;
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    writer.WriteStartElement("cac", "Item", "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
                    writer.WriteStartElement("cbc", "Description", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    writer.WriteString(Description);
                    writer.WriteEndElement();
                    writer.WriteStartElement("cbc", "Name", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    writer.WriteString(Name);
                    writer.WriteEndElement();
                    writer.WriteStartElement("cbc", "PackQuantityType", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    // Example: under it-IT 2.5 formats as "2,5" and becomes "2.5".
                    writer.WriteString(Quantity.ToString(numberFormat).Replace(numberFormat.NumberDecimalSeparator, "."));
                    writer.WriteEndElement();

                    writer.WriteStartElement("cbc", "PackSizeNumericType", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    // Uses the current thread culture, not NazioneLingua; a comma from that
                    // culture is turned into a dot.
                    writer.WriteString(QuantityOfItemsInAPack.ToString().Replace(",", "."));
                    writer.WriteEndElement();
                    writer.WriteStartElement("ClassifiedTaxCategory");
                    writer.WriteStartElement("cbc", "Percent", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    writer.WriteString(PercentVAT);
                    writer.WriteEndElement();
                    // This second ClassifiedTaxCategory opens inside the first, after Percent; the
                    // last three EndElement calls close it, then the outer one, then cac:Item.
                    writer.WriteStartElement("ClassifiedTaxCategory");
                    writer.WriteStartElement("cbc", "ID", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    writer.WriteString(IDVAT);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                // A StringWriter reports UTF-16, so the declaration says utf-16; renaming it lets
                // the next Replace match the declaration and remove it.
                output = sw.ToString().Replace("utf-16", "utf-8");

                output = output.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "");
                output = output.Replace(@"xmlns:cac=""urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2""", "");
                output = output.Replace(@"xmlns:cbc=""urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2""", "");
                return output;
            }
        }
    }
}
