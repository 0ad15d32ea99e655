/*
 * Represents a production cycle header, with Codice as the cycle id, a Tipo and an item code, and
 * prices that cycle from its rows. Each cost method picks its source tables by Tipo: "STO" reads
 * the historical cycle and bill rows, "NOR" reads the current ones, and any other Tipo returns 0
 * without a query. Rows are selected by filter strings built from the escaped item code and, for
 * most queries, Codice. They are then summed by resource precode and rounded to two decimals.
 * CostoDipendente also updates CostoMinutoMedioDipendente as a side effect in its "STO" branch, so
 * that value only reflects the rows once such a call has run.
 */
using System;
using System.Data;
using DataTable = System.Data.DataTable;
using DataRow = System.Data.DataRow;
using Bralarex.Database.Dati;
using Bralarex.Database.Tabelle;
using Bralarex.Risorse;
namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Zona commenti di riepilogo dati TestataCiclo.
    /// </summary>
    public class TestataCiclo : RecordCodiceIntero
    {
        /// <summary>
        /// Defaults to "NOR", so a header built without a data row takes the current-table branch
        /// of every cost method.
        /// </summary>
        private string sTipo = "NOR";
        private string _Articolo = "";
        /// <summary>
        /// Written only by CostoDipendente on a "STO" header, as the hourly CostoOrarioDip divided
        /// by 60; otherwise it keeps whatever a caller set, 0 by default.
        /// </summary>
        private double dCostoMinutoMedioDipendente = 0;
        /// <summary>
        /// These three stay 0 unless the data row carries the PREVCLIANNO column.
        /// </summary>
        private int iPrevCliAnno = 0;
        private int iPrevCliNumr = 0;
        private int iPrevCliRiga = 0;

        /// <summary>
        /// Zona commenti di riepilogo dati PrevCliAnno.
        /// </summary>
        public int PrevCliAnno
        {
            get { return iPrevCliAnno; }
            set { iPrevCliAnno = value; }
        }

        /// <summary>
        /// Zona commenti di riepilogo dati PrevCliNumr.
        /// </summary>
        public int PrevCliNumr
        {
            get { return iPrevCliNumr; }
            set { iPrevCliNumr = value; }
        }

        /// <summary>
        /// Zona commenti di riepilogo dati PrevCliRiga.
        /// </summary>
        public int PrevCliRiga
        {
            get { return iPrevCliRiga; }
            set { iPrevCliRiga = value; }
        }



        /// <summary>
        /// Zona commenti di riepilogo dati Tipo.
        /// </summary>
        public string Tipo
        {
            get { return sTipo; }
            set { sTipo = value; }
        }

        /// <summary>
        /// Zona commenti di riepilogo dati Articolo.
        /// </summary>
        public string Articolo
        {
            get { return _Articolo; }
            set { _Articolo = value; }
        }

        public double CostoMinutoMedioDipendente
        {
            get { return dCostoMinutoMedioDipendente; }
            set { dCostoMinutoMedioDipendente = value; }
        }

        /// <summary>
        /// Zona commenti di riepilogo dati TestataCiclo.
        /// </summary>
        public TestataCiclo()
        {
            // Codice is the cycle id used in every IDCICLO filter; the row constructor chains
            // here, so Codice keeps 1 if reading IDCICLO throws.
            Codice = 1;
        }

        /// <summary>
        /// Zona commenti di riepilogo dati TestataCiclo.
        /// </summary>
        public TestataCiclo(DataRow riga) : this()
        {
            try
            {


                // Fields are read in order and the empty catch below swallows any exception. A
                // failed conversion, such as a DBNull value or a missing column, therefore leaves
                // that field and every later one at its default, while earlier ones keep the row's
                // values. Example: if DATACREAZIONE fails, Codice and Tipo are set but Articolo
                // stays empty.
                Codice = System.Convert.ToInt32(riga["IDCICLO"]);
                // A TIPO value other than "STO" or "NOR" is kept as read, and it makes every cost
                // method return 0.
                sTipo= System.Convert.ToString(riga["TIPO"]);
                


                DataCreazione = System.Convert.ToInt32(riga["DATACREAZIONE"]);
                // The item code comes from the CODICE column, while Codice itself holds IDCICLO.
                _Articolo = System.Convert.ToString(riga["CODICE"]);


                // Only PREVCLIANNO is tested. If it is present but PREVCLINUMR or PREVCLIRIGA is
                // not, the year is set, the exception is swallowed and the other two stay 0.
                if (riga.Table.Columns.Contains("PREVCLIANNO"))
                {
                    iPrevCliAnno = System.Convert.ToInt32(riga["PREVCLIANNO"]);
                    iPrevCliNumr = System.Convert.ToInt32(riga["PREVCLINUMR"]);
                    iPrevCliRiga = System.Convert.ToInt32(riga["PREVCLIRIGA"]);
                }

            }
            catch { }
        }

        /// <summary>
        /// Turns a null item code into an empty string and doubles each single quote, so the code
        /// can sit inside the quoted literal of a filter; for example A'1 becomes A''1. Codice
        /// needs no such step because it is an int.
        /// </summary>
        private string ArticoloPerFiltro()
        {
            return (Articolo ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Zona commenti di riepilogo dati RecuperaDati.
        /// </summary>
        public void RecuperaDati()
        {
            TabellaTestateCiclo T = new TabellaTestateCiclo();
            T.DatabaseBralarex = DatabaseBralarex;
        }

        /// <summary>
        /// Both branches filter the cycle rows on the escaped item code and on Codice as IDCICLO,
        /// and keep only rows whose resource PreCodice is 9. For each kept row they add Time1 times
        /// CostoOrarioCDL, with the rate scaled by the UmTime1 code: "M" and any unknown code use
        /// the rate as is, "S" divides it by 60, "H" multiplies it by 60 and "G" by 480. Example:
        /// Time1 2 with code "H" and rate 10 adds 2 × 600 = 1200.
        /// </summary>
        public double CostoCDL()
        {
            if (Tipo == "STO")
            {
                // The table is opened on this header's DatabaseBralarex, which must be set before
                // any cost method is called.
                TabellaCicliStorici TCS = new TabellaCicliStorici(DatabaseBralarex);
                string[] sFiltro = new string[2];
                sFiltro[0] = "CICLISTORICI.CODICE = '{0}'";
                sFiltro[1] = "CICLISTORICI.IDCICLO = {0}";
                sFiltro[0] = string.Format(sFiltro[0], ArticoloPerFiltro());
                sFiltro[1] = string.Format(sFiltro[1], Codice);
                // CreaCollezione runs the filters, and the table object is then enumerated as the
                // collection of matching records.
                TCS.CreaCollezione(sFiltro);
                double CostoCDL = 0;
                // With no matching rows the loop is skipped and the method returns 0.
                if ((TCS != null) && (TCS.Count > 0))
                    foreach (RecordCicloStorico ORecord in TCS)
                    {
                        // Solo se la risorsa è CDL --->
                        if (ORecord.RecordRisorsa.PreCodice == 9)

                            switch (ORecord.UmTime1)
                            {
                                case "M":
                                    CostoCDL = CostoCDL + (ORecord.Time1 * ORecord.CostoOrarioCDL);
                                    break;
                                case "S":
                                    CostoCDL = CostoCDL + (ORecord.Time1 * (ORecord.CostoOrarioCDL / 60));
                                    break;
                                case "H":
                                    CostoCDL = CostoCDL + (ORecord.Time1 * (ORecord.CostoOrarioCDL * 60));
                                    break;
                                case "G":
                                    CostoCDL = CostoCDL + (ORecord.Time1 * (ORecord.CostoOrarioCDL * 60 * 8));
                                    break;
                                default:
                                    CostoCDL = CostoCDL + (ORecord.Time1 * ORecord.CostoOrarioCDL);
                                    break;
                            }
                    }

                // The total is rounded once, not each term. Math.Round rounds midpoints to even by
                // default, so 0.125 gives 0.12 and 0.375 gives 0.38.
                return Math.Round(CostoCDL, 2);
            }

            // Same rule as the "STO" branch, but read from the current CICLI rows instead of
            // CICLISTORICI.
            if (Tipo == "NOR")
            {
                TabellaCicli TC = new TabellaCicli(DatabaseBralarex);
                string[] sFiltro = new string[2];
                sFiltro[0] = "CICLI.CODICE = '{0}'";
                sFiltro[1] = "CICLI.IDCICLO = {0}";
                sFiltro[0] = string.Format(sFiltro[0], ArticoloPerFiltro());
                sFiltro[1] = string.Format(sFiltro[1], Codice);
                TC.CreaCollezione(sFiltro);
                double CostoCDL = 0;
                if ((TC != null) && (TC.Count > 0))
                    foreach (RecordCiclo ORecord in TC)
                    {
                        // Solo se la risorsa è CDL --->
                        if (ORecord.RecordRisorsa.PreCodice == 9)

                            switch (ORecord.UmTime1)
                            {
                                case "M":
                                    CostoCDL = CostoCDL + (ORecord.Time1 * ORecord.CostoOrarioCDL);
                                    break;
                                case "S":
                                    CostoCDL = CostoCDL + (ORecord.Time1 * (ORecord.CostoOrarioCDL / 60));
                                    break;
                                case "H":
                                    CostoCDL = CostoCDL + (ORecord.Time1 * (ORecord.CostoOrarioCDL * 60));
                                    break;
                                case "G":
                                    CostoCDL = CostoCDL + (ORecord.Time1 * (ORecord.CostoOrarioCDL * 60 * 8));
                                    break;
                                default:
                                    CostoCDL = CostoCDL + (ORecord.Time1 * ORecord.CostoOrarioCDL);
                                    break;
                            }
                    }

                return Math.Round(CostoCDL, 2);
            }

            // Any Tipo other than "STO" or "NOR", including null, falls through to 0 without
            // touching the database.
            return 0;
        }

        /// <summary>
        /// For each row whose resource PreCodice is 9, adds Time2, Time3 and Time4, each divided by
        /// qta and multiplied by an hourly cost scaled by that time's own unit code. "M" and
        /// unknown codes divide the hourly cost by 60, "S" divides it by 3600, "H" uses it as is
        /// and "G" multiplies it by 8. Example: Time2 30 in "M", qta 10 and hourly cost 60 add
        /// (30/10) × (60/60) = 3. Because qta is a double, a qta of 0 yields infinity or NaN rather
        /// than an exception, and Math.Round passes those through.
        /// </summary>
        public double CostoDipendente(double qta)
        {
            if (Tipo == "STO")
            {
                TabellaCicliStorici TCS = new TabellaCicliStorici(DatabaseBralarex);
                string[] sFiltro = new string[2];
                sFiltro[0] = "CICLISTORICI.CODICE = '{0}'";
                sFiltro[1] = "CICLISTORICI.IDCICLO = {0}";
                sFiltro[0] = string.Format(sFiltro[0], ArticoloPerFiltro());
                sFiltro[1] = string.Format(sFiltro[1], Codice);
                TCS.CreaCollezione(sFiltro);
                double CostoDipendente = 0;
                if ((TCS != null) && (TCS.Count > 0))
                    foreach (RecordCicloStorico ORecord in TCS)
                    {
                        // Solo se la risorsa è un dipendente --->
                        if (ORecord.RecordRisorsa.PreCodice == 9)
                        {
                            // The "STO" branch takes the hourly cost from the historical row's own
                            // CostoOrarioDip.
                            switch (ORecord.UmTime2)
                            {
                                case "M":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time2 / qta) * (ORecord.CostoOrarioDip / 60));
                                    break;
                                case "S":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time2 / qta) * (ORecord.CostoOrarioDip / 3600));
                                    break;
                                case "H":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time2 / qta) * (ORecord.CostoOrarioDip));
                                    break;
                                case "G":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time2 / qta) * (ORecord.CostoOrarioDip * 8));
                                    break;
                                default:
                                    CostoDipendente = CostoDipendente + ((ORecord.Time2 / qta) * (ORecord.CostoOrarioDip / 60));
                                    break;
                            }

                            // The same scaling is applied separately to Time3 and then Time4, so
                            // each of the three times may carry its own unit code.
                            switch (ORecord.UmTime3)
                            {
                                case "M":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time3 / qta) * (ORecord.CostoOrarioDip / 60));
                                    break;
                                case "S":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time3 / qta) * (ORecord.CostoOrarioDip / 3600));
                                    break;
                                case "H":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time3 / qta) * (ORecord.CostoOrarioDip));
                                    break;
                                case "G":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time3 / qta) * (ORecord.CostoOrarioDip * 8));
                                    break;
                                default:
                                    CostoDipendente = CostoDipendente + ((ORecord.Time3 / qta) * (ORecord.CostoOrarioDip / 60));
                                    break;
                            }

                            switch (ORecord.UmTime4)
                            {
                                case "M":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time4 / qta) * (ORecord.CostoOrarioDip / 60));
                                    break;
                                case "S":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time4 / qta) * (ORecord.CostoOrarioDip / 3600));
                                    break;
                                case "H":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time4 / qta) * (ORecord.CostoOrarioDip));
                                    break;
                                case "G":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time4 / qta) * (ORecord.CostoOrarioDip * 8));
                                    break;
                                default:
                                    CostoDipendente = CostoDipendente + ((ORecord.Time4 / qta) * (ORecord.CostoOrarioDip / 60));
                                    break;
                            }
                            // Overwritten for each qualifying row with a positive cost, so the
                            // last such row in enumeration order decides the value; rows with a
                            // cost of 0 or less keep the previous one.
                            if (ORecord.CostoOrarioDip > 0)
                            {
                                CostoMinutoMedioDipendente = (ORecord.CostoOrarioDip / 60);
                            }
                        }
                    }
                // Rounding is applied once, to the total across all rows.
                return Math.Round(CostoDipendente, 2);
            }

            if (Tipo == "NOR")
            {
                TabellaCicli TC = new TabellaCicli(DatabaseBralarex);
                string[] sFiltro = new string[2];
                sFiltro[0] = "CICLI.CODICE = '{0}'";
                sFiltro[1] = "CICLI.IDCICLO = {0}";
                sFiltro[0] = string.Format(sFiltro[0], ArticoloPerFiltro());
                sFiltro[1] = string.Format(sFiltro[1], Codice);
                TC.CreaCollezione(sFiltro);
                double CostoDipendente = 0;
                if ((TC != null) && (TC.Count > 0))
                    foreach (RecordCiclo ORecord in TC)
                    {
                        // Solo se la risorsa è un dipendente --->
                        if (ORecord.RecordRisorsa.PreCodice == 9)
                        {
                            // The "NOR" branch takes the hourly cost from the row's
                            // RecordDipendenteMedio.CostoOra instead, and it never updates
                            // CostoMinutoMedioDipendente.
                            switch (ORecord.UmTime2)
                            {
                                case "M":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time2 / qta) * (ORecord.RecordDipendenteMedio.CostoOra / 60));
                                    break;
                                case "S":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time2 / qta) * (ORecord.RecordDipendenteMedio.CostoOra / 3600));
                                    break;
                                case "H":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time2 / qta) * (ORecord.RecordDipendenteMedio.CostoOra));
                                    break;
                                case "G":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time2 / qta) * (ORecord.RecordDipendenteMedio.CostoOra * 8));
                                    break;
                                default:
                                    CostoDipendente = CostoDipendente + ((ORecord.Time2 / qta) * (ORecord.RecordDipendenteMedio.CostoOra / 60));
                                    break;
                            }

                            switch (ORecord.UmTime3)
                            {
                                case "M":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time3 / qta) * (ORecord.RecordDipendenteMedio.CostoOra / 60));
                                    break;
                                case "S":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time3 / qta) * (ORecord.RecordDipendenteMedio.CostoOra / 3600));
                                    break;
                                case "H":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time3 / qta) * (ORecord.RecordDipendenteMedio.CostoOra));
                                    break;
                                case "G":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time3 / qta) * (ORecord.RecordDipendenteMedio.CostoOra * 8));
                                    break;
                                default:
                                    CostoDipendente = CostoDipendente + ((ORecord.Time3 / qta) * (ORecord.RecordDipendenteMedio.CostoOra / 60));
                                    break;
                            }

                            switch (ORecord.UmTime4)
                            {
                                case "M":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time4 / qta) * (ORecord.RecordDipendenteMedio.CostoOra / 60));
                                    break;
                                case "S":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time4 / qta) * (ORecord.RecordDipendenteMedio.CostoOra / 3600));
                                    break;
                                case "H":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time4 / qta) * (ORecord.RecordDipendenteMedio.CostoOra));
                                    break;
                                case "G":
                                    CostoDipendente = CostoDipendente + ((ORecord.Time4 / qta) * (ORecord.RecordDipendenteMedio.CostoOra * 8));
                                    break;
                                default:
                                    CostoDipendente = CostoDipendente + ((ORecord.Time4 / qta) * (ORecord.RecordDipendenteMedio.CostoOra / 60));
                                    break;
                            }
                        }
                    }
                // An item with no matching current rows returns 0 here, and
                // CostoMinutoMedioDipendente keeps its earlier value.
                return Math.Round(CostoDipendente, 2);
            }

            return 0;
        }

        /// <summary>
        /// Sums the Prezzo of the rows whose resource PreCodice is 2, taken as stored and not
        /// scaled by any time or quantity, then rounds to two decimals. No matching rows give 0.
        /// </summary>
        public double CostoLavorazioniEsterne()
        {
            if (Tipo == "STO")
            {
                TabellaCicliStorici TCS = new TabellaCicliStorici(DatabaseBralarex);
                string[] sFiltro = new string[2];
                sFiltro[0] = "CICLISTORICI.CODICE = '{0}'";
                sFiltro[1] = "CICLISTORICI.IDCICLO = {0}";
                sFiltro[0] = string.Format(sFiltro[0], ArticoloPerFiltro());
                sFiltro[1] = string.Format(sFiltro[1], Codice);
                TCS.CreaCollezione(sFiltro);
                double CostoLavorazioniEsterne = 0;
                if ((TCS != null) && (TCS.Count > 0))
                    foreach (RecordCicloStorico ORecord in TCS)
                    {
                        // Solo se la risorsa è una fornitura a terzi --->
                        if (ORecord.RecordRisorsa.PreCodice == 2)
                            CostoLavorazioniEsterne = CostoLavorazioniEsterne + ORecord.Prezzo;
                    }
                return Math.Round(CostoLavorazioniEsterne, 2);
            }

            if (Tipo == "NOR")
            {
                TabellaCicli TC = new TabellaCicli(DatabaseBralarex);
                string[] sFiltro = new string[2];
                sFiltro[0] = "CICLI.CODICE = '{0}'";
                sFiltro[1] = "CICLI.IDCICLO = {0}";
                sFiltro[0] = string.Format(sFiltro[0], ArticoloPerFiltro());
                sFiltro[1] = string.Format(sFiltro[1], Codice);
                TC.CreaCollezione(sFiltro);
                double CostoLavorazioniEsterne = 0;
                if ((TC != null) && (TC.Count > 0))
                    foreach (RecordCiclo ORecord in TC)
                    {
                        // Solo se la risorsa è una fornitura a terzi --->
                        if (ORecord.RecordRisorsa.PreCodice == 2)
                            CostoLavorazioniEsterne = CostoLavorazioniEsterne + ORecord.Prezzo;
                    }
                return Math.Round(CostoLavorazioniEsterne, 2);
            }

            return 0;
        }

        /// <summary>
        /// Prices the bill of materials by Tipo, with the same rounding and the same 0 for any
        /// other Tipo.
        /// </summary>
        public double CostoMateriale()
        {
            if (Tipo == "STO")
            {
                TabellaDistintaStorica TRDBS = new TabellaDistintaStorica(DatabaseBralarex);
                string[] sFiltro = new string[2];
                // The "STO" branch limits historical bill rows to this item and cycle. It adds
                // each component's unit cost from RecordArticolo.RecordCosti times
                // QtaDistintaMagaz; for example, cost 2.5 and quantity 4 add 10.
                sFiltro[0] = "DBRIGHESTORICHE.CODICE = '{0}'";
                sFiltro[1] = "DBRIGHESTORICHE.IDCICLO = {0}";
                sFiltro[0] = string.Format(sFiltro[0], ArticoloPerFiltro());
                sFiltro[1] = string.Format(sFiltro[1], Codice);
                TRDBS.CreaCollezione(sFiltro);
                double CostoMateriale = 0;
                if ((TRDBS != null) && (TRDBS.Count > 0))
                    foreach (RecordDistintaStorico ORecord in TRDBS)
                        CostoMateriale = CostoMateriale + ((ORecord.RecordArticolo.RecordCosti.Costo) * ORecord.QtaDistintaMagaz);
                return Math.Round(CostoMateriale, 2);
            }

            if (Tipo == "NOR")
            {
                TabellaRigheDB TRDB = new TabellaRigheDB(DatabaseBralarex);
                string[] sFiltro = new string[2];
                // The "NOR" branch selects bill rows only by parent code and CONTA above 0, with
                // no cycle filter, so every cycle of the same item gets the same material cost.
                // Each row's RecordCosti.Costo is added as it is, without a quantity factor.
                sFiltro[0] = "DBRIGHE.CODICEPADRE = '{0}'";
                sFiltro[1] = "DBRIGHE.CONTA > 0";
                sFiltro[0] = string.Format(sFiltro[0], ArticoloPerFiltro());
                TRDB.CreaCollezione(sFiltro);
                double CostoMateriale = 0;
                if ((TRDB != null) && (TRDB.Count > 0))
                    foreach (RecordRigaDB ORecord in TRDB)
                        CostoMateriale = CostoMateriale + (ORecord.RecordCosti.Costo);
                // Rounded once over all rows, giving 0 when the item has no qualifying bill rows.
                return Math.Round(CostoMateriale, 2);
            }

            return 0;
        }

    }
}
