using System;
using System.Xml;
using System.Globalization;
using System.IO;

namespace Bralarex.XmlDoc
{
    /// <summary>
    /// Rappresenta un Prodotto in tutte le sue possibili viste (prodotto a catalogo, riga pesata di un documento commerciale, articolo in sconta di);
    /// </summary>
    public class Xml_Mec_Articolo : Ubl_Mec_Item
    {
        #region A
        /// <summary>
        /// Peso netto per 1 unita del prodotto
        /// </summary>
        public double PesoNetto { get; set; }
        /// <summary>
        /// Peso lordo per 1 unita del prodotto
        /// </summary>
        public double PesoLordo { get; set; }
        /// <summary>
        /// Costo materiale per 1 unita del prodotto
        /// </summary>
        public double CostoMateriale { get; set; }
       #endregion

        public Xml_Mec_Articolo()
            : base()
        {
        }

        /// <summary>
        /// Returns the UBL Item fragment followed by a sibling bralarex:Item that holds the weights
        /// and the cost.
        /// </summary>
        public string GetBralarexXml(string NazioneLingua, System.Xml.XmlWriterSettings settings = null)
        {
            if (settings == null)
            {
                settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.NewLineOnAttributes = true;
            }

            string bralarex = "";

            // This overload has no blank fallback, so an empty NazioneLingua gives the invariant
            // culture.
            bralarex += GetXml(NazioneLingua); //cac e cbc
            
            using (StringWriter sw = new System.IO.StringWriter())
            {
                //Impostazione della cultura per acquisire il separatore decimale
                var culture = new System.Globalization.CultureInfo(NazioneLingua);
                System.Globalization.NumberFormatInfo numberFormat = culture.NumberFormat;
                string output;

                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    writer.WriteStartElement("bralarex", "Item", "urn:bralarex");
                    writer.WriteStartElement("bralarex", "NetWeight", "urn:bralarex");
                    // Double.ToString uses the NazioneLingua culture, so the swap always yields a
                    // dot separator. For example, 1,5 under it-IT gives 1.5.
                    writer.WriteString(PesoNetto.ToString(numberFormat).Replace(numberFormat.NumberDecimalSeparator, "."));
                    writer.WriteEndElement(); //NetWeight
                    writer.WriteStartElement("bralarex", "GrossWeight", "urn:bralarex");
                    writer.WriteString(PesoLordo.ToString(numberFormat).Replace(numberFormat.NumberDecimalSeparator, "."));
                    writer.WriteEndElement();
                    writer.WriteStartElement("bralarex", "MaterialCost", "urn:bralarex");
                    writer.WriteString(CostoMateriale.ToString(numberFormat).Replace(numberFormat.NumberDecimalSeparator, "."));
                    writer.WriteEndElement();

                    writer.WriteEndElement();
                }


                // The declaration is renamed and then removed.
                output = sw.ToString().Replace("utf-16", "utf-8");

                output = output.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "");
                // The bralarex prefix declaration is not stripped here, so it stays on
                // bralarex:Item.
                output = output.Replace(@"xmlns:cac=""urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2""", "");
                output = output.Replace(@"xmlns:cbc=""urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2""", "");
                // The two fragments are concatenated with no common parent.
                bralarex += output;
            }

            return bralarex;
        }

    }
}
