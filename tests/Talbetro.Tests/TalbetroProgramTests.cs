/*
 * Runs the print path end to end without the window. It builds a quote, serializes it to the .p23
 * XML, transforms it with the shipped XSLT into XSL-FO, and then looks for the quote's values in
 * the FO blocks. The whole run happens under it-IT, so the dotted numbers it expects show that
 * formatting does not follow the thread culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using ValtaVio.Tabelle;
using Xunit;

namespace Talbetro.Tests
{
    public class TalbetroProgramTests
    {
        [Fact]
        public void Stampa_P23ConXslt_DaXslFoConCodiceQuantitaEPrezzo()
        {
            // PrintMenuItem_Click short of the window: the .p23 text in a file, the template that the
            // build copies to Data\Docs, the FO text loaded as the renderer gets it. Under it-IT the
            // numbers must come out with a dot.
            CultureInfo culturaPrima = Thread.CurrentThread.CurrentCulture, linguaPrima = Thread.CurrentThread.CurrentUICulture;
            // it-IT uses a comma as decimal separator, so finding "12.5" in the output proves the
            // numbers are written culture-invariant.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
            string filePath_temp = Path.GetTempFileName(), fo_filePath = Path.GetTempFileName();
            try
            {
                PreventivoTalbetro p = new PreventivoTalbetro();
                p.tipoPreventivo = TipoPreventivoTalbetro.TRAVI_PROFILI;
                p.RecordArticolo2.Codice = "ART-77";
                p.QtaOrdinata = 12.5;
                p.PrezzoLordo = 345.5;
                ComponenteP22 riga = new ComponenteP22 { Qty = 2, DimX = 100, DimY = 50, DimZ = 3 };
                riga.MaterialeDettagli.Descrizione = "Lamiera S235";
                p.distintaBase.Add(riga);
                foreach (string voce in new[] { "Material", "ProductionCycle", "Setup", "Otherdata", "Total" })
                {
                    p.riepilogoCiclo.Add(new ValoreCiclo { Descrizione = voce, DescrizioneIngleseFissa = voce, Valore = 10, TotaleCosto = 40 });
                }

                // The culture name is passed explicitly. CreateXml then receives the UI culture,
                // which is it-IT here.
                Bralarex.XmlDoc.Xml_Mec_Brinelio p23 = ControlliMekerp.WrapperUBLServer.StampaBrinelio(p, CultureInfo.CurrentCulture.Name);
                File.WriteAllText(filePath_temp, p23.CreateXml(Thread.CurrentThread.CurrentUICulture.ToString()));

                System.Xml.Xsl.XslCompiledTransform xslt = new System.Xml.Xsl.XslCompiledTransform();
                // Loads the template from the test's base directory. If the build did not copy it
                // there, Load throws and the test fails before any assertion.
                xslt.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Docs", "p23_v2_0.xslt"));
                using (StringWriter writer = new StringWriter())
                {
                    xslt.Transform(filePath_temp, null, writer);
                    // A StringWriter reports UTF-16, so the transform declares utf-16.
                    // WriteAllText writes UTF-8, and the declaration is rewritten so that
                    // XmlDocument.Load accepts the file.
                    File.WriteAllText(fo_filePath, writer.ToString().Replace("utf-16", "utf-8"));
                }
                XmlDocument fo = new XmlDocument();
                fo.Load(fo_filePath);

                // Collects the text of every fo:block in the XSL-FO namespace.
                string[] blocchi = fo.GetElementsByTagName("block", "http://www.w3.org/1999/XSL/Format").Cast<XmlNode>().Select(b => b.InnerText).ToArray();
                Assert.Contains(blocchi, b => b.Contains("ART-77"));
                Assert.Contains(blocchi, b => b.Contains("12.5"));
                Assert.Contains(blocchi, b => b.Contains("345.5"));
                // Unlike the substring checks above, the material description must fill a whole
                // block on its own.
                Assert.Contains("Lamiera S235", blocchi);
            }
            finally
            {
                // Restores both cultures so that later tests on this thread run unaffected.
                Thread.CurrentThread.CurrentCulture = culturaPrima;
                Thread.CurrentThread.CurrentUICulture = linguaPrima;
                // Deletes the temp files even when an assertion failed.
                File.Delete(filePath_temp);
                File.Delete(fo_filePath);
            }
        }
    }
}
