/*
 * Holds fixed lookup tables of time factors for several kinds of work and turns the matching row
 * of each table into one number. Each constructor fills its lists of P22_Lavorazione_Value rows in
 * code. It also builds P22_Lavorazione objects that carry only a description and input labels, and
 * no method here reads them. The calculation methods scan each list for the first row whose bounds
 * equal the arguments exactly and multiply the matched outputs: TempoLavorazione takes Output1 and
 * TempoSetup takes Output2. A missing match or a non-positive upper bound yields 0, so the tables
 * must be filled, as the constructors do, before any call.
 */
using ValtaVio.Tabelle;
using System.Collections.Generic;

namespace Bralarex.Talbetro.Repository
{
    /// <summary>
    /// Combines three tables (number of components, overall size and test type) into one
    /// multiplicative factor. Each row stores a lower bound in InputFloat1, an upper bound in
    /// InputFloat2 where one is used, and two factors in Output1 and Output2.
    /// </summary>
    public class LavorazioneMUsuCollaudoIngombroQuantita
    {
        /// <summary>
        /// Rows for component-count bands. The bands run without gaps from 1 to 30, and the last
        /// one covers 31 to 99999, so a caller must pass exactly those two bounds to reach it.
        /// </summary>
        public List<P22_Lavorazione_Value> ValoriNumeroComponenti { get; set; }
        /// <summary>
        /// Rows for size bands covering 0 to 2500 in five ranges without gaps; a size above 2500
        /// has no row.
        /// </summary>
        public List<P22_Lavorazione_Value> ValoriIngombro { get; set; }
        /// <summary>
        /// Rows keyed by test type 1 to 5 in InputFloat1 alone; InputFloat2 is left unset because
        /// the lookup compares only the type.
        /// </summary>
        public List<P22_Lavorazione_Value> ValoriCollaudo { get; set; }

        /// <summary>
        /// Holds the description and labels for the component-count inputs; the calculation methods
        /// do not read it.
        /// </summary>
        public P22_Lavorazione Lavorazione1 { get; set; }

        /// <summary>
        /// Holds the description and labels for the size inputs; the calculation methods do not
        /// read it.
        /// </summary>
        public P22_Lavorazione Lavorazione2 { get; set; }

        /// <summary>
        /// Holds the description and label for the test-type input; only Labelinput1 is set because
        /// the test lookup takes a single value.
        /// </summary>
        public P22_Lavorazione Lavorazione3 { get; set; }

        /// <summary>
        /// Builds the three tables in turn using one shared LavVal variable, which gets a new
        /// object before each row, so no two list entries share an instance. The riga counter is
        /// reset to 0 before each new table so that Riga restarts at 1.
        /// </summary>
        public LavorazioneMUsuCollaudoIngombroQuantita()
        {
            Lavorazione1 = new P22_Lavorazione();
            Lavorazione1.Descrizione = "Taglio Generico";
            Lavorazione1.Labelinput1 = "Minimo Numero Componenti";
            Lavorazione1.Labelinput2 = "Massimo Numero Componenti";

            Lavorazione2 = new P22_Lavorazione();
            Lavorazione2.Descrizione = "Taglio Generico";
            Lavorazione2.Labelinput1 = "Minimo Ingombro";
            Lavorazione2.Labelinput2 = "Massimo Ingombro";

            Lavorazione3 = new P22_Lavorazione();
            Lavorazione3.Descrizione = "Tipo Collaudo";
            Lavorazione3.Labelinput1 = "Tipo di Collaudo";


            ValoriNumeroComponenti = new List<P22_Lavorazione_Value>();
            ValoriIngombro = new List<P22_Lavorazione_Value>();
            ValoriCollaudo = new List<P22_Lavorazione_Value>();

            P22_Lavorazione_Value LavVal = null;
            int riga = 0;
            // Component-count rows carry the same factor in Output1 and Output2, rising from 1 for
            // 1–3 components to 1.15 for 31 or more, so processing and setup grow alike with the
            // count.
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 1;
            LavVal.InputFloat2 = 3;
            LavVal.Output1 = 1;
            LavVal.Output2 = 1;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 4;
            LavVal.InputFloat2 = 6;
            LavVal.Output1 = 1.02;
            LavVal.Output2 = 1.02;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 7;
            LavVal.InputFloat2 = 9;
            LavVal.Output1 = 1.04;
            LavVal.Output2 = 1.04;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 10;
            LavVal.InputFloat2 = 14;
            LavVal.Output1 = 1.06;
            LavVal.Output2 = 1.06;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 15;
            LavVal.InputFloat2 = 19;
            LavVal.Output1 = 1.08;
            LavVal.Output2 = 1.08;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 20;
            LavVal.InputFloat2 = 24;
            LavVal.Output1 = 1.1;
            LavVal.Output2 = 1.1;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 25;
            LavVal.InputFloat2 = 30;
            LavVal.Output1 = 1.12;
            LavVal.Output2 = 1.12;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 31;
            LavVal.InputFloat2 = 99999;
            LavVal.Output1 = 1.15;
            LavVal.Output2 = 1.15;
            ValoriNumeroComponenti.Add(LavVal);
            // Size rows also repeat one factor in both outputs, rising from 1 below 420 to 3.2 for
            // 1600–2500.
            riga = 0;
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = 1;
            LavVal.InputFloat1 = 0;
            LavVal.InputFloat2 = 419;
            LavVal.Output1 = 1;
            LavVal.Output2 = 1;
            ValoriIngombro.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 420;
            LavVal.InputFloat2 = 619;
            LavVal.Output1 = 1.3;
            LavVal.Output2 = 1.3;
            ValoriIngombro.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 620;
            LavVal.InputFloat2 = 1049;
            LavVal.Output1 = 1.7;
            LavVal.Output2 = 1.7;
            ValoriIngombro.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 1050;
            LavVal.InputFloat2 = 1599;
            LavVal.Output1 = 2.5;
            LavVal.Output2 = 2.5;
            ValoriIngombro.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 1600;
            LavVal.InputFloat2 = 2500;
            LavVal.Output1 = 3.2;
            LavVal.Output2 = 3.2;
            ValoriIngombro.Add(LavVal);
            // Test rows differ between the two outputs: type 1 gives 0.6 for processing and 1 for
            // setup, and type 5 gives 6 and 6.5. This is the only table where TempoLavorazione and
            // TempoSetup read different values from the same row.
            riga = 0;
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = 1;
            LavVal.InputFloat1 = 1;
            LavVal.Output1 = 0.6;
            LavVal.Output2 = 1;
            ValoriCollaudo.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 2;
            LavVal.Output1 = 1;
            LavVal.Output2 = 1.5;
            ValoriCollaudo.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 3;
            LavVal.Output1 = 2.2;
            LavVal.Output2 = 2.5;
            ValoriCollaudo.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 4;
            LavVal.Output1 = 3.5;
            LavVal.Output2 = 4;
            ValoriCollaudo.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 5;
            LavVal.Output1 = 6;
            LavVal.Output2 = 6.5;
            ValoriCollaudo.Add(LavVal);
        }

        /// <summary>
        /// Returns the processing factor as the product of Output1 from the matching row of each of
        /// the three tables. Example: (4, 6, 420, 619, 2) finds 1.02, 1.3 and 1 and returns 1.326.
        /// Arguments must equal a row's stored bounds exactly, so a value that lies inside a band
        /// but not on its edges, such as (5, 5, ...), matches nothing.
        /// </summary>
        public double TempoLavorazione(int numeroMinimoComponenti, int numeroMassimoComponenti, int ingombroMinimo, int ingombroMassimo, int TipoCollaudo)
        {
            // The guards return 0 for a non-positive upper count, upper size or test type, which
            // is the same value an unmatched lookup gives, so a caller cannot tell the two cases
            // apart. The lower bounds are not checked, and a lower size of 0 is required to reach
            // the first size row.
            if (numeroMassimoComponenti <= 0)
                return 0;
            if (ingombroMassimo <= 0)
                return 0;
            if (TipoCollaudo <= 0)
                return 0;
            // Each factor starts at 0, so a table with no matching row makes the whole product 0.
            double valNumComp = 0;
            double valIngombro = 0;
            double valCollaudo = 0;
            // Linear scan that stops at the first row with equal bounds; as the constructor fills
            // the lists, no band repeats, so at most one row can match.
            foreach (P22_Lavorazione_Value po in ValoriNumeroComponenti)
            {
                if (po.InputFloat1 == numeroMinimoComponenti && po.InputFloat2 == numeroMassimoComponenti)
                {
                    valNumComp = po.Output1;
                    break;
                }
            }
            foreach (P22_Lavorazione_Value po in ValoriIngombro)
            {
                if (po.InputFloat1 == ingombroMinimo && po.InputFloat2 == ingombroMassimo)
                {
                    valIngombro = po.Output1;
                    break;
                }
            }
            // Test rows are matched on the type alone, with no upper bound.
            foreach (P22_Lavorazione_Value po in ValoriCollaudo)
            {
                if (po.InputFloat1 == TipoCollaudo)
                {
                    valCollaudo = po.Output1;
                    break;
                }
            }
            // Multiplying keeps the factors independent: doubling one table's output doubles the
            // result.
            return valNumComp * valIngombro * valCollaudo;
        }
        //setup
        public double TempoSetup(int numeroMinimoComponenti, int numeroMassimoComponenti, int ingombroMinimo, int ingombroMassimo, int TipoCollaudo)
        {
            // Mirrors TempoLavorazione step for step but reads Output2 from every matched row.
            // With (4, 6, 420, 619, 2) it returns 1.02 × 1.3 × 1.5 = 1.989. The same guards and
            // exact-match rule apply.
            if (numeroMassimoComponenti <= 0)
                return 0;
            if (ingombroMassimo <= 0)
                return 0;
            if (TipoCollaudo <= 0)
                return 0;
            double valNumComp = 0;
            double valIngombro = 0;
            double valCollaudo = 0;
            foreach (P22_Lavorazione_Value po in ValoriNumeroComponenti)
            {
                if (po.InputFloat1 == numeroMinimoComponenti && po.InputFloat2 == numeroMassimoComponenti)
                {
                    valNumComp = po.Output2;
                    break;
                }
            }
            foreach (P22_Lavorazione_Value po in ValoriIngombro)
            {
                if (po.InputFloat1 == ingombroMinimo && po.InputFloat2 == ingombroMassimo)
                {
                    valIngombro = po.Output2;
                    break;
                }
            }
            foreach (P22_Lavorazione_Value po in ValoriCollaudo)
            {
                if (po.InputFloat1 == TipoCollaudo)
                {
                    valCollaudo = po.Output2;
                    break;
                }
            }
            return valNumComp * valIngombro * valCollaudo;
        }
    }

    /// <summary>
    /// Uses a single table of test-type factors with no size or count bands, and its
    /// TempoLavorazione returns the matched factor directly rather than a product.
    /// </summary>
    public class CollaudoPerTipo
    {
        /// <summary>
        /// Five rows keyed by type 1 to 5, with Output1 rising from 0.10 to 2.50. Output2 is set to
        /// 0 on every row, and no method of this class reads it.
        /// </summary>
        public List<P22_Lavorazione_Value> ValoriCollaudo { get; set; }

        /// <summary>
        /// Holds the description and label for the test-type input; the lookup does not read it.
        /// </summary>
        public P22_Lavorazione Lavorazione3 { get; set; }

        /// <summary>
        /// Fills the table with one new object per row, numbered 1 to 5 through riga.
        /// </summary>
        public CollaudoPerTipo()
        {
            Lavorazione3 = new P22_Lavorazione();
            Lavorazione3.Descrizione = "Tipo Collaudo";
            Lavorazione3.Labelinput1 = "Tipo di Collaudo";
            ValoriCollaudo = new List<P22_Lavorazione_Value>();

            P22_Lavorazione_Value LavVal = null;
            int riga = 0;

            riga = 0;
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 1;
            LavVal.Output1 = 0.10;
            LavVal.Output2 = 0;
            ValoriCollaudo.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 2;
            LavVal.Output1 = 0.30;
            LavVal.Output2 = 0;
            ValoriCollaudo.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 3;
            LavVal.Output1 = 0.60;
            LavVal.Output2 = 0;
            ValoriCollaudo.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 4;
            LavVal.Output1 = 1.20;
            LavVal.Output2 = 0;
            ValoriCollaudo.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 5;
            LavVal.Output1 = 2.50;
            LavVal.Output2 = 0;
            ValoriCollaudo.Add(LavVal);
        }

        /// <summary>
        /// Returns Output1 of the row whose InputFloat1 equals TipoCollaudo, for example 0.60 for
        /// type 3. A non-positive type, or a type above 5, returns 0.
        /// </summary>
        public double TempoLavorazione(int TipoCollaudo)
        {
            if (TipoCollaudo <= 0)
                return 0;
            double valCollaudo = 0;
            foreach (P22_Lavorazione_Value po in ValoriCollaudo)
            {
                if (po.InputFloat1 == TipoCollaudo)
                {
                    valCollaudo = po.Output1;
                    break;
                }
            }
            return valCollaudo;
        }
    }
    /// <summary>
    /// Two-table variant with count and size bands and no test table; the result is the product of
    /// the two matched factors.
    /// </summary>
    public class SaldaturaTIGQuantita
    {
        /// <summary>
        /// Count bands use the same bounds as LavorazioneMUsuCollaudoIngombroQuantita, from 1–3 up
        /// to 31–99999, but the Output1 values each row keeps grow much faster, from 10 to 200;
        /// Output2 is 0 on every row.
        /// </summary>
        public List<P22_Lavorazione_Value> ValoriNumeroComponenti { get; set; }
        /// <summary>
        /// Size bands share the bounds used by the other classes but rise more gently, from 1 below
        /// 420 to 2 for 1600–2500.
        /// </summary>
        public List<P22_Lavorazione_Value> ValoriIngombro { get; set; }

        public P22_Lavorazione Lavorazione1 { get; set; }

        public P22_Lavorazione Lavorazione2 { get; set; }

        /// <summary>
        /// Builds the count table first and then the size table, resetting riga between them so
        /// each table numbers its rows from 1.
        /// </summary>
        public SaldaturaTIGQuantita()
        {
            Lavorazione1 = new P22_Lavorazione();
            Lavorazione1.Descrizione = "Taglio Generico";
            Lavorazione1.Labelinput1 = "Minimo Numero Componenti";
            Lavorazione1.Labelinput2 = "Massimo Numero Componenti";

            Lavorazione2 = new P22_Lavorazione();
            Lavorazione2.Descrizione = "Taglio Generico";
            Lavorazione2.Labelinput1 = "Minimo Ingombro";
            Lavorazione2.Labelinput2 = "Massimo Ingombro";


            ValoriNumeroComponenti = new List<P22_Lavorazione_Value>();
            ValoriIngombro = new List<P22_Lavorazione_Value>();

            P22_Lavorazione_Value LavVal = null;
            int riga = 0;
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 1;
            LavVal.InputFloat2 = 3;
            LavVal.Output1 = 5;
            LavVal.Output2 = 0;
            LavVal.Output1 = 10;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 4;
            LavVal.InputFloat2 = 6;
            LavVal.Output1 = 3;
            LavVal.Output2 = 0;
            LavVal.Output1 = 16.66;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 7;
            LavVal.InputFloat2 = 9;
            LavVal.Output1 = 1.5;
            LavVal.Output2 = 0;
            LavVal.Output1 = 33.33;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 10;
            LavVal.InputFloat2 = 14;
            LavVal.Output1 = 1.2;
            LavVal.Output2 = 0;
            LavVal.Output1 = 41.66;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 15;
            LavVal.InputFloat2 = 19;
            LavVal.Output1 = 0.8;
            LavVal.Output2 = 0;
            LavVal.Output1 = 62.5;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 20;
            LavVal.InputFloat2 = 24;
            LavVal.Output1 = 0.6;
            LavVal.Output2 = 0;
            LavVal.Output1 = 83.33;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 25;
            LavVal.InputFloat2 = 30;
            LavVal.Output1 = 0.4;
            LavVal.Output2 = 0;
            LavVal.Output1 = 125;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 31;
            LavVal.InputFloat2 = 99999;
            LavVal.Output1 = 0.3;
            LavVal.Output2 = 0;
            LavVal.Output1 = 200;
            ValoriNumeroComponenti.Add(LavVal);

            riga = 0;
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = 1;
            LavVal.InputFloat1 = 0;
            LavVal.InputFloat2 = 419;
            LavVal.Output1 = 1;
            LavVal.Output2 = 1;
            ValoriIngombro.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 420;
            LavVal.InputFloat2 = 619;
            LavVal.Output1 = 1.2;
            LavVal.Output2 = 1.2;
            ValoriIngombro.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 620;
            LavVal.InputFloat2 = 1049;
            LavVal.Output1 = 1.4;
            LavVal.Output2 = 1.4;
            ValoriIngombro.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 1050;
            LavVal.InputFloat2 = 1599;
            LavVal.Output1 = 1.75;
            LavVal.Output2 = 1.75;
            ValoriIngombro.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 1600;
            LavVal.InputFloat2 = 2500;
            LavVal.Output1 = 2;
            LavVal.Output2 = 2;
            ValoriIngombro.Add(LavVal);
        }

        /// <summary>
        /// Returns Output1 of the matched count row times Output1 of the matched size row. Example:
        /// (7, 9, 620, 1049) gives 33.33 × 1.4 = 46.662. Bounds must match a row exactly, and the
        /// method returns 0 for a non-positive upper bound or when no row matches.
        /// </summary>
        public double TempoLavorazione(int numeroMinimoComponenti, int numeroMassimoComponenti, int ingombroMinimo, int ingombroMassimo)
        {
            if (numeroMassimoComponenti <= 0)
                return 0;
            if (ingombroMassimo <= 0)
                return 0;
            double valNumComp = 0;
            double valIngombro = 0;
            foreach (P22_Lavorazione_Value po in ValoriNumeroComponenti)
            {
                if (po.InputFloat1 == numeroMinimoComponenti && po.InputFloat2 == numeroMassimoComponenti)
                {
                    valNumComp = po.Output1;
                    break;
                }
            }
            // The size scan runs even when the count scan found nothing, and in that case the
            // product is 0 whatever size row matches.
            foreach (P22_Lavorazione_Value po in ValoriIngombro)
            {
                if (po.InputFloat1 == ingombroMinimo && po.InputFloat2 == ingombroMassimo)
                {
                    valIngombro = po.Output1;
                    break;
                }
            }

            return valNumComp * valIngombro;
        }
        //setup
        public double TempoSetup(int numeroMinimoComponenti, int numeroMassimoComponenti, int ingombroMinimo, int ingombroMassimo)
        {
            // Uses the same guards and exact-match lookups as TempoLavorazione but reads Output2,
            // so its result follows the Output2 column of each table.
            if (numeroMassimoComponenti <= 0)
                return 0;
            if (ingombroMassimo <= 0)
                return 0;

            double valNumComp = 0;
            double valIngombro = 0;
            foreach (P22_Lavorazione_Value po in ValoriNumeroComponenti)
            {
                if (po.InputFloat1 == numeroMinimoComponenti && po.InputFloat2 == numeroMassimoComponenti)
                {
                    valNumComp = po.Output2;
                    break;
                }
            }
            foreach (P22_Lavorazione_Value po in ValoriIngombro)
            {
                if (po.InputFloat1 == ingombroMinimo && po.InputFloat2 == ingombroMassimo)
                {
                    valIngombro = po.Output2;
                    break;
                }
            }
            return valNumComp * valIngombro;
        }
    }

    /// <summary>
    /// Same layout and lookup as SaldaturaTIGQuantita, with its own count factors and the same size
    /// factors.
    /// </summary>
    public class SaldaturaMIGMAGQuantita
    {
        /// <summary>
        /// Count bands from 1–3 through 31–99999, with the Output1 values each row keeps rising
        /// from 5.71 to 66.666; Output2 is 0 on every row.
        /// </summary>
        public List<P22_Lavorazione_Value> ValoriNumeroComponenti { get; set; }
        /// <summary>
        /// Size factors here equal those of SaldaturaTIGQuantita row for row, from 1 below 420 to 2
        /// for 1600–2500.
        /// </summary>
        public List<P22_Lavorazione_Value> ValoriIngombro { get; set; }

        public P22_Lavorazione Lavorazione1 { get; set; }

        public P22_Lavorazione Lavorazione2 { get; set; }

        /// <summary>
        /// Fills the count table first and the size table second, resetting riga to 0 between them
        /// so both number their rows from 1.
        /// </summary>
        public SaldaturaMIGMAGQuantita()
        {
            Lavorazione1 = new P22_Lavorazione();
            Lavorazione1.Descrizione = "Taglio Generico";
            Lavorazione1.Labelinput1 = "Minimo Numero Componenti";
            Lavorazione1.Labelinput2 = "Massimo Numero Componenti";

            Lavorazione2 = new P22_Lavorazione();
            Lavorazione2.Descrizione = "Taglio Generico";
            Lavorazione2.Labelinput1 = "Minimo Ingombro";
            Lavorazione2.Labelinput2 = "Massimo Ingombro";


            ValoriNumeroComponenti = new List<P22_Lavorazione_Value>();
            ValoriIngombro = new List<P22_Lavorazione_Value>();

            P22_Lavorazione_Value LavVal = null;
            int riga = 0;
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 1;
            LavVal.InputFloat2 = 3;
            LavVal.Output1 = 7;
            LavVal.Output2 = 0;
            LavVal.Output1 = 5.71;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 4;
            LavVal.InputFloat2 = 6;
            LavVal.Output1 = 3.8;
            LavVal.Output2 = 0;
            LavVal.Output1 = 10.53;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 7;
            LavVal.InputFloat2 = 9;
            LavVal.Output1 = 2.6;
            LavVal.Output2 = 0;
            LavVal.Output1 = 15.385;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 10;
            LavVal.InputFloat2 = 14;
            LavVal.Output1 = 2;
            LavVal.Output2 = 0;
            LavVal.Output1 = 20;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 15;
            LavVal.InputFloat2 = 19;
            LavVal.Output1 = 1.5;
            LavVal.Output2 = 0;
            LavVal.Output1 = 26.666;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 20;
            LavVal.InputFloat2 = 24;
            LavVal.Output1 = 1;
            LavVal.Output2 = 0;
            LavVal.Output1 = 40;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 25;
            LavVal.InputFloat2 = 30;
            LavVal.Output1 = 0.75;
            LavVal.Output2 = 0;
            LavVal.Output1 = 53.33;
            ValoriNumeroComponenti.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 31;
            LavVal.InputFloat2 = 99999;
            LavVal.Output1 = 0.6;
            LavVal.Output2 = 0;
            LavVal.Output1 = 66.666;
            ValoriNumeroComponenti.Add(LavVal);

            riga = 0;
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = 1;
            LavVal.InputFloat1 = 0;
            LavVal.InputFloat2 = 419;
            LavVal.Output1 = 1;
            LavVal.Output2 = 1;
            ValoriIngombro.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 420;
            LavVal.InputFloat2 = 619;
            LavVal.Output1 = 1.2;
            LavVal.Output2 = 1.2;
            ValoriIngombro.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 620;
            LavVal.InputFloat2 = 1049;
            LavVal.Output1 = 1.4;
            LavVal.Output2 = 1.4;
            ValoriIngombro.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 1050;
            LavVal.InputFloat2 = 1599;
            LavVal.Output1 = 1.75;
            LavVal.Output2 = 1.75;
            ValoriIngombro.Add(LavVal);
            LavVal = new P22_Lavorazione_Value();
            riga++;
            LavVal.Riga = riga;
            LavVal.InputFloat1 = 1600;
            LavVal.InputFloat2 = 2500;
            LavVal.Output1 = 2;
            LavVal.Output2 = 2;
            ValoriIngombro.Add(LavVal);
        }

        /// <summary>
        /// Returns the product of the matched Output1 values. For (10, 14, 1050, 1599) it returns
        /// 20 × 1.75 = 35. An upper count or size of 0 or less, or bounds that match no row, return
        /// 0.
        /// </summary>
        public double TempoLavorazione(int numeroMinimoComponenti, int numeroMassimoComponenti, int ingombroMinimo, int ingombroMassimo)
        {
            if (numeroMassimoComponenti <= 0)
                return 0;
            if (ingombroMassimo <= 0)
                return 0;
            double valNumComp = 0;
            double valIngombro = 0;
            foreach (P22_Lavorazione_Value po in ValoriNumeroComponenti)
            {
                if (po.InputFloat1 == numeroMinimoComponenti && po.InputFloat2 == numeroMassimoComponenti)
                {
                    valNumComp = po.Output1;
                    break;
                }
            }
            foreach (P22_Lavorazione_Value po in ValoriIngombro)
            {
                if (po.InputFloat1 == ingombroMinimo && po.InputFloat2 == ingombroMassimo)
                {
                    valIngombro = po.Output1;
                    break;
                }
            }

            return valNumComp * valIngombro;
        }
        //setup
        public double TempoSetup(int numeroMinimoComponenti, int numeroMassimoComponenti, int ingombroMinimo, int ingombroMassimo)
        {
            // Setup counterpart that reads Output2 from the same rows, with the same guards and
            // exact-match rule as TempoLavorazione.
            if (numeroMassimoComponenti <= 0)
                return 0;
            if (ingombroMassimo <= 0)
                return 0;

            double valNumComp = 0;
            double valIngombro = 0;
            foreach (P22_Lavorazione_Value po in ValoriNumeroComponenti)
            {
                if (po.InputFloat1 == numeroMinimoComponenti && po.InputFloat2 == numeroMassimoComponenti)
                {
                    valNumComp = po.Output2;
                    break;
                }
            }
            foreach (P22_Lavorazione_Value po in ValoriIngombro)
            {
                if (po.InputFloat1 == ingombroMinimo && po.InputFloat2 == ingombroMassimo)
                {
                    valIngombro = po.Output2;
                    break;
                }
            }
            return valNumComp * valIngombro;
        }
    }
}
