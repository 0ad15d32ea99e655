// Stand-in for FO.NET (Fonet), the XSL-FO to PDF renderer: writes the text of the document's fo:block
// elements (the blocks of a table row on one line) into a plain PDF, Helvetica 10pt on A4 pages.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Fonet.Render.Pdf;

namespace Fonet
{
    public class FonetDriver
    {
        private const string FO = "http://www.w3.org/1999/XSL/Format";
        private const int RighePerPagina = 54;
        private const int CaratteriPerRiga = 90;

        /// <summary>
        /// Options is never read here, whereas FO.NET uses its font settings, such as FontType,
        /// when it writes the PDF.
        /// </summary>
        public PdfRendererOptions Options { get; set; }

        public void Render(XmlDocument doc, Stream output)
        {
            List<string> righe = new List<string>();
            Raccogli(doc.DocumentElement, righe);

            // Text is encoded in Windows-1252 and set only in the standard Helvetica, so
            // characters outside that code page become '?', whereas FO.NET can embed fonts for
            // them.
            Encoding ansi = Encoding.GetEncoding(1252);
            MemoryStream pdf = new MemoryStream();
            List<long> posizioni = new List<long>();
            System.Action<string> scrivi = s => { byte[] b = ansi.GetBytes(s); pdf.Write(b, 0, b.Length); };
            System.Action<string> oggetto = s => { posizioni.Add(pdf.Length); scrivi((posizioni.Count) + " 0 obj\n" + s + "\nendobj\n"); };

            int pagine = System.Math.Max(1, (righe.Count + RighePerPagina - 1) / RighePerPagina);
            StringBuilder figli = new StringBuilder();
            for (int p = 0; p < pagine; p++) figli.Append(4 + 2 * p).Append(" 0 R ");

            scrivi("%PDF-1.4\n");
            oggetto("<< /Type /Catalog /Pages 2 0 R >>");
            oggetto("<< /Type /Pages /Kids [" + figli + "] /Count " + pagine + " >>");
            oggetto("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            for (int p = 0; p < pagine; p++)
            {
                StringBuilder testo = new StringBuilder("BT /F1 10 Tf 14 TL 50 800 Td\n");
                for (int r = p * RighePerPagina; r < righe.Count && r < (p + 1) * RighePerPagina; r++)
                {
                    testo.Append('(').Append(righe[r].Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                }
                testo.Append("ET");
                // Every page is A4 (595 x 842 points) here, while FO.NET takes the page size and
                // margins from the document's page masters.
                oggetto("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>");
                oggetto("<< /Length " + ansi.GetByteCount(testo.ToString()) + " >>\nstream\n" + testo + "\nendstream");
            }

            long xref = pdf.Length;
            scrivi("xref\n0 " + (posizioni.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long pos in posizioni) scrivi(pos.ToString("D10") + " 00000 n \n");
            scrivi("trailer\n<< /Size " + (posizioni.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            pdf.WriteTo(output);
            output.Flush();
        }

        private static void Raccogli(XmlNode nodo, List<string> righe)
        {
            foreach (XmlNode figlio in nodo.ChildNodes)
            {
                if (figlio.NamespaceURI == FO && figlio.LocalName == "table-row")
                {
                    List<string> celle = new List<string>();
                    foreach (XmlNode blocco in figlio.SelectNodes(".//*[local-name()='block']"))
                    {
                        if (blocco.NamespaceURI == FO && TestoProprio(blocco).Length > 0) celle.Add(TestoProprio(blocco));
                    }
                    Aggiungi(string.Join("   ", celle), righe);
                }
                else if (figlio.NamespaceURI == FO && figlio.LocalName == "block")
                {
                    Aggiungi(TestoProprio(figlio), righe);
                    Raccogli(figlio, righe);
                }
                else
                {
                    Raccogli(figlio, righe);
                }
            }
        }

        // The text of a block without the text of the blocks inside it, with white space collapsed.
        private static string TestoProprio(XmlNode blocco)
        {
            StringBuilder testo = new StringBuilder();
            foreach (XmlNode figlio in blocco.ChildNodes)
            {
                if (figlio.NodeType == XmlNodeType.Text || figlio.NodeType == XmlNodeType.CDATA || figlio.NodeType == XmlNodeType.SignificantWhitespace || figlio.NodeType == XmlNodeType.Whitespace)
                    testo.Append(figlio.Value);
                else if (figlio.NodeType == XmlNodeType.Element && !(figlio.NamespaceURI == FO && figlio.LocalName == "block"))
                    testo.Append(TestoProprio(figlio));
            }
            return string.Join(" ", testo.ToString().Split(new[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
        }

        private static void Aggiungi(string riga, List<string> righe)
        {
            for (int i = 0; i < riga.Length; i += CaratteriPerRiga)
            {
                righe.Add(riga.Substring(i, System.Math.Min(CaratteriPerRiga, riga.Length - i)));
            }
        }
    }
}
