/*
 * Holds two fixed lookup tables, filled once in the constructor: one is keyed by a component-count
 * range and the other by a size range. It derives a processing time and a setup time by
 * multiplying one factor from each table. Each row pairs a lower and upper bound (InputFloat1,
 * InputFloat2) with two outputs. TempoLavorazione reads Output1 from both tables and TempoSetup
 * reads Output2. A lookup matches only when both bounds equal a row's bounds exactly, so callers
 * must pass an existing row's bounds, not a raw count or size.
 */
using System.Collections.Generic;
using ValtaVio.Tabelle;

namespace Bralarex.Talbetro.Repository
{
    public class StaffaggioPuntaturaDimensioniQuantita
    {
        /// <summary>
        /// Count rows: eight contiguous ranges from 1 to 99999. The last row runs from 31 to 99999,
        /// so any count of 31 or more falls in one row whose bounds are 31 and 99999.
        /// </summary>
        public List<P22_Lavorazione_Value> ValoriNumeroComponenti { get; set; }
        /// <summary>
        /// Size rows: five contiguous ranges from 0 to 2500. Each row has equal Output1 and
        /// Output2, so the size factor is the same for processing time and setup time.
        /// </summary>
        public List<P22_Lavorazione_Value> ValoriIngombro { get; set; }
        /// <summary>
        /// Descriptive labels only; neither calculation method reads Lavorazione1 or Lavorazione2.
        /// </summary>
        public P22_Lavorazione Lavorazione1 { get; set; }
        public P22_Lavorazione Lavorazione2 { get; set; }

        public StaffaggioPuntaturaDimensioniQuantita()
        {
            Lavorazione1 = new P22_Lavorazione();
            this.Lavorazione1.Descrizione = "Staffaggio componenti";
            this.Lavorazione1.Labelinput1 = "Minimo Numero Componenti";
            this.Lavorazione1.Labelinput2 = "Massimo Numero Componenti";

            Lavorazione2 = new P22_Lavorazione();
            this.Lavorazione2.Descrizione = "Taglio Generico";
            this.Lavorazione2.Labelinput1 = "Minimo Ingombro";
            this.Lavorazione2.Labelinput2 = "Massimo Ingombro";

            ValoriNumeroComponenti = new List<P22_Lavorazione_Value>();
            ValoriIngombro = new List<P22_Lavorazione_Value>();

            // One variable is reused for every row, but a new instance is created before each Add,
            // so each list entry is a distinct object.
            P22_Lavorazione_Value val = null;
            // cont numbers rows in insertion order. It is reset to 0 before the size table, so
            // Riga starts at 1 in both tables.
            int cont = 0;

            #region ValoriNumeroComponenti

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 1;
            val.InputFloat2 = 3;
            val.Output2 = 10;
            val.Output1 = 4.17;
            val.Output2 = 5;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 4;
            val.InputFloat2 = 6;
            val.Output2 = 5;
            val.Output1 = 6.666;
            val.Output2 = 10;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 7;
            val.InputFloat2 = 9;
            val.Output2 = 3;
            val.Output1 = 12.5;
            val.Output2 = 16.666;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 10;
            val.InputFloat2 = 14;
            val.Output2 = 2;
            val.Output1 = 20.833;
            val.Output2 = 25;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 15;
            val.InputFloat2 = 19;
            val.Output2 = 1;
            val.Output1 = 33.33;
            val.Output2 = 50;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 20;
            val.InputFloat2 = 24;
            val.Output2 = 0.6;
            val.Output1 = 50.00;
            val.Output2 = 83.33;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 25;
            val.InputFloat2 = 30;
            val.Output2 = 0.5;
            val.Output1 = 66.66;
            val.Output2 = 100;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 31;
            val.InputFloat2 = 99999;
            val.Output2 = 0.4;
            val.Output1 = 83.33;
            val.Output2 = 125;
            ValoriNumeroComponenti.Add(val);

            #endregion

            cont = 0;

            #region ValoriIngombro

            // Size bounds are consecutive integers with no gaps between rows; for example, 419
            // ends one row and 420 starts the next.
            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 0;
            val.InputFloat2 = 419;
            val.Output1 = 1;
            val.Output2 = 1;
            ValoriIngombro.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 420;
            val.InputFloat2 = 619;
            val.Output1 = 1.1;
            val.Output2 = 1.1;
            ValoriIngombro.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 620;
            val.InputFloat2 = 1049;
            val.Output1 = 1.2;
            val.Output2 = 1.2;
            ValoriIngombro.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 1050;
            val.InputFloat2 = 1599;
            val.Output1 = 1.35;
            val.Output2 = 1.35;
            ValoriIngombro.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 1600;
            val.InputFloat2 = 2500;
            val.Output1 = 1.5;
            val.Output2 = 1.5;
            ValoriIngombro.Add(val);

            #endregion

        }



        /// <summary>
        /// Multiplies the Output1 of the first count row whose bounds equal the count arguments by
        /// the Output1 of the first size row whose bounds equal the size arguments. If either pair
        /// matches no row, that factor stays 0 and the result is 0. Example: (4, 6, 420, 619) gives
        /// 6.666 × 1.1 ≈ 7.33, while (4, 7, 420, 619) gives 0 because no count row spans 4 to 7.
        /// </summary>
        public double TempoLavorazione(int numeroMinimoComponenti, int numeroMassimoComponenti, int ingombroMinimo, int ingombroMassimo)
        {
            // A non-positive upper bound returns 0 before any lookup. Lower bounds are not checked
            // here, and 0 is a valid lower size bound in the table.
            if (numeroMassimoComponenti <= 0) return 0;
            if (ingombroMassimo <= 0) return 0;
            // Starting at 0 means an unmatched range makes the product 0 rather than raising an
            // error.
            double valnc = 0;
            double valing = 0;
            // The lists are read on every call, so rows added to or replacing these public lists
            // after construction take part in the lookup.
            foreach (P22_Lavorazione_Value val in this.ValoriNumeroComponenti)
            {
                if (val.InputFloat1 == numeroMinimoComponenti && val.InputFloat2 == numeroMassimoComponenti)
                {
                    valnc = val.Output1;
                    break;
                }
            }
            foreach (P22_Lavorazione_Value val in this.ValoriIngombro)
            {
                if (val.InputFloat1 == ingombroMinimo && val.InputFloat2 == ingombroMassimo)
                {
                    valing = val.Output1;
                    break;
                }
            }
            return valnc * valing;
        }

        /// <summary>
        /// Uses the same exact-bounds lookup as TempoLavorazione but multiplies Output2 values.
        /// Example: (4, 6, 420, 619) gives 10 × 1.1 = 11, and (31, 99999, 1600, 2500) gives 125 ×
        /// 1.5 = 187.5.
        /// </summary>
        public double TempoSetup(int numeroMinimoComponenti, int numeroMassimoComponenti, int ingombroMinimo, int ingombroMassimo)
        {
            // Same guard as in TempoLavorazione: a non-positive upper bound yields 0 without a
            // lookup.
            if (numeroMassimoComponenti <= 0) return 0;
            if (ingombroMassimo <= 0) return 0;
            double valnc = 0;
            double valing = 0;
            foreach (P22_Lavorazione_Value val in this.ValoriNumeroComponenti)
            {
                if (val.InputFloat1 == numeroMinimoComponenti && val.InputFloat2 == numeroMassimoComponenti)
                {
                    valnc = val.Output2;
                    break;
                }
            }
            foreach (P22_Lavorazione_Value val in this.ValoriIngombro)
            {
                if (val.InputFloat1 == ingombroMinimo && val.InputFloat2 == ingombroMassimo)
                {
                    valing = val.Output2;
                    break;
                }
            }
            // If either factor is unmatched and left at 0, the product is 0.
            return valnc * valing;
        }
    }
}
