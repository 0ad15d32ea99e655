/*
 * Checks the cost tables of the machining controls against hand-worked expectations. Each control
 * maps its inputs (material family, thickness, length, counts, bands) to a machining time and a
 * setup time. Inputs outside the tables are expected to give 0 instead of throwing. Material
 * families come from the sub-family catalogue through Famiglia, so the tests follow catalogue
 * codes rather than literals.
 */
using System.Linq;
using Bralarex.Talbetro.Repository;
using ValtaVio.Tabelle;
using Xunit;

namespace Talbetro.Tests
{
    public class TalbetroControlsTests
    {
        /// <summary>
        /// The material family the wizard passes is the catalogue's RecordMateriale.Codice.
        /// </summary>
        private static int Famiglia(string descrizione)
        {
            // First throws if no entry has this description, so a renamed catalogue entry fails
            // here, before any table lookup.
            return new SottoFamiglieMateriali().First(m => m.Descrizione == descrizione).RecordMateriale.Codice;
        }

        [Fact]
        public void TaglioLaser_PerFamigliaESpessore()
        {
            TaglioLaser laser = new TaglioLaser();
            int acciaio = Famiglia("FE360");
            int inox = Famiglia("AISI 304");

            // 7 mm lies between the 6 and 8 rows and is taken as 8.
            Assert.Equal(0.0000098 * 1000, laser.TempoLavorazione(acciaio, 7, 1000), 9);
            // For stainless at 2.2 mm, the per-length factor is 0.00000333, times 500.
            Assert.Equal(0.00000333 * 500, laser.TempoLavorazione(inox, 2.2, 500), 9);
            // At 30 mm the steel factor rises to 0.00003333, times 100.
            Assert.Equal(0.00003333 * 100, laser.TempoLavorazione(acciaio, 30, 100), 9);
            Assert.Equal(0.1, laser.TempoSetup(acciaio, 7), 9);
            // The setup time depends on the family: 0.1 for steel and 0.15 for stainless at the
            // same 7 mm.
            Assert.Equal(0.15, laser.TempoSetup(inox, 7), 9);
            // Family 99 is not in the catalogue, so the result is 0.
            Assert.Equal(0, laser.TempoLavorazione(99, 7, 1000));
        }

        [Fact]
        public void PiegaCN_PerNumeroPiegheLunghezzaEPeso()
        {
            PiegaCN piega = new PiegaCN();

            Assert.Equal(0.01667, piega.TempoLavorazione(3, 25, 500), 9);
            // Second arguments 25 and 20 give the same time, while 5 gives a lower one.
            Assert.Equal(0.01667, piega.TempoLavorazione(3, 20, 500), 9);
            Assert.Equal(0.0125, piega.TempoLavorazione(3, 5, 500), 9);
            Assert.Equal(0.0083, piega.TempoLavorazione(8, 5, 10), 9);
            Assert.Equal(0.38, piega.TempoSetup(3, 5, 500), 9);
            Assert.Equal(0.5, piega.TempoSetup(6, 25, 1500), 9);
            // Nine as the first argument falls outside the table and gives 0. So does 400.5 as the
            // third argument on the next line, even though 500 works.
            Assert.Equal(0, piega.TempoLavorazione(9, 25, 500));
            Assert.Equal(0, piega.TempoLavorazione(3, 25, 400.5));
        }

        [Fact]
        public void SaldaturaEFinituraManuale_PerSpessore()
        {
            SaldaturaTIGMIGMAG saldatura = new SaldaturaTIGMIGMAG();
            FinituraManuale finitura = new FinituraManuale();

            // At 2.2 mm the factor is 0.00022 per unit of length, against 0.00015 at 1 mm.
            Assert.Equal(0.00022 * 1000, saldatura.TempoLavorazione(1000, 2.2), 9);
            Assert.Equal(0.00015 * 1000, saldatura.TempoLavorazione(1000, 1), 9);
            Assert.Equal(0.25, saldatura.TempoSetup(1000, 2.2), 9);
            // Zero length gives 0.
            Assert.Equal(0, saldatura.TempoLavorazione(0, 2));

            // Up to 1200 mm of seam adds 0.014, beyond it 0.029.
            Assert.Equal(0.00070 * 1000 + 0.014, finitura.TempoLavorazione(3, 1.2, 1000), 9);
            Assert.Equal(0.00070 * 1500 + 0.029, finitura.TempoLavorazione(3, 1.2, 1500), 9);
            // Five mm of steel costs 0.00095/9 per unit of length. At 900, within 1200, it adds
            // 0.014.
            Assert.Equal(0.00095 / 9 * 900 + 0.014, finitura.TempoLavorazione(Famiglia("FE360"), 5, 900), 9);
            // Family 0 gives 0.
            Assert.Equal(0, finitura.TempoLavorazione(0, 1, 1000));
        }

        [Fact]
        public void TabelleQuantita_FattoriNumeroComponentiEIngombro()
        {
            // Bands as the heavy-carpentry page offers them: 4-6 components, 420-619 mm.
            Assert.Equal(6 * 1.1, new TaglioDimensioniQuantita().TempoLavorazione(4, 6, 420, 619), 9);
            // Setup uses the same band factor of 1.1 as the machining time.
            Assert.Equal(0.457 * 1.1, new TaglioDimensioniQuantita().TempoSetup(4, 6, 420, 619), 9);
            Assert.Equal(6.666 * 1.1, new StaffaggioPuntaturaDimensioniQuantita().TempoLavorazione(4, 6, 420, 619), 9);
            Assert.Equal(10.53 * 1.2, new SaldaturaMIGMAGQuantita().TempoLavorazione(4, 6, 420, 619), 9);
            Assert.Equal(16.66 * 1.2, new SaldaturaTIGQuantita().TempoLavorazione(4, 6, 420, 619), 9);
            // The extra argument 2 adds a third multiplier, so the result is 1.02 × 1.3 × 1.5.
            Assert.Equal(1.02 * 1.3 * 1.5, new LavorazioneMUsuCollaudoIngombroQuantita().TempoSetup(4, 6, 420, 619, 2), 9);
            // A band must be given by its bounds; the empty 0..0 choice gives nothing.
            Assert.Equal(0, new TaglioDimensioniQuantita().TempoLavorazione(5, 5, 420, 619));
            // A band of 5..5 does not match the offered 4..6 bounds and gives 0, just like the
            // empty band.
            Assert.Equal(0, new TaglioDimensioniQuantita().TempoLavorazione(0, 0, 0, 0));
        }

        [Fact]
        public void Collaudo_FattoriPerTipoELunghezza()
        {
            Assert.Equal(1.20, new CollaudoPerTipo().TempoLavorazione(4), 9);
            Assert.Equal(0, new CollaudoPerTipo().TempoLavorazione(0));
            // With bands 1-3 and 0-419 and a last argument of 3, the expected factor is 2.2.
            Assert.Equal(2.2, new LavorazioneMUsuCollaudoIngombroQuantita().TempoLavorazione(1, 3, 0, 419, 3), 9);

            Sfacciatura sfacciatura = new Sfacciatura();
            // A first argument of 5 at length 150 gives a flat 1.25.
            Assert.Equal(1.25, sfacciatura.TempoLavorazione(5, 150), 9);
            Assert.Equal(0.30 * 1.15, sfacciatura.TempoLavorazione(3, 200), 9);
            // The multiplier grows with length: ×1.15 at 200 and ×1.3 at 500, on the same 0.30
            // base.
            Assert.Equal(0.30 * 1.3, sfacciatura.TempoLavorazione(3, 500), 9);
            Assert.Equal(0, sfacciatura.TempoLavorazione(0, 500));
        }
    }
}
