/*
 * Checks cycle-step costs, the material and lathe catalogues, component weight and cost, and the
 * price-list, port and call-centre tables against SQLite. Each database test uses its own uniquely
 * named temp file and builds its tables through EseguiComandi. It then runs the table class on
 * that DatabaseBralarex and deletes the file in finally, so no test sees another's rows. The
 * numeric expectations are worked figures that pin the formulas of the classes under test.
 */
using System;
using System.IO;
using Bralarex.Database;
using Bralarex.Risorse;
using ValtaVio.Tabelle;
using Xunit;

namespace Talbetro.Tests
{
    public class ValtaVioTabelleTests
    {
        [Fact]
        public void Ciclo_CostiParametriciEMorfologici()
        {
            // Parametric step: P scaled by material coefficient and difficulty, IP spread over the
            // lot, F adds nothing; the price-list rate wins over the standard cost.
            LavorazioneP22 lav = new LavorazioneP22();
            lav.RecordP22_Lavorazione_Value.Codice = 1;
            lav.RecordP22_Lavorazione_Value.Lavorazione.CostoStandard = 40;
            lav.RecordP22_Lavorazione_Value.Lavorazione.CostoListino1 = 50;
            lav.TipoCosto1 = "P";
            lav.TipoCosto2 = "IP";
            lav.TipoCosto3 = " F ";
            // Proportional part: Output1 0.5 × coefficient 1.2 × difficulty 1.5 = 0.9, which at
            // the list rate of 50 gives 45.
            lav.Output1 = 0.5;
            // Inverse-proportional part: Output2 2 over a lot of 4 = 0.5, which at rate 50 gives
            // 25, so the unit value is 45 + 25 = 70.
            lav.Output2 = 2;
            lav.Output3 = 3;
            lav.QtaLotto = 4;
            lav.CoefficienteDiAggiornamentoTempoLavMateriale = 1.2;
            lav.CoeffDifficolta1 = 1.5;
            lav.CalcolaValoreUnitario();
            Assert.Equal(45, lav.CostoProporzionale, 9);
            Assert.Equal(25, lav.CostoInvProporzionale, 9);
            Assert.Equal(70, lav.ValoreUnitarioCalcolato, 9);
            Assert.Equal(0, lav.CostoOperazioneMorfologia);

            // With the list rate at 0 the standard cost of 40 applies: 0.9 × 40 + 0.5 × 40 = 36 +
            // 20 = 56.
            lav.RecordP22_Lavorazione_Value.Lavorazione.CostoListino1 = 0;
            lav.CalcolaValoreUnitario();
            Assert.Equal(56, lav.ValoreUnitarioCalcolato, 9);

            // Morphological step: per piece, then per kg on net or gross weight.
            LavorazioneP22 morfo = new LavorazioneP22();
            morfo.RecordP22_Lavorazione_Morfo.Codice = 6;
            morfo.RecordP22_Lavorazione_Morfo.UM.Codice = "NR";
            // With unit NR the value is the per-piece cost as given, 2.5.
            morfo.CostoLavorazioneMorfologiaUnitaria = 2.5;
            morfo.CalcolaValoreUnitario();
            Assert.Equal(2.5, morfo.CostoOperazioneMorfologia);
            Assert.Equal(2.5, morfo.ValoreUnitarioCalcolato);

            morfo.RecordP22_Lavorazione_Morfo.UM.Codice = "KG";
            // For KG the rate is CostoStandard, not the 2.5 still set above: 2 × net 3 = 6 with N,
            // and 2 × gross 4 = 8 with G.
            morfo.RecordP22_Lavorazione_Morfo.CostoStandard = 2;
            morfo.RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoNetto = 3;
            morfo.RecordP22_Lavorazione_Morfo.UnCodiceInDistinta.PesoLordo = 4;
            morfo.RecordP22_Lavorazione_Morfo.TipoCalcoloPeso = "N";
            morfo.CalcolaValoreUnitario();
            Assert.Equal(6, morfo.CostoOperazioneMorfologia);
            morfo.RecordP22_Lavorazione_Morfo.TipoCalcoloPeso = "G";
            morfo.CalcolaValoreUnitario();
            Assert.Equal(8, morfo.ValoreUnitarioCalcolato);
            Assert.Equal(0, morfo.CostoProporzionale);
        }

        [Fact]
        public void Listini_InserisceERilegge_SuSqlite()
        {
            string file = Path.Combine(Path.GetTempPath(), "p22listini_" + Guid.NewGuid().ToString("N") + ".db");
            try
            {
                DatabaseBralarex db = new DatabaseBralarex("Mono.Data.Sqlite", "Data Source=" + file);
                // The batch holds an empty entry and must still return true; the two value rows
                // for listino 1 are counted later.
                Assert.True(db.EseguiComandi(new[] {
                    "CREATE TABLE P22_LISTINI (IDLISTINO INTEGER, DESCRIZIONE TEXT, UTENTE INTEGER, CONTA INTEGER, DATACREAZIONE INTEGER, DATAMODIFICA TEXT)",
                    "",
                    "CREATE TABLE P22_LISTINI_VALORI (IDLISTINO INTEGER)",
                    "INSERT INTO P22_LISTINI_VALORI VALUES (1)",
                    "INSERT INTO P22_LISTINI_VALORI VALUES (1)" }));

                TabellaP22Listini listini = new TabellaP22Listini(db);
                // Insert fills in the key and the counter: the first row gets Codice 1 and
                // Contatore 1, the next gets Contatore 2.
                P22_Listino primo = listini.Insert(new P22_Listino { Descrizione = "Listino dell'officina" });
                Assert.Equal(1, primo.Codice);
                Assert.Equal(1, primo.Contatore);
                Assert.Equal(2, listini.Insert(new P22_Listino { Descrizione = "Secondo" }).Contatore);

                listini.CreaCollezione();
                Assert.Equal(2, listini.Count);
                Assert.Equal("Listino dell'officina", listini.Item("1").Descrizione);
                // NRecord counts value rows per listino: both seeded rows belong to 1, none to 2.
                Assert.Equal(2, listini.Item("1").NRecord);
                Assert.Equal(0, listini.Item("2").NRecord);

                // The second command names a missing table, so the batch returns false.
                // UltimoRecord staying at 2 requires that the listino 9 row from the same batch
                // was not kept.
                Assert.False(db.EseguiComandi(new[] { "INSERT INTO P22_LISTINI (IDLISTINO) VALUES (9)", "INSERT INTO NESSUNA VALUES (1)" }));
                Assert.Equal(2, listini.UltimoRecord());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Porto_CodiceEsistenteRifiutato_SuSqlite()
        {
            string file = Path.Combine(Path.GetTempPath(), "porto_" + Guid.NewGuid().ToString("N") + ".db");
            try
            {
                DatabaseBralarex db = new DatabaseBralarex("Mono.Data.Sqlite", "Data Source=" + file);
                Assert.True(db.EseguiComandi(new[] { "CREATE TABLE PORTO (CODICE TEXT, DESCRIZIONE TEXT, UTENTE INTEGER, CONTA INTEGER)" }));

                TabellaPorto porti = new TabellaPorto(db);
                Assert.Equal(1, porti.Insert(new RecordPorto { Codice = "01", Descrizione = "Franco" }).Contatore);
                Assert.Equal(2, porti.Insert(new RecordPorto { Codice = "02", Descrizione = "Assegnato" }).Contatore);
                // A repeated Codice makes Insert return null, and the COUNT confirms that no row
                // was added.
                Assert.Null(porti.Insert(new RecordPorto { Codice = "01", Descrizione = "Doppione" }));
                Assert.Equal(2, porti.DatiTabella.RicercaInt("SELECT COUNT(*) FROM PORTO"));

                TabellaPorto rilette = new TabellaPorto(db);
                // A fresh TabellaPorto rereads the table: the blank search value on CODICE must
                // match both rows, and DataMember picks the table by name before Count is read.
                rilette.DataBinding(rilette.RicercaDataset(new[] { " " }, new[] { "CODICE" }));
                rilette.DataMember(rilette.DatiTabella.NomeTabella);
                Assert.Equal(2, rilette.Count);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AttivitaCallCenter_StessoCodiceInDueDitte_SuSqlite()
        {
            string file = Path.Combine(Path.GetTempPath(), "attivita_" + Guid.NewGuid().ToString("N") + ".db");
            try
            {
                DatabaseBralarex db = new DatabaseBralarex("Mono.Data.Sqlite", "Data Source=" + file);
                Assert.True(db.EseguiComandi(new[] { "CREATE TABLE CAL01_ATTIVITA (CODICE INTEGER, DESCRIZIONE TEXT, DESCRIZIONEAGG TEXT, UTENTE INTEGER, CONTA INTEGER, IDDITTA INTEGER, DATACREAZIONE INTEGER)" }));

                TabellaAttivitaCallCenter attivita = new TabellaAttivitaCallCenter(db);
                // Both activities get Codice 1 because they belong to different ditte;
                // CreaCollezione still loads both rows.
                Assert.Equal(1, attivita.Insert(new RecordAttivita { Descrizione = "Visita", Ditta = 1 }).Codice);
                Assert.Equal(1, attivita.Insert(new RecordAttivita { Descrizione = "Chiamata", Ditta = 2 }).Codice);

                attivita.CreaCollezione();
                Assert.Equal(2, attivita.Count);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Catalogo_MaterialiETorni()
        {
            SottoFamiglieMateriali materiali = new SottoFamiglieMateriali();
            Assert.Equal(25, materiali.Count);
            RecordMaterialeDettagli fe360 = materiali[0];
            Assert.Equal(new object[] { 1, "FE360", 1.0, 7.8, 2, 1, Vocabolario.Steel },
                new object[] { fe360.Codice, fe360.Descrizione, fe360.Costo, fe360.PesoSpecifico, fe360.GeometriaMateriali.Codice, fe360.RecordMateriale.Codice, fe360.RecordMateriale.Descrizione });
            Assert.Equal(new[] { 2.7, 5.5, 3 }, new[] { materiali[24].PesoSpecifico, materiali[24].Costo, materiali[24].GeometriaMateriali.Codice });

            Tornio tornio = new Tornio { Codice = 2, DiametroMassimoDiLavoro = 250, ControlloNumerico = true, MandrinoMototizzato = true, CostoOrario = 55 };
            // Descrizione is derived on each read: CNC with motorized spindle, then plain lathe
            // once CNC is off, and the unknown text when Codice is 0.
            Assert.Equal(Vocabolario.latheCNCMotorized + " (250)", tornio.Descrizione);
            tornio.ControlloNumerico = false;
            Assert.Equal(Vocabolario.lathe + " (250)", tornio.Descrizione);
            tornio.Codice = 0;
            Assert.Equal(Vocabolario.unknown, tornio.Descrizione);
        }

        [Fact]
        public void Componente_PesoAreaCosto_PiastraEBarraTonda()
        {
            RecordMaterialeDettagli acciaio = new RecordMaterialeDettagli { PesoSpecifico = 7.8, Costo = 1.5 };

            // 1000 x 500 x 2 mm = 1 dm3 = 7.8 kg, plus 10% waste, two pieces.
            ComponenteP22 piastra = new ComponenteP22 { MaterialeDettagli = acciaio, Qty = 2, DimX = 1000, DimY = 500, DimZ = 2, Sfrido = 10 };
            // 7.8 kg × 1.1 for the waste = 8.58, times two pieces = 17.16; the cost is 17.16 × 1.5
            // = 25.74.
            Assert.Equal(17.16, piastra.PesoLordo, 9);
            // 1.0 is consistent with 1000 × 500 mm = 0.5 m² for each of the two pieces.
            Assert.Equal(1.0, piastra.Area1, 9);
            Assert.Equal(25.74, piastra.CostoMateriale, 9);

            // Round bar of diameter 50 mm and length 200 mm.
            ComponenteP22 barra = new ComponenteP22 { MaterialeDettagli = acciaio, DimX = 200, DiametroMax = 50 };
            // Bar volume is π × 25² × 200 mm³, converted to dm³ before the density; no waste or
            // quantity is set to scale it.
            Assert.Equal(Math.PI * 625 * 200 / 1000000 * 7.8, barra.PesoLordo, 9);
            // For a bar Area1 is the side surface, π × diameter × length, in m².
            Assert.Equal(Math.PI * 50 * 200 / 1000000, barra.Area1, 9);
            Assert.Equal(barra.PesoLordo * 1.5, barra.CostoMateriale, 9);

            // Without a material the cost is 0 rather than an exception.
            Assert.Equal(0, new ComponenteP22 { MaterialeDettagli = null, DimX = 200, DiametroMax = 50 }.CostoMateriale);
        }

        [Fact]
        public void TipoPreventivo_NomiDelloStessoTipo()
        {
            // The .p23 file stores ToString and its loader reads back only these names.
            Assert.Equal("carpenteriaLeggera", TipoPreventivoTalbetro.TRAVI_PROFILI.ToString());
            // Each member prints a name other than its own identifier, and the assertions fix
            // those printed names.
            Assert.Equal("carpenteriaPesante", TipoPreventivoTalbetro.PESANTE_TUBO.ToString());
            Assert.Equal("nondefinito", TipoPreventivoTalbetro.Nessuno.ToString());
        }
    }
}
