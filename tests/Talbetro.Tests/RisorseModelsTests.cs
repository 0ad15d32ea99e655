/*
 * Exercises the in-memory context and resource models without a database. Each test fills the
 * context's lists by hand and then checks what its lookups return: default VAT and unit-of-measure
 * codes, payment-plan descriptions, tax arithmetic, integer dates, version comparison and
 * vocabulary keys. The payment test depends on call order, because the per-plan fields it reads
 * are checked only after PagamenttiCollection has run over the list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Bralarex.Risorse;
using Bralarex.TimeFunction.Port;
using Quotaci.Models;
using ValtaVio.Funzioni;
using Xunit;

namespace Talbetro.Tests
{
    public class RisorseModelsTests
    {
        [Fact]
        public void ContestoInMemoria_DefaultValutaIvaUm()
        {
            MekDBContext_NODB db = new MekDBContext_NODB();
            // A fresh context already carries a default currency, before any list is assigned.
            Assert.Equal("EUR", db.ValutaDefault.CURRCODE3);

            // Of the three rows flagged ADEFAULT, V10 carries a DATEEND and V99 belongs to company
            // 2. The expected V22 is therefore the only default left for company 1.
            db.VatAzienda = new List<RecordMyVAT> {
                new RecordMyVAT { IDDITTA = 1, VATID = "V10", ADEFAULT = true, DATEEND = 20200101, ATTIVO = true },
                new RecordMyVAT { IDDITTA = 2, VATID = "V99", ADEFAULT = true, ATTIVO = true },
                new RecordMyVAT { IDDITTA = 1, VATID = "V22", ADEFAULT = true, ATTIVO = true },
                new RecordMyVAT { IDDITTA = 1, VATID = "V04", ATTIVO = false } };
            Assert.Equal("V22", db.DefaultCodeVATAzienda(1));
            // A company with no VAT rows gives an empty string rather than null or an exception.
            Assert.Equal("", db.DefaultCodeVATAzienda(3));
            // Company 1 has three active rows out of four, yet exactly one is expected. This count
            // is not just a filter on ATTIVO.
            Assert.Single(db.VATAziendaAttive(1));

            db.UnitaMisuraAzienda = new List<RecordUM> {
                new RecordUM { IDDITTA = 1, UM = "   ", ADEFAULT = true },
                new RecordUM { IDDITTA = 1, UM = "KG", ADEFAULTP23 = true, ISOCODE = "KGM" } };
            // The default unit is all blanks and is expected back as "", so the stored code comes
            // back trimmed.
            Assert.Equal("", db.DefaultCodeUM(1));
            Assert.Equal("KG", db.DefaultCodeUMP23(1));
            Assert.Equal("KGM", db.GetMioISOCode(1, "KG"));
        }

        [Fact]
        public void ContestoInMemoria_DescrizionePagamenti()
        {
            MekDBContext_NODB db = new MekDBContext_NODB();
            // R2's rate rows are listed as RIGA 2 then RIGA 1, on purpose.
            db.PaymentPagamenti = new List<PaymentModel> {
                new PaymentModel { PAYCODE = "R2", IDPAYTYPECOUNT = 2, ClassePagamento = new PaymentClassModel { NAME = "Invoice" },
                    Rate = new List<PaymenRateModel> {
                        new PaymenRateModel { RIGA = 2, GIORNISPOSTAMENTO = 60, PERCIMPONIBILE = 50, PERCIMPOSTA = 50 },
                        new PaymenRateModel { RIGA = 1, GIORNISPOSTAMENTO = 30, PERCIMPONIBILE = 50, PERCIMPOSTA = 50 } } },
                new PaymentModel { PAYCODE = "A1", IDPAYTYPECOUNT = 3, MIENOTE = "bonifico",
                    Rate = new List<PaymenRateModel> {
                        new PaymenRateModel { RIGA = 1, PERCIMPONIBILE = 100, PERCIMPOSTA = 90, ANTICIPO = true } } } };

            // The expected "30, 60" lists the RIGA 1 delay first, so the description follows RIGA
            // and not list order. The class name "Invoice" appears in lower case.
            Assert.Equal("invoice 30, 60 days date invoice", db.GetDescrizionePagamento("R2"));
            Assert.Equal("", db.GetDescrizionePagamento("XX"));
            // Fills DESCRIPTION, OKSUDDIVISIONE and NUMERORATE on every plan in place. The asserts
            // below read those fields.
            db.PagamenttiCollection();
            PaymentModel anticipo = db.PaymentPagamenti[1];
            Assert.Equal("NOTE: bonifico in advance end of month", anticipo.DESCRIPTION);
            // A1 has a single advance rate whose tax share (90) differs from its taxable share
            // (100), and it is expected not to be split. R2, with two 50/50 rates, is expected to
            // be split.
            Assert.False(anticipo.OKSUDDIVISIONE);
            Assert.True(db.PaymentPagamenti[0].OKSUDDIVISIONE);
            Assert.Equal(2, db.PaymentPagamenti[0].NUMERORATE);
        }

        [Fact]
        public void RecordMyVAT_CalcolaTassaEImporto()
        {
            RecordMyVAT iva = new RecordMyVAT { RATE = 22 };
            // 22% of 200 is 44, and 200 + 44 = 244. The comparisons allow six decimals.
            Assert.Equal(44, iva.CalcolaTax(200), 6);
            Assert.Equal(244, iva.CalcolaImporto(200), 6);
            Assert.Equal(0, iva.CalcolaImporto(0));
        }

        [Fact]
        public void TimeClass_DataInteraEAncoraData()
        {
            TimeClass tc = new TimeClass();
            // The time of day is dropped, and the date becomes a yyyyMMdd integer.
            Assert.Equal(20240131, tc.MathDate(new DateTime(2024, 1, 31, 18, 5, 0)));
            Assert.Equal(new DateTime(2024, 1, 31), tc.DammiDateTime(20240131));
            // Compares today's date through both paths, so MathDateNow must match MathDate on the
            // current date.
            Assert.Equal(tc.MathDate(DateTime.Today), tc.MathDateNow());
        }

        [Theory]
        [InlineData("1.4", "1.3", true)]
        [InlineData("1.10", "1.9.5", true)]
        [InlineData("1.4", "1.4.0", false)]
        [InlineData("1.4", "1.10", false)]
        public void VersioneBralarex_IsToUpdate(string riferimento, string installata, bool atteso)
        {
            // The cases require a part-by-part numeric comparison. 1.10 is newer than 1.9.5, and
            // 1.4 is not newer than 1.4.0, so a missing trailing part counts as equal.
            Assert.Equal(atteso, new VersioneBralarex().IsToUpdate(riferimento, installata));
        }

        [Fact]
        public void Vocabolario_ChiaviCercatePerNome()
        {
            foreach (string chiave in new[] { "Material", "ProductionCycle", "Setup", "Otherdata", "Total", "Power_supply", "unknown", "Machining_with_machine_tool" })
            {
                // Each key must resolve in the current UI culture's resources, falling back as
                // usual. A renamed resource makes this return null and fails the test.
                Assert.NotNull(Vocabolario.ResourceManager.GetObject(chiave, CultureInfo.CurrentUICulture));
            }
        }
    }
}
