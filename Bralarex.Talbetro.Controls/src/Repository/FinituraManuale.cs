/*
 * Holds a fixed table of manual finishing rates and turns a family code, a thickness and a length
 * into a processing time. The constructor fills Valori1 with 24 rows, one for each of six
 * thicknesses under each of four family codes, and each row carries a per-length coefficient in
 * Output1. TempoLavorazione snaps the requested thickness to a listed value through
 * DammiUnoSpessoreValido. It then finds the first row with the same family code and snapped
 * thickness, and multiplies that row's coefficient by the length before adding a fixed surcharge.
 * TempoSetup returns a constant and does not read the table.
 */
using System;
using System.Collections.Generic;

using ValtaVio.Tabelle;

namespace Bralarex.Talbetro.Repository
{
    public class FinituraManuale
    {
        /// <summary>
        /// Rate table filled by the constructor. TempoLavorazione scans it in order and uses the
        /// first row whose InputFloat1 equals the family code and whose InputFloat2 equals the
        /// snapped thickness, so a later duplicate row would never be used.
        /// </summary>
        public List<P22_Lavorazione_Value> Valori1 { get; set; }
        /// <summary>
        /// Header for the table: its two input labels name the InputFloat1 and InputFloat2 columns,
        /// and CostoStandard is set to zero.
        /// </summary>
        public P22_Lavorazione Lavorazione { get; set; }

        /// <summary>
        /// Thicknesses a request can snap to, in ascending order. DammiUnoSpessoreValido treats the
        /// first and last entries as the minimum and maximum, and each family block below has one
        /// row per entry.
        /// </summary>
        private List<double> spessori_ammessi = new List<double>() { 0.5, 1, 1.5, 2, 2.5, 3 };

        public FinituraManuale()
        {
            Lavorazione = new P22_Lavorazione();
            Lavorazione.Descrizione = Risorse.Vocabolario.ManualFinishing;
            Lavorazione.Labelinput1 = Risorse.Vocabolario.MaterialFamily;
            Lavorazione.Labelinput2 = Risorse.Vocabolario.thickness;
            Lavorazione.CostoStandard = 0;
            
            
            
            Valori1 = new List<P22_Lavorazione_Value>();

            P22_Lavorazione_Value v = null;
            // K numbers rows in insertion order, so Riga runs from 1 to 24 across the four blocks.
            int K = 0;
            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.SteelSatin;
            // Family code 3 block: Output1 grows with thickness from 0.00065 at 0.5 to 0.00095 at
            // 3. Output2 is 0.2 here but is not read by this class's methods.
            v.InputFloat1 = 3;
            v.InputFloat2 = 0.5;
            v.Output1 = 0.00065;
            v.Output2 = 0.2;
            Valori1.Add(v);
            
            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.SteelSatin;
            v.InputFloat1 = 3;
            v.InputFloat2 = 1;
            v.Output1 = 0.00070;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.SteelSatin;
            v.InputFloat1 = 3;
            v.InputFloat2 = 1.5;
            v.Output1 = 0.00075;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.SteelSatin;
            v.InputFloat1 = 3;
            v.InputFloat2 = 2;
            v.Output1 = 0.00082;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.SteelSatin;
            v.InputFloat1 = 3;
            v.InputFloat2 = 2.5;
            v.Output1 = 0.00088;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.SteelSatin;
            v.InputFloat1 = 3;
            v.InputFloat2 = 3;
            v.Output1 = 0.00095;
            v.Output2 = 0.2;
            Valori1.Add(v);
            


            // INOX
            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.SteelStainless;
            // Family code 2 block: coefficients are written as quotients, for example 0.0013/6 ≈
            // 0.000217 at thickness 0.5, well below the family 3 rates.
            v.InputFloat1 = 2;
            v.InputFloat2 = 0.5;
            v.Output1 = 0.0013/6;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.SteelStainless;
            v.InputFloat1 = 2;
            v.InputFloat2 = 1;
            v.Output1 = 0.00138/6;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.SteelStainless;
            v.InputFloat1 = 2;
            v.InputFloat2 = 1.5;
            v.Output1 = 0.0015/6;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.SteelStainless;
            v.InputFloat1 = 2;
            v.InputFloat2 = 2;
            v.Output1 = 0.00164/6;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.SteelStainless;
            v.InputFloat1 = 2;
            v.InputFloat2 = 2.5;
            v.Output1 = 0.00176/6;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.SteelStainless;
            v.InputFloat1 = 2;
            v.InputFloat2 = 3;
            v.Output1 = 0.0019/6;
            v.Output2 = 0.2;
            Valori1.Add(v);

            // ACCIAIO
            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.Steel;
            // Family code 1 block: coefficients are divided by 9, for example 0.00065/9 ≈
            // 0.0000722 at 0.5, and Output2 is 0 rather than 0.2.
            v.InputFloat1 = 1;
            v.InputFloat2 = 0.5;
            v.Output1 = 0.00065/9;
            v.Output2 = 0;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.Steel;
            v.InputFloat1 = 1;
            v.InputFloat2 = 1;
            v.Output1 = 0.00069/9;
            v.Output2 = 0;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.Steel;
            v.InputFloat1 = 1;
            v.InputFloat2 = 1.5;
            v.Output1 = 0.00075/9;
            v.Output2 = 0;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.Steel;
            v.InputFloat1 = 1;
            v.InputFloat2 = 2;
            v.Output1 = 0.00082/9;
            v.Output2 = 0;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.Steel;
            v.InputFloat1 = 1;
            v.InputFloat2 = 2.5;
            v.Output1 = 0.00088/9;
            v.Output2 = 0;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.Steel;
            v.InputFloat1 = 1;
            v.InputFloat2 = 3;
            v.Output1 = 0.00095/9;
            v.Output2 = 0;
            Valori1.Add(v);


            // ALLUMINIO
            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.Aluminum;
            // Family code 4 block matches family 2 except at thickness 1, where it uses 0.0014/6
            // instead of 0.00138/6.
            v.InputFloat1 = 4;
            v.InputFloat2 = 0.5;
            v.Output1 = 0.0013/6;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.Aluminum;
            v.InputFloat1 = 4;
            v.InputFloat2 = 1;
            v.Output1 = 0.0014/6;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.Aluminum;
            v.InputFloat1 = 4;
            v.InputFloat2 = 1.5;
            v.Output1 = 0.0015/6;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.Aluminum;
            v.InputFloat1 = 4;
            v.InputFloat2 = 2;
            v.Output1 = 0.00164/6;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.Aluminum;
            v.InputFloat1 = 4;
            v.InputFloat2 = 2.5;
            v.Output1 = 0.00176/6;
            v.Output2 = 0.2;
            Valori1.Add(v);

            v = new P22_Lavorazione_Value();
            K++;
            v.Riga = K;
            v.InputStringa1 = Risorse.Vocabolario.Aluminum;
            v.InputFloat1 = 4;
            v.InputFloat2 = 3;
            v.Output1 = 0.0019/6;
            v.Output2 = 0.2;
            Valori1.Add(v);

        }

        /// <summary>
        /// Returns 0 for a non-positive family, length or thickness, and also for a family code
        /// that has no rows, i.e. any code other than 1 to 4.
        /// </summary>
        public double TempoLavorazione(int famiglia, double spessore, double lunghezzaSaldatura)
        {
            if(famiglia>0)
            {
                if (lunghezzaSaldatura>0)
                {

                    if(spessore>0)
                    {

                        double tempo = 0;
                        // Snapping starts with zero tolerance. The value it returns is taken from
                        // the same literals as the table, which lets the exact double comparison
                        // below match a row.
                        spessore = DammiUnoSpessoreValido(spessore, 0);

                        foreach (P22_Lavorazione_Value v in Valori1)
                        {
                            if (famiglia == v.InputFloat1 && spessore == v.InputFloat2)
                            {
                                
                                

                                // Worked example: family 3, thickness 1 and length 1000 give
                                // 0.00070 × 1000 = 0.7, plus 0.014, for 0.714. At length 2000 the
                                // result is 1.4 + 0.029 = 1.429.
                                tempo = (v.Output1 * lunghezzaSaldatura);
                            
                                // The larger surcharge applies only to lengths strictly over 1200,
                                // so a length of exactly 1200 still gets 0.014.
                                if(lunghezzaSaldatura>1200)
                                {
                                    tempo = tempo + 0.029;
                                }
                                else
                                {
                                    tempo = tempo + 0.014;
                                }

                                return tempo;
                            }

                        }
                        // Reached when no row matches, for example with family code 5 or a snapped
                        // thickness of 0.
                        return 0;

                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }

            }
            else
            {
                return 0;
            }
            
        }

        /// <summary>
        /// Constant setup time, independent of family, thickness and the Output2 column.
        /// </summary>
        public double TempoSetup()
        {
            return 0.2;
        }

        /// <summary>
        /// Maps any thickness to an allowed one. It rounds the input to one decimal and clamps it
        /// to the ends of the list. It then raises a percentage tolerance perc by one on each
        /// recursive call, until some listed value, scaled up or down by perc percent and rounded
        /// to one decimal, equals the input. At each step values are tried smallest first, so a tie
        /// goes to the thinner thickness. Example: 1.2 misses at 0 percent and snaps to 1 once 1 ×
        /// 1.16 rounds to 1.2, before 1.5 × 0.83 also rounds to 1.2.
        /// </summary>
        double DammiUnoSpessoreValido(double spessore_ingresso , double perc)
        {
            // Rounding first turns 0.46 into 0.5, so the comparisons below work on one-decimal
            // values.
            spessore_ingresso = Math.Round(spessore_ingresso, 1);

            
            // Any input under 0.5 after rounding, even one just above zero, clamps to the smallest
            // thickness.
            if (spessore_ingresso< spessori_ammessi[0])
            {
                return spessori_ammessi[0];
            }
            else
            {
                if (spessore_ingresso > spessori_ammessi[spessori_ammessi.Count - 1])
                {
                    return spessori_ammessi[spessori_ammessi.Count - 1];
                }
                else
                {
                    foreach (double spessoreCalc in spessori_ammessi)
                    {
                        if ((spessore_ingresso == spessoreCalc) || (spessore_ingresso == Math.Round(spessoreCalc * (1+(perc/100)),1)) || (spessore_ingresso == Math.Round(spessoreCalc * (1 - (perc/100)),1))  )
                        {
                            return spessoreCalc;
                        }
                    }
 
                    // Each miss retries with one more percent. If the call with perc 101 also
                    // misses, 0 is returned, and TempoLavorazione cannot match 0 to any row.
                    if(perc<=100)
                    {
                        return DammiUnoSpessoreValido(spessore_ingresso, perc+1);
                    }

                    return 0;
                }
                
            }

            
        }


        
    }


    
}
