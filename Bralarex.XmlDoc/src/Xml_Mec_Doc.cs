/*
 * Builds a UBL-style quotation XML document as a string from string-valued properties. The root is
 * named after DocumentName and carries the cac, cbc, bralarex and bralarexvoc namespace
 * declarations, followed by a few cbc header elements and then a vocabulary block of Mec_ labels.
 * GetBralarexXml writes that block through its own writer and turns it into a bare text fragment
 * by deleting the XML declaration and the namespace declaration. CreateXml then splices the
 * fragment in with WriteRaw, so the prefix resolves against the root. Both methods write to a
 * StringWriter, whose UTF-16 encoding ends up in the declaration, and then rewrite "utf-16" to
 * "utf-8" in the text.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Bralarex.XmlDoc
{
    /// <summary>
    /// Base quotation document: UBL header fields plus Mec_ labels that are written as the
    /// bralarexvoc vocabulary block.
    /// </summary>
    public class Xml_Mec_Doc
    {
        #region " Property "
        /// <summary>
        /// Written twice by CreateXml: as the version attribute of the root and as an unprefixed
        /// VersionDoc child element.
        /// </summary>
        public String VersionDoc { get; set; }
        public String UBLVersionID { get; set; }
        public String ID { get; set; }
        /// <summary>
        /// Header values are written verbatim as element text; no date or code format is checked,
        /// so callers must pass them already formatted.
        /// </summary>
        public String IssueDate { get; set; }
        public String DueDate { get; set; }
        public String Note { get; set; }
        public String DocumentCurrencyCode { get; set; }
        public String TaxPointDate { get; set; }
        /// <summary>
        /// Used as the local name of the root element, with no namespace, so it must be a valid XML
        /// name or XmlWriter throws when CreateXml starts the root.
        /// </summary>
        public String DocumentName { get; set; }

        /// <summary>
        /// The Mec_ properties become bralarexvoc children in GetBralarexXml under English element
        /// names (Mec_Altezza as Height, Mec_Collaudo as Measurement_parts and so on), in the order
        /// that method writes them rather than the order declared here.
        /// </summary>
        public String Mec_DocumentName { get; set; }
        public String Mec_Descrizione { get; set; }
        public String Mec_Item { get; set; }
        public String Mec_Quantita { get; set; }
        /// <summary>
        /// A Char converted with ToString for output, so the separator is always exactly one
        /// character.
        /// </summary>
        public Char Mec_DecimalSeparator { get; set; }
        public String Mec_BillOfMaterial { get; set; }
        public String Mec_Material { get; set; }   
        public String Mec_Altezza { get; set; }
        public String Mec_Larghezza { get; set; }
        public String Mec_Spessore { get; set; }
        public String Mec_Area { get; set; }
        public String Mec_Peso { get; set; }
        public String Mec_PesoNetto { get; set; }
        public String Mec_PesoLordo { get; set; }
        public String Mec_Costo { get; set; }
        public String Mec_Costi { get; set; }
        public String Mec_ProductionCycle { get; set; }
        public String Mec_Task { get; set; }
        public String Mec_HourlyCost { get; set; }
        public String Mec_CostProcessing { get; set; }
        public String Mec_CostSetup { get; set; }
        public String Mec_CostAdded { get; set; }
        public String Mec_TimeProcessing { get; set; }
        public String Mec_TimeSetup { get; set; }
        public String Mec_Total { get; set; }
        public String Mec_Prezzo { get; set; }
        public String Mec_PrezzoCliente { get; set; }
        public String Mec_Note { get; set; }
        public String Mec_Sfrido { get; set; }
        public String Mec_Collaudo { get; set; }
        #endregion

        /// <summary>
        /// Only these four defaults are set; every other property stays null until assigned.
        /// </summary>
        public Xml_Mec_Doc()
        {
            VersionDoc = "1.0";
            DocumentCurrencyCode = "EUR";
            DocumentName = "DocumentBase";
            Mec_DecimalSeparator = ',';
        }

        #region " Funzioni "
        /// <summary>
        /// Returns a fragment meant for WriteRaw inside a root that declares the bralarexvoc prefix;
        /// the declaration and namespace attributes are stripped.
        /// </summary>
        public String GetBralarexXml(String language, XmlWriterSettings settings = null)
        {
            // Without caller settings the fragment is indented with each attribute on its own
            // line, and an XML declaration is written that the end of this method strips. Supplied
            // settings are used as they are, and nothing here overrides their declaration or
            // encoding options.
            if (settings == null)
            {
                XmlWriterSettings s = new XmlWriterSettings();
                s.Indent = true;
                settings = s;
                settings.NewLineOnAttributes = true;
            }
            using (StringWriter txtWr = new StringWriter())
            {
                using (XmlWriter xtw = XmlWriter.Create(txtWr, settings))
                {
                    // Root of the fragment; the writer declares xmlns:bralarexvoc on this element
                    // only, because every child reuses the same prefix and namespace, which is why
                    // one Replace at the end removes it.
                    xtw.WriteStartElement("bralarexvoc", "Vocabolary", "urn:bralarex:vocabolary");

                    // Each label below is one element holding its property as escaped text, so
                    // characters such as < or & in a value come out as entities rather than
                    // markup.
                    xtw.WriteStartElement("bralarexvoc", "DocumentName", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_DocumentName);
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("bralarexvoc", "Description", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Descrizione);
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("bralarexvoc", "Item", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Item);
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("bralarexvoc", "Quantity", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Quantita);
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("bralarexvoc", "DecimalSeparator", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_DecimalSeparator.ToString());
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("bralarexvoc", "BillOfMaterial", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_BillOfMaterial);
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("bralarexvoc", "Material", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Material);
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("bralarexvoc", "Height", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Altezza);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "Width", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Larghezza);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "Thickness", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Spessore);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "Area", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Area);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "Weight", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Peso);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "NetWeight", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_PesoNetto);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "GrossWeight", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_PesoLordo);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "Cost", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Costo);
                    xtw.WriteEndElement();

                    // Mec_Collaudo is written here under the name Measurement_parts, between Cost
                    // and ProductionCycle; anything reading the output by element name must use
                    // that name.
                    xtw.WriteStartElement("bralarexvoc", "Measurement_parts", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Collaudo);
                    xtw.WriteEndElement();                    

                    xtw.WriteStartElement("bralarexvoc", "ProductionCycle", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_ProductionCycle);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "Task", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Task);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "HourlyCost", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_HourlyCost);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "CostProcessing", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_CostProcessing);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "CostSetup", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_CostSetup);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "CostAdded", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_CostAdded);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "TimeProcessing", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_TimeProcessing);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "TimeSetup", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_TimeSetup);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "Total", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Total);
                    xtw.WriteEndElement();
                    // Mec_Costi is emitted after Total, not beside Mec_Costo, so the output order
                    // follows this sequence rather than the property list.
                    xtw.WriteStartElement("bralarexvoc", "Costs", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Costi);
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("bralarexvoc", "Price", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Prezzo);
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("bralarexvoc", "PriceCustomer", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_PrezzoCliente);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "Comments", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Note);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("bralarexvoc", "Waste", "urn:bralarex:vocabolary");
                    xtw.WriteString(Mec_Sfrido);
                    xtw.WriteEndElement();

                    // Closes Vocabolary; the inner using then disposes the writer, which flushes
                    // it so txtWr holds the full text before it is read below.
                    xtw.WriteEndElement();
                }
                // StringWriter reports UTF-16, so the writer's automatic declaration reads
                // encoding="utf-16"; it is relabelled first so the exact string on the next line
                // matches. Example: <?xml version="1.0" encoding="utf-16"?> becomes the utf-8 form
                // and is then deleted. With caller settings that omit the declaration or add a
                // standalone attribute, the next line finds nothing to remove.
                String xml = txtWr.ToString().Replace("utf-16", "utf-8");
                xml = xml.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "");
                xml = xml.Replace(@"xmlns:bralarex=""urn:bralarex""", "");
                // Only the attribute text is removed and the whitespace before it stays, so with
                // the default settings the Vocabolary start tag ends in a line break and
                // indentation before >, which is still valid XML.
                xml = xml.Replace(@"xmlns:bralarexvoc=""urn:bralarex:vocabolary""", "");
                return xml;
            }
        }
        /// <summary>
        /// Not virtual, so a derived document reached through an Xml_Mec_Doc reference runs this
        /// version, whose call to GetBralarexXml binds to the two-parameter method of this class
        /// and writes only the vocabulary labels.
        /// </summary>
        public String CreateXml(String language)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // When the target is a TextWriter the declaration takes the TextWriter's encoding, so
            // this UTF8 setting does not reach the output; the Replace at the end produces the
            // utf-8 label instead.
            settings.Encoding = System.Text.Encoding.UTF8;
            using (StringWriter txtWr = new StringWriter())
            {
                using (XmlWriter xtw = XmlWriter.Create(txtWr, settings))
                {                    
                    // Passing false yields standalone="no" in the declaration, and unlike the
                    // fragment's declaration this one is kept in the returned string.
                    xtw.WriteStartDocument(false);
                    // The root name comes from DocumentName without a namespace, so it is
                    // DocumentBase unless a caller or a derived constructor changes it.
                    xtw.WriteStartElement(DocumentName);
                    xtw.WriteAttributeString("version", VersionDoc);
                    xtw.WriteAttributeString("xmlns", "cac", null, "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
                    xtw.WriteAttributeString("xmlns", "cbc", null, "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    // Any bralarex-prefixed text that derived documents later add with WriteRaw
                    // resolves against this declaration, since WriteRaw adds no declarations of
                    // its own.
                    xtw.WriteAttributeString("xmlns", "bralarex", null, "urn:bralarex");
                    xtw.WriteAttributeString("xmlns", "bralarexvoc", null, "urn:bralarex:vocabolary");

                    // The cbc elements use the CommonBasicComponents namespace already declared on
                    // the root, so the writer reuses the cbc prefix without redeclaring it on each
                    // element.
                    xtw.WriteStartElement("cbc", "UBLVersionID", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    xtw.WriteString(UBLVersionID);
                    xtw.WriteEndElement();

                    // Written with no prefix and no namespace, inside a root that declares no
                    // default namespace.
                    xtw.WriteStartElement("VersionDoc");
                    xtw.WriteString(VersionDoc);
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("cbc", "ID", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    xtw.WriteString(ID);
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("cbc", "IssueDate", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    xtw.WriteString(IssueDate);
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("cbc", "Note", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    xtw.WriteString(Note);
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("cbc", "TaxPointDate", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    xtw.WriteString(TaxPointDate);
                    xtw.WriteEndElement();

                    xtw.WriteStartElement("cbc", "DocumentCurrencyCode", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    xtw.WriteString(DocumentCurrencyCode);
                    xtw.WriteEndElement();
                    
                    // The vocabulary fragment is inserted raw and depends on the bralarexvoc prefix
                    // declared on the root above; removing that declaration breaks the output.
                    xtw.WriteRaw(GetBralarexXml(language));
                    // Closes the root; disposing the writer flushes it before txtWr is read.
                    xtw.WriteEndElement();
                }
                // The declaration is kept and only its encoding label changes; the returned string
                // is still UTF-16 in memory, so the label only holds if the caller saves it as
                // UTF-8.
                return txtWr.ToString().Replace("utf-16", "utf-8");
            }
        }
        #endregion
    }
}
