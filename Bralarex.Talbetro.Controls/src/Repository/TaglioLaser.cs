/*
 * Builds in-memory lookup tables of per-operation values and answers time queries from them.
 * TaglioLaser's constructor fills Valori1 with one row per material family and thickness. Each row
 * holds a factor multiplied by length (Output1) and a fixed value (Output2). TempoLavorazione and
 * TempoSetup snap the requested thickness to a listed thickness through DammiUnoSpessoreValido,
 * then return from the first matching row. Sfacciatura keeps a five-row table keyed by an integer
 * type and scales the matched base by a length band. LavorazioniEsterne is a list seeded with one
 * default entry. The tables are filled only in constructors, and the query methods read them
 * without changing them.
 */
using ValtaVio.Talbetro;
using ValtaVio;
using ValtaVio.Tabelle;
using System.Collections.Generic;

namespace Bralarex.Talbetro.Repository
{
    /// <summary>
    /// Holds a laser-cutting table of 52 rows: four families times the same 13 thicknesses found in
    /// spessori_ammessi, so every snapped thickness has a row in each of these families.
    /// </summary>
    public class TaglioLaser
    {


        /// <summary>
        /// Searched linearly by both query methods: InputFloat1 holds the family enum value,
        /// InputFloat2 the thickness, Output1 the factor multiplied by length and Output2 the value
        /// returned as is. Adding or reordering rows changes which row is found first.
        /// </summary>
        public List<P22_Lavorazione_Value> Valori1 { get; set; }
        /// <summary>
        /// Describes the operation; its description and the labels of its two inputs come from the
        /// localized Vocabolario resources.
        /// </summary>
        public P22_Lavorazione   Lavorazione { get; set; }
       

        /// <summary>
        /// Must stay sorted ascending, because DammiUnoSpessoreValido clamps to the first and last
        /// entries and returns the first entry that matches in list order. Every value here must
        /// also appear as an InputFloat2 in each family's rows; otherwise a snapped thickness finds
        /// no row and the queries return 0.
        /// </summary>
        List<double> spessori_ammessi = new List<double>(new double[] { 1.0, 1.5, 2.0,3.0,4.0,5.0,6.0,8.0,10.0,12.0,15.0,20.0,25});

        /// <summary>
        /// Rows are appended family by family, thickness ascending, and R numbers them 1 to 52 in
        /// that order; R is used only to fill Riga.
        /// </summary>
        public TaglioLaser()
        {
           
            Lavorazione = new P22_Lavorazione();
            ((RecordDescrizione)Lavorazione).Descrizione = Bralarex.Risorse.Vocabolario.LaserCutting;
            Lavorazione.Labelinput1 = Bralarex.Risorse.Vocabolario.MaterialFamily;
            Lavorazione.Labelinput2 = Bralarex.Risorse.Vocabolario.thickness;
            // No standard cost is set for this operation, and neither time query reads it.
            Lavorazione.CostoStandard = 0;
            Valori1 = new List<P22_Lavorazione_Value>();
            P22_Lavorazione_Value riga = null;
            int R = 0;


            //Steel Stainless
            riga = new P22_Lavorazione_Value();
            // R is increased before it is stored, so Riga is 1-based and the first stainless row
            // gets 1.
            R ++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            // The cast stores the family's enum value as a number, and the queries compare their
            // int famiglia argument against it.
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_stainless;
            riga.InputFloat2 = 1;
            // Output1 grows with thickness in every family here; for stainless it runs from
            // 0.00000233 at 1 mm to 0.00003333 at 25 mm, so a thicker cut of the same length gives
            // a larger TempoLavorazione.
            riga.Output1 = 0.00000233;
            // Output2 is 0.15 on every stainless row, so within this family TempoSetup does not
            // depend on thickness.
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_stainless;
            riga.InputFloat2 = 1.5;
            riga.Output1 = 0.00000278;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_stainless;
            riga.InputFloat2 = 2;
            riga.Output1 = 0.00000333;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_stainless;
            riga.InputFloat2 = 3;
            riga.Output1 = 0.00000505;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

		    riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_stainless;
            riga.InputFloat2 = 4;
            riga.Output1 = 0.00000575;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_stainless;
            riga.InputFloat2 = 5;
            riga.Output1 = 0.00000667;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_stainless;
            riga.InputFloat2 = 6;
            riga.Output1 = 0.00000758;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_stainless;
            riga.InputFloat2 = 8;
            riga.Output1 = 0.0000098;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_stainless;
            riga.InputFloat2 = 10;
            riga.Output1 = 0.00001111;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_stainless;
            riga.InputFloat2 = 12;
            riga.Output1 = 0.00001333;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_stainless;
            riga.InputFloat2 = 15;
            riga.Output1 = 0.00001667;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_stainless;
            riga.InputFloat2 = 20;
            riga.Output1 = 0.00002222;
            riga.Output2 = 0.15;
            Valori1.Add(riga);


            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_stainless;
            riga.InputFloat2 = 25;
            // Last stainless row, Riga 13; the alloy rows that follow start at Riga 14.
            riga.Output1 = 0.00003333;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            //Steel Alloy
            riga = new P22_Lavorazione_Value();
            // Alloy rows, Riga 14 to 26, reuse the stainless Output1 and Output2 values and are
            // told apart only by InputFloat1, which is what the queries compare.
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_alloy;
            riga.InputFloat2 = 1;
            riga.Output1 = 0.00000233;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_alloy;
            riga.InputFloat2 = 1.5;
            riga.Output1 = 0.00000278;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_alloy;
            riga.InputFloat2 = 2;
            riga.Output1 = 0.00000333;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_alloy;
            riga.InputFloat2 = 3;
            riga.Output1 = 0.00000505;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_alloy;
            riga.InputFloat2 = 4;
            riga.Output1 = 0.00000575;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_alloy;
            riga.InputFloat2 = 5;
            riga.Output1 = 0.00000667;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_alloy;
            riga.InputFloat2 = 6;
            riga.Output1 = 0.00000758;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_alloy;
            riga.InputFloat2 = 8;
            riga.Output1 = 0.0000098;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_alloy;
            riga.InputFloat2 = 10;
            riga.Output1 = 0.00001111;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_alloy;
            riga.InputFloat2 = 12;
            riga.Output1 = 0.00001333;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_alloy;
            riga.InputFloat2 = 15;
            riga.Output1 = 0.00001667;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_alloy;
            riga.InputFloat2 = 20;
            riga.Output1 = 0.00002222;
            riga.Output2 = 0.15;
            Valori1.Add(riga);


            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.SteelStainless;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel_alloy;
            riga.InputFloat2 = 25;
            riga.Output1 = 0.00003333;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            //Steel

            riga = new P22_Lavorazione_Value();
            // Steel rows, Riga 27 to 39, keep the stainless Output1 values but have Output2 0.1
            // instead of 0.15, so only TempoSetup differs for this family.
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel;
            riga.InputFloat2 = 1;
            riga.Output1 = 0.00000233;
            riga.Output2 = 0.1;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel;
            riga.InputFloat2 = 1.5;
            riga.Output1 = 0.00000278;
            riga.Output2 = 0.1;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel;
            riga.InputFloat2 = 2;
            riga.Output1 = 0.00000333;
            riga.Output2 = 0.1;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel;
            riga.InputFloat2 = 3;
            riga.Output1 = 0.00000505;
            riga.Output2 = 0.1;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel;
            riga.InputFloat2 = 4;
            riga.Output1 = 0.00000575;
            riga.Output2 = 0.1;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel;
            riga.InputFloat2 = 5;
            riga.Output1 = 0.00000667;
            riga.Output2 = 0.1;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel;
            riga.InputFloat2 = 6;
            riga.Output1 = 0.00000758;
            riga.Output2 = 0.1;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel;
            riga.InputFloat2 = 8;
            // At 8 mm and length 500, TempoLavorazione returns 0.0000098 * 500 = 0.0049.
            riga.Output1 = 0.0000098;
            riga.Output2 = 0.1;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel;
            riga.InputFloat2 = 10;
            riga.Output1 = 0.00001111;
            riga.Output2 = 0.1;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel;
            riga.InputFloat2 = 12;
            riga.Output1 = 0.00001333;
            riga.Output2 = 0.1;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel;
            riga.InputFloat2 = 15;
            riga.Output1 = 0.00001667;
            riga.Output2 = 0.1;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel;
            riga.InputFloat2 = 20;
            riga.Output1 = 0.00002222;
            riga.Output2 = 0.1;
            Valori1.Add(riga);


            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Steel;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Steel;
            riga.InputFloat2 = 25;
            riga.Output1 = 0.00003333;
            riga.Output2 = 0.1;
            Valori1.Add(riga);


            //Aluminum

            riga = new P22_Lavorazione_Value();
            // Aluminum rows, Riga 40 to 52, have a higher Output1 than steel at every thickness,
            // and Output2 is 0.15.
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Aluminum;
            riga.InputFloat2 = 1;
            riga.Output1 = 0.00000278;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Aluminum;
            riga.InputFloat2 = 1.5;
            riga.Output1 = 0.00000321;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Aluminum;
            riga.InputFloat2 = 2;
            riga.Output1 = 0.00000362;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Aluminum;
            riga.InputFloat2 = 3;
            riga.Output1 = 0.00000617;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Aluminum;
            riga.InputFloat2 = 4;
            riga.Output1 = 0.00000725;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Aluminum;
            riga.InputFloat2 = 5;
            riga.Output1 = 0.00000926;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Aluminum;
            riga.InputFloat2 = 6;
            riga.Output1 = 0.00001149;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Aluminum;
            riga.InputFloat2 = 8;
            riga.Output1 = 0.00001389;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Aluminum;
            riga.InputFloat2 = 10;
            riga.Output1 = 0.00001667;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Aluminum;
            riga.InputFloat2 = 12;
            // At 12 mm and length 1000, TempoLavorazione returns 0.0000190 * 1000 = 0.019.
            riga.Output1 = 0.0000190;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Aluminum;
            riga.InputFloat2 = 15;
            riga.Output1 = 0.00002222;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Aluminum;
            riga.InputFloat2 = 20;
            riga.Output1 = 0.0000300;
            riga.Output2 = 0.15;
            Valori1.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputStringa1 = Bralarex.Risorse.Vocabolario.Aluminum;
            riga.InputFloat1 = (int)TaglioLaserFamiglia1.Aluminum;
            riga.InputFloat2 = 25;
            // Last table row, Riga 52, for 25 mm, which is also the clamp target for any thickness
            // above 25.
            riga.Output1 = 0.0000380;
            riga.Output2 = 0.15;
            Valori1.Add(riga);



        }

        /// <summary>
        /// Returns Output1 times lunghezza for the row matching the family and the snapped
        /// thickness. lunghezza is not checked, so a negative length gives a negative result.
        /// Example: steel at 1.6 mm with length 1000 snaps 1.6 to 1.5 and returns 0.00000278 * 1000
        /// = 0.00278.
        /// </summary>
        public double TempoLavorazione(int famiglia, double spessore, double lunghezza)
        {
            if (famiglia <= 0) return 0;
            if (spessore <= 0) return 0;
            // The guards above run before snapping, so a thickness of 0.3 is not rejected but
            // clamped to 1.0.
            spessore = DammiUnoSpessoreValido(spessore, 0);
            foreach (var r in this.Valori1)
            {
                // The exact equality works because the snapped value comes from spessori_ammessi,
                // whose entries are the same literals stored in InputFloat2; the first row in list
                // order that matches wins.
                if (famiglia == r.InputFloat1 &&  spessore ==  r.InputFloat2)
                {
                    return r.Output1 * lunghezza;
                }

            }
            // Reached when no row has both the family and the snapped thickness, for example an
            // unknown family value, or a thickness that DammiUnoSpessoreValido turned into 0.
            return 0;
        }

        /// <summary>
        /// Returns the matching row's Output2, using the same guards and snapping as
        /// TempoLavorazione. Example: aluminum at 7 mm snaps to 8 and returns 0.15; steel at 30 mm
        /// clamps to 25 and returns 0.1.
        /// </summary>
        public double TempoSetup(int famiglia, double spessore)
        {
            if (famiglia <= 0) return 0;
            if (spessore <= 0) return 0;
            spessore = DammiUnoSpessoreValido(spessore, 0);
            foreach (var r in this.Valori1)
            {
                if (famiglia == r.InputFloat1 && spessore ==  r.InputFloat2)
                {
                    // Length plays no part here; the result is the row's fixed Output2.
                    return r.Output2;
                }

            }
            return 0;
        }

        /// <summary>
        /// Maps a thickness onto an entry of spessori_ammessi; callers pass perc 0. An entry
        /// matches when the input equals it, or equals it scaled up or down by perc percent and
        /// rounded to one decimal. The smallest perc that matches decides the result. Example: 7.0
        /// finds nothing until perc 12, where 8 * 0.88 = 7.04 rounds to 7.0, so 8 is returned; 6
        /// would need about 16.7 percent.
        /// </summary>
        private double DammiUnoSpessoreValido(double spessore_ingresso, double perc)
        {
            // Rounding makes 1.04 count as 1.0 and lets the equality tests below compare
            // one-decimal values.
            spessore_ingresso = System.Math.Round(spessore_ingresso, 1);
            // Out-of-range values skip the search: 0.5 returns 1.0, and 30 returns 25 in the next
            // check.
            if (spessore_ingresso < spessori_ammessi[0])
            {
                return spessori_ammessi[0];
            }
            if (spessore_ingresso > spessori_ammessi[spessori_ammessi.Count - 1])
            {
                return spessori_ammessi[spessori_ammessi.Count - 1];
            }
            foreach (var s in spessori_ammessi)
            {
                // Entries are tried in ascending order, so when two entries match at the same perc
                // the thinner one wins.
                if (spessore_ingresso == s || spessore_ingresso == System.Math.Round(s * (1 + perc / 100), 1)
                      || spessore_ingresso == System.Math.Round(s * (1 - perc / 100), 1))
                {
                    return s;
                }

            }
            // Each miss retries with perc one higher. The recursion stops after the call with perc
            // 101, which returns 0 if still unmatched; the callers then find no row and return 0.
            if (perc <= 100)
            {
                return DammiUnoSpessoreValido(spessore_ingresso, perc + 1);
            }
            return 0;
        }

    
    }

    /// <summary>
    /// A list that starts with one P22_Lavorazione_Morfo created through its parameterless
    /// constructor, with none of its properties set here.
    /// </summary>
    public class LavorazioniEsterne : List<P22_Lavorazione_Morfo>
    {
        public LavorazioniEsterne()
        {
            P22_Lavorazione_Morfo riga = null;

            riga = new P22_Lavorazione_Morfo();
            this.Add(riga);
           
        }



    }



    /// <summary>
    /// Holds a five-row table keyed by an integer type stored in InputFloat1, from 1 to 5. Output1
    /// is the base value read by TempoLavorazione, and Output2 is 0 on every row and is not read
    /// here.
    /// </summary>
    public class Sfacciatura
    {

        public List<P22_Lavorazione_Value> ValoriCollaudo { get; set; }  
       
        public P22_Lavorazione Lavorazione3 { get; set; }

        public Sfacciatura()
        {

        // The description and the first input label are literal strings, not Vocabolario
        // resources, and Labelinput2 is not set.
        Lavorazione3 = new P22_Lavorazione();
        ((RecordDescrizione)Lavorazione3).Descrizione = "Tipo Collaudo";
        Lavorazione3.Labelinput1 = "Tipo di Collaudo";
       
            // Rows are added in type order 1 to 5, so each row's Riga equals its type.
            ValoriCollaudo = new List<P22_Lavorazione_Value>();
            P22_Lavorazione_Value riga = null;
            int R = 0;
            R = 0;
            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputFloat1 = 1;
            // Base values rise with the type: 0.05, 0.15, 0.30, 0.60 and 1.25 for types 1 to 5.
            riga.Output1 = 0.05;
            riga.Output2 = 0;
            ValoriCollaudo.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputFloat1 = 2;
            riga.Output1 = 0.15;
            riga.Output2 = 0;
            ValoriCollaudo.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputFloat1 = 3;
            riga.Output1 = 0.30;
            riga.Output2 = 0;
            ValoriCollaudo.Add(riga);

            riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputFloat1 = 4;
            riga.Output1 = 0.60;
            riga.Output2 = 0;
            ValoriCollaudo.Add(riga);

             riga = new P22_Lavorazione_Value();
            R++;
            riga.Riga = R;
            riga.InputFloat1 = 5;
            riga.Output1 = 1.25;
            riga.Output2 = 0;
            ValoriCollaudo.Add(riga);
                  
        }

        /// <summary>
        /// Returns the Output1 of the first row whose InputFloat1 equals TipoCollaudo, times a
        /// length coefficient. A type of 0 or less returns 0 at once; a positive type with no row,
        /// such as 6, leaves minuti_base at 0, so the result is also 0.
        /// </summary>
        public double TempoLavorazione( int TipoCollaudo,  double lunghezza)
        {

            if (TipoCollaudo <= 0) return 0;
            double minuti_base = 0;
            double coeff = 1; //moltiplicatore per lunghezza
            foreach (P22_Lavorazione_Value r in this.ValoriCollaudo)
            {
                if (r.InputFloat1 == TipoCollaudo)
                {
                    minuti_base = r.Output1;
                    // Stopping here keeps the first match in list order.
                    break;
                }
            }
            // Three bands: below 200 uses 1, from 200 up to but not including 500 uses 1.15, and
            // 500 or more uses 1.3. Example: type 3 at length 300 gives 0.30 * 1.15 = 0.345, and
            // at exactly 500 gives 0.30 * 1.3 = 0.39. A NaN length fails all three tests and keeps
            // the initial coeff of 1.
            if(lunghezza < 200)
            {
                coeff = 1;
            }
            if (lunghezza >= 200 && lunghezza < 500)
            {
                coeff = 1.15;
            }
            if (lunghezza >= 500)
            {
                coeff = 1.3;
            }

            // The largest possible result is type 5 at length 500 or more: 1.25 * 1.3 = 1.625.
            return minuti_base * coeff;
            

        }
    }
}
