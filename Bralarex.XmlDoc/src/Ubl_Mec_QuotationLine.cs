/*
 * Serialises a UBL cac:QuotationLine made of an ID, a Note and the line item fragment from litem,
 * spliced raw. Before writing, it forces CRLF line breaks on the settings. That same settings
 * object is then handed to litem, which passes it on to Price and Item, so the whole line shares
 * one newline style.
 */
using System;
using System.IO;
using System.Xml;

namespace Bralarex.XmlDoc
{
    public class Ubl_Mec_QuotationLine
    {
        public string IDRiga { get; set; }
        public Ubl_Mec_LineItem litem { get; set; }
        public string Note { get; set; }
        public Ubl_Mec_QuotationLine()
        {
            litem = new Ubl_Mec_LineItem();
            // Lines are numbered "1" until a caller sets IDRiga.
            IDRiga = "1";
        }

        public virtual string GetXml(string NazioneLingua = "",  XmlWriterSettings settings = null)
        {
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

            // These assignments change the settings object itself, including one supplied by a
            // caller. With Replace, a Note of "a\nb" is written with "\r\n" between the parts.
            settings.NewLineChars = "\r\n";
            settings.NewLineHandling = NewLineHandling.Replace;
            using (StringWriter sw = new System.IO.StringWriter())
            {
                string output;
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    writer.WriteStartElement("cac", "QuotationLine", "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
                    writer.WriteStartElement("cbc", "ID", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    writer.WriteString(IDRiga);
                    writer.WriteEndElement();
                    writer.WriteStartElement("cbc", "Note", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    // A null Note produces an empty cbc:Note element.
                    writer.WriteString(Note);
                    writer.WriteEndElement(); //Note
                    // The already-normalised language is passed down, so litem and its children
                    // never see a blank name.
                    writer.WriteRaw(litem.GetXml(NazioneLingua, settings));
                    writer.WriteEndElement(); //QuotationLine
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
