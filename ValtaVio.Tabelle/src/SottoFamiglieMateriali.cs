/*
 * Builds a fixed table of 25 material details in its constructor and can later refresh their
 * material names from Bralarex.Risorse.Vocabolario. Each row gets a running Codice, a description,
 * a cost, a specific weight, a geometry code and a material code with its name. The rows come in
 * three blocks by geometry code: 2, then 1, then 3. Traduci walks the list and rewrites
 * RecordMateriale.Descrizione from RecordMateriale.Codice, using the same code-to-text pairing the
 * constructor uses.
 */
using System;
using System.Collections.Generic;

namespace ValtaVio.Tabelle{

/// <summary>
/// As a List, it lets callers add, remove or reorder rows after construction; Codice values are set
/// only in the constructor and are never renumbered.
/// </summary>
public class SottoFamiglieMateriali : List<RecordMaterialeDettagli> {
    public SottoFamiglieMateriali() {
        RecordMaterialeDettagli riga = null;
        // The counter is raised before each assignment, so the first row gets 1 and the
        // twenty-fifth gets 25; Codice follows position, so inserting a row shifts the code of
        // every row after it.
        int iControlCodice = 0;
        // The fields of GeometriaMateriali and RecordMateriale are set right after construction,
        // so a new RecordMaterialeDettagli must already hold both objects.
        riga = new RecordMaterialeDettagli();
        iControlCodice++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "FE360";
        riga.Costo = 1;
        riga.PesoSpecifico = 7.8;
        // Geometry code 2 covers the first 13 rows, Codice 1 to 13.
        riga.GeometriaMateriali.Codice = 2;
        // The name is read from Bralarex.Risorse.Vocabolario when the constructor runs; Traduci
        // can read it again later.
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Steel;
        riga.RecordMateriale.Codice = 1;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "AISI 304";
        riga.Costo = 3.2;
        riga.PesoSpecifico = 7.8;
        riga.GeometriaMateriali.Codice = 2;
        // Material code 2 pairs with SteelStainless here and in Traduci; the pairings must match
        // in both places, or Traduci would rename rows differently from how they were built.
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelStainless;
        riga.RecordMateriale.Codice = 2;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "AISI 316";
        riga.Costo = 3.16;
        riga.PesoSpecifico = 7.8;
        riga.GeometriaMateriali.Codice = 2;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelStainless;
        riga.RecordMateriale.Codice = 2;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "AISI 304 SAT";
        riga.Costo = 3.8;
        riga.PesoSpecifico = 7.8;
        riga.GeometriaMateriali.Codice = 2;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelSatin;
        riga.RecordMateriale.Codice = 3;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "AISI 316 SAT";
        riga.Costo = 4.3;
        riga.PesoSpecifico = 7.8;
        riga.GeometriaMateriali.Codice = 2;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelSatin;
        riga.RecordMateriale.Codice = 3;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        // This row Descrizione is the vocabulary word upper-cased at build time; Traduci leaves
        // row Descrizione alone, so this text does not follow later vocabulary changes.
        riga.Descrizione = Bralarex.Risorse.Vocabolario.Aluminum.ToUpper();
        riga.Costo = 4;
        riga.PesoSpecifico = 2.8;
        riga.GeometriaMateriali.Codice = 2;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Aluminum;
        riga.RecordMateriale.Codice = 4;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "POLIETILENE PE 500";
        riga.Costo = 9;
        riga.PesoSpecifico = 0.5;
        riga.GeometriaMateriali.Codice = 2;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Plastics;
        // Material code 6 is shared by four rows in this block, Codice 7 to 10.
        riga.RecordMateriale.Codice = 6;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "POLIETILENE PE 1000";
        riga.Costo = 9;
        riga.PesoSpecifico = 1;
        riga.GeometriaMateriali.Codice = 2;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Plastics;
        riga.RecordMateriale.Codice = 6;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "TIVAR 1000";
        riga.Costo = 9;
        riga.PesoSpecifico = 5;
        riga.GeometriaMateriali.Codice = 2;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Plastics;
        riga.RecordMateriale.Codice = 6;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "TIVAR 1000 ASTL";
        riga.Costo = 9;
        riga.PesoSpecifico = 9;
        riga.GeometriaMateriali.Codice = 2;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Plastics;
        riga.RecordMateriale.Codice = 6;
        Add(riga);
        // This description recurs at Codice 15 with geometry code 1, so Descrizione alone does not
        // identify a row; Codice or the geometry code tells them apart.
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        // The rolled-steel word is built into the text here and is not refreshed by Traduci.
        riga.Descrizione = "C40/C43/C45(" + Bralarex.Risorse.Vocabolario.SteelRolled + ")";
        riga.Costo = 0.85;
        riga.PesoSpecifico = 7.8;
        riga.GeometriaMateriali.Codice = 2;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelRolled;
        riga.RecordMateriale.Codice = 5;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "OT 58 CW618N";
        riga.Costo = 7;
        riga.PesoSpecifico = 8.4;
        riga.GeometriaMateriali.Codice = 2;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Brass;
        // Material codes 3, 7 and 8 occur only in the geometry-2 block.
        riga.RecordMateriale.Codice = 7;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = Bralarex.Risorse.Vocabolario.Bronze + " B12";
        riga.Costo = 10;
        riga.PesoSpecifico = 8;
        riga.GeometriaMateriali.Codice = 2;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Bronze;
        riga.RecordMateriale.Codice = 8;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "16CRNI4-18NICRMO5-39NICRMO3";
        riga.Costo = 1.3;
        riga.PesoSpecifico = 7.8;
        // Rows with geometry code 1 run from here, Codice 14, to Codice 21.
        riga.GeometriaMateriali.Codice = 1;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Steel;
        riga.RecordMateriale.Codice = 1;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "C40/C43/C45(" + Bralarex.Risorse.Vocabolario.SteelRolled + ")";
        riga.Costo = 0.85;
        riga.PesoSpecifico = 7.8;
        riga.GeometriaMateriali.Codice = 1;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelRolled;
        riga.RecordMateriale.Codice = 5;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "FE360/410/37/42/45 S235J/S275J";
        riga.Costo = 1.1;
        riga.PesoSpecifico = 7.8;
        riga.GeometriaMateriali.Codice = 1;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelRolled;
        riga.RecordMateriale.Codice = 5;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "95MNPB AVP";
        riga.Costo = 1.35;
        riga.PesoSpecifico = 7.8;
        riga.GeometriaMateriali.Codice = 1;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Steel;
        riga.RecordMateriale.Codice = 1;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "AISI 303/304 X5CRNI1810 UNI6900-71";
        riga.Costo = 3.2;
        riga.PesoSpecifico = 7.8;
        riga.GeometriaMateriali.Codice = 1;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelStainless;
        riga.RecordMateriale.Codice = 2;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "AISI 316/316L X2CRNIMO UNI1712";
        riga.Costo = 3.8;
        riga.PesoSpecifico = 7.8;
        riga.GeometriaMateriali.Codice = 1;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelStainless;
        riga.RecordMateriale.Codice = 2;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        // Same upper-cased aluminum text as Codice 6, but with geometry code 1, cost 4.5 instead
        // of 4 and weight 2.7 instead of 2.8.
        riga.Descrizione = Bralarex.Risorse.Vocabolario.Aluminum.ToUpper();
        riga.Costo = 4.5;
        riga.PesoSpecifico = 2.7;
        riga.GeometriaMateriali.Codice = 1;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Aluminum;
        riga.RecordMateriale.Codice = 4;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "PVC/NYLON/POLYETHYLENE";
        riga.Costo = 4.5;
        riga.PesoSpecifico = 2.7;
        riga.GeometriaMateriali.Codice = 1;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Plastics;
        riga.RecordMateriale.Codice = 6;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "FE360/410/37/42/45/51 S235J/S275J";
        riga.Costo = 2;
        riga.PesoSpecifico = 7.8;
        // The last four rows, Codice 22 to 25, use geometry code 3.
        riga.GeometriaMateriali.Codice = 3;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Steel;
        riga.RecordMateriale.Codice = 1;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        // Same description as Codice 18, but with geometry code 3 and cost 5.5 instead of 3.2.
        riga.Descrizione = "AISI 303/304 X5CRNI1810 UNI6900-71";
        riga.Costo = 5.5;
        riga.PesoSpecifico = 7.8;
        riga.GeometriaMateriali.Codice = 3;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelStainless;
        riga.RecordMateriale.Codice = 2;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        // Same description as Codice 19, with cost 7 instead of 3.8.
        riga.Descrizione = "AISI 316/316L X2CRNIMO UNI1712";
        riga.Costo = 7;
        riga.PesoSpecifico = 7.8;
        riga.GeometriaMateriali.Codice = 3;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelStainless;
        riga.RecordMateriale.Codice = 2;
        Add(riga);
        riga = new RecordMaterialeDettagli();
        iControlCodice ++;
        riga.Codice = iControlCodice;
        riga.Descrizione = "ANTICORDAL 6063/6060";
        riga.Costo = 5.5;
        riga.PesoSpecifico = 2.7;
        riga.GeometriaMateriali.Codice = 3;
        riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Aluminum;
        riga.RecordMateriale.Codice = 4;
        Add(riga);
    }

    /// <summary>
    /// Only RecordMateriale.Descrizione is rewritten; row Descrizione, cost and weight keep their
    /// values. A material code outside 1 to 8, for example 9 on a row added by a caller, matches no
    /// branch and keeps its current name.
    /// </summary>
    public void Traduci() {
        if (Count > 0) {
            // Rows are changed in place; the loop body must not add or remove rows, since List
            // enumeration throws after such a change.
            foreach (RecordMaterialeDettagli riga in this) {
                // The tests are separate ifs, yet each row matches at most one, since all compare
                // the same value with different constants.
                if (riga.RecordMateriale.Codice == 1) {
                    riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Steel;
                }
                if (riga.RecordMateriale.Codice == 2) {
                    riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelStainless;
                }
                if (riga.RecordMateriale.Codice == 3) {
                    riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelSatin;
                }
                if (riga.RecordMateriale.Codice == 4) {
                    riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Aluminum;
                }
                if (riga.RecordMateriale.Codice == 5) {
                    riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.SteelRolled;
                }
                if (riga.RecordMateriale.Codice == 6) {
                    riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Plastics;
                }
                if (riga.RecordMateriale.Codice == 7) {
                    riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Brass;
                }
                // Code 8 pairs with Bronze, as on the Codice 13 row.
                if (riga.RecordMateriale.Codice == 8) {
                    riga.RecordMateriale.Descrizione = Bralarex.Risorse.Vocabolario.Bronze;
                }
            }
        }
    }

}
}
