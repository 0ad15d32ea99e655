/*
 * Extends the base quotation document into a P23 document. After the vocabulary labels, its output
 * adds the quotationLine fragment, a bill of material block, a work-process block and the
 * riepilogo_ciclo and ricariche fragments. CreateXml writes the root and the cbc header itself,
 * then splices in raw text from Codice and from the one-parameter GetBralarexXml. That method
 * concatenates fragments returned by member objects with the output of two local writers whose XML
 * and namespace declarations are stripped. As a result, every piece relies on the prefixes
 * declared on the P23 root.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Xml.Linq;
namespace Bralarex.XmlDoc
{
    public class Xml_Mec_P23 : Xml_Mec_Doc
    {
        #region " Property "
        public Ubl_Mec_Item Codice { get; set; }
        public String Cultura { get; set; }
        public Xml_Mec_MaterialeDettagli MaterialePrincipale { get; set; }
        public List<Xml_Mec_DistintaP22> distinta { get; set; }
        public List<Xml_Mec_CicloP22> ciclo { get; set; }
        public Xml_Mec_CicloP22_Riepilogo_Lista riepilogo_ciclo { get; set; }
        public String PriceAmount { get; set; }
        public Ubl_Mec_QuotationLine quotationLine { get; set; }
        public Xml_Mec_ScontoMaggiorazione_Lista ricariche { get; set; }
        /// <summary>
        /// Unlike the Mec_ labels this is a number, and its GeneralWaste output ignores
        /// Mec_DecimalSeparator.
        /// </summary>
        public double sfridoGenerale { get; set; }
        #endregion
        #region " Construtor "
        /// <summary>
        /// The base constructor runs first, so VersionDoc, currency and separator keep the base
        /// defaults and only DocumentName is replaced. All child members start as empty instances,
        /// which GetBralarexXml relies on for the members it uses without a null check.
        /// </summary>
        public Xml_Mec_P23(String cultura)
        {          
            DocumentName = "P23";
            Codice = new Ubl_Mec_Item();
            MaterialePrincipale = new Xml_Mec_MaterialeDettagli();
            distinta = new List<Xml_Mec_DistintaP22>();
            ciclo = new List<Xml_Mec_CicloP22>();
            riepilogo_ciclo = new Xml_Mec_CicloP22_Riepilogo_Lista();
            quotationLine = new Ubl_Mec_QuotationLine();
            ricariche = new Xml_Mec_ScontoMaggiorazione_Lista(3);
            sfridoGenerale = 0;
        }
        public Xml_Mec_P23() : this("en-US") { }
        #endregion
        #region " Funzioni "
        /// <summary>
        /// Defaults the language to "it". This overload and CreateXml(String) hide the base
        /// CreateXml rather than override it.
        /// </summary>
        public String CreateXml()            
        {            
            return CreateXml("it");            
        }
        public String CreateXml(String language)
        {            
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = System.Text.Encoding.UTF8;
            // Unlike the base, each root attribute is put on its own line.
            settings.NewLineOnAttributes = true;
            using (StringWriter txtWr = new StringWriter())
            {            
                using (XmlWriter xtw = XmlWriter.Create(txtWr, settings))
                {                    
                    // Same root and header layout as the base, except that no VersionDoc child
                    // element is written; the version appears only as the root attribute.
                    xtw.WriteStartDocument(false);
                    xtw.WriteStartElement(DocumentName);  
                    xtw.WriteAttributeString("version", VersionDoc);  
                    xtw.WriteAttributeString("xmlns", "cac", null, "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");  
                    xtw.WriteAttributeString("xmlns", "cbc", null, "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");  
                    xtw.WriteAttributeString("xmlns", "bralarex", null, "urn:bralarex");
                    xtw.WriteAttributeString("xmlns", "bralarexvoc", null, "urn:bralarex:vocabolary");

                    xtw.WriteStartElement("cbc", "UBLVersionID", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                    xtw.WriteString(UBLVersionID);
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

                    // Codice is the only member checked here; a null Codice just omits its
                    // fragment, which goes in ahead of the vocabulary text.
                    if (Codice != null)
                    {
                        xtw.WriteRaw(Codice.GetXml(language));
                    }

                    // Binds to the virtual one-parameter GetBralarexXml of this class, not the
                    // base two-parameter one, because C# picks applicable methods from the most
                    // derived class first.
                    xtw.WriteRaw(GetBralarexXml(language));
                    xtw.WriteEndElement();
                }                                
                return txtWr.ToString().Replace("utf-16", "utf-8");
            }
        }
        /// <summary>
        /// Returns one string in a fixed order: base vocabulary, quotationLine, BillOfMaterial,
        /// WorkProcessP23, riepilogo_ciclo and ricariche, separated by line breaks. It has several
        /// top-level elements and no declarations, so it only parses once placed under a root that
        /// declares the prefixes.
        /// </summary>
        public virtual String GetBralarexXml(String language)
        {
            // The explicit null selects the base two-parameter method; writing
            // GetBralarexXml(language) here would bind back to this method and recurse without
            // end.
            String xmlPiene = GetBralarexXml(language, null);
            xmlPiene += Environment.NewLine;
            // quotationLine, riepilogo_ciclo and ricariche are used without null checks, so
            // setting any of them to null makes this method throw NullReferenceException.
            xmlPiene += quotationLine.GetXml(language); 
            xmlPiene += Environment.NewLine; 

            using (StringWriter txtWr = new StringWriter())
            {
                // Default settings mean no indentation and an automatic UTF-16 declaration, which
                // is relabelled and removed below exactly as in the base fragment.
                using (XmlWriter xtw = XmlWriter.Create(txtWr))
                {
                    xtw.WriteStartElement("bralarex", "BillOfMaterial", "urn:bralarex");
                    // MaterialFirst is written only for a non-null material whose Description has
                    // visible characters; a Description of "   " trims to length 0 and is skipped.
                    if (MaterialePrincipale != null)
                    {
                        if (MaterialePrincipale.Description != null)
                        {
                            if (MaterialePrincipale.Description.Trim().Length > 0)
                            {
                                xtw.WriteStartElement("bralarex", "MaterialFirst", "urn:bralarex");
                                xtw.WriteRaw(MaterialePrincipale.GetBralarexXml(language));
                                xtw.WriteEndElement();
                            }
                        }
                    }

                    xtw.WriteStartElement("bralarex", "GeneralWaste", "urn:bralarex");
                    // XmlConvert.ToString ignores the current culture, so 0.5 is always written
                    // as "0.5".
                    xtw.WriteString(XmlConvert.ToString(sfridoGenerale));
                    xtw.WriteEndElement();

                    // A null or empty distinta omits the List wrapper altogether instead of
                    // writing an empty one.
                    if (distinta != null)
                    {
                        if (distinta.Count > 0)
                        {
                            xtw.WriteStartElement("bralarex", "List", "urn:bralarex");
                            foreach (Xml_Mec_DistintaP22 d in distinta)
                            {
                                xtw.WriteRaw(d.GetBralarexXml(language));
                            }
                            xtw.WriteEndElement();
                        }
                    }
                    
                    xtw.WriteEndElement();
                }

                String xml = txtWr.ToString().Replace("utf-16", "utf-8");
                xml = xml.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "");
                // Removes the namespace declaration so the fragment takes the bralarex prefix from
                // the root when inserted raw; the fragment is not valid XML on its own.
                xml = xml.Replace(@"xmlns:bralarex=""urn:bralarex""", "");
                xmlPiene += xml;
            }
            xmlPiene += Environment.NewLine;

            using (StringWriter txtWr = new StringWriter())
            {
                using (XmlWriter xtw = XmlWriter.Create(txtWr))
                {
                    xtw.WriteStartElement("bralarex", "WorkProcessP23", "urn:bralarex");
                    // With no processes the block collapses to an empty element; an empty ciclo
                    // gives <bralarex:WorkProcessP23  /> once the declaration is stripped.
                    if (ciclo != null)
                    {
                        if (ciclo.Count > 0)
                        {
                            xtw.WriteStartElement("bralarex", "ListProcesses", "urn:bralarex");
                            foreach (Xml_Mec_CicloP22 c in ciclo)
                            {
                                xtw.WriteRaw(c.GetBralarexXml(language));
                            }
                            xtw.WriteEndElement();
                        }
                    }
                    xtw.WriteEndElement();
                }

                String xml = txtWr.ToString().Replace("utf-16", "utf-8");
                xml = xml.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "");
                // No other declaration needs removing because text passed to WriteRaw is not
                // parsed, so this writer never declares prefixes used inside it.
                xml = xml.Replace(@"xmlns:bralarex=""urn:bralarex""", "");
                xmlPiene += xml;
            }
            xmlPiene += Environment.NewLine;

            String xmlRiepilogoCiclo = "";
            // The riepilogo_ciclo and ricariche fragments are appended exactly as returned, with
            // no stripping here, so any declarations in them must already be removed by their own
            // GetBralarexXml.
            xmlRiepilogoCiclo = riepilogo_ciclo.GetBralarexXml(language);
            xmlPiene += xmlRiepilogoCiclo;
            xmlPiene += Environment.NewLine;
            xmlPiene += Environment.NewLine;

            String xmlSconti = "";
            xmlSconti = ricariche.GetBralarexXml(language);
            xmlPiene += xmlSconti;
            xmlPiene += Environment.NewLine;

            return xmlPiene;
        }
        public String CreateXmlwithLINQ()
        {
            XDocument d = new XDocument(new XDeclaration("1.0", "utf-8", "yes"));
            return d.ToString();
        }
        #endregion
    }
}
