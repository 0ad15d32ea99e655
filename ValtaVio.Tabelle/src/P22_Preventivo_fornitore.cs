/*
 * Loads supplier quote lines from data rows and searches supplier quotes by article code, ERP
 * code, description, date range, raw-material geometry, family and dimensions, plus work-centre,
 * supplier, user and list filters. P22_Preventivo_fornitore copies the columns of one result row
 * into a quote-line record. Every Ricerca overload of SubCercaCodiciP22 ends in the five-argument
 * Ricerca, which calls CaricaPreventivi. CaricaPreventivi first searches articles with the article
 * conditions, then queries quotes with the extra conditions placed ahead of the article
 * conditions, and flags rows that carry material data. Ricerca then hands those rows to a
 * dimension lookup driven by matriceP20. The search class must be built with a DatabaseBralarex,
 * because the tables it queries are created only in that constructor.
 */
using System;
using System.Data;
using Bralarex.Componenti;
using Bralarex.Controlli;
using Bralarex.Controlli.Compact;
using MecCompact;
using ValtaVio.Anagrafiche;
using ValtaVio.Articoli;
using ValtaVio.Portale;
using ValtaVio.Riferimenti;
using ValtaVio.Tabelle.Pdm;
using ValtaVio.Portale.Ricerche;

namespace ValtaVio.Tabelle
{
	/// <summary>
	/// Riga di preventivo fornitore
	/// </summary>
	public class P22_Preventivo_fornitore : RecordRigaPrevAcq
	{
        /// <summary>
        /// Backs ArticoloP22 and starts as an empty string, but values set through the property are
        /// never stored empty.
        /// </summary>
        private string sArticoloP22 = "";
        private int idp22 = 0;
        private int idRiga = 0;
        private int iDataInput = 0;
        /// <summary>
        /// Holds the BESTP22 column read by the DataRow constructor; it stays 0 on a record built
        /// with the parameterless constructor.
        /// </summary>
        private int iBestP22 = 0;

        public int BestP22
        {
            get { return iBestP22; }
            set { iBestP22 = value; }
        }

        public string ArticoloP22
        {
            get { return sArticoloP22; }
            set
            {
                // An empty code is stored as a single space, so "" becomes " ". A null value
                // throws NullReferenceException here, because Length is read before any check.
                if (value.Length == 0)
                {
                     value  = " ";
                }
                sArticoloP22 = value;
            }
        }

        /// <summary>
        /// Set from the IDPREVENTIVO column when the record is built from a row.
        /// </summary>
        public int Idp22
        {
            get { return idp22; }
            set { idp22 = value; }
        }

        /// <summary>
        /// ID della riga preventivo
        /// </summary>
        public int IdRiga
        {
            get { return idRiga; }
            set { idRiga = value; }
        }

        /// <summary>
        /// Holds DATAINPUT converted to an int. The date format is whatever that column stores.
        /// </summary>
        public int DataInput
        {
            get { return iDataInput; }
            set { iDataInput = value; }
        }

        /// <summary>
        /// Factory
        /// </summary>
        public P22_Preventivo_fornitore()
            : base()
        {
        }

        /// <summary>
        /// Factory
        /// </summary>
        public P22_Preventivo_fornitore(System.Data.DataRow riga)
            : this()
        {
            Anno = Convert.ToInt32(riga["PREVACQANNO"]);
            Numero = Convert.ToInt32(riga["PREVACQNUMR"]);
            Riga = Convert.ToInt32(riga["PREVACQRIGA"]);
            this.RecordArticolo2.Codice = riga["CODICEERP"].ToString();
            // Goes through the ArticoloP22 setter rather than the field, so an empty or null
            // CODICE column ends up stored as " ".
            this.ArticoloP22 = riga["CODICE"].ToString();
            // The following ids are written straight to the fields. The matching setters only
            // store the value, so the effect is the same as using the properties.
            this.idp22 = Convert.ToInt32(riga["IDPREVENTIVO"]);
            this.idRiga = Convert.ToInt32(riga["IDRIGA"]);   
            this.Contatore = Convert.ToInt32(riga["CONTA"]);
            this.RecordAnagrafico.PreCodice = Convert.ToInt32(riga["TIPOANAGR"]);
            this.RecordAnagrafico.Codice = Convert.ToInt32(riga["CODEANAGR"]);
            // The lot quantity column feeds QtaOrdinata, and the COSTO column feeds PrezzoNetto on
            // the inherited record.
            this.QtaOrdinata = Convert.ToDouble(riga["QTALOTTO"]);
            this.PrezzoNetto = Convert.ToDouble(riga["COSTO"]);
            this.iDataInput = Convert.ToInt32(riga["DATAINPUT"]);
            this.RecordAnagrafico.Descrizione = riga["RAGIONESOCIALE"].ToString();
            this.RecordAnagrafico.Descrizione2 = riga["RAGIONESOCIALE2"].ToString();
            this.iBestP22 = Convert.ToInt32(riga["BESTP22"]);
        }
    }

    /// <summary>
    /// Builds SQL condition strings from search inputs and runs them through the article, quote and
    /// dimension tables created from one DatabaseBralarex. All of its searches go through the
    /// five-argument Ricerca and then CaricaPreventivi. With the parameterless constructor the
    /// table fields stay null, and any search then throws NullReferenceException.
    /// </summary>
    public class SubCercaCodiciP22
    {
        /// <summary>
        /// Used only to create the three table objects in the constructor.
        /// </summary>
        DatabaseBralarex db = null;
        /// <summary>
        /// Used by the five-argument Ricerca to narrow the quote rows with matriceP20.
        /// </summary>
        ValtaVio.Tabelle.Pdm.TabellaDimensioniFeatures _TabellaDimensioni = null;
        /// <summary>
        /// Queried in CaricaPreventivi for quote rows once matching articles exist.
        /// </summary>
        TabellaP22Preventivi _Preventivi = null;
        /// <summary>
        /// Queried first in CaricaPreventivi; its result decides whether any quote query runs at
        /// all.
        /// </summary>
        TabellaP22Articoli _TabellaArticoli = null;
        
        /// <summary>
        /// Factory
        /// </summary>
        public SubCercaCodiciP22() 
        {
        }
        
        /// <summary>
        /// Factory
        /// </summary>
        /// <param name="d"></param>
        public SubCercaCodiciP22(DatabaseBralarex d)
        {
            // All three tables share the same database object, so every query of one search runs
            // against the same connection source.
            this.db = d;
            _Preventivi = new TabellaP22Preventivi(db);
            
            _TabellaArticoli = new TabellaP22Articoli(db);
            _TabellaDimensioni = new ValtaVio.Tabelle.Pdm.TabellaDimensioniFeatures(db);
        }


        /// <summary>
        /// Ricerca dell'articolo a partire dal codice erp e dal codice del modello
        /// </summary>
        /// <param name="listaCodici"></param>
        /// <param name="nomeCodice"></param>
        /// <returns></returns>
        public DataTable Ricerca(DataTable listaCodici, string nomeCodice)
        {
            // A null table or a table with no rows returns null without touching the database.
            if (listaCodici != null && listaCodici.Rows.Count > 0)
            {
                // The {0} placeholder appears twice, so each code is matched against both the
                // model code and the ERP code, and each piece ends in " OR".
                string CODICE_ERP = " P22_ARTICOLI.CODICE = '{0}' OR P22_ARTICOLI.ERPCODE = '{0}' OR";
                string vw1 = "";
                foreach (DataRow riga in listaCodici.Rows)
                {
                    // Quotes in the value are doubled so it stays inside the SQL literal; for
                    // example O'K becomes O''K. The nomeCodice column must exist in every row.
                    vw1 += String.Format(CODICE_ERP,riga[nomeCodice].ToString().Replace("'", "''"));
                }
                // Drops the final "OR". For the rows A1 and B2 this gives "CODICE = 'A1' OR
                // ERPCODE = 'A1' OR CODICE = 'B2' OR ERPCODE = 'B2' ", with a trailing space left
                // in place.
                vw1 = vw1.Substring(0, vw1.Length - 2);
                // The whole OR chain travels as a single element of the condition array, not as
                // one element per code.
                string[] vWhere = { vw1 };
                return Ricerca(vWhere);
            }
            else return null;
        }

        /// <summary>
        /// Passes null for the second condition array and false for the material flag, so the quote
        /// query uses only these conditions and the RicercaDatatable variant.
        /// </summary>
        public DataTable Ricerca(string[] MyArrayRicerca)
        {
            return Ricerca(MyArrayRicerca,null,false);
        }


        /// <summary>
        /// Ricerca automatica dei codici più simili a quello passato in base alle dimensioni e ai materiali
        /// </summary>
        /// <param name="MyArrayRicerca"></param>
        /// <param name="MyArrayRicerca2"></param>
        /// <param name="ricercaMateriale"></param>
        /// <returns></returns>
        public DataTable Ricerca(string[] MyArrayRicerca, string[] MyArrayRicerca2, bool ricercaMateriale)
        {
            // Adds a null matriceP20. When the dimension lookup returns null, the unfiltered quote
            // rows are then returned.
            return Ricerca(MyArrayRicerca,MyArrayRicerca2,ricercaMateriale, null);
        }


        /// <summary>
        /// Ricerca automatica dei codici più simili a quello passato in base alle dimensioni e ai materiali
        /// </summary>
        /// <param name="MyArrayRicerca"></param>
        /// <param name="MyArrayRicerca2"></param>
        /// <param name="ricercaMateriale"></param>
        /// <returns></returns>
        public DataTable Ricerca(string[] MyArrayRicerca, string[] MyArrayRicerca2, bool ricercaMateriale, int[,] matriceP20)
        {
            // Supplies the default order, article code, which goes to the article search as
            // vettoreO.
            return Ricerca(MyArrayRicerca, new string[] {"P22_ARTICOLI.CODICE"}, MyArrayRicerca2, ricercaMateriale, matriceP20);
        }

        /// <summary>
        /// Ricerca automatica dei codici più simili a quello passato in base alle dimensioni e ai materiali
        /// </summary>
        /// <param name="MyArrayRicerca"></param>
        /// <param name="MyArrayRicerca2"></param>
        /// <param name="ricercaMateriale"></param>
        /// <returns></returns>
        public DataTable Ricerca(string[] MyArrayRicerca, string[] MyArrayOrdine, string[] MyArrayRicerca2, bool ricercaMateriale, int[,] matriceP20)
        {
            // The second order array goes down as null. ricercaMateriale chooses the quote query
            // variant inside CaricaPreventivi.
            DataSet dsP22 = CaricaPreventivi(MyArrayRicerca,MyArrayOrdine,MyArrayRicerca2,null,ricercaMateriale);
            // Tables[0] holds the article search result. When it is empty, CaricaPreventivi adds
            // no quote table and the method returns null.
            if (dsP22 != null && dsP22.Tables[0] != null && dsP22.Tables[0].Rows.Count > 0)
            {
                // The DataSet string indexer returns null for a name that is not present, and
                // SOLOPREVENTIVI is added only when articles were found.
                if (dsP22.Tables["SOLOPREVENTIVI"] != null && dsP22.Tables["SOLOPREVENTIVI"].Rows.Count > 0)
                {
                    //Trovo i codici dimensionalmente coerenti
                    DataTable dtCodiciDimensionalmenteIdentici = dsP22.Tables["SOLOPREVENTIVI"].Copy();

                    // The copy, the flag true and the column names ERPCODE and GT07CLASS go to
                    // RicercaUAND together with matriceP20. A non-null result from it is returned
                    // unchanged.
                    DataTable dtCodiciDimensionalmenteVicini = _TabellaDimensioni.RicercaUAND(matriceP20, dtCodiciDimensionalmenteIdentici, true, "ERPCODE","GT07CLASS");
                    if (dtCodiciDimensionalmenteVicini != null)
                    {
                        return dtCodiciDimensionalmenteVicini;
                    }
                    else
                    {
                        // The unfiltered quote rows come back only when no matrix was given, or
                        // the matrix has zero rows. With a non-empty matrix and a null lookup
                        // result, control reaches the final return null.
                        if (matriceP20 == null || matriceP20.GetLength(0) == 0)
                        {
                            return dtCodiciDimensionalmenteIdentici;
                        }
                    }
                }
                else
                {
                    // Articles matched but no quote row did, so there is nothing to return.
                    return null;  
                }
            }
            return null;

        }

        /// <summary>
        /// Ricerca automatica dei codici più simili a quello passato in base alle dimensioni e ai materiali
        /// </summary>
        /// <returns></returns>
        public DataTable Ricerca(string articolo,
            string descrizione, string codiceERP, int tipoGeometria,
            int materiale, int materialeDettaglio,
            double valore1, double valore2, double valore3, double valore4,
            double valoreTo1, double valoreTo2, double valoreTo3, double valoreTo4,
            decimal prec1, decimal prec2, decimal prec3, decimal prec4,
            TipoInterrogazioneDimensioniMateriali TIDM1,
            TipoInterrogazioneDimensioniMateriali TIDM2,
            TipoInterrogazioneDimensioniMateriali TIDM3,
            TipoInterrogazioneDimensioniMateriali TIDM4,
            int[,] matriceP20, int dataInizio, int dataFine, int utente)
        {
            return Ricerca(articolo,
            descrizione,codiceERP, tipoGeometria,
            materiale, materialeDettaglio,
            valore1, valore2, valore3, valore4,
            valoreTo1, valoreTo2, valoreTo3, valoreTo4,
            prec1, prec2, prec3, prec4,
            TIDM1,
            TIDM2,
            TIDM3,
            TIDM4,
            matriceP20, dataInizio, dataFine, utente, "", "",0);
            
        }


        /// <summary>
        /// Ricerca automatica dei codici più simili a quello passato in base alle dimensioni e ai materiali
        /// </summary>
        /// <returns></returns>
        public DataTable Ricerca(string articolo,
            string descrizione, string codiceERP, int tipoGeometria,
            int materiale, int materialeDettaglio,
            double valore1, double valore2, double valore3, double valore4,
            double valoreTo1, double valoreTo2, double valoreTo3, double valoreTo4,
            decimal prec1, decimal prec2, decimal prec3, decimal prec4,
            TipoInterrogazioneDimensioniMateriali TIDM1,
            TipoInterrogazioneDimensioniMateriali TIDM2,
            TipoInterrogazioneDimensioniMateriali TIDM3,
            TipoInterrogazioneDimensioniMateriali TIDM4,
            int[,] matriceP20, int dataInizio, int dataFine, int utente,
            string cdl, string fornitore, int listino)
        {
            

            // Set when any geometry or material filter is requested. It becomes ricercaMateriale,
            // which makes CaricaPreventivi use RicercaDatatable2.
            System.Boolean eseguiRicercaP20 = false;
            // Quotes are doubled before the star checks, so the lengths and positions below refer
            // to the escaped text.
            articolo = articolo.Replace("'", "''");
            // The default is a prefix match: "ABC" gives LIKE 'ABC%'.
            System.String s0 = "P22_ARTICOLI.CODICE LIKE '{0}%'";
            s0 = String.Format(s0, articolo);
            // A leading star with more text after it switches to a contains match: "*ABC" gives
            // LIKE '%ABC%'. A lone "*" fails the length test and is kept literally, giving LIKE
            // '*%'.
            if (articolo.Length > 1 && articolo[0] == '*')
            {
                s0 = "P22_ARTICOLI.CODICE LIKE '%{0}%'";
                s0 = String.Format(s0, articolo.Substring(1));
            }
            // A trailing '*' is only cut off, since the prefix form already matches anything after
            // it. This check runs after the leading one and replaces it; "*ABC*" ends up as
            // LIKE '%ABC%'.
            if (articolo.Length > 1 && articolo[articolo.Length - 1] == '*')
            {
                s0 = (articolo.Length > 2 && articolo[0] == '*') ? "P22_ARTICOLI.CODICE LIKE '%{0}%'" : "P22_ARTICOLI.CODICE LIKE '{0}%'";
                // For "*ABC*", which has length 5, Substring(1, 3) strips both stars and yields
                // ABC. For "ABC*", Substring(0, 3) drops only the final star.
                s0 = String.Format(s0, (articolo.Length > 2 && articolo[0] == '*') ? articolo.Substring(1, articolo.Length - 2) : articolo.Substring(0, articolo.Length - 1));
            }

            // Each space is turned into a new LIKE condition joined with "and". So "VITE M8"
            // becomes DESCRIZIONE LIKE '%VITE%' and P22_ARTICOLI.DESCRIZIONE like '%M8%', and
            // every word must appear in any order. An empty description gives LIKE '%%'.
            descrizione = descrizione.Replace("'", "''");
            descrizione = descrizione.Replace(" ", "%' and P22_ARTICOLI.DESCRIZIONE like '%");
            System.String s1 = "P22_ARTICOLI.DESCRIZIONE LIKE '%" + descrizione + "%'";
            


            // The ERP clause is added only when the code has non-blank text. The star rules below
            // mirror those for the article code.
            if (codiceERP.Trim().Length > 0)
            {
                codiceERP = codiceERP.Replace("'", "''");
                // The clause begins with OR and is appended to s0, so within one condition element
                // an article matches on either its model code or its ERP code.
                String s33 = "OR P22_ARTICOLI.ERPCODE LIKE '{0}%'";
                s33 = String.Format(s33, codiceERP);
                
                if (codiceERP.Length > 1 && codiceERP[0] == '*')
                {
                    s33 = "OR P22_ARTICOLI.ERPCODE LIKE '%{0}%'";
                    s33 = String.Format(s33, codiceERP.Substring(1));
                }
                if (codiceERP.Length > 1 && codiceERP[codiceERP.Length - 1] == '*')
                {
                    s33 = (codiceERP.Length > 2 && codiceERP[0] == '*') ? "OR P22_ARTICOLI.ERPCODE LIKE '%{0}%'" : "OR P22_ARTICOLI.ERPCODE LIKE '{0}%'";
                    s33 = String.Format(s33, (codiceERP.Length > 2 && codiceERP[0] == '*') ? codiceERP.Substring(1, codiceERP.Length - 2) : codiceERP.Substring(0, codiceERP.Length - 1));
                }

                s0 += s33;
            }


            // BETWEEN includes both ends. The two ints are written into the SQL as they are, so
            // they must use the column's own numeric format.
            System.String s8 = "P22_PREVENTIVI.DATACREAZIONE BETWEEN {0} AND {1}";
            s8 = String.Format(s8, dataInizio, dataFine);

            // These three conditions are the article-side filters. CaricaPreventivi uses them for
            // the article search and places them after the vw2 filters in the quote query.
            String[] vw1 = { s0, s1, s8};

            // Every optional slot starts as the condition CONTA > 0. An unused filter still
            // contributes a well-formed condition, and the second array always keeps its twelve
            // positions.
            System.String s2 = "P22_PREVENTIVI.CONTA > 0";
            System.String s3 = "P22_PREVENTIVI.CONTA > 0";
            System.String s4 = "P22_PREVENTIVI.CONTA > 0";
            System.String s5 = "P22_PREVENTIVI.CONTA > 0";
            System.String s6 = "P22_PREVENTIVI.CONTA > 0";
            System.String s7 = "P22_PREVENTIVI.CONTA > 0";
            System.String s9 = "P22_PREVENTIVI.CONTA > 0";
            
            // This repeats the date range of s8 in the second array, so the range is also present
            // among the quote query filters.
            System.String s14 = "P22_PREVENTIVI.DATACREAZIONE BETWEEN {0} AND {1}";
            s14 = String.Format(s14, dataInizio, dataFine);

            System.String s15 = "P22_PREVENTIVI.CONTA > 0";
            System.String s16 = "P22_PREVENTIVI.CONTA > 0";
            System.String s17 = "P22_PREVENTIVI.CONTA > 0";
            System.String s19 = "P22_PREVENTIVI.CONTA > 0";

            // Any positive geometry id becomes a filter on the primary material and turns on the
            // material search.
            if (tipoGeometria > 0)
            {
                s2 = "METERIALEPRIMARIO.IDGEOMETRIA = {0}";
                s2 = String.Format(s2, tipoGeometria);
                eseguiRicercaP20 = true;
            }
            // A detail id turns on the material search even when no family is given. The family
            // and subclass filters, however, are both set only when the family is positive too.
            if (materialeDettaglio > 0)
            {
                eseguiRicercaP20 = true;
                if (materiale > 0)
                {
                    s3 = "METERIALEPRIMARIO.IDFAMIGLIA = {0}";
                    s3 = String.Format(s3, materiale);
                    s4 = "METERIALEPRIMARIO.IDSOTTOCLASSE = {0}";
                    s4 = String.Format(s4, materialeDettaglio);
                }
            }
            else
            {
                // Without a detail id, a positive family alone adds the family filter and turns on
                // the material search.
                if (materiale > 0)
                {
                    s3 = "METERIALEPRIMARIO.IDFAMIGLIA = {0}";
                    s3 = String.Format(s3, materiale);
                    eseguiRicercaP20 = true;
                }
            }
            // Dimension filters are built only when a geometry was chosen; otherwise s5, s6, s7
            // and s9 stay as placeholders.
            if (tipoGeometria > 0)
            {
                // The first value always maps to DIMX, whatever the geometry.
                if (valore1.ToString().Trim().Length > 0)
                {
                    // With mode Nessuna the range is the value plus or minus prec percent. For
                    // valore1 50 and prec1 10 this is 45 to 55; a prec of 0 gives 50 to 50. A
                    // value of 0 or below adds no filter.
                    if (TIDM1 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Nessuna)
                    {
                        if (valore1 > 0)
                        {
                            s5 = "METERIALEPRIMARIO.DIMX BETWEEN '{0}' AND '{1}'";
                            // Both bounds pass through SqlBralarex.DaVirgolaAPunto and are written
                            // inside single quotes.
                            s5 = String.Format(s5, SqlBralarex.DaVirgolaAPunto(valore1 - ((valore1 * Convert.ToDouble(prec1)) / 100)),
                                SqlBralarex.DaVirgolaAPunto(valore1 + ((valore1 * Convert.ToDouble(prec1)) / 100)));
                        }
                    }
                    // With mode Tra the range runs from valore1 to valoreTo1 and is applied only
                    // when valoreTo1 is positive; valore1 itself is not checked. Any other mode
                    // leaves the placeholder.
                    if (TIDM1 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Tra)
                    {
                        if (valoreTo1 > 0)
                        {
                            s5 = "METERIALEPRIMARIO.DIMX BETWEEN '{0}' AND '{1}'";
                            s5 = String.Format(s5, SqlBralarex.DaVirgolaAPunto(valore1),
                                SqlBralarex.DaVirgolaAPunto(valoreTo1));
                        }
                    }


                }
                // The geometry id picks which columns values 2 to 4 map to. An id outside 1 to 6
                // gets only the DIMX filter.
                switch (tipoGeometria)
                {
                    // Cylinder: value 2 is the maximum diameter; values 3 and 4 are ignored.
                    case 1:// Cilindro

                        if (valore2.ToString().Trim().Length > 0)
                        {
                            if (TIDM2 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Nessuna)
                        {
                                if (valore2 > 0)
                                {
                                    s6 = "METERIALEPRIMARIO.DIAMETROMAX BETWEEN '{0}' AND '{1}'";
                                    s6 = String.Format(s6, SqlBralarex.DaVirgolaAPunto(valore2 - ((valore2 * Convert.ToDouble(prec2)) / 100)),
                                        SqlBralarex.DaVirgolaAPunto(valore2 + ((valore2 * Convert.ToDouble(prec2)) / 100)));
                                }
                            }
                            if (TIDM2 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Tra)
                            {
                                if (valoreTo2 > 0)
                                {
                                    s6 = "METERIALEPRIMARIO.DIAMETROMAX BETWEEN '{0}' AND '{1}'";
                                    s6 = String.Format(s6, SqlBralarex.DaVirgolaAPunto(valore2),
                                        SqlBralarex.DaVirgolaAPunto(valoreTo2));
                                }
                            }
                        }

                        break;
                    // Parallelepiped: value 2 maps to DIMY and value 3 to DIMZ; value 4 is
                    // ignored.
                    case 2:// Parallelepipedo

                        if (valore2.ToString().Trim().Length > 0)
                        {
                            if (TIDM2 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Nessuna)
                            {
                                if (valore2 > 0)
                                {
                                    s6 = "METERIALEPRIMARIO.DIMY BETWEEN '{0}' AND '{1}'";
                                    s6 = String.Format(s6, SqlBralarex.DaVirgolaAPunto(valore2 - ((valore2 * Convert.ToDouble(prec2)) / 100)),
                                        SqlBralarex.DaVirgolaAPunto(valore2 + ((valore2 * Convert.ToDouble(prec2)) / 100)));
                                }
                            }
                            if (TIDM2 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Tra)
                            {
                                if (valoreTo2 > 0)
                                {
                                    s6 = "METERIALEPRIMARIO.DIMY BETWEEN '{0}' AND '{1}'";
                                    s6 = String.Format(s6, SqlBralarex.DaVirgolaAPunto(valore2),
                                        SqlBralarex.DaVirgolaAPunto(valoreTo2));
                                }
                            }
                        }
                        if (valore3.ToString().Trim().Length > 0)
                        {
                            if (TIDM3 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Nessuna)
                            {
                                if (valore3 > 0)
                                {
                                    s7 = "METERIALEPRIMARIO.DIMZ BETWEEN '{0}' AND '{1}'";
                                    s7 = String.Format(s7, SqlBralarex.DaVirgolaAPunto(valore3 - ((valore3 * Convert.ToDouble(prec3)) / 100)),
                                        SqlBralarex.DaVirgolaAPunto(valore3 + ((valore3 * Convert.ToDouble(prec3)) / 100)));
                                }
                            }
                            if (TIDM3 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Tra)
                            {
                                if (valoreTo3 > 0)
                                {
                                    s7 = "METERIALEPRIMARIO.DIMZ BETWEEN '{0}' AND '{1}'";
                                    s7 = String.Format(s7, SqlBralarex.DaVirgolaAPunto(valore3),
                                        SqlBralarex.DaVirgolaAPunto(valoreTo3));
                                }
                            }
                        }

                        break;
                    // Crown: value 2 is the maximum diameter and value 3 the minimum diameter,
                    // each with the same Nessuna and Tra rules as the first value.
                    case 3:// Corona

                        if (valore2.ToString().Trim().Length > 0)
                        {
                            if (TIDM2 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Nessuna)
                            {
                                if (valore2 > 0)
                                {
                                    s6 = "METERIALEPRIMARIO.DIAMETROMAX BETWEEN '{0}' AND '{1}'";
                                    s6 = String.Format(s6, SqlBralarex.DaVirgolaAPunto(valore2 - ((valore2 * Convert.ToDouble(prec2)) / 100)),
                                        SqlBralarex.DaVirgolaAPunto(valore2 + ((valore2 * Convert.ToDouble(prec2)) / 100)));
                                }
                            }
                            if (TIDM2 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Tra)
                            {
                                if (valoreTo2 > 0)
                                {
                                    s6 = "METERIALEPRIMARIO.DIAMETROMAX BETWEEN '{0}' AND '{1}'";
                                    s6 = String.Format(s6, SqlBralarex.DaVirgolaAPunto(valore2),
                                        SqlBralarex.DaVirgolaAPunto(valoreTo2));
                                }
                            }
                        }
                        if (valore3.ToString().Trim().Length > 0)
                        {
                            if (TIDM3 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Nessuna)
                            {
                                if (valore3 > 0)
                                {
                                    s7 = "METERIALEPRIMARIO.DIAMETROMIN BETWEEN '{0}' AND '{1}'";
                                    s7 = String.Format(s7, SqlBralarex.DaVirgolaAPunto(valore3 - ((valore3 * Convert.ToDouble(prec3)) / 100)),
                                        SqlBralarex.DaVirgolaAPunto(valore3 + ((valore3 * Convert.ToDouble(prec3)) / 100)));
                                }
                            }
                            if (TIDM3 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Tra)
                            {
                                if (valoreTo3 > 0)
                                {
                                    s7 = "METERIALEPRIMARIO.DIAMETROMIN BETWEEN '{0}' AND '{1}'";
                                    s7 = String.Format(s7, SqlBralarex.DaVirgolaAPunto(valore3),
                                        SqlBralarex.DaVirgolaAPunto(valoreTo3));
                                }
                            }
                        }

                        break;
                    // Rectangle: DIMY, DIMZ and, as the fourth value, SPESSORE. This is the same
                    // mapping used by case 6.
                    case 4:// Rettangolo

                        if (valore2.ToString().Trim().Length > 0)
                        {
                            if (TIDM2 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Nessuna)
                            {
                                if (valore2 > 0)
                                {
                                    s6 = "METERIALEPRIMARIO.DIMY BETWEEN '{0}' AND '{1}'";
                                    s6 = String.Format(s6, SqlBralarex.DaVirgolaAPunto(valore2 - ((valore2 * Convert.ToDouble(prec2)) / 100)),
                                        SqlBralarex.DaVirgolaAPunto(valore2 + ((valore2 * Convert.ToDouble(prec2)) / 100)));
                                }
                            }
                            if (TIDM2 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Tra)
                            {
                                if (valoreTo2 > 0)
                                {
                                    s6 = "METERIALEPRIMARIO.DIMY BETWEEN '{0}' AND '{1}'";
                                    s6 = String.Format(s6, SqlBralarex.DaVirgolaAPunto(valore2),
                                        SqlBralarex.DaVirgolaAPunto(valoreTo2));
                                }
                            }
                        }
                        if (valore3.ToString().Trim().Length > 0)
                        {
                            if (TIDM3 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Nessuna)
                            {
                                if (valore3 > 0)
                                {
                                    s7 = "METERIALEPRIMARIO.DIMZ BETWEEN '{0}' AND '{1}'";
                                    s7 = String.Format(s7, SqlBralarex.DaVirgolaAPunto(valore3 - ((valore3 * Convert.ToDouble(prec3)) / 100)),
                                        SqlBralarex.DaVirgolaAPunto(valore3 + ((valore3 * Convert.ToDouble(prec3)) / 100)));
                                }
                            }
                            if (TIDM3 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Tra)
                            {
                                if (valoreTo3 > 0)
                                {
                                    s7 = "METERIALEPRIMARIO.DIMZ BETWEEN '{0}' AND '{1}'";
                                    s7 = String.Format(s7, SqlBralarex.DaVirgolaAPunto(valore3),
                                        SqlBralarex.DaVirgolaAPunto(valoreTo3));
                                }
                            }
                        }
                        if (valore4.ToString().Trim().Length > 0)
                        {
                            if (TIDM4 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Nessuna)
                            {
                                if (valore4 > 0)
                                {
                                    s9 = "METERIALEPRIMARIO.SPESSORE BETWEEN '{0}' AND '{1}'";
                                    s9 = String.Format(s9, SqlBralarex.DaVirgolaAPunto(valore4 - ((valore4 * Convert.ToDouble(prec4)) / 100)),
                                        SqlBralarex.DaVirgolaAPunto(valore4 + ((valore4 * Convert.ToDouble(prec4)) / 100)));
                                }
                            }
                            if (TIDM4 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Tra)
                            {
                                if (valoreTo4 > 0)
                                {
                                    s9 = "METERIALEPRIMARIO.SPESSORE BETWEEN '{0}' AND '{1}'";
                                    s9 = String.Format(s9, SqlBralarex.DaVirgolaAPunto(valore4),
                                        SqlBralarex.DaVirgolaAPunto(valoreTo4));
                                }
                            }
                        }
                        break;

                    // Hexagonal: only value 2 is used, matched against CHIAVE.
                    case 5:// Esagonale

                        if (valore2.ToString().Trim().Length > 0)
                        {
                            if (TIDM2 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Nessuna)
                            {
                                if (valore2 > 0)
                                {
                                    s6 = "METERIALEPRIMARIO.CHIAVE BETWEEN '{0}' AND '{1}'";
                                    s6 = String.Format(s6, SqlBralarex.DaVirgolaAPunto(valore2 - ((valore2 * Convert.ToDouble(prec2)) / 100)),
                                        SqlBralarex.DaVirgolaAPunto(valore2 + ((valore2 * Convert.ToDouble(prec2)) / 100)));
                                }
                            }
                            if (TIDM2 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Tra)
                            {
                                if (valoreTo2 > 0)
                                {
                                    s6 = "METERIALEPRIMARIO.CHIAVE BETWEEN '{0}' AND '{1}'";
                                    s6 = String.Format(s6, SqlBralarex.DaVirgolaAPunto(valore2),
                                        SqlBralarex.DaVirgolaAPunto(valoreTo2));
                                }
                            }
                        }
                        break;
                    
                    // Tubular: the same three columns as case 4, namely DIMY, DIMZ and SPESSORE.
                    case 6:// Tubolare
                        if (valore2.ToString().Trim().Length > 0)
                        {
                            if (TIDM2 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Nessuna)
                            {
                                if (valore2 > 0)
                                {
                                    s6 = "METERIALEPRIMARIO.DIMY BETWEEN '{0}' AND '{1}'";
                                    s6 = String.Format(s6, SqlBralarex.DaVirgolaAPunto(valore2 - ((valore2 * Convert.ToDouble(prec2)) / 100)),
                                        SqlBralarex.DaVirgolaAPunto(valore2 + ((valore2 * Convert.ToDouble(prec2)) / 100)));
                                }
                            }
                            if (TIDM2 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Tra)
                            {
                                if (valoreTo2 > 0)
                                {
                                    s6 = "METERIALEPRIMARIO.DIMY BETWEEN '{0}' AND '{1}'";
                                    s6 = String.Format(s6, SqlBralarex.DaVirgolaAPunto(valore2),
                                        SqlBralarex.DaVirgolaAPunto(valoreTo2));
                                }
                            }
                        }
                        if (valore3.ToString().Trim().Length > 0)
                        {
                            if (TIDM3 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Nessuna)
                            {
                                if (valore3 > 0)
                                {
                                    s7 = "METERIALEPRIMARIO.DIMZ BETWEEN '{0}' AND '{1}'";
                                    s7 = String.Format(s7, SqlBralarex.DaVirgolaAPunto(valore3 - ((valore3 * Convert.ToDouble(prec3)) / 100)),
                                        SqlBralarex.DaVirgolaAPunto(valore3 + ((valore3 * Convert.ToDouble(prec3)) / 100)));
                                }
                            }
                            if (TIDM3 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Tra)
                            {
                                if (valoreTo3 > 0)
                                {
                                    s7 = "METERIALEPRIMARIO.DIMZ BETWEEN '{0}' AND '{1}'";
                                    s7 = String.Format(s7, SqlBralarex.DaVirgolaAPunto(valore3),
                                        SqlBralarex.DaVirgolaAPunto(valoreTo3));
                                }
                            }
                        }
                        if (valore4.ToString().Trim().Length > 0)
                        {
                            if (TIDM4 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Nessuna)
                            {
                                if (valore4 > 0)
                                {
                                    s9 = "METERIALEPRIMARIO.SPESSORE BETWEEN '{0}' AND '{1}'";
                                    s9 = String.Format(s9, SqlBralarex.DaVirgolaAPunto(valore4 - ((valore4 * Convert.ToDouble(prec4)) / 100)),
                                        SqlBralarex.DaVirgolaAPunto(valore4 + ((valore4 * Convert.ToDouble(prec4)) / 100)));
                                }
                            }
                            if (TIDM4 == ValtaVio.Tabelle.TipoInterrogazioneDimensioniMateriali.Tra)
                            {
                                if (valoreTo4 > 0)
                                {
                                    s9 = "METERIALEPRIMARIO.SPESSORE BETWEEN '{0}' AND '{1}'";
                                    s9 = String.Format(s9, SqlBralarex.DaVirgolaAPunto(valore4),
                                        SqlBralarex.DaVirgolaAPunto(valoreTo4));
                                }
                            }
                        }
                        break;


                }
            }

            // The test uses the trimmed text, but the untrimmed value with its quotes doubled is
            // what goes into the equality condition.
            if (cdl.Trim().Length > 0)
            {
                s15 = "CDLMAX.CDL = '{0}'";
                s15 = String.Format(s15, cdl.Replace("'", "''"));
            }
            // The supplier must match exactly, with no wildcard handling, unlike the code fields.
            if (fornitore.Trim().Length > 0)
            {
                s16 = "RFQ.SUPPLIER_RFQ = '{0}'";
                s16 = String.Format(s16, fornitore.Replace("'", "''"));
            }
            // A user id of 0 or below leaves the placeholder in place, so quotes from all users
            // are kept.
            if (utente > 0)
            {
                s17 = "P22_PREVENTIVI.UTENTE = {0}";
                s17 = String.Format(s17, utente);
            }
            // A list id of 0 or below adds no list filter.
            if (listino > 0)
            {
                s19 = "P22_PREVENTIVI.IDLISTINOP22 = {0}";
                s19 = String.Format(s19, listino);
            }

            // Holds the twelve fixed slots in order: geometry, family, subclass, four dimensions,
            // date, work centre, supplier, user and list.
            String[] vw2 = { s2,s3, s4, s5, s6,s7,s9,s14,s15,s16,s17,s19 };

            // The material flag collected above is passed as ricercaMateriale, and matriceP20
            // drives the final dimension lookup.
            return Ricerca(vw1, vw2, eseguiRicercaP20, matriceP20);

        }


        /// <summary>
        /// Carica i preventivi fornitore a partire dall'articolo
        /// </summary>
        /// <param name="vetoreW"></param>
        /// <returns></returns>
        public DataSet CaricaPreventivi(string[] vetoreW, string[] vettoreO, string[] vetoreW2, string[] vettoreO2, bool cercaMateriale)
        {
            // This empty DataSet is immediately replaced by the search result. When no article
            // rows are found, that result is returned as it is.
            DataSet dsTutti = new DataSet();
            // Debug mode is turned on for the article table on every call.
            _TabellaArticoli.AvviaDebug = true;
            // vetoreW filters the articles, and vettoreO sets their order.
            dsTutti = _TabellaArticoli.RicercaDataset(vetoreW, vettoreO);
            if (dsTutti != null && dsTutti.Tables[0] != null && dsTutti.Tables[0].Rows.Count > 0)
            {
                string CODICE = "(P22_PREVENTIVI.CODICE = '{0}') OR";
                string vw3 = "";
                foreach (DataRow riga in dsTutti.Tables[0].Rows)
                {
                    if (riga["CODICE"].ToString().ToString().Length > 0)
                        vw3 += String.Format(CODICE, riga["CODICE"].ToString().TrimEnd().Replace("'", "''"));
                }
                vw3 = vw3.Substring(0, vw3.Length - 2);
                string[] vWhere = { vw3 };

                string[] vw;
                // This branch and the next build the same layout: all of vetoreW2 first, then
                // vetoreW. With 12 filters and 3 article conditions, slots 0 to 11 hold the
                // filters and slots 12 to 14 the article conditions.
                if (cercaMateriale && vetoreW2 != null && vetoreW2.Length != 0)
                {
                    vw = new string[vetoreW2.Length+vetoreW.Length];
                    for (int i = 0; i < vetoreW2.Length; i++)
                    {
                        vw[i] = vetoreW2[i];
                    }
                    for (int j = 0; j < vetoreW.Length; j++)
                    {
                        vw[j + vetoreW2.Length] = vetoreW[j];
                    }
                }
                else
                {
                    if (vetoreW2 != null && vetoreW2.Length != 0)
                    {
                        vw = new string[vetoreW2.Length + vetoreW.Length];
                        for (int i = 0; i < vetoreW2.Length; i++)
                        {
                            vw[i] = vetoreW2[i];
                        }
                        for (int j = 0; j < vetoreW.Length; j++)
                        {
                            vw[j + vetoreW2.Length] = vetoreW[j];
                        }
                    }
                    else
                    {
                        // Without extra filters the quote query receives a plain copy of the
                        // article conditions.
                        vw = new string[vetoreW.Length];
                        for (int j = 0; j < vetoreW.Length; j++)
                        {
                            vw[j] = vetoreW[j];
                        }
                    }
                }

                DataTable dtUtilePerMateriale = null;
                // The material flag chooses between the two quote query methods, RicercaDatatable2
                // and RicercaDatatable.
                if (cercaMateriale)
                {
                     dtUtilePerMateriale = _Preventivi.RicercaDatatable2(vw);
                }
                else
                {
                     dtUtilePerMateriale = _Preventivi.RicercaDatatable(vw);
                }

                // The copy takes the name SOLOPREVENTIVI, which is the name Ricerca looks up in
                // the returned DataSet.
                DataTable dtDefinitivo = dtUtilePerMateriale.Copy();
                dtDefinitivo.TableName = "SOLOPREVENTIVI";

                System.Data.DataColumn dataColumnP22;
                // Adding a column that has a DefaultValue fills the rows already in the table with
                // false, so every row starts unflagged.
                dataColumnP22 = new System.Data.DataColumn("P22MATERIALE", typeof(bool));
                dataColumnP22.DefaultValue = false;
                dtDefinitivo.Columns.Add(dataColumnP22);
                // GT07CLASS stays false in this method; its name is passed as a column name to
                // RicercaUAND by the caller.
                dataColumnP22 = new System.Data.DataColumn("GT07CLASS", typeof(bool));
                dataColumnP22.DefaultValue = false;
                dtDefinitivo.Columns.Add(dataColumnP22);

                // A row is flagged when its geometry id is positive or, failing that, when its
                // family id is positive. DBNull values leave the flag false.
                foreach (DataRow riga in dtDefinitivo.Rows)
                {
                    if (riga["IDGEOMETRIA"] != System.DBNull.Value)
                    {
                        if (Convert.ToInt32(riga["IDGEOMETRIA"]) > 0)
                        {
                            riga["P22MATERIALE"] = true;
                        }
                    }
                    // The family is checked only when the geometry test did not already set the
                    // flag.
                    if (!Convert.ToBoolean(riga["P22MATERIALE"])
                        && riga["IDFAMIGLIA"] != System.DBNull.Value)
                    {
                        if (Convert.ToInt32(riga["IDFAMIGLIA"]) > 0)
			            {
                            riga["P22MATERIALE"] = true;
                        }
                    }
                }

                // The caller then receives the article rows at index 0 and the quote rows under
                // SOLOPREVENTIVI.
                dsTutti.Tables.Add(dtDefinitivo);
            }

            return dsTutti;
        }
    }
}
