/*
 * Round-trips quotes through the .p23 format: StampaBrinelio builds the document, CreateXml writes
 * it to a temp file, and CaricaPreventivo_Brinelio reads it back. Preventivo supplies one fixed
 * quote with one component, one machining phase and the five cost rows. SalvaERileggi either saves
 * that quote or writes raw text it is given, which lets tests alter the XML first. The tests check
 * field survival per quote kind, decimals across cultures, and fallback for an unknown kind.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using ControlliMekerp;
using ValtaVio.Tabelle;
using Xunit;

namespace Talbetro.Tests
{
    public class WrapperUBLServerTests
    {
        /// <summary>
        /// Builds a fresh quote on every call, so tests can compare a read-back quote against an
        /// untouched one.
        /// </summary>
        private static PreventivoTalbetro Preventivo(TipoPreventivoTalbetro tipo)
        {
            PreventivoTalbetro p = new PreventivoTalbetro();
            p.tipoPreventivo = tipo;
            p.RecordArticolo2.Codice = "ART-01";
            p.RecordArticolo2.Descrizione = "Staffa";
            p.QtaOrdinata = 12.5;
            p.DataCreazione = 20261214;
            p.PrezzoLordo = 345.5;
            // NumeroPieghe is set for every kind, but only light carpentry is expected to keep it
            // after reload.
            ComponenteP22 riga = new ComponenteP22 { Qty = 2, DimX = 100, DimY = 50, DimZ = 3, NumeroPieghe = 4, Sfrido = 10 };
            riga.MaterialeDettagli.Codice = 7;
            riga.MaterialeDettagli.Costo = 1.5;
            riga.MaterialeDettagli.PesoSpecifico = 7.85;
            p.distintaBase.Add(riga);
            LavorazioneP22 fase = new LavorazioneP22 { Codice = 3, Descrizione = "Laser", DescrizioneDefault = "LaserCutting" };
            fase.RecordP22_Lavorazione_Morfo.UM.Codice = "NR";
            p.ciclo.Add(fase);
            // the wizard's cost summary, always these five rows
            foreach (string voce in new[] { "Material", "ProductionCycle", "Setup", "Otherdata", "Total" })
            {
                p.riepilogoCiclo.Add(new ValoreCiclo { Descrizione = voce, DescrizioneIngleseFissa = voce, Valore = 10, TotaleCosto = 40 });
            }
            return p;
        }

        /// <summary>
        /// p is ignored, and may be null, when testo is given.
        /// </summary>
        private static PreventivoTalbetro SalvaERileggi(PreventivoTalbetro p, string testo = null)
        {
            // Under Mono, this must run before WrapperUBLServer's methods are compiled, so that a
            // reference to MessageBox can resolve. On Windows it does nothing.
            WpfSuMono.Prepara();
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, testo ?? WrapperUBLServer.StampaBrinelio(p, "en-US").CreateXml("en-US"));
                // Loading uses en-US explicitly. The thread culture is left as the caller set it.
                return WrapperUBLServer.CaricaPreventivo_Brinelio(file, "en-US");
            }
            finally { File.Delete(file); }
        }

        [Theory]
        [InlineData(TipoPreventivoTalbetro.carpenteriaLeggera, 4)]
        [InlineData(TipoPreventivoTalbetro.carpenteriaPesante, 0)]
        public void P23_SaveAndOpen_KeepsTheQuote(TipoPreventivoTalbetro tipo, int piegheRilette)
        {
            PreventivoTalbetro letto = SalvaERileggi(Preventivo(tipo));

            Assert.Equal(tipo, letto.tipoPreventivo);
            Assert.Equal("ART-01", letto.RecordArticolo2.Codice);
            Assert.Equal("Staffa", letto.RecordArticolo2.Descrizione);
            Assert.Equal(12.5, letto.QtaOrdinata);
            Assert.Equal(20261214, letto.DataCreazione);
            ComponenteP22 riga = Assert.Single(letto.distintaBase);
            Assert.Equal(7, riga.MaterialeDettagli.Codice);
            Assert.Equal(100, riga.DimX);
            Assert.Equal(7.85, riga.MaterialeDettagli.PesoSpecifico);
            Assert.Equal(10, riga.Sfrido);
            // PesoLordo is compared with a freshly built quote's value to six decimals, not with a
            // literal.
            Assert.Equal(Preventivo(tipo).distintaBase[0].PesoLordo, riga.PesoLordo, 6);
            // bends are written for light carpentry only
            Assert.Equal(piegheRilette, riga.NumeroPieghe);
            LavorazioneP22 fase = Assert.Single(letto.ciclo);
            Assert.Equal(3, fase.Codice);
            Assert.Equal("LaserCutting", fase.DescrizioneDefault);
        }

        [Theory]
        [InlineData("it-IT", "en-US")]
        [InlineData("en-US", "it-IT")]
        public void P23_SavedUnderOneCultureOpensUnderAnother_KeepsDecimals(string salvataggio, string apertura)
        {
            CultureInfo prima = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(salvataggio);
                // Only the thread culture differs between writing and reading. Both calls still
                // pass "en-US", so the decimals must not depend on CurrentCulture.
                string testo = WrapperUBLServer.StampaBrinelio(Preventivo(TipoPreventivoTalbetro.carpenteriaLeggera), "en-US").CreateXml("en-US");
                Thread.CurrentThread.CurrentCulture = new CultureInfo(apertura);
                // Passes the saved text straight in, so the reading happens under the second
                // culture.
                PreventivoTalbetro letto = SalvaERileggi(null, testo);

                Assert.Equal(12.5, letto.QtaOrdinata);
                Assert.Equal(7.85, letto.distintaBase[0].MaterialeDettagli.PesoSpecifico);
                Assert.Equal(1.5, letto.distintaBase[0].MaterialeDettagli.Costo);
            }
            finally { Thread.CurrentThread.CurrentCulture = prima; }
        }

        [Fact]
        public void P23_UnknownKind_OpensAsNondefinito()
        {
            // Swaps the quote kind's element text for a name the enum lacks.
            string testo = WrapperUBLServer.StampaBrinelio(Preventivo(TipoPreventivoTalbetro.carpenteriaLeggera), "en-US").CreateXml("en-US")
                .Replace(">carpenteriaLeggera<", ">tubiSaldati<");

            PreventivoTalbetro letto = SalvaERileggi(null, testo);

            // An unknown kind opens as nondefinito without failing, and the remaining fields are
            // still read.
            Assert.Equal(TipoPreventivoTalbetro.nondefinito, letto.tipoPreventivo);
            Assert.Equal("ART-01", letto.RecordArticolo2.Codice);
        }
    }
}
