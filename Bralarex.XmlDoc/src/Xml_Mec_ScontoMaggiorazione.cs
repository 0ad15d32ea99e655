using System;
using System.IO;
using System.Xml;
using System.Globalization;
namespace Bralarex.XmlDoc
{
    /// <summary>
    /// classe che descrive un singolo sconti o maggiorazione
    /// </summary>
    public class Xml_Mec_ScontoMaggiorazione
    {
        /// <summary>
        /// percentuale Sconto o maggiorazione
        /// </summary>
        public double percentuale { get; set; }
        /// <summary>
        /// valore di partenza
        /// </summary>
        public double valoreIniziale { get; set; }
        /// <summary>
        /// valoreFinale = valoreIniziale - sconto% (Sconta) ( se negativo maggiorazione)
        /// </summary>
        public double valoreFinale { get; set; }

        /// <summary>
        /// Id dello sconto o maggiorazione si deve creare in ordine corretto gia'.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// Free text that is written to the Type element as it is.
        /// </summary>
        public string tipo { get; set; }
        public Xml_Mec_ScontoMaggiorazione()
        {
        }

        /// <summary>
        /// NazioneLingua only selects the separator used for Result.
        /// </summary>
        public string GetBralarexXml(string NazioneLingua)
        {


            string bralarex = "";

            using (StringWriter sw = new System.IO.StringWriter())
            {
                //Impostazione della cultura per acquisire il separatore decimale
                var culture = new System.Globalization.CultureInfo(NazioneLingua);
                // An empty NazioneLingua gives the invariant culture, whose separator is a dot.
                System.Globalization.NumberFormatInfo numberFormat = culture.NumberFormat;
                string output;

                using (XmlWriter writer = XmlWriter.Create(sw))
                {
                    writer.WriteStartElement("bralarex", "DiscountSurcharge", "urn:bralarex");
                    writer.WriteStartElement("bralarex", "id", "urn:bralarex");
                    // Ids are written as integers, so no separator is involved.
                    writer.WriteString(id.ToString());
                    writer.WriteEndElement();

                    writer.WriteStartElement("bralarex", "Type", "urn:bralarex");
                    writer.WriteString(tipo);
                    writer.WriteEndElement();
                    writer.WriteStartElement("bralarex", "Percentage", "urn:bralarex");
                    // Percentage is formatted with the invariant culture, so it always uses a
                    // dot. For example, 12.5 is written as "12.5".
                    writer.WriteString(percentuale.ToString(CultureInfo.InvariantCulture));
                    writer.WriteEndElement();
                    writer.WriteStartElement("bralarex", "Result", "urn:bralarex");
                    // Formatting with the invariant culture gives a dot whatever the current culture.
                    writer.WriteString(valoreFinale.ToString(CultureInfo.InvariantCulture).Replace(numberFormat.NumberDecimalSeparator, "."));
                    writer.WriteEndElement();

                    writer.WriteEndElement(); //DiscountSurcharge
                }

                // The declaration is renamed and then removed.
                output = sw.ToString().Replace("utf-16", "utf-8");

                output = output.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "");
                output = output.Replace(@"xmlns:cac=""urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2""", "");
                output = output.Replace(@"xmlns:cbc=""urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2""", "");

                bralarex += output;
            }

            return bralarex;
        }
    }
}
