/*
 * Manages the links between file rows in DOC01_FILES and table records in DOC02_FILESCONTA,
 * holding them in memory as RecordDocTabella items. The CreaCollezione overloads build WHERE
 * fragments and pass them to RicercaDataset, which joins the two tables, sorts the rows and names
 * the result table. The rows are then mapped into records and added through Add, which drops
 * duplicates. Insert, Delete and CambiaContatore build SQL text and run it through DatiTabella.
 * The three-part key (Codice, ContatoreRecord, RecordFile.Codice) is shared by Cerca, Compare and
 * DeleteStringa, and Quota escapes every text value placed between quotes.
 */
using System;
using System.Data;

namespace ValtaVio.Tabelle
{
    public class TabellaFilesTabelle : TabellaDatabase
    {
        /// <summary>
        /// Keeps the DataSet from the last CreaCollezione call or DataBinding; the in-memory list
        /// is built from it but is not tied to it afterwards.
        /// </summary>
        private DataSet oMydst;
        public DataSet MyDataSet { get { return oMydst; } set { oMydst = value; } }
        public TabellaFilesTabelle()
            : base()
        {
        }

        /// <summary>
        /// Binds this collection to the DOC02_FILESCONTA table on the given database.
        /// </summary>
        public TabellaFilesTabelle(DatabaseBralarex DatabaseBralarex2)
            : base(DatabaseBralarex2, "DOC02_FILESCONTA")
        {
        }

        /// <summary>
        /// Doubles single quotes so that a value can sit inside a SQL literal, so l'anno becomes
        /// l''anno; null is passed back as null.
        /// </summary>
        private static string Quota(string valore)
        {
            return valore == null ? valore : valore.Replace("'", "''");
        }

        public void CreaCollezione()
        {
            // With no arguments, the filter keeps only links whose CONTA is positive.
            string MyCriterio = "DOC02_FILESCONTA.CONTA > 0";
            string[] criterio = { MyCriterio };
            CreaCollezione(criterio);
        }

        public void CreaCollezione(string NomeTabella, int Contatore)
        {

            // The fragments below are combined with AND by RicercaDataset, so only links to this
            // one table record are kept.
            string MyCriterio = "DOC02_FILESCONTA.NOMETABELLA = '{0}'";
            MyCriterio = String.Format(MyCriterio, Quota(NomeTabella));
            string MyCriterio2 = "DOC02_FILESCONTA.CONTATORE = {0}";
            MyCriterio2 = String.Format(MyCriterio2, Contatore);
            string[] criterio = { MyCriterio, MyCriterio2 };
            CreaCollezione(criterio);
        }

        public void CreaCollezione(string NomeTabella, int Contatore, string estensione)
        {
            string MyCriterio = "DOC02_FILESCONTA.NOMETABELLA = '{0}'";
            MyCriterio = String.Format(MyCriterio, Quota(NomeTabella));
            string MyCriterio2 = "DOC02_FILESCONTA.CONTATORE = {0}";
            MyCriterio2 = String.Format(MyCriterio2, Contatore);

            // The extension is matched in lower and upper case only, so "Pdf" matches 'pdf' or
            // 'PDF' but not 'Pdf'; estensione must not be null, because ToLower is called on it.
            // RicercaDataset puts each fragment in brackets, so this OR stays inside its own
            // condition.
            string MyCriterio3 = "DOC01_FILES.ESTENSIONE = '{0}' OR DOC01_FILES.ESTENSIONE = '{1}'";
            MyCriterio3 = string.Format(MyCriterio3, Quota(estensione.ToLower()), Quota(estensione.ToUpper()));

            string[] criterio = { MyCriterio, MyCriterio2, MyCriterio3 };
            CreaCollezione(criterio);
        }

        public void CreaCollezione(string NomeTabella, int Contatore, string estensione, string descrizione)
        {
            string MyCriterio = "DOC02_FILESCONTA.NOMETABELLA = '{0}'";
            MyCriterio = String.Format(MyCriterio, Quota(NomeTabella));
            string MyCriterio2 = "DOC02_FILESCONTA.CONTATORE = {0}";
            MyCriterio2 = String.Format(MyCriterio2, Contatore);

            string MyCriterio3 = "DOC01_FILES.ESTENSIONE = '{0}' OR DOC01_FILES.ESTENSIONE = '{1}'";
            MyCriterio3 = string.Format(MyCriterio3, Quota(estensione.ToLower()), Quota(estensione.ToUpper()));

            // The description is matched as a prefix: "Fatt" matches any DESCRIZIONE that starts
            // with Fatt.
            string MyCriterio4 = "DOC01_FILES.DESCRIZIONE LIKE '{0}%'";
            MyCriterio4 = string.Format(MyCriterio4, Quota(descrizione));

            string[] criterio = { MyCriterio, MyCriterio2, MyCriterio3, MyCriterio4 };
            CreaCollezione(criterio);
        }

        public void CreaCollezione(string[] MyArrayRicerca)
        {
            // Without an explicit order, rows come back sorted by file id.
            string[] MyOrdine = { "DOC02_FILESCONTA.IDFILE" };
            CreaCollezione(MyArrayRicerca, MyOrdine);
        }

        public void CreaCollezione(string[] MyArrayRicerca, string[] MyArrayOrdine)
        {
            // The list is emptied only when the query returns the named table; otherwise the old
            // items stay.
            MyDataSet = RicercaDataset(MyArrayRicerca, MyArrayOrdine);
            if (MyDataSet.Tables[DatiTabella.NomeTabella] != null)
            {
                RemoveAll();
                foreach (DataRow myrecord in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
                {
                    RecordDocTabella myd = new RecordDocTabella();
                    // The aliases UPD1, LINK1 and DEL1 are the file's own flags from DOC01_FILES,
                    // while DEL and LEGGI below belong to the link row in DOC02_FILESCONTA.
                    myd.RecordFile.Codice = Convert.ToInt32(myrecord["IDFILE"]);
                    myd.RecordFile.Aggiornamento = Convert.ToInt32(myrecord["UPD1"]);
                    myd.RecordFile.Link = Convert.ToInt32(myrecord["LINK1"]);
                    myd.RecordFile.Cancellazione = Convert.ToInt32(myrecord["DEL1"]);
                    myd.RecordFile.Descrizione = myrecord["DESCRIZIONE"].ToString();
                    myd.RecordFile.Percorso = myrecord["PERCORSO"].ToString();
                    myd.RecordFile.Applicazione = myrecord["APPLICAZIONE"].ToString();
                    myd.RecordFile.Estensione = Convert.ToString(myrecord["ESTENSIONE"]);
                    // Trailing blanks are trimmed from STATO and TIPOFILESUDB, which suggests
                    // fixed-width columns; the other text columns are kept exactly as read.
                    myd.RecordFile.Stato = Convert.ToString(myrecord["STATO"]).TrimEnd();
                    myd.Contatore = Convert.ToInt32(myrecord["CONTA"]);
                    myd.RecordFile.Nome = Convert.ToString(myrecord["NOME"]);
                    myd.Codice = myrecord["NOMETABELLA"].ToString();
                    myd.Descrizione = myrecord["DESCRIZIONETAB"].ToString();
                    myd.ContatoreRecord = Convert.ToInt32(myrecord["CONTATORE"]);
                    myd.Cancellazione = Convert.ToInt32(myrecord["DEL"]);
                    myd.Lettura = Convert.ToInt32(myrecord["LEGGI"]);
                    myd.RecordFile.TipoFileSulDB = myrecord["TIPOFILESUDB"].ToString().TrimEnd();
                    // Rows that repeat a key already in the list are skipped silently by Add.
                    Add(myd);
                }
            }
        }
        public void DataBinding(DataSet dst)
        {
            // Only replaces the held DataSet; the in-memory list is not rebuilt from it.
            MyDataSet = dst;
        }

        /// <summary>
        /// Returns the added record, or null when an item with the same three-part key is already
        /// present.
        /// </summary>
        public RecordDocTabella Add(RecordDocTabella Value)
        {
            if (!Cerca(Value))
            {
                InnerList.Add(Value);
                return Value;
            }
            else
                return null;
        }
        public RecordDocTabella Item(int Index)
        {
            return (RecordDocTabella)InnerList[Index];
        }
        /// <summary>
        /// Finds the record by IndexOf, which matches by equality and not by key; the record must
        /// already be in the list, or the -1 index throws.
        /// </summary>
        public RecordDocTabella Item(RecordDocTabella record)
        {
            int Pos = InnerList.IndexOf(record);
            return (RecordDocTabella)InnerList[Pos];
        }

        public bool Cerca(RecordDocTabella record)
        {
            bool Trovato = false;
            foreach (RecordDocTabella item in InnerList)
            {
                // An item is a duplicate when the table code, the record counter and the file id
                // all match.
                if (item.Codice == record.Codice && item.ContatoreRecord == record.ContatoreRecord && item.RecordFile.Codice == record.RecordFile.Codice)
                {
                    Trovato = true;
                    break;
                }
            }
            return Trovato;
        }

        public bool Cerca(string pathConpleto)
        {
            bool Trovato = false;
            foreach (RecordDocTabella item in InnerList)
            {
                // Matches the exact, case-sensitive text against either the full path or the file
                // name.
                if (item.RecordFile.Percorso == pathConpleto || item.RecordFile.Nome == pathConpleto)
                {
                    Trovato = true;
                    break;
                }
            }
            return Trovato;
        }

        public void RemoveAll()
        {
            Clear();
        }

        public void Remove(RecordDocTabella record)
        {
            InnerList.Remove(record);
        }
        public void Remove(int Index)
        {
            // Indexing first means an out-of-range Index throws before the null check is reached.
            RecordDocTabella record = (RecordDocTabella)InnerList[Index];
            if (record != null) InnerList.Remove(record);
        }
        /// <summary>
        /// Orders by table code, then record counter, then file id, the same key Cerca uses for
        /// duplicates.
        /// </summary>
        public int Compare(object a, object b)
        {
            int ret = 0;
            ret = ((RecordDocTabella)a).Codice.CompareTo(((RecordDocTabella)b).Codice);
            if (ret == 0)
            {
                ret = ((RecordDocTabella)a).ContatoreRecord.CompareTo(((RecordDocTabella)b).ContatoreRecord);
                if (ret == 0)
                    ret = ((RecordDocTabella)a).RecordFile.Codice.CompareTo(((RecordDocTabella)b).RecordFile.Codice);
            }
            return ret;
        }

        /// <summary>
        /// Insertion sort that assumes items before beginIndex are already ordered; with no item
        /// from beginIndex on, nothing moves.
        /// </summary>
        public void Sort(int beginIndex)
        {
            if (beginIndex >= List.Count)
            {
                return;
            }
            int j;
            for (int i = beginIndex; i < List.Count; i++)
            {
                object sortItem = List[i];
                for (j = i - 1; j >= 0; j--)
                {
                    // Only items strictly greater are shifted right, so equal items keep their
                    // order and the sort is stable. For example, with [B, A] and beginIndex 1, B
                    // moves to slot 1 and A lands in slot 0.
                    if (Compare(List[j], sortItem) > 0)
                        List[j + 1] = List[j];
                    else
                        break;
                }
                // j stops on the last item not greater than sortItem, or at -1, so j + 1 is the
                // slot where sortItem goes.
                List[j + 1] = (RecordDocTabella)sortItem;
            }
        }

        public int UltimoRecord()
        {
            // Reads the highest file id among the links, not among all files.
            string strSql = "SELECT max(IDFILE) as ULTIMO FROM DOC02_FILESCONTA";
            return DatiTabella.RicercaInt(strSql);
        }

        /// <summary>
        /// Static, so it holds the CONTA of the latest insert string built by any instance.
        /// </summary>
        private static int iUltimoConta = 0;

        public string InsertStringa(RecordDocTabella record)
        {
            string strSql = " INSERT INTO DOC02_FILESCONTA " +
            " ( IDFILE, NOMETABELLA, CONTATORE, DATACREAZIONE, UTENTE, CONTA, DESCRIZIONETAB, " +
            " DEL,LEGGI " +
            " ) " +
            " VALUES " +
            " ( {0}, " +
            " '{1}', " +
            " {2}, " +
            " {3}, " +
            " {4}, " +
            " {5}, " +
            " '{6}', " +
            " {7},{8} " +
            " )";
            // Only Codice and Descrizione are quoted and escaped; DataOggi and Utente are written
            // into the SQL exactly as they format.
            strSql = String.Format(strSql,
                record.RecordFile.Codice,
                Quota(record.Codice),
                record.ContatoreRecord,
                record.DataOggi,
                record.Utente,
                record.Contatore,
                Quota(record.Descrizione),
                record.Cancellazione,
                record.Lettura);
            iUltimoConta = record.Contatore;
            return strSql;
        }

        public RecordDocTabella Insert(RecordDocTabella record)
        {
            // The new CONTA is the last counter plus one, so a last value of 41 gives 42. The
            // record keeps this value even when the insert fails.
            int Ultimo = DatiTabella.UltimoContatore();
            Ultimo++;
            record.Contatore = Ultimo;
            string strSql = InsertStringa(record);
            string[] strCommands = { strSql };
            if (AvviaDebug)
            {
                DatiTabella.DebugQuery(strCommands, "anagrafici_insert_dataset");
            }
            // Returns the record with its new CONTA on success, or null if the command fails.
            if (DatiTabella.EseguiComandi(strCommands))
            {
                return record;
            }
            return null;
        }

        public Boolean CambiaContatore(string TABELLA, int vecchioContatore, int nuovoContatore)
        {
            // Refuses the change when the target counter is already in use for the same table. For
            // example, moving 3 to 5 returns false if any row of that table already has CONTATORE
            // 5.
            string sSQL = "SELECT * FROM DOC02_FILESCONTA WHERE NOMETABELLA = '{0}' AND CONTATORE = {1}";
            sSQL = String.Format(sSQL, Quota(TABELLA), nuovoContatore);
            DataSet dst = DatiTabella.RicercaDataset(sSQL);
            if (dst != null && dst.Tables[0] != null && dst.Tables[0].Rows.Count > 0)
                return (false);

            // Moves every link of the table from the old counter to the new one in a single
            // UPDATE.
            sSQL = "UPDATE DOC02_FILESCONTA SET CONTATORE = {2}  WHERE NOMETABELLA = '{0}' AND CONTATORE = {1}";
            sSQL = String.Format(sSQL, Quota(TABELLA), vecchioContatore, nuovoContatore);
            return DatiTabella.EseguiComandi(sSQL);

        }

        public Boolean Delete(RecordDocTabella record)
        {
            if (AvviaDebug)
            {
                // In debug mode the DELETE text is built twice, once to log it and once to run it.
                string[] myqueryarray = { DeleteStringa(record) };
                DatiTabella.DebugQuery(myqueryarray, "delete_link_file");
            }
            return DatiTabella.EseguiComandi(DeleteStringa(record));
        }

        public string DeleteStringa(RecordDocTabella record)
        {
            // Deletes by the same three-part key as Cerca, so exactly one link between a table
            // record and a file is removed.
            string strSql = "DELETE " +
            " FROM DOC02_FILESCONTA " +
            " WHERE " +

            " ( (NOMETABELLA = '{0}') " +
            " AND (CONTATORE = {1}) " +
            " AND (IDFILE = {2}) " +
            " )";
            strSql = String.Format(strSql,
                Quota(record.Codice),
                record.ContatoreRecord,
                record.RecordFile.Codice);
            return strSql;
        }

        public DataSet RicercaDataset(string[] criteri, string[] ordinamento)
        {
            string strSql = "SELECT  DOC01_FILES.IDAUTHOR, DOC01_FILES.PERCORSO, DOC01_FILES.UPD AS UPD1, " +
            " DOC01_FILES.DEL AS DEL1, DOC01_FILES.LINK AS LINK1, DOC01_FILES.APPLICAZIONE, " +
            " DOC01_FILES.ESTENSIONE, DOC01_FILES.NOME, DOC01_FILES.DESCRIZIONE, DOC01_FILES.STATO, DOC01_FILES.TIPOFILESUDB, " +
            " DOC02_FILESCONTA.NOMETABELLA, DOC02_FILESCONTA.CONTATORE, DOC02_FILESCONTA.IDFILE, " +
            " DOC02_FILESCONTA.CONTA, DOC02_FILESCONTA.DESCRIZIONETAB, DOC02_FILESCONTA.DEL, DOC02_FILESCONTA.LEGGI " +
            " FROM  DOC02_FILESCONTA " +
            " INNER JOIN DOC01_FILES ON (DOC02_FILESCONTA.IDFILE = DOC01_FILES.IDFILE) " +
            " WHERE ";
            int i = 0;
            // A first criterion of a single space means no filter: cutting 6 characters removes
            // "WHERE " and leaves the trailing space. criteri must have at least one element.
            if (criteri[0] == " ")
            {
                strSql = strSql.Substring(0, strSql.Length - 6);
            }
            else
            {

                while (i < criteri.Length)
                {
                    // Each fragment is put in brackets and ANDed. {"A", "B"} becomes "(A) AND (B)
                    // AND ", and cutting 4 characters drops the last "AND ".
                    strSql += "(" + criteri[i] + ") AND ";
                    i++;
                }
                strSql = strSql.Substring(0, strSql.Length - 4);
            }
            strSql += " ORDER BY ";
            i = 0;            
            while (i < ordinamento.Length)
            {
                // Each sort column gets ", " and the last two characters are cut afterwards, so
                // ordinamento needs at least one entry.
                strSql += ordinamento[i] + ", ";
                i++;
            }
            strSql = strSql.Substring(0, strSql.Length - 2);
            DataSet dbds;
            if (AvviaDebug)
            {
                string[] myq = { strSql };
                DatiTabella.DebugQuery(myq, "FILES_SU_OGGETTO_dataset");
            }
            dbds = new DataSet();
            dbds = DatiTabella.RicercaDataset(strSql);
            // The first table is renamed to the collection's table name, which is the name
            // CreaCollezione uses to find it.
            dbds.Tables[0].TableName = DatiTabella.NomeTabella;
            return dbds;
        }

        public DataSet RicercaDatasetTIPI()
        {
            // GROUP BY returns each distinct DESCRIZIONETAB once, sorted alphabetically.
            string strSql = "SELECT  DOC02_FILESCONTA.DESCRIZIONETAB FROM  DOC02_FILESCONTA GROUP BY DOC02_FILESCONTA.DESCRIZIONETAB ORDER BY DOC02_FILESCONTA.DESCRIZIONETAB";

            DataSet dbds;
            if (AvviaDebug)
            {
                string[] myq = { strSql };
                DatiTabella.DebugQuery(myq, "anagrafici_dataset");
            }

            dbds = new DataSet();
            dbds = DatiTabella.RicercaDataset(strSql);
            // Named like RicercaDataset's result, so callers can look the table up the same way.
            dbds.Tables[0].TableName = DatiTabella.NomeTabella;
            return dbds;
        }

    }
}
