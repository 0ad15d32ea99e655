/*
 * Keeps an in-memory list of article description lines for table LG3FIL.ANDEA00F, keyed by article
 * code and line number, and runs the SQL that reads and inserts them. The CreaCollezione overloads
 * and DataMember build RecordDescrAggArticolo objects from the CODICE, RIGA, DESCRIZIONE and CONTA
 * columns that RicercaDataset selects. Each record goes through Add, so a repeated
 * article-and-line pair is skipped. InsertAll writes the whole list as one batch of INSERT
 * statements, numbering counters from the table's last value through the shared iUltimoConta.
 */
using Bralarex.Risorse.MyGlob;
using ValtaVio.Tabelle.Dalbelor;
using System;
using System.Collections;
using System.Data;

namespace ValtaVio.Tabelle
{
    public class TabellaDescrAggArticolo : TabellaDatabase
    {
        #region "Dichiarazioni"

        /// <summary>
        /// Static, so every instance shares it. InsertAll reloads it from UltimoContatore, and
        /// InsertStringa advances it for each record.
        /// </summary>
        private static int iUltimoConta;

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
            get
            {
                return InnerList;
            }
        }

        #endregion

        #region "Metodi"

        public TabellaDescrAggArticolo() : base()
        {

        }

        public TabellaDescrAggArticolo(DatabaseBralarex DatabaseBralarex) : base(DatabaseBralarex, "LG3FIL.ANDEA00F")
        { }

        /// <summary>
        /// When the same article and line number is already listed, returns null and keeps the
        /// existing entry.
        /// </summary>
        public RecordDescrAggArticolo Add(RecordDescrAggArticolo Value)
        {
            if (!this.Cerca(Value))
            {
                InnerList.Add(Value);
                this.Modifica(Value);

                return Value;
            }
            return null;
        }

        public RecordDescrAggArticolo Item(int Index)
        {
            return (RecordDescrAggArticolo)InnerList[Index];
        }

        public RecordDescrAggArticolo Item(RecordDescrAggArticolo record)
        {
            foreach (RecordDescrAggArticolo rec in InnerList)
            {
                if (rec.Codice == record.Codice && rec.Riga == record.Riga)
                {
                    return rec;
                }
            }
            return null;
        }

        public Boolean Cerca(RecordDescrAggArticolo record)
        {
            Boolean res = false;
            foreach (RecordDescrAggArticolo rec in InnerList)
            {
                if (rec.Codice == record.Codice && rec.Riga == record.Riga)
                {
                    res = true;
                    break;
                }
            }
            return res;
        }

        public void Modifica(RecordDescrAggArticolo record)
        {

        }

        public void Modifica()
        {

        }

        public void RemoveAll()
        {
            Clear();
            Modifica();
        }

        public void Remove(RecordDescrAggArticolo record)
        {
            InnerList.Remove(record);
            this.Modifica(record);
        }

        public void Remove(int Index)
        {

            RecordDescrAggArticolo recordValore = (RecordDescrAggArticolo)InnerList[Index];
            if (recordValore != null)
            {
                InnerList.Remove(recordValore);
            }

            this.Modifica(recordValore);

        }

        /// <summary>
        /// Orders by article code using string CompareTo, then by line number. CreaCollezione asks
        /// the database for the same field order.
        /// </summary>
        public int Compare(object a, object b)
        {
            int res = 0;
            res = ((RecordDescrAggArticolo)a).Codice.CompareTo(((RecordDescrAggArticolo)b).Codice);
            if (res == 0)
            {
                res = ((RecordDescrAggArticolo)a).Riga.CompareTo(((RecordDescrAggArticolo)b).Riga);
            }
            return res;
        }

        /// <summary>
        /// Insertion sort from beginIndex on. Entries before beginIndex must already be ordered,
        /// because they are only shifted to make room.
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
                List[j + 1] = (RecordDescrAggArticolo)recordVariabile;
            }
        }

        /// <summary>
        /// Loads every row with a positive counter, ordered by article and then line number. The
        /// current list is replaced only when the result holds the named table.
        /// </summary>
        public void CreaCollezione()
        {
            string c0 = "ANDEA00F.X_RRNO > 0";
            string[] MyArrayRicerca = new string[] { c0 };
            string[] MyArrayOrdine = new string[] { "ANDEA00F.ARTICO", "ANDEA00F.AANRIG" };
            MyDataSet = RicercaDataset(MyArrayRicerca, MyArrayOrdine);

            //Il dataset è popolato
            if (MyDataSet.Tables[DatiTabella.NomeTabella] != null)
            {
                RemoveAll();
                foreach (DataRow r in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
                {
                    RecordDescrAggArticolo record = new RecordDescrAggArticolo();

                    record.Codice = r["CODICE"].ToString();
                    record.Riga = System.Convert.ToInt32(r["RIGA"]);
                    record.Descrizione = r["DESCRIZIONE"].ToString();
                    record.Contatore = System.Convert.ToInt32(r["CONTA"]);

                    Add(record);
                }
            }
        }

        /// <summary>
        /// Same loading as the parameterless overload but with the caller's criteria. The array
        /// needs at least one entry, because RicercaDataset reads its first element.
        /// </summary>
        public void CreaCollezione(string[] MyArrayRicerca)
        {
            string[] MyArrayOrdine = new string[] { "ANDEA00F.ARTICO", "ANDEA00F.AANRIG" };
            MyDataSet = RicercaDataset(MyArrayRicerca, MyArrayOrdine);

            //Il dataset è popolato
            if (MyDataSet.Tables[DatiTabella.NomeTabella] != null)
            {
                RemoveAll();
                foreach (DataRow r in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
                {
                    RecordDescrAggArticolo record = new RecordDescrAggArticolo();

                    record.Codice = r["CODICE"].ToString();
                    record.Riga = System.Convert.ToInt32(r["RIGA"]);
                    record.Descrizione = r["DESCRIZIONE"].ToString();
                    record.Contatore = System.Convert.ToInt32(r["CONTA"]);

                    Add(record);
                }
            }
        }

        public void DataBinding(DataSet dst)
        {
            MyDataSet = dst;
        }

        /// <summary>
        /// Appends records from the named table of MyDataSet without clearing the list first, so
        /// only article-and-line pairs not yet present are added. nomeTabella must name a table
        /// that has the CODICE, RIGA, DESCRIZIONE and CONTA columns. Nothing happens while
        /// MyDataSet is null.
        /// </summary>
        public void DataMember(string nomeTabella)
        {
            if (MyDataSet != null)
            {
                foreach (DataRow r in MyDataSet.Tables[nomeTabella].Rows)
                {
                    RecordDescrAggArticolo record = new RecordDescrAggArticolo();

                    record.Codice = r["CODICE"].ToString();
                    record.Riga = System.Convert.ToInt32(r["RIGA"]);
                    record.Descrizione = r["DESCRIZIONE"].ToString();
                    record.Contatore = System.Convert.ToInt32(r["CONTA"]);

                    Add(record);
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Builds the WHERE and ORDER BY clauses the same way as
        /// TabellaArticoliFornitore.RicercaDataset. Criteria are wrapped in parentheses and joined
        /// by AND, a single space as the first criterion drops the WHERE clause, and trailing
        /// separators are trimmed.
        /// </summary>
        public DataSet RicercaDataset(string[] criteri, string[] ordinamento)
        {
            string query = "SELECT  ANDEA00F.ARTICO AS CODICE,  ANDEA00F.AANRIG AS RIGA,  ANDEA00F.X_UPID,  ANDEA00F.X_RRNO AS CONTA,  ANDEA00F.AADESC AS DESCRIZIONE  FROM LG3FIL.ANDEA00F  WHERE ";
            int i = 0;
            if (criteri[0] == " ")
            {
                // Cuts "WHERE " from the end, keeping the space before it.
                query = query.Substring(0, query.Length - 6);
            }
            else
            {
                while (i < criteri.Length)
                {
                    query += "(" + criteri[i] + ") AND ";
                    i++;
                }
                query = query.Substring(0, query.Length - 4);
            }
            query = query + " ORDER BY ";
            i = 0;
            while (i < ordinamento.Length)
            {
                query += ordinamento[i] + ", ";
                i++;
            }
            query = query.Substring(0, query.Length - 2);

            DataSet _Dst = new DataSet();

            _Dst = DatiTabella.RicercaDataset(query);
            // Renaming lets CreaCollezione find the table by DatiTabella.NomeTabella.
            _Dst.Tables[0].TableName = DatiTabella.NomeTabella;

            return _Dst;
        }

        /// <summary>
        /// Returns the first result table, or null whenever the search throws, for example on an
        /// empty criteria array.
        /// </summary>
        public DataTable RicercaDataTable(string[] criteri, string[] ordinamento)
        {
            try
            {
                DataSet _Dst = RicercaDataset(criteri, ordinamento);
                return _Dst.Tables[0];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds one INSERT per listed record and runs them all in a single EseguiComandi call.
        /// Counters continue from the table's last value: with 10 stored and three records, the
        /// records get 11, 12 and 13. Returns the number of non-empty statements on success and 0
        /// otherwise. DebugQuery runs for every batch here, not only when AvviaDebug is set.
        /// </summary>
        public int InsertAll()
        {
            iUltimoConta = DatiTabella.UltimoContatore();

            string[] elenco = new string[this.Count];

            int riga = 0;
            int totale = 0;
            string query = "";

            foreach (RecordDescrAggArticolo record in this)
            {
                query = InsertStringa(record, iUltimoConta);
                elenco[riga] = query;
                if (query != "")
                {
                    totale++;
                }
                riga++;
            }
            // If enumeration yields fewer records than Count, the remaining slots are filled with
            // empty strings.
            while (riga < elenco.Length)
            {
                elenco[riga] = "";
                riga++;
            }
            DatiTabella.DebugQuery(elenco, "ANDEA00F");
            if (DatiTabella.EseguiComandi(elenco))
            {
                return totale;
            }

            return 0;

        }

        /// <summary>
        /// Sets record.Contatore to ultimo + 1 and stores it in iUltimoConta, so the next call from
        /// InsertAll gets the following number. Codice and Descrizione become empty when null and
        /// have single quotes doubled. TALICO and AAFSTM take the value of CampoBlanck.Blanck().
        /// </summary>
        public string InsertStringa(RecordDescrAggArticolo record, int ultimo)
        {
            CampoBlanck campoBlanck = new CampoBlanck();
            string query = " INSERT INTO LG3FIL.ANDEA00F ";
            query += " ( ARTICO, TALICO, AANRIG, AADESC, AAFSTM, X_UPID, X_RRNO ) VALUES ";
            query += " ( '{0}', '{1}', {2}, '{3}',  '{4}',  {5}, {6} )";

            record.Contatore = ultimo + 1;

            query = string.Format(query, (record.Codice ?? "").Replace("'", "''"), campoBlanck.Blanck(),
                                record.Riga, (record.Descrizione ?? "").Replace("'", "''"), campoBlanck.Blanck(),
                                record.Utente, record.Contatore);
            iUltimoConta = (int)record.Contatore;

            campoBlanck = null;

            return query;
        }

        #endregion
    }
}
