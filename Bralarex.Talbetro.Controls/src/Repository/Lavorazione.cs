/*
 * Three classes each build a fixed in-memory table of P22_Lavorazione_Value rows in their
 * constructors, along with a P22_Lavorazione descriptor that holds a description and input labels.
 * Each class then answers two queries against its table: TempoLavorazione returns a row's Output1,
 * and TempoSetup returns its Output2. PiegaCN keys rows on a bend count and a height band, and
 * keeps two parallel tables chosen by a weight threshold. SaldaturaTIGMIGMAG keys on a thickness
 * that is first snapped to a fixed list, and StaffaggioPuntatura keys on an integer family code.
 * Every query returns 0 for non-positive inputs and also when no row matches, so 0 doubles as the
 * not-found result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValtaVio.Tabelle;

namespace Bralarex.Talbetro.Repository
{
    /// <summary>
    /// Lookup for bends over two tables of 24 rows each: 8 bend counts in each of three height
    /// bands (10–400, 401–800, 801–1500). Both tables share the same keys and the same Output2
    /// values and differ only in Output1.
    /// </summary>
    public class PiegaCN
    {
        /// <summary>
        /// Table used by both queries when pesoKg is 20 or more; its rows carry Riga 1 to 24 and
        /// Output1 of 0.012, 0.01667 and 0.02497 for the three height bands.
        /// </summary>
        public List<P22_Lavorazione_Value> Valori1 { get; set; }
        /// <summary>
        /// Table used when pesoKg is below 20; its rows mirror Valori1 key for key but leave Riga
        /// unset, with Output1 of 0.0083, 0.0125 and 0.0208 per band.
        /// </summary>
        public List<P22_Lavorazione_Value> Valori2 { get; set; }
        /// <summary>
        /// Filled by the constructor with the description and three input labels; the lookup
        /// methods below never read it.
        /// </summary>
        public P22_Lavorazione Lavorazione { get; set; }

        /// <summary>
        /// Fills both tables in lock step: each block adds a Valori1 row and then a Valori2 row
        /// with the same bend count and band, so index k in one list matches index k in the other.
        /// Within each band Output2 rises with bend count: 0.3 for 1–2 bends, 0.38 for 3–4 and 0.5
        /// for 5–8.
        /// </summary>
        public PiegaCN()
        {

            Lavorazione = new P22_Lavorazione();
            Lavorazione.Descrizione = "Piegatura CN";
            Lavorazione.Labelinput1 = "Numero Pieghe";
            Lavorazione.Labelinput2 = "Lunghezza piega minima";
            Lavorazione.Labelinput3 = "Lunghezza piega massima";

            Valori1 = new List<P22_Lavorazione_Value>();
            Valori2 = new List<P22_Lavorazione_Value>();
            P22_Lavorazione_Value t = null;
            // i numbers Valori1 rows across all bands and is never reset, giving Riga 1 to 24; x
            // is the bend count and restarts in each band.
            int i = 0;
            int x = 0;

            // Both counters are incremented before the row is filled, so the first row gets Riga 1
            // and bend count 1.
            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output1 =  0.012;
            t.Output2 =  0.3;
            Valori1.Add(t);
            // Companion Valori2 row with the same InputFloat1/2/3 and Output2 as the row just
            // added, no Riga, and the lower Output1 of the light-weight table.
            t = new P22_Lavorazione_Value();
            t.Output1 =  0.0083;
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output2 = 0.3;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output1 = 0.012;
            t.Output2 = 0.3;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output2 = 0.3;
            t.Output1 = 0.0083;
            Valori2.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output1 = 0.012;
            t.Output2 = 0.38;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output2 = 0.38;
            t.Output1 = 0.0083;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output2 = 0.38;
            t.Output1 = 0.012;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output2 = 0.38;
            t.Output1 = 0.0083;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output1 = 0.012;
            t.Output2 = 0.5;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output2 = 0.5;
            t.Output1 = 0.0083;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output2 = 0.5;
            t.Output1 = 0.012;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output2 = 0.5;
            t.Output1 = 0.0083;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output1 = 0.012;
            t.Output2 = 0.5;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output2 = 0.5;
            t.Output1 = 0.0083;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output1 = 0.012;
            t.Output2 = 0.5;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.Output1 = 0.0083;
            t.InputFloat1 = x;
            t.InputFloat2 = 10;
            t.InputFloat3 = 400;
            t.Output2 = 0.5;
            Valori2.Add(t);

            // Restarting x begins the 401–800 band at one bend again while i keeps counting, so
            // this band's Valori1 rows get Riga 9 to 16.
            x = 0;

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output1 = 0.01667;
            t.Output2 = 0.3;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output2 = 0.3;
            t.Output1 = 0.0125;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output1 = 0.01667;
            t.Output2 = 0.3;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output2 = 0.3;
            t.Output1 = 0.0125;
            Valori2.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output1 = 0.01667;
            t.Output2 = 0.38;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output2 = 0.38;
            t.Output1 = 0.0125;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output2 = 0.38;
            t.Output1 = 0.01667;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output2 = 0.38;
            t.Output1 = 0.0125;
            Valori2.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output1 = 0.01667;
            t.Output2 = 0.5;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.Output1 = 0.0125;
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output2 = 0.5;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output2 = 0.5;
            t.Output1 = 0.01667;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.Output1 = 0.0125;
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output2 = 0.5;
            Valori2.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output1 = 0.01667;
            t.Output2 = 0.5;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output2 = 0.5;
            t.Output1 = 0.0125;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output1 = 0.01667;
            t.Output2 = 0.5;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.Output1 = 0.0125;
            t.InputFloat1 = x;
            t.InputFloat2 = 401;
            t.InputFloat3 = 800;
            t.Output2 = 0.5;
            Valori2.Add(t);

            // Last band, 801–1500, again covers bends 1 to 8; its Valori1 rows get Riga 17 to 24.
            x = 0;

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output1 = 0.02497;
            t.Output2 = 0.3;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.Output1 = 0.0208;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output2 = 0.3;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output1 = 0.02497;
            t.Output2 = 0.3;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.Output1 = 0.0208;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output2 = 0.3;
            Valori2.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output1 = 0.02497;
            t.Output2 = 0.38;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.Output1 = 0.0208;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output2 = 0.38;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output2 = 0.38;
            t.Output1 = 0.02497;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.Output1 = 0.0208;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output2 = 0.38;
            Valori2.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 =801;
            t.InputFloat3 = 1500;
            t.Output1 = 0.02497;
            t.Output2 = 0.5;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.Output1 = 0.0208;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output2 = 0.5;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 =  x;
            t.InputFloat2 = 801;
            t.InputFloat3 =1500;
            t.Output2 = 0.5;
            t.Output1 = 0.02497;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.Output1 = 0.0208;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output2 = 0.5;
            Valori2.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output1 = 0.02497;
            t.Output2 = 0.5;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.Output1 = 0.0208;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output2 = 0.5;
            Valori2.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            x++;
            t.Riga = i;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output1 = 0.02497;
            t.Output2 = 0.5;
            Valori1.Add(t);
            t = new P22_Lavorazione_Value();
            t.Output1 = 0.0208;
            t.InputFloat1 = x;
            t.InputFloat2 = 801;
            t.InputFloat3 = 1500;
            t.Output2 = 0.5;
            Valori2.Add(t);
        }

        /// <summary>
        /// Returns Output1 of the row whose bend count equals numeroPieghe exactly and whose band
        /// contains altezzaMM, taken from Valori1 or Valori2 by weight. For example, 3 bends, 25 kg
        /// and 500 mm select Valori1, band 401–800, and return 0.01667; the same call at 12 kg
        /// returns 0.0125.
        /// </summary>
        public double TempoLavorazione(double numeroPieghe ,double pesoKg , double altezzaMM)
        {
            // A non-positive input short-circuits to 0 before any table is read, the same value
            // returned when no row matches.
            if (altezzaMM <= 0)
                return 0;
            else if (numeroPieghe <= 0)
                return 0;

            else if (pesoKg <= 0)
                return 0;
            else
            {
                // Exactly 20 kg counts as heavy and uses Valori1.
                if (pesoKg >= 20)
                {
                    foreach (var v in Valori1)
                    {

                        // Both bounds are inclusive and bend counts are compared as doubles, so a
                        // fractional count such as 2.5 or a count above 8 finds nothing. Heights
                        // between 400 and 401 or between 800 and 801, below 10 or above 1500 fall
                        // in no band. Bands don't overlap, so at most one row matches.
                        if (numeroPieghe == v.InputFloat1 && altezzaMM <= v.InputFloat3 && altezzaMM >= v.InputFloat2)
                        {
                            return v.Output1;

                        }
                    }
                }
                else
                {
                    foreach (var v in Valori2)
                    {
                        if (numeroPieghe == v.InputFloat1 && altezzaMM <= v.InputFloat3 && altezzaMM >= v.InputFloat2)
                        {

                            return v.Output1;

                        }
                    }
                }
                // No row matched, so the caller gets 0, which can't be told apart from the
                // rejected-input case.
                return 0;
            }
        }


        /// <summary>
        /// Same selection as TempoLavorazione but returns Output2; since both tables hold identical
        /// Output2 values, the weight branch never changes the result. Example: 3 bends at 500 mm
        /// return 0.38 at any positive weight, and 6 bends return 0.5.
        /// </summary>
        public double TempoSetup(double numeroPieghe, double pesoKg, double altezzaMM)
        {
            if (altezzaMM <= 0)
                return 0;
            else if (numeroPieghe <= 0)
                return 0;

            else if (pesoKg <= 0)
                return 0;
            else
            {
                if (pesoKg >= 20)
                {
                    foreach (var v in Valori1)
                    {

                        if (numeroPieghe == v.InputFloat1 && altezzaMM <= v.InputFloat3 && altezzaMM >= v.InputFloat2)
                        {
 
                            return v.Output2;

                        }
                    }
                }
                else
                {
                    foreach (var v in Valori2)
                    {

                        if (numeroPieghe == v.InputFloat1 && altezzaMM <= v.InputFloat3 && altezzaMM >= v.InputFloat2)
                        {

                            return v.Output2;

                        }
                    }
                }
                return 0;
            }
        }

    }

    /// <summary>
    /// Weld lookup keyed on thickness: one row per entry of spessori_ammessi, the five thinnest
    /// tagged TIG and the rest MIG. Output1 is multiplied by a length in TempoLavorazione, and
    /// Output2 is a flat 0.25 on every row.
    /// </summary>
    public class SaldaturaTIGMIGMAG
    {

        public string tipoSaldatura { get; set; }
        /// <summary>
        /// Ascending list of accepted thicknesses. DammiUnoSpessoreValido relies on this order: the
        /// first and last entries are the clamp bounds, and the scan order settles ties. Each entry
        /// needs a matching row in Valori1, or lookups that snap to it return 0.
        /// </summary>
        private List<double> spessori_ammessi = new List<double>(new double[15] { 0.5, 1.0, 1.5, 2.0, 2.5, 3, 4, 5, 6, 8, 10, 12, 15, 20, 25 });
        /// <summary>
        /// Rows are matched on InputFloat1 only; InputStringa2 holds the TIG/MIG tag and the
        /// lookups here never consult it.
        /// </summary>
        public List<P22_Lavorazione_Value> Valori1 { get; set; }

        public P22_Lavorazione Lavorazione { get; set; }

        /// <summary>
        /// Builds the descriptor, taking its description and first label from the vocabulary
        /// resources, then adds one row per accepted thickness by indexing spessori_ammessi. This
        /// works because C# runs field initializers before the constructor body.
        /// </summary>
        public SaldaturaTIGMIGMAG()
        {

            Lavorazione = new P22_Lavorazione();
            Lavorazione.Descrizione = Bralarex.Risorse.Vocabolario.WeldingProcess;     
            Lavorazione.Labelinput1 = Bralarex.Risorse.Vocabolario.Weldthickness;
            Lavorazione.Labelinput2 = "TIPO";
            Lavorazione.CostoStandard = 0;

            Valori1 = new List<P22_Lavorazione_Value>();

            P22_Lavorazione_Value t = null;

            int i = 0;
            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            // The thickness is read from the list rather than typed as a literal, so InputFloat1
            // holds the very double that DammiUnoSpessoreValido returns.
            t.InputFloat1 = spessori_ammessi[0];
            t.InputStringa2 = "TIG";
            t.Output1 = 0.00014095;
            t.Output2 = 0.25;
            Valori1.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[1];
            t.InputStringa2 = "TIG";
            t.Output1 = 0.00015;
            t.Output2 = 0.25;
            Valori1.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[2];
            t.InputStringa2 = "TIG";
            t.Output1 = 0.00018;
            t.Output2 = 0.25;
            Valori1.Add(t);





            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[3];
            t.InputStringa2 = "TIG";
            t.Output1 = 0.00022;
            t.Output2 = 0.25;
            Valori1.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[4];
            t.InputStringa2 = "TIG";
            t.Output1 = 0.00028;
            t.Output2 = 0.25;
            Valori1.Add(t);



            // From thickness 3 upward rows are tagged MIG; the split at index 5 exists only in
            // these tags, not in how lookups behave.
            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[5];
            t.InputStringa2 = "MIG";
            t.Output1 = 0.00007;
            t.Output2 = 0.25;
            Valori1.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[6];
            t.InputStringa2 = "MIG";
            t.Output1 = 0.00028;
            t.Output2 = 0.25;
            Valori1.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[7];
            t.InputStringa2 = "MIG";
            t.Output1 = 0.00030;
            t.Output2 = 0.25;
            Valori1.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[8];
            t.InputStringa2 = "MIG";
            t.Output1 =  0.00032;
            t.Output2 = 0.25;
            Valori1.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[9];
            t.InputStringa2 = "MIG";
            t.Output1 = 0.000337;
            t.Output2 = 0.25;
            Valori1.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[10];
            t.InputStringa2 = "MIG";
            t.Output1 = 0.0004;
            t.Output2 = 0.25;
            Valori1.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[11];
            t.InputStringa2 = "MIG";
            t.Output1 = 0.000458;
            t.Output2 = 0.25;
            Valori1.Add(t);



            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[12];
            t.InputStringa2 = "MIG";
            t.Output1 = 0.000642;
            t.Output2 = 0.25;
            Valori1.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[13];
            t.InputStringa2 = "MIG";
            t.Output1 = 0.000887;
            t.Output2 = 0.25;
            Valori1.Add(t);


            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputFloat1 = spessori_ammessi[14];
            t.InputStringa2 = "MIG";
            t.Output1 = 0.001527;
            t.Output2 = 0.25;
            Valori1.Add(t);




        }

        /// <summary>
        /// Snaps spessore to an accepted thickness, finds its row and returns Output1 times
        /// lunghezza. Example: thickness 2.0 and length 100 give 0.00022 × 100 = 0.022; thickness
        /// 30 is clamped to 25 and gives 0.001527 × 100 = 0.1527.
        /// </summary>
        public double TempoLavorazione(double lunghezza, double spessore)
        {
            // Non-positive length or thickness returns 0 without reading the table; a thickness
            // such as 0.3 is positive, so it passes here and is raised to 0.5 below.
            if (lunghezza <= 0)
                return 0;

            else if (spessore <= 0)
                return 0;

            else
            {
                // Starting at 0 percent tolerance means an exact list value returns at once, while
                // other values widen the search one percent per recursive call.
                spessore = DammiUnoSpessoreValido(spessore, 0);
                foreach (var v in Valori1)
                {

                    if (spessore == v.InputFloat1)
                    {
 
                        // Exact equality works here because the snapped value is one of the list's
                        // own doubles, the same ones stored in InputFloat1.
                        return v.Output1 * lunghezza;
 
                    }
                }
                // Reached only when the snap returned 0 or a list entry has no row.
                return 0;
            }
        }



        /// <summary>
        /// Same snapping and matching as TempoLavorazione but returns Output2 without scaling;
        /// lunghezza only gates the call, so any positive length with a thickness that snaps to a
        /// listed value yields 0.25.
        /// </summary>
        public double TempoSetup(double lunghezza, double spessore)
        {
            if (lunghezza <= 0)
                return 0;

            else if (spessore <= 0)
                return 0;

            else
            {
                spessore = DammiUnoSpessoreValido(spessore, 0);
                foreach (var v in Valori1)
                {

                    if (spessore == v.InputFloat1)
                    {

                        return v.Output2;

                    }
                }
                return 0;
            }
        }



        /// <summary>
        /// Maps a thickness to an entry of spessori_ammessi. The value is rounded to one decimal
        /// and clamped to the first or last entry; otherwise each entry is tried widened by perc
        /// percent up and down, with perc growing by one per recursive call. The first perc that
        /// matches wins, and within it the lowest entry. Example: 7.0 fails from 0 to 11 percent,
        /// then at 12 percent 8 × 0.88 = 7.04 rounds to 7.0, so 8 is returned before 6 × 1.16 =
        /// 6.96 could match at 16 percent.
        /// </summary>
        private double DammiUnoSpessoreValido(double spessore_ingresso, double perc)
        {

            // Rounding first means 1.96 becomes 2.0 and matches exactly at perc 0; recursive calls
            // pass the already rounded value, so rounding again changes nothing.
            spessore_ingresso = System.Math.Round(spessore_ingresso, 1);


            // Any value below 0.5 after rounding, such as 0.2, returns the smallest entry without
            // searching.
            if (spessore_ingresso < spessori_ammessi[0])
            {
                return spessori_ammessi[0];
            }
            else if (spessore_ingresso > spessori_ammessi[spessori_ammessi.Count() - 1])
            {
                // Any value above 25, such as 40, returns the largest entry.
                return spessori_ammessi[spessori_ammessi.Count() - 1];
            }
            else
            {
                // The scan runs in ascending order, so when two entries match at the same perc the
                // smaller one is returned.
                foreach (double s in spessori_ammessi)
                {
                    // The scaled candidates are rounded to one decimal like the input, which is
                    // what lets a nearby input equal them; without that rounding, values such as 8
                    // × 0.88 would almost never compare equal.
                    if (
                        (spessore_ingresso == s)
                       ||
                       (spessore_ingresso == System.Math.Round(s * (1 + perc / 100), 1))
                       ||
                       (spessore_ingresso == System.Math.Round(s * (1 - perc / 100), 1))
                       )
                    {
                        return s;
                    }
                }
                // Tolerance keeps growing until perc passes 100, so one thickness takes at most
                // 102 calls. The search then gives up with 0, which matches no row and makes both
                // callers return 0.
                if (perc <= 100)
                {
                    return DammiUnoSpessoreValido(spessore_ingresso, perc + 1);

                }
                else
                    return 0;
            }
        }


    }

    /// <summary>
    /// Lookup keyed on an integer family code: four rows with codes 3, 2, 1 and 4, each named by a
    /// vocabulary resource string, all with Output1 0.025 and Output2 0.25.
    /// </summary>
    public class StaffaggioPuntatura
    {
        /// <summary>
        /// Rows are matched on InputFloat1 as the family code; InputStringa1 holds the display name
        /// and plays no part in matching.
        /// </summary>
        public List<P22_Lavorazione_Value> Valori1 { get; set; }

        public P22_Lavorazione Lavorazione { get; set; }

        /// <summary>
        /// Builds the descriptor from vocabulary resources and the four rows; the code stored in
        /// InputFloat1 is the value callers must pass as famiglia.
        /// </summary>
        public StaffaggioPuntatura()
        {

            Lavorazione = new P22_Lavorazione();
            Lavorazione.Descrizione = Bralarex.Risorse.Vocabolario.StaffaggioPuntatura;
            Lavorazione.Labelinput1 = Bralarex.Risorse.Vocabolario.MaterialFamily;
            Lavorazione.Labelinput2 = "Number Bill of Materials";
            Lavorazione.CostoStandard = 0;

            Valori1 = new List<P22_Lavorazione_Value>();

            P22_Lavorazione_Value t = null;
            int i = 0;
            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelSatin;
            t.InputFloat1 = 3;
            t.Output1 = 0.025;
            t.Output2 = 0.25;
            Valori1.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            t.InputFloat1 = 2;
            t.Output1 = 0.025;
            t.Output2 = 0.25;
            Valori1.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            t.InputFloat1 = 1;
            // Only this row sets InputFloat2, and the lookups here never read it.
            t.InputFloat2 = 1;
            t.Output1 = 0.025;
            t.Output2 = 0.25;
            Valori1.Add(t);

            t = new P22_Lavorazione_Value();
            i++;
            t.Riga = i;
            t.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            t.InputFloat1 = 4;
            t.Output1 = 0.025;
            t.Output2 = 0.25;
            Valori1.Add(t);





        }

        /// <summary>
        /// Finds the row whose code equals famiglia and returns Output1 times numeroFigli. Example:
        /// famiglia 2 with numeroFigli 4 gives 0.025 × 4 = 0.1, while famiglia 5 matches no row and
        /// gives 0.
        /// </summary>
        public double TempoLavorazione(int famiglia , double numeroFigli)
        {
            // A non-positive code or count returns 0 before the scan.
            if (famiglia <= 0)
                return 0;

            else if (numeroFigli <= 0)
                return 0;
                else
            {
                foreach (var v in Valori1)
                {

                    // The int code is widened to double for the comparison, which is exact for
                    // these small whole numbers.
                    if (famiglia == v.InputFloat1)
                    {
 
                        return v.Output1 * numeroFigli;
 
                    }
                }
                return 0;
            }
        }

       

        /// <summary>
        /// Returns Output2 for the row with the given code, whatever the item count: 0.25 for codes
        /// 1 to 4 and 0 for any other code.
        /// </summary>
        public double TempoSetup(int famiglia)
        {
            if (famiglia <= 0)
                return 0;
            else
            {
                foreach (var v in Valori1)
                {

                    if (famiglia == v.InputFloat1)
                    {

                        return v.Output2;

                    }
                }
                return 0;
            }
        }

    }

  
}
