/*
 * Keeps an in-memory list of RecordArticoloFornitore for table CODFO00F and runs the SQL that
 * reads and writes it. Row searches go through RicercaDataset, which joins the link table to
 * anagrafica and article data and renames the result table to DatiTabella.NomeTabella.
 * CreaCollezione turns those rows into records and adds them through Add, which drops repeats of
 * the key: priority, PreCodice, anagrafica Codice and article. Insert, Update and Delete each
 * build one statement from a record's key and pass it to DatiTabella.EseguiComandi, with text
 * values first passed through Apici.
 */
using Bralarex.Risorse.MyGlob;
using System;
using System.Collections;
using System.Data;

namespace ValtaVio.Tabelle
{
    public class TabellaArticoliFornitore : TabellaDatabase
    {
        #region "Dichiarazioni"

        /// <summary>
        /// Holds the last result of CreaCollezione or whatever DataBinding assigned. Each call
        /// replaces it rather than merging into it.
        /// </summary>
        private DataSet oMydst;

        #endregion

        #region "Proprietà"


        // Proprietà
        public DataSet MyDataSet
        {
            get
            {
                return oMydst;
            }
            set
            {
                oMydst = value;
            }
        }

        //Proprietà
        public ArrayList MyLista
        {
            // Returns the live inner list, so records added through it skip the duplicate check in
            // Add.
            get
            {
                return InnerList;
            }
        }

        #endregion

        #region "Metodi"

        public TabellaArticoliFornitore() : base()
        {

        }

        public TabellaArticoliFornitore(DatabaseBralarex DatabaseBralarex) : base(DatabaseBralarex, "CODFO00F")
        { }

        /// <summary>
        /// Turns null into an empty string and doubles each single quote, for example O'NEIL to
        /// O''NEIL, so the value can sit between quotes in the SQL text.
        /// </summary>
        internal static string Apici(string valore)
        {
            return (valore ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Returns the added record. When a record with the same priority, article, PreCodice and
        /// anagrafica Codice is already listed, it returns null and keeps the existing entry.
        /// </summary>
        public RecordArticoloFornitore Add(RecordArticoloFornitore Value)
        {
            if (!this.Cerca(Value))
            {
                InnerList.Add(Value);
                return Value;
            }
            return null;
        }

        public RecordArticoloFornitore Item(int Index)
        {
            return (RecordArticoloFornitore)InnerList[Index];
        }

        /// <summary>
        /// Matches on the same four-field key as Cerca and returns the first listed entry, which
        /// may be a different instance from the argument.
        /// </summary>
        public RecordArticoloFornitore Item(RecordArticoloFornitore record)
        {
            foreach (RecordArticoloFornitore rec in InnerList)
            {
                if (rec.Codice == record.Codice && rec.Articolo == record.Articolo && rec.RecordAnagrafico.PreCodice == record.RecordAnagrafico.PreCodice && rec.RecordAnagrafico.Codice == record.RecordAnagrafico.Codice)
                {
                    return rec;
                }
            }
            return null;
        }

        public Boolean Cerca(RecordArticoloFornitore record)
        {
            Boolean res = false;
            foreach (RecordArticoloFornitore rec in InnerList)
            {
                if (rec.Codice == record.Codice && rec.Articolo == record.Articolo && rec.RecordAnagrafico.PreCodice == record.RecordAnagrafico.PreCodice && rec.RecordAnagrafico.Codice == record.RecordAnagrafico.Codice)
                {
                    res = true;
                    break;
                }
            }
            return res;
        }

        public void RemoveAll()
        {
            Clear();
        }

        public void Remove(RecordArticoloFornitore record)
        {
            InnerList.Remove(record);
        }

        /// <summary>
        /// Index must lie within the list. The record found there is then removed through
        /// InnerList.Remove, which drops the first entry equal to it.
        /// </summary>
        public void Remove(int Index)
        {

            RecordArticoloFornitore recordValore = (RecordArticoloFornitore)InnerList[Index];
            if (recordValore != null)
            {
                InnerList.Remove(recordValore);
            }
        }

        /// <summary>
        /// Orders by priority ascending, then PreCodice, anagrafica Codice and article code. This
        /// differs from the query order (article first, then COPRGF descending), so sorting a
        /// freshly loaded list rearranges it.
        /// </summary>
        public int Compare(object a, object b)
        {
            int res = 0;
            res = ((RecordArticoloFornitore)a).Codice.CompareTo(((RecordArticoloFornitore)b).Codice);
            if (res == 0)
            {
                res = ((RecordArticoloFornitore)a).RecordAnagrafico.PreCodice.CompareTo(((RecordArticoloFornitore)b).RecordAnagrafico.PreCodice);
                if (res == 0)
                {
                    res = ((RecordArticoloFornitore)a).RecordAnagrafico.Codice.CompareTo(((RecordArticoloFornitore)b).RecordAnagrafico.Codice);
                    if (res == 0)
                    {
                        res = ((RecordArticoloFornitore)a).Articolo.CompareTo(((RecordArticoloFornitore)b).Articolo);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Insertion sort over the positions from beginIndex on. Entries before beginIndex are
        /// treated as already ordered and are only shifted to make room. For example, priorities
        /// [2, 5, 1] with beginIndex 2 become [1, 2, 5]: the 1 moves past 5 and then 2. A
        /// beginIndex at or past Count leaves the list unchanged.
        /// </summary>
        public void Sort(int beginIndex)
        {
            if (beginIndex >= List.Count)
                return;

            for (int i = beginIndex; i < List.Count; ++i)
            {
                object recordVariabile = List[i];
                int j = i - 1;
                while ((j >= 0) && ((Compare(List[j], recordVariabile)) > 0))
                {
                    List[j + 1] = List[j];
                    --j;
                }
                List[j + 1] = (RecordArticoloFornitore)recordVariabile;
            }
        }

        public void CreaCollezione()
        {
            // The only filter is a positive counter, so every row that also survives the inner
            // joins of RicercaDataset is loaded.
            string c0 = "CODFO00F.X_RRNO > 0";
            string[] MyArrayRicerca = new string[] { c0 };
            CreaCollezione(MyArrayRicerca);
        }

        public void CreaCollezione(string articolo, int precodice)
        {
            CreaCollezione(articolo, precodice, 0);
        }

        /// <summary>
        /// A codice of 0 or less replaces the anagrafica filter with the X_RRNO &gt; 0 condition,
        /// which loads every anagrafica of the given PreCodice for the article. The two-argument
        /// overload always takes this path.
        /// </summary>
        public void CreaCollezione(string articolo, int precodice, int codice)
        {
            string c0 = "CODFO00F.ARTICO = '{0}'";
            c0 = string.Format(c0, Apici(articolo));
            string c1 = "CODFO00F.BAPRCF = {0}";
            c1 = string.Format(c1, precodice);
            string c2 = "CODFO00F.X_RRNO > 0";
            if (codice > 0)
            {
                c2 = "CODFO00F.BACOCF = {0}";
                c2 = string.Format(c2, codice);
            }
            string[] MyArrayRicerca = new string[] { c2, c0, c1 };

            CreaCollezione(MyArrayRicerca);
        }
        public void CreaCollezione(string[] MyArrayRicerca)
        {
            // Uses the same ordering as RicercaDataset(string[]): article, priority descending,
            // PreCodice, anagrafica Codice.
            string[] MyArrayOrdine = new string[] { "CODFO00F.ARTICO", "CODFO00F.COPRGF DESC", "CODFO00F.BAPRCF", "CODFO00F.BACOCF" };
            CreaCollezione(MyArrayRicerca, MyArrayOrdine);
        }

        /// <summary>
        /// The list is cleared only when the named table is present, so otherwise the previous
        /// records remain. Rows that repeat a key already added are dropped by Add, which keeps the
        /// first one in query order.
        /// </summary>
        public void CreaCollezione(string[] MyArrayRicerca, string[] MyArrayOrdine)
        {
            MyDataSet = RicercaDataset(MyArrayRicerca, MyArrayOrdine);

            //Il dataset è popolato
            if (MyDataSet.Tables[DatiTabella.NomeTabella] != null)
            {
                RemoveAll();
                foreach (DataRow r in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
                {
                    // The DataRow constructor reads columns by the aliases in RicercaDataset's
                    // SELECT, so rows from another query must carry the same names.
                    RecordArticoloFornitore record = new RecordArticoloFornitore(r);

                    Add(record);
                }
            }
        }

        /// <summary>
        /// Only replaces MyDataSet; the record list is not rebuilt from it.
        /// </summary>
        public void DataBinding(DataSet dst)
        {
            MyDataSet = dst;
        }
        /// <summary>
        /// Dataset di ricerca sulle tabelle dell'anagrafica prodotto 
        /// </summary>
        public DataSet RicercaDataset(string[] criteri)
        {
            string[] ordinamento = new string[] { "CODFO00F.ARTICO", "CODFO00F.COPRGF DESC", "CODFO00F.BAPRCF", "CODFO00F.BACOCF" };
            return RicercaDataset(criteri, ordinamento);
        }

        /// <summary>
        /// Dataset di ricerca sulle tabelle dell'anagrafica prodotto 
        /// </summary>
        public DataSet RicercaDataset(string[] criteri, string[] ordinamento)
        {
            // Grouping by code gives at most one row per article in each subquery. The LEFT JOINs
            // can then add ESISTEDB and ESISTECICLO, null when absent, without multiplying rows.
            string c0 = "(SELECT CODICEPADRE FROM DBTESTATA GROUP BY CODICEPADRE) DB";
            string c1 = "(SELECT CODICE FROM CICLI GROUP BY CODICE) CL";

            // The INNER JOINs leave out links that lack a match in the anagrafica, article master,
            // unit, TACON00F or ARTICOLI2 tables. The status, class and the two subquery joins are
            // optional.
            string query = "SELECT  CODFO00F.COPRGF AS PRIORITA,  CODFO00F.BAPRCF AS PRECODICEANAGR,  CODFO00F.BACOCF AS CODICEANAGR,  CODFO00F.ARTICO AS CODICE,  CODFO00F.X_RRNO AS CONTA,  CODFO00F.CODFCO AS CODICEFORNITORE,  ANAGR00J.BARAGS AS RAGIONESOCIALE,  ANART00F.TAUMCO,  ANART00F.TACLCO,  ANART00F.TACLSC,  ANART00F.TACOCO , ANART00F.TAIVC1,  ANART00F.TAIVC2,  ANART00F.ARDTCR,  ANART00F.ARTIDE AS DESCRIZIONE,  ANART00F.ARTID2 AS DESCRIZIONE2,  (ANART00F.ARTIDE + ' ' + ANART00F.ARTID2) as DESCRTUTTA, ANART00F.ARDTMO,  ANART00F.ARNOMG,  ANART00F.ARFSVF,  ANART00F.ARUBIS AS GESTUBICAZIONE,  ANART00F.ARPSNE AS PESONETTO,  ANART00F.ARPSLO AS PESOLORDO,  ANART00F.ARDISE AS DISEGNO,  ANART00F.ARDTFV AS DATAFINEVAL,  ANART00F.TAIVC1 AS IVAACQ, ANART00F.TAIVC2 AS IVAVEN,  ANART00F.ARFLDB AS FLAGDB,  ANART00F.ARGSFB AS TIPOGESTPIAN, ANART00F.ARGGAP AS GIORNIAPP, ANART00F.ARTPPA AS TIPOPARTE, ANART00F.ARDSAG AS SIDESCRAGGIUNTIVA, ANART00F.ARLTPR AS LOTTORIORDINO, ANART00F.ARLTRI AS ORDINEMINIMO, ANART00F.ARVOLU AS VOLUME, ANART00F.ARSPES AS SPESSORE, ANART00F.ARLUNG AS LUNGHEZZA, ANART00F.ARLARG AS LARGHEZZA, ANART00F.ARMATS AS GESTIONEMATRICOLA, ANART00F.ARPVG1 AS PROVVIGIONEPERC, ANART00F.ARPVG2 AS QTACICLOSTANDARD, ANART00F.ARLMIN AS LIVELLOMINIMODISTINTA, ANART00F.ARCF11 AS PRECODICEANAGRPR, ANART00F.ARCOCL AS CODICEANAGRPR, ARTICOLI2.COMMENTO1,  ARTICOLI2.COMMENTO2,  ARTICOLI2.NOTE,  ARTICOLI2.NOTEACQUISTI,  ARTICOLI2.NOTEPRODUZIONE,  ARTICOLI2.SILEGAMIAUTO,  ARTICOLI2.NOPROPOSTA,  ARTICOLI2.REVISIONE,  ARTICOLI2.PERCSFRIDO,  ARTICOLI2.STATOARTICOLO,  TAUMS00F.TAUMDE,  TACON00F.TACODE, DB.CODICEPADRE AS ESISTEDB,  CL.CODICE AS ESISTECICLO,  CLASSIARTICOLI.DESCRIZIONE AS DESCRCLASSE, MK08_STATOARTICOLI.DESCRIZIONE AS DESCRSTATO  FROM CODFO00F  INNER JOIN  ANAGR00J ON  (ANAGR00J.BAPRCF = CODFO00F.BAPRCF) AND  (ANAGR00J.BACOCF = CODFO00F.BACOCF)  INNER JOIN ANART00F ON  CODFO00F.ARTICO = ANART00F.ARTICO  INNER JOIN TAUMS00F ON  (ANART00F.TAUMCO = TAUMS00F.TAUMCO) INNER JOIN TACON00F ON  (ANART00F.TACOCO = TACON00F.TACOCO) INNER JOIN ARTICOLI2 ON  (ANART00F.ARTICO = ARTICOLI2.CODICE) LEFT JOIN MK08_STATOARTICOLI ON  (ARTICOLI2.STATOARTICOLO = MK08_STATOARTICOLI.IDSTATO) LEFT JOIN " + c0 + " ON  (ANART00F.ARTICO = DB.CODICEPADRE) LEFT JOIN " + c1 + " ON  (ANART00F.ARTICO = CL.CODICE) LEFT JOIN CLASSIARTICOLI ON  (ANART00F.TACLCO = CLASSIARTICOLI.CLASSE) AND  (ANART00F.TACLSC = CLASSIARTICOLI.SOTTOCLASSE) WHERE ";
            // Each criterion is wrapped in parentheses and joined with AND, and each ordering
            // entry is joined with a comma. criteri needs at least one element, and only the first
            // one is tested: a single space there drops the whole WHERE clause and ignores any
            // later criteria. ordinamento needs at least one entry, because the final trim assumes
            // a trailing comma.
            int i = 0;
            if (criteri[0] == " ")
            {
                // Removing 6 characters cuts "WHERE " and keeps the space before it.
                query = query.Substring(0, query.Length - 6);
            }
            else
            {
                while (i < criteri.Length)
                {
                    query += "(" + criteri[i] + ") AND ";
                    i++;
                }
                // Cuts the final "AND ", so "WHERE (A) AND (B) AND " becomes "WHERE (A) AND (B) ".
                query = query.Substring(0, query.Length - 4);
            }
            query = query + " ORDER BY ";
            i = 0;
            while (i < ordinamento.Length)
            {
                query += ordinamento[i] + ", ";
                i++;
            }
            // Removes the trailing ", " left by the loop.
            query = query.Substring(0, query.Length - 2);

            DataSet _Dst = new DataSet();

            if (AvviaDebug)
            {
                string[] MyArquery = new string[] { query };
                DatiTabella.DebugQuery(MyArquery, "CODFO_dataset");
            }

            _Dst = DatiTabella.RicercaDataset(query);
            // Renaming the first table lets callers index it by DatiTabella.NomeTabella, as
            // CreaCollezione and RecordArticoloFornitore do.
            _Dst.Tables[0].TableName = DatiTabella.NomeTabella;

            return _Dst;
        }

        /// <summary>
        /// Reserves the next counter, for example 42 when UltimoContatore returns 41, and inserts
        /// only when no row has the same priority, PreCodice, anagrafica Codice and article.
        /// Returns the record with Contatore set on success. Returns null both when the key exists
        /// and when the command fails; after a failure, Contatore still holds the reserved value.
        /// </summary>
        public RecordArticoloFornitore Insert(RecordArticoloFornitore record)
        {
            string query = "INSERT INTO CODFO00F (COPRGF, BAPRCF, BACOCF, ARTICO, CODFCO, X_UPID, X_RRNO)  VALUES ( {0}, {1}, {2}, '{3}', '{4}', {5}, {6})";

            int ultimo = DatiTabella.UltimoContatore() + 1;

            string c0 = "CODFO00F.COPRGF = {0}";
            c0 = string.Format(c0, record.Codice);
            string c1 = "CODFO00F.BAPRCF = {0}";
            c1 = string.Format(c1, record.RecordAnagrafico.PreCodice);
            string c2 = "CODFO00F.BACOCF = {0}";
            c2 = string.Format(c2, record.RecordAnagrafico.Codice);
            string c3 = "CODFO00F.ARTICO = '{0}'";
            c3 = string.Format(c3, Apici(record.Articolo));
            string[] qWhere = new string[] { c0, c1, c2, c3 };

            if (!DatiTabella.ControllaRecord(qWhere))
            {
                record.Contatore = ultimo;
                query = string.Format(query, record.Codice, record.RecordAnagrafico.PreCodice, record.RecordAnagrafico.Codice, Apici(record.Articolo), Apici(record.ArticoloFornitore), record.Utente, ultimo);
                string[] MyArquery = new string[] { query };
                if (AvviaDebug)
                {
                    DatiTabella.DebugQuery(MyArquery, "CODFO_insert_dataset");
                }
                if (DatiTabella.EseguiComandi(MyArquery))
                {
                    return record;
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// Changes only the supplier article code CODFCO. The row is found by its four key fields,
        /// so priority, anagrafica or article cannot be changed through this method.
        /// </summary>
        public bool Update(RecordArticoloFornitore record)
        {
            string query = "UPDATE CODFO00F  SET  CODFCO='{0}'  WHERE ( (COPRGF={1}) AND  (BAPRCF={2}) AND  (BACOCF={3}) AND  (ARTICO='{4}'))";
            query = query = string.Format(query, Apici(record.ArticoloFornitore), record.Codice,
                            record.RecordAnagrafico.PreCodice,
                            record.RecordAnagrafico.Codice,
                            Apici(record.Articolo));
            string[] MyArquery = new string[] { query };
            if (AvviaDebug)
            {
                DatiTabella.DebugQuery(MyArquery, "CODFO_update_dataset");
            }
            return DatiTabella.EseguiComandi(MyArquery);
        }

        /// <summary>
        /// Removes rows by the same four-field key as Update. The in-memory list is not touched, so
        /// Remove is needed as well to keep it in step.
        /// </summary>
        public bool Delete(RecordArticoloFornitore record)
        {
            string query = "DELETE FROM CODFO00F  WHERE ( (COPRGF={0}) AND  (BAPRCF={1}) AND  (BACOCF={2}) AND  (ARTICO='{3}'))";
            query = query = string.Format(query, record.Codice,
                            record.RecordAnagrafico.PreCodice,
                            record.RecordAnagrafico.Codice,
                            Apici(record.Articolo));
            string[] MyArquery = new string[] { query };
            if (AvviaDebug)
            {
                DatiTabella.DebugQuery(MyArquery, "CODFO_delete_dataset");
            }
            return DatiTabella.EseguiComandi(MyArquery);
        }
        #endregion
    }
}
