/*
 * Builds two fixed lookup tables in the constructor, one keyed by a component-count range and one
 * by a size range. It computes a processing time and a setup time by multiplying one factor from
 * each table. Every row holds a lower bound, an upper bound and two outputs. The processing
 * calculation uses Output1 and the setup calculation uses Output2. Lookups compare both bounds for
 * exact equality and take the first match, so only the bounds of an existing row produce a nonzero
 * result.
 */
using System.Collections.Generic;
using ValtaVio.Tabelle;

namespace Bralarex.Talbetro.Repository
{
    public class TaglioDimensioniQuantita
    {
        /// <summary>
        /// Eight count rows covering 1 to 99999 without gaps. Output1 rises from 3 for the 1 to 3
        /// row to 40 for the 31 to 99999 row. Output2 rises from 0.2 to 4.
        /// </summary>
        public List<P22_Lavorazione_Value> ValoriNumeroComponenti { get; set; }
        /// <summary>
        /// Five size rows covering 0 to 2500 without gaps. Output1 equals Output2 in every row, so
        /// processing and setup share the same size multiplier, from 1 to 1.5.
        /// </summary>
        public List<P22_Lavorazione_Value> ValoriIngombro { get; set; }
        /// <summary>
        /// Carries display text only; no calculation in this class reads Lavorazione1 or
        /// Lavorazione2.
        /// </summary>
        public P22_Lavorazione Lavorazione1 { get; set; }
        public P22_Lavorazione Lavorazione2 { get; set; }

        public TaglioDimensioniQuantita()
        {
            Lavorazione1 = new P22_Lavorazione();
            this.Lavorazione1.Descrizione = "Taglio Generico";
            this.Lavorazione1.Labelinput1 = "Minimo Numero Componenti";
            this.Lavorazione1.Labelinput2 = "Massimo Numero Componenti";


            Lavorazione2 = new P22_Lavorazione();
            this.Lavorazione2.Descrizione = "Taglio Generico";
            this.Lavorazione2.Labelinput1 = "Minimo Ingombro";
            this.Lavorazione2.Labelinput2 = "Massimo Ingombro";

            ValoriNumeroComponenti = new List<P22_Lavorazione_Value>();
            ValoriIngombro = new List<P22_Lavorazione_Value>();

            // A new value object is created for each row, so no two list entries share an instance
            // even though the variable is reused.
            P22_Lavorazione_Value val = null;
            // Riga follows insertion order from 1. The counter is reset before the size rows so
            // that table also starts at 1.
            int cont = 0;

            #region ValoriNumeroComponenti

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 1;
            val.InputFloat2 = 3;
            val.Output1 = 3;
            val.Output2 = 0.200;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 4;
            val.InputFloat2 = 6;
            val.Output1 = 6;
            val.Output2 = 0.457;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 7;
            val.InputFloat2 = 9;
            val.Output1 = 9;
            val.Output2 = 0.714;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 10;
            val.InputFloat2 = 14;
            val.Output1 = 14;
            val.Output2 = 1.25;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 15;
            val.InputFloat2 = 19;
            val.Output1 = 20;
            val.Output2 = 0.600;
            val.Output2 = 1.666;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 20;
            val.InputFloat2 = 24;
            val.Output1 = 26;
            val.Output2 = 2.22;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 25;
            val.InputFloat2 = 30;
            val.Output1 = 32;
            val.Output2 = 2.857;
            ValoriNumeroComponenti.Add(val);

            val = new P22_Lavorazione_Value();
            cont++;
            val.Riga = cont;
            val.InputFloat1 = 31;
            val.InputFloat2 = 99999;
            val.Output1 = 40;
            val.Output2 = 4;
            ValoriNumeroComponenti.Add(val);

            #endregion

            // Restarting the counter gives the size rows their own numbering, 1 to 5, independent
            // of the eight count rows.
            cont = 0;

            #region ValoriIngombro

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
        /// Returns count Output1 times size Output1. Each factor comes from the first row whose two
        /// bounds equal the arguments, and it stays 0 when no row matches. Example: (10, 14, 1050,
        /// 1599) gives 14 × 1.35 = 18.9, while (10, 15, 1050, 1599) gives 0 because no count row
        /// ends at 15.
        /// </summary>
        public double TempoLavorazione(int numeroMinimoComponenti, int numeroMassimoComponenti, int ingombroMinimo, int ingombroMassimo)
        {
            // A non-positive upper bound returns 0 before either table is searched; lower bounds
            // are not validated.
            if (numeroMassimoComponenti <= 0) return 0;
            if (ingombroMassimo <= 0) return 0;

            // These defaults make a missing match produce a zero result instead of an exception.
            double valnc = 0;
            double valing = 0;
            // The public lists are read at call time, so changes made to them after construction
            // affect the result.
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
        /// Same lookup as TempoLavorazione but multiplies Output2 values. Example: (10, 14, 1050,
        /// 1599) gives 1.25 × 1.35 = 1.6875, and (1, 3, 0, 419) gives 0.2 × 1 = 0.2.
        /// </summary>
        public double TempoSetup(int numeroMinimoComponenti, int numeroMassimoComponenti, int ingombroMinimo, int ingombroMassimo)
        {
            // Returns 0 early on a non-positive upper bound, matching TempoLavorazione.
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
            // Either lookup failing leaves its factor at 0, so the setup time is then 0.
            return valnc * valing;
        }
    }
}
