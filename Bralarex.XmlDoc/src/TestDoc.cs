/*
 * Builds a fixed XML string: an indented declaration followed by one empty Test element, returned
 * as text whose declaration is relabelled utf-8.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;

namespace Bralarex.XmlDoc
{
    /// <summary>
    /// Test Document
    /// </summary>
    public class TestDoc
    {
        /// <summary>
        /// Creazione del nuovo documento
        /// </summary>
        /// <returns>
        /// Xml
        /// </returns>
        public string CreateXml()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // The StringWriter decides the encoding, UTF-16, so this setting does not change the
            // declaration; the later Replace does.
            settings.Encoding = Encoding.UTF8;

            using (StringWriter sw = new System.IO.StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    // False adds standalone="no" to the declaration.
                    writer.WriteStartDocument(false);
                    writer.WriteStartElement("Test");
                    writer.WriteEndElement();
                }
                string output = sw.ToString().Replace("utf-16", "utf-8");
                return output;
            }
        }
    }
}
