/*
 * Reads, writes and deletes the rows of PRECL00F, and loads each one as a RecordAccantonatoCli
 * into the inherited InnerList, where Add and Cerca keep one record per Contatore. RicercaDataset
 * builds a single SELECT that joins PRECL00F to the order line, order header, article, VAT and
 * document-type tables, then appends the caller's criteria and sort columns. CreaCollezione runs
 * that query, clears the list and rebuilds it row by row, while DataMember instead reads a DataSet
 * handed in earlier through DataBinding. ConsegnaCliente and Delete build batches of SQL commands
 * that touch PRECL00F together with the MAGAZ00F stock rows and run each batch through
 * DatiTabella.EseguiComandi. After a delete succeeds, AllineaMagazAccantonato realigns the
 * warehouse figures.
 */
using System;
using System.Data;

namespace ValtaVio.Tabelle
{
    public class TabellaAccantonatoClienti2 : TabellaRigheOrdCli
    {
        /// <summary>
        /// Holds the DataSet built by the latest RicercaDataset call, which replaces it on each
        /// search; dst exposes it, while DataBinding writes to the inherited MyDataSet instead.
        /// </summary>
        private DataSet ds;

        public DataSet dst
        {
            get { return ds; }
            set { ds = value; }
        }

        public TabellaAccantonatoClienti2()
            : base()
        {
        }

        /// <summary>
        /// Binds the collection to the PRECL00F table of the given database through the base
        /// constructor.
        /// </summary>
        public TabellaAccantonatoClienti2(DatabaseBralarex DatabaseBralarex2)
            : base(DatabaseBralarex2, "PRECL00F")
        {
        }

        /// <summary>
		/// Aggiunge un riferimento
		/// </summary>
		/// <param name="Value">Oggetto da aggiungere</param>
		/// <returns>Il record aggiunto, null se già presente</returns>
		public RecordAccantonatoCli Add(RecordAccantonatoCli Value)
		{
			// Duplicates are detected by Contatore alone: adding a record whose Contatore is 5
			// while one with 5 is already listed returns null and leaves the list unchanged.
			if (!Cerca(Value))
			{
				this.InnerList.Add(Value);
				return Value;
			}
			else
			{
				return null;
			}
		}

        /// <summary>
        /// Deprecato cercami
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public bool Cerca(RecordAccantonatoCli record)
        {
            bool trovato = false;
            // Linear scan, so loading n rows through Add costs about n²/2 comparisons; with a
            // non-empty list a null record throws when its Contatore is read.
            foreach (RecordAccantonatoCli record2 in this.InnerList)
            {
                if (record2.Contatore == record.Contatore)
                {
                    trovato = true;
                    break;
                }
            }

            return trovato;
        }

        /// <summary>
		/// Crea una collezione di riferimenti. Tutti
		/// </summary>
		public void CreaCollezione()
		{
			// The X_RRNO > 0 condition selects every row with a positive counter, sorted by order
			// year, order number and line.
			string[] criteri = { "PRECL00F.X_RRNO > 0" };
			string[] ordinamento = { "PRECL00F.OCANNO", "PRECL00F.OCNORD", "PRECL00F.RCRIGA" };
			this.CreaCollezione(criteri, ordinamento);
		}

		/// <summary>
		/// Crea una collezione a partire da un array di criteri di ricerca
		/// </summary>
		/// <param name="MyArrayRicerca">Criteri di ricerca</param>
		public void CreaCollezione(string[] MyArrayRicerca)
		{
			
				// Uses the same default sort as the parameterless overload.
				string[] ordinamento = { "PRECL00F.OCANNO", "PRECL00F.OCNORD", "PRECL00F.RCRIGA" };
				this.CreaCollezione(MyArrayRicerca, ordinamento);
			
		}
        
		/// <summary>
		/// Crea una collezione di riferimenti da un set di criteri di ricerca.
		/// </summary>
		public void CreaCollezione(string[] MyArrayRicerca, string[] MyArrayOrdine)
        {
            // RicercaDataset renames its first table to DatiTabella.NomeTabella, which is the name
            // looked up here; if no such table is found the current list is kept as it is,
            // otherwise RemoveAll empties it before the refill.
            MyDataSet = this.RicercaDataset(MyArrayRicerca, MyArrayOrdine);
            if (MyDataSet.Tables[DatiTabella.NomeTabella] != null)
            {
                this.RemoveAll();
                RecordAccantonatoCli record;
                foreach (DataRow row in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
                {
                    record = new RecordAccantonatoCli();
                    record.Anno = Convert.ToInt32(row["ANNO"]);
                    record.Numero = Convert.ToInt32(row["NUMERO"]);
                    record.Riga = Convert.ToInt32(row["RIGA"]);
                    record.RecordUM.Codice = row["UM"].ToString();
                    // Guards against DBNull, but the unguarded assignment further down sets the
                    // code again, and for DBNull ToString yields an empty string.
                    if (row["COMMESSA"] != System.DBNull.Value)
                        record.RecordCommessa.Codice = row["COMMESSA"].ToString();
                    record.RecordArticolo2.Codice = row["CODICE"].ToString();
                    record.Contatore = Convert.ToInt32(row["CONTA"]);
                    record.QtaOrdinata = Convert.ToDouble(row["ORD"]);
                    record.QtaEvasa = Convert.ToDouble(row["EVA"]);
                    record.QtaEvasaMagaz = Convert.ToDouble(row["EVACONV"]);
                    record.QtaOrdinataMagaz = Convert.ToDouble(row["ORDCONV"]);
                    record.PrezzoLordoMagaz = Convert.ToDouble(row["PREZZOLORDOCONV"]);
                    record.QtaAccantonata = Convert.ToDouble(row["QTA"]);
                    record.QtaAccantonataMagaz = Convert.ToDouble(row["QTACONV"]);
                    record.RecordCommessa.Codice = row["COMMESSA"].ToString();
                    record.PrezzoNetto = Convert.ToDouble(row["PREZZONETTO"]);
                    record.PrezzoNettoMagaz = Convert.ToDouble(row["PREZZONETTOCONV"]);
                    record.TipoSconto = row["TIPOSCONTO"].ToString();
                    record.ScontoRiga = Convert.ToDouble(row["SCONTORIGA"]);
                    record.Sconto = Convert.ToDouble(row["SCONTOTESTATA"]);
                    // COEFF is RCQTOC/RCQTOR from the query, so with COEFF 2 and PREZZOLORDOCONV
                    // 10 the gross price becomes 20; when COEFF is exactly 1 the warehouse gross
                    // price is copied instead.
                    if (Convert.ToDouble(row["COEFF"]) != 1)
                        {
                            record.PrezzoLordo = Convert.ToDouble(row["COEFF"]) * Convert.ToDouble(row["PREZZOLORDOCONV"]);
                        }
                    else
                        { record.PrezzoLordo = record.PrezzoLordoMagaz; }
                    // Only the exact text "-" gives -1; any other value, including an empty one,
                    // gives 1.
                    if (row["SEGNO"].ToString() == "-")
                        record.Segno = -1;
                    else
                        record.Segno = 1;

                    // Any conversion failure, such as a DBNull warehouse, is swallowed and leaves
                    // the warehouse code at whatever value the record already had.
                    try
                    {
                        record.RecordMagazzino1.Codice = Convert.ToInt32(row["MAGAZZINO"]);
                    }
                    catch
                    { }
                    // Goes through Add, so a second row with the same CONTA is dropped.
                    this.Add(record);
                }
            }
        }

        /// <summary>
        /// Stores an externally built DataSet for DataMember to read; no query is run.
        /// </summary>
        public void DataBinding(DataSet dst)
        {
            MyDataSet = dst;
        }

        /// <summary>
        /// Appends records built from the rows of the named table without clearing the list first,
        /// and does nothing when no DataSet was bound; a table name that is not in the DataSet
        /// makes the Tables indexer return null and the loop throw.
        /// </summary>
        public void DataMember(String nomeTabella)
        {
            RigaOrdiniCli2 record;
            if (MyDataSet != null)
            {

                RigaOrdiniCli2 riga1 = new RigaOrdiniCli2();
                foreach (DataRow row in MyDataSet.Tables[nomeTabella].Rows)
                {
                    // The record variable is typed RigaOrdiniCli2, so RecordAccantonatoCli must
                    // derive from it.
                    record = new RecordAccantonatoCli();
                    record.Anno = Convert.ToInt32(row["ANNO"]);
                    record.Numero = Convert.ToInt32(row["NUMERO"]);
                    record.Riga = Convert.ToInt32(row["RIGA"]);
                    record.RecordUM.Codice = row["UM"].ToString();
                    record.RecordCommessa.Codice = row["COMMESSA"].ToString();
                    record.RecordArticolo2.Codice = row["CODICE"].ToString();
                    // Columns such as DESCRIZIONE, CLIENTE, PREZZOLORDO, DATARICHIESTA and
                    // DATACONCORDATA must exist in the bound table; RicercaDataset's query does
                    // not produce all of them.
                    record.RecordArticolo2.Descrizione = row["DESCRIZIONE"].ToString();
                    record.Contatore = Convert.ToInt32(row["CONTA"]);
                    record.QtaOrdinata = Convert.ToDouble(row["ORD"]);
                    record.QtaEvasa = Convert.ToDouble(row["EVA"]);
                    record.PrezzoLordo = Convert.ToDouble(row["PREZZOLORDO"]);
                    record.RecordAnagrafico.Descrizione = row["CLIENTE"].ToString();
                    record.DataConsRich = Convert.ToInt32(row["DATARICHIESTA"]);
                    record.DataConsConf = Convert.ToInt32(row["DATACONCORDATA"]);
                    // Calls the base class Add, so the Contatore check of this class's Add is not
                    // applied here.
                    base.Add(record);
                }

            }
            else
            {

            }

        }

        /// <summary>
        /// Returns the highest RCRIGA among the PRECL00F rows that match every criterion; for
        /// example {"OCNORD = 7"} gives "... WHERE (OCNORD = 7) " once the trim has run.
        /// </summary>
        public int UltimoRecord(string[] criteri)
        {
            string strSql = "SELECT max(RCRIGA) as ULTIMO" + " FROM " + "PRECL00F" + " WHERE ";

            for (int i = 0; i < criteri.Length; i++)
            {
                strSql = strSql + "(" + criteri[i] + ") AND ";
            }

            // Drops the trailing "AND " (4 characters), so callers must pass at least one
            // criterion.
            strSql = strSql.Substring(0, strSql.Length - 4);

            return this.DatiTabella.RicercaInt(strSql);
        }

        /// <summary>
        /// Writes delivery rows for a table with columns ANNO, NUMERO, RIGA, CODICE, MAGAZZINO,
        /// INCONSEGNA and INCONSEGNACONV; the last two are unboxed as double, so they must be
        /// stored as double. An empty table returns false without touching the database.
        /// </summary>
        public bool ConsegnaCliente(DataTable Tabella)
        {
            bool ConsegnaOK = false;
            

            if (Tabella.Rows.Count > 0)
            {
                RecordMagazzinoArticolo magazz;
                int c = 0;
                // Two slots per input row: an INSERT and a stock UPDATE. With 3 rows of which 2
                // have INCONSEGNA > 0, the array has 6 slots, c ends at 4, and slots 4 and 5 are
                // later set to "".
                string[] daScrivere = new string[(Tabella.Rows.Count * 2)];
                // New X_RRNO values continue from the table's current last counter and rise by one
                // for each row written.
                double contatore = base.DatiTabella.UltimoContatore() +1;
                foreach (DataRow row in Tabella.Rows)
                {
                    if ((double)row["INCONSEGNA"] > 0)
                    {
                        // Placeholder {8} is the warehouse and sits out of order; the two
                        // quantities are inserted as quoted strings; RCFLCB is 'C', RCRIG2 and
                        // RCVAAC are 0, and X_UPID is 1.
                        string strSql = " INSERT INTO PRECL00F " +
                                              " ( RCFLCB, OCANNO, OCNORD, RCRIGA, RCRIG2, ARTICO, TAMGCO, RCQTAC, RCQTCC, RCVAAC, X_UPID, X_RRNO )" +
                                            " VALUES " +
                                                " ( 'C', {0}, {1}, {2}, 0, '{3}', {8}, '{4}', '{5}', '{6}', 1, {7} )";

                        // Single quotes in the article code are doubled so that the code stays
                        // inside its SQL literal.
                        strSql = string.Format(strSql, Convert.ToInt32(row["ANNO"]), Convert.ToInt32(row["NUMERO"]), Convert.ToInt32(row["RIGA"]), ((string)row["CODICE"]).Replace("'", "''"),
                            SqlBralarex.DaVirgolaAPunto((double)row["INCONSEGNA"]),
                            SqlBralarex.DaVirgolaAPunto((double)row["INCONSEGNACONV"]),
                            0,
                            contatore,
                            Convert.ToInt32(row["MAGAZZINO"]));


                        daScrivere[c] = strSql;
                        c++;
                        magazz = new RecordMagazzinoArticolo((string)row["CODICE"], Convert.ToInt32(row["MAGAZZINO"]));
                        magazz.DatabaseBralarex = this.DatabaseBralarex;
                        // CaricaDati creates the stock row when it is missing; the UPDATE built
                        // next adds the deltas to the values stored for that article and warehouse.
                        magazz.CaricaDati();
                        // Passes the converted delivery quantity as the first delta and its
                        // negation as the seventh, so two stock figures move by the same amount in
                        // opposite directions.
                        daScrivere[c] = magazz.UpdateStringaSomma((double)row["INCONSEGNACONV"], 0, 0, 0, 0, 0, (-1 * (double)row["INCONSEGNACONV"]), 0);
                        magazz = null;
                        c++;
                        contatore++;
                    }
                }
                // Unused slots become empty strings, so the command array handed to EseguiComandi
                // holds no nulls.
                for (int i = c; i < daScrivere.Length; i++)
                {
                    daScrivere[i] = "";
                }
                // All the INSERTs and stock UPDATEs go to EseguiComandi in one call, and its
                // result is returned.
                return base.DatiTabella.EseguiComandi(daScrivere);
            }

            return ConsegnaOK;
        }
        
        /// <summary>
		/// Cancella un record
		/// </summary>
		public bool Delete(RecordAccantonatoCli record)
		{
			// In debug mode the same three commands are logged under "delete_precl" before they
			// run.
			if(this.AvviaDebug)
			{
				string[] comandi = DeleteStringa(record);
				this.DatiTabella.DebugQuery(comandi,"delete_precl");
			}

		    // Builds the commands again and runs them; only when they succeed is the warehouse
		    // realigned, and the result of that realignment is ignored.
		    bool ok = this.DatiTabella.EseguiComandi(DeleteStringa(record));
		    if (ok)
		    {
		        this.AllineaMagazAccantonato();
		        return true;
		    }
		    else return false;
		}

		/// <summary>
		/// Stringa di cancellazione di un record della tabella
		/// </summary>
		/// <param name="record">RecordAccantonatoCli</param>
		/// <returns></returns>
		public string[] DeleteStringa(RecordAccantonatoCli record)
		{
			// Three commands: delete every PRECL00F row for the order line (matched on year,
			// number and line, not on counter); move QtaEvasaMagaz from MGAOCQ to MGIOCQ for the
			// article and warehouse (5 gives MGAOCQ - '5', MGIOCQ + '5'); delete the
			// PACKLRIGHECONTENUTO rows of that line that are not yet tied to a document.
			string[] comandi= new string[3];
			String strSql = "DELETE " +
									" FROM " + "PRECL00F " +
									" WHERE " +
										" ( (OCANNO = {0}) AND (OCNORD = {1}) AND (RCRIGA = {2}) " +
									" )";

			strSql = string.Format(strSql, record.Anno, record.Numero, record.Riga);
			comandi[0]=strSql;
			 strSql = " UPDATE MAGAZ00F " +
								" SET " +
									" MGAOCQ = MGAOCQ - '{2}', MGIOCQ = MGIOCQ + '{2}'" +
								" WHERE " +
									" ( (ARTICO = '{0}') AND (TAMGCO = {1}) )";

			// A null article code becomes an empty string, and any quotes in it are doubled.
			strSql = string.Format(strSql, (record.RecordArticolo2.Codice ?? "").Replace("'", "''"), record.RecordMagazzino1.Codice, (SqlBralarex.DaVirgolaAPunto(record.QtaEvasaMagaz)));

			comandi[1]=strSql;

			 strSql = "DELETE " +
				" FROM " + "PACKLRIGHECONTENUTO " +
				" WHERE " +
				" (ORDCLIANNO = {0}) AND (ORDCLINUMR = {1}) AND (ORDCLIRIGA = {2}) AND (DOCANNO = 0) AND " +
				" (DOCNUMR = 0) AND (DOCRIGA = 0) ";

			strSql = string.Format(strSql, record.Anno, record.Numero, record.Riga);
			comandi[2]=strSql;

			return comandi;
		}
		/// <summary>
		/// Stringa di query per la cancellazione dei record della PRECL00F e dei movimenti di magazzino relativi alllì'accantonamento
		/// </summary>
		/// <param name="record">RigaOrdineCliente</param>
		/// <returns></returns>
		public string[] DeleteStringa(RigaOrdiniCli2 record)
		{
			// Copies only the fields that the other DeleteStringa overload reads: order key,
			// article, warehouse and QtaEvasaMagaz.
			RecordAccantonatoCli acc = new RecordAccantonatoCli(record.Anno, record.Numero, record.Riga);
			acc.RecordArticolo2.Codice = record.RecordArticolo2.Codice;
			acc.RecordMagazzino1.Codice = record.RecordMagazzino1.Codice;
			acc.QtaEvasaMagaz =record.QtaEvasaMagaz ;
			return DeleteStringa(acc);
		}

       
        public DataSet RicercaDataset(string[] criteri, string[] ordinamento)
        {
            // Derived table over TAORN00F, joined on TAORGE, so that each order type brings the
            // first state, fiscal-document fields and accounting cause of its output document
            // type.
            string strSqlTipoDocFinaleAccantonato =
                "(SELECT TAORCO AS DOCUSCITA, TAORTE AS PRIMOSTATO,  TAORN00F.DOCFISCALE2 AS DOCFISCALE2DOC, TAORN00F.INDICEDOCFISCALE2 AS INDICEDOCFISCALE2DOC," +
                "  TAORN00F.TAORGV AS CAUSALECONTABILEDOC FROM TAORN00F) AS TIPIDOCUSCITA";

            // Because the joins are inner, a PRECL00F row is returned only when its order line,
            // VAT code, article, header, transport cause and both document types exist; notes and
            // comments are optional. The WHERE clause repeats the join keys, keeps headers with
            // BAPRCF = 1 and ends in "AND " so that criteria can be appended.
            string strSql = " SELECT  PRECL00F.RCQTAC as QTA, " +
                  " PRECL00F.RCQTCC as QTACONV, " +
                  " PRECL00F.OCANNO as ANNO , PRECL00F.OCNORD AS NUMERO, PRECL00F.X_RRNO AS CONTA," +
                  " PRECL00F.RCRIGA as RIGA , PRECL00F.ARTICO AS CODICE, RIGCL00F.TAUMCO AS UM," +
                  " RIGCL00F.RCPZLC AS PREZZOLORDOCONV," +
                  " RIGCL00F.RCPZNC AS PREZZONETTOCONV," +
                  " RIGCL00F.COCODI AS COMMESSA," +
                  " RIGCL00F.RCPZNT AS PREZZONETTO," +
                   " RIGCL00F.RCFLG1 AS TIPOSCONTO," +
                  " RIGCL00F.RCSCM1 AS SCONTORIGA," +
                   " RIGCL00F.TAMGCO AS MAGAZZINO," +
                   " (RIGCL00F.RCQTOC/RIGCL00F.RCQTOR) AS COEFF," +
                  " RIGCL00F.RCQTOR as ORD, " +
                  " RIGCL00F.RCQTOC as ORDCONV, " +
                  " RIGCL00F.RCQTEV as EVA, " +
                  " RIGCL00F.RCQTEC as EVACONV, " +
                  " RIGCL00F.TACOCO as GRUPPOCONTABILE," +
                  " RIGCL00F.RCIVCO AS CODICEIVA," +
                  " RIGCL00F.RCSEGN AS SEGNO," +
                  " RIGCL00F.RCPVG1 AS PROVVIGIONEPERCRIGA," +
                  " RIGCL00F.AGENTEFATTURA," +
                  " RIGCL00F.AGENTEDATAFATTURA," +
                  " RIGCL00F.RCPROR AS AGENTESALDATO," +
                  " RIGCL00F.ALTEZZA," +
                  " RIGCL00F.LUNGHEZZA," +
                  " RIGCL00F.LARGHEZZA," +
                  " RIGCL00F.VOLUME," +
                  " RIGCL00F.REVISIONE," +
                  " RIGCL00F.RCFLG6 AS TIPORIGA," +
                  " ORDCL00F.TAIVCO AS IVA," +
                  " ORDCL00F.OCSCPG AS SCONTOTESTATA," +
                  " ORDCL00F.ANASP1 AS SPEDMERCE," +
                  " ORDCL00F.ANASP2 AS SPEDDOC," +
                  " ORDCL00F.TAPTCO AS PORTO," +
                  " ORDCL00F.TAVTC1 AS VETTORE," +
                  " ORDCL00F.BACOCF AS CLIENTE," +
                  " ORDCL00F.TAORCO AS TIPODOC," +
                  " ORDCL00F.TATRCO AS CAUSTRASP," +
                  " ORDCL00F.BAABI  AS ABI," +
                  " ORDCL00F.BACAB  AS CAB," +
                  " ORDCL00F.OCPGCO AS PAGAMENTO," +
                  " ORDCL00F.TAAGC1 AS AGENTE," +
                  " ORDCL00F.CONTOCCMIO," +
                  " ORDCL00F.BACLFT AS SECONDOANAGR," +
                  " TAORN00F.TAORGE AS DOCUMENTODIUSCITA," +
                  " IVA.ALIQUOTA," +
                  " ANART00F.TAUMCO AS UMMAGAZ, " +
                  " ANART00F.ARTIDE AS DESCRIZIONE, " +
                  " COMCL00F.CCDESA AS COMMENTO1, " +
                  " COMCL00F.CCDES2 AS COMMENTO2, " +
                  " TIPIDOCUSCITA.PRIMOSTATO, " +
                  " TIPIDOCUSCITA.DOCFISCALE2DOC, TIPIDOCUSCITA.INDICEDOCFISCALE2DOC, " +
                  " TIPIDOCUSCITA.CAUSALECONTABILEDOC," +
                  " TATRA00F.TACMC1 AS TIPOMOVMAGAZ, " +
                  " ORDCLIRIGHENOTE.NOTA1, ORDCLIRIGHENOTE.NOTA2, ORDCLIRIGHENOTE.NOTA3, ORDCLIRIGHENOTE.NOTA4" +
                  " FROM PRECL00F " +
                  " INNER JOIN RIGCL00F ON " +
                  " (PRECL00F.RCRIGA = RIGCL00F.RCRIGA) AND " +
                  " (PRECL00F.OCNORD = RIGCL00F.OCNORD) AND " +
                  " (PRECL00F.OCANNO = RIGCL00F.OCANNO) " +
                  " LEFT JOIN ORDCLIRIGHENOTE ON " +
                  " (RIGCL00F.RCRIGA = ORDCLIRIGHENOTE.ORDCLIRIGA) AND (RIGCL00F.OCNORD = ORDCLIRIGHENOTE.ORDCLINUMR) AND (RIGCL00F.OCANNO = ORDCLIRIGHENOTE.ORDCLIANNO) " +
                  " INNER JOIN IVA ON (RIGCL00F.RCIVCO = IVA.CODICE) INNER JOIN ANART00F ON (RIGCL00F.ARTICO = ANART00F.ARTICO) " +
                  " LEFT JOIN COMCL00F ON " +
                  " (RIGCL00F.RCRIGA = COMCL00F.RCRIGA) AND " +
                  " (RIGCL00F.OCNORD = COMCL00F.OCNORD) AND " +
                  " (RIGCL00F.OCANNO = COMCL00F.OCANNO)" +
                  " INNER JOIN ORDCL00F ON " +
                  " (RIGCL00F.OCNORD = ORDCL00F.OCNORD) AND " +
                  " (RIGCL00F.OCANNO = ORDCL00F.OCANNO)" +
                  " INNER JOIN TATRA00F ON (ORDCL00F.TATRCO = TATRA00F.TATRCO)" +
                  " INNER JOIN TAORN00F ON (ORDCL00F.TAORCO = TAORN00F.TAORCO)" +
                  " INNER JOIN " + strSqlTipoDocFinaleAccantonato + " ON " +
                  " (TAORN00F.TAORGE = TIPIDOCUSCITA.DOCUSCITA) " +
                  " WHERE " +
                  " (ORDCL00F.BAPRCF = 1)" +
                  " AND (ORDCL00F.TAORCO = TAORN00F.TAORCO) AND " +
                  " (ORDCL00F.OCNORD = RIGCL00F.OCNORD) AND " +
                  " (ORDCL00F.OCANNO = RIGCL00F.OCANNO) AND " +
                  " (RIGCL00F.RCRIGA = PRECL00F.RCRIGA) AND " +
                  " (RIGCL00F.OCNORD = PRECL00F.OCNORD) AND " +
                  " (RIGCL00F.OCANNO = PRECL00F.OCANNO) AND ";

            // Each criterion is wrapped in parentheses and joined with AND.
            for (int i = 0; i < criteri.Length; i++)
            {
                strSql = strSql + "(" + criteri[i] + ") AND ";
            }

            // Removing the last "AND " also cleans up the base query when no criteria are given,
            // so an empty criteria array is accepted here.
            strSql = strSql.Substring(0, strSql.Length - 4) + " ORDER BY ";

            // Sort columns are joined with ", "; the final trim assumes at least one column,
            // because with none it would cut into "ORDER BY".
            for (int i = 0; i < ordinamento.Length; i++)
            {
                strSql = strSql + ordinamento[i] + ", ";
            }

            strSql = strSql.Substring(0, strSql.Length - 2);

           
            if (ds != null)
            {
                ds = null;
            }
            // The previous DataSet is discarded and a fresh one is stored in ds, so dst also sees
            // the latest result.
            ds = new DataSet();
            if (this.AvviaDebug)
            {
                string[] MyArgoIstruzioni = { strSql };
                this.DatiTabella.DebugQuery(MyArgoIstruzioni, "ACCANTONATOCLI");
            }
            ds = this.DatiTabella.RicercaDataset(strSql);
            // Renames the result table so that CreaCollezione can find it under
            // DatiTabella.NomeTabella.
            ds.Tables[0].TableName = this.DatiTabella.NomeTabella;
            return ds;

        }
        /// <summary>
        /// Uses a TabellaMagazzinoArticoli on the same database: it runs AllineaMagazArticoloCli
        /// first, discards that result and returns only the outcome of AllineaMagazAccantonato.
        /// </summary>
        public bool AllineaMagazAccantonato()
        {
            TabellaMagazzinoArticoli tbl = new TabellaMagazzinoArticoli(this.DatabaseBralarex);

           tbl.AllineaMagazArticoloCli();
            return tbl.AllineaMagazAccantonato();
           
        }
    }
}
