/*
 * Loads rows of the P22_LISTINI table into an in-memory list of P22_Listino objects and builds the
 * SQL to insert, update and delete them. The CreaCollezione overloads turn a code, a description
 * or raw criteria into WHERE clauses and pass them to RicercaDataset. RicercaDataset joins a
 * per-listino count from P22_LISTINI_VALORI, runs the query and renames the result table. The
 * loader then clears the list and refills it through Add, which rejects duplicate codes. Insert
 * takes new key and counter values from the database before it runs, so it changes the record
 * passed in.
 */
using System;


using System.Data;
using System.Collections;

using Bralarex.Risorse;

namespace ValtaVio.Tabelle
{
    public class TabellaP22Listini : TabellaDatabase
    {
        /// <summary>
        /// Holds the DataSet from the latest CreaCollezione(string[]) call and is replaced on each
        /// load.
        /// </summary>
        private DataSet oMydst;
        public TabellaP22Listini()
        {
        }

        public TabellaP22Listini(DatabaseBralarex DatabaseBralarex2)
            : base(DatabaseBralarex2, "P22_LISTINI")
        {
        }

        public DataSet MyDataSet
        {
            get { return oMydst; }
            set { oMydst = value; }
        }

        public System.Collections.ArrayList MyLista
        {
            get
            {
                return base.InnerList;
            }
        }

        public void CreaCollezione()
        {
            // The default load takes only rows whose CONTA is positive.
            string[] criteri = { "P22_LISTINI.CONTA > 0" };
            this.CreaCollezione(criteri);
        }
        public void CreaCollezione(int cod)
        {
            string criterio = "P22_LISTINI.IDLISTINO = {0}";
            criterio = string.Format(criterio, cod);
            string[] criteri = { criterio };
            this.CreaCollezione(criteri);
        }

        public void CreaCollezione(string cod)
        {
            string criterio = "P22_LISTINI.DESCRIZIONE = '{0}'";
            // Single quotes are doubled, so O'Neil becomes 'O''Neil' inside the literal. A null
            // description is treated as empty.
            criterio = string.Format(criterio, (cod ?? string.Empty).Replace("'", "''"));
            string[] criteri = { criterio };
            this.CreaCollezione(criteri);
        }

        public void CreaCollezione(string[] MyArrayRicerca)
        {
            // Results always come back ordered by IDLISTINO, whatever criteria are given.
            string[] Ordinamento = { "P22_LISTINI.IDLISTINO" };
            MyDataSet = RicercaDataset(MyArrayRicerca, Ordinamento);

            // RicercaDataset renames the first returned table to NomeTabella, so this lookup finds
            // it whenever the query returned a table. The current list is cleared only in that
            // case.
            if (MyDataSet.Tables[this.DatiTabella.NomeTabella] != null)
            {
                this.RemoveAll();

                foreach (DataRow myrow in MyDataSet.Tables[this.DatiTabella.NomeTabella].Rows)
                {
                    P22_Listino mmr = new P22_Listino();
                    mmr.Codice = Convert.ToInt32(myrow["IDLISTINO"]);
                    mmr.Descrizione = myrow["DESCRIZIONE"].ToString();
                    mmr.Contatore = Convert.ToInt32(myrow["CONTA"]);

                    // NRECORD comes from a LEFT JOIN, so a listino with no rows in
                    // P22_LISTINI_VALORI yields DBNull here and NRecord keeps its default.
                    if ((myrow["NRECORD"] != System.DBNull.Value))
                    {
                        mmr.NRecord = Convert.ToInt32(myrow["NRECORD"]);
                    }

                    // Going through Add rather than InnerList drops a second row whose IDLISTINO
                    // is already loaded.
                    this.Add(mmr);
                }

            }
        }

        public P22_Listino Add(P22_Listino Value)
        {
            // Duplicates are decided by Codice alone, not by reference. A rejected record returns
            // null, so callers can tell the two outcomes apart.
            if (!Cerca(Value))
            {
                this.InnerList.Add(Value);
                return Value;
            }
            return null;
        }

        public P22_Listino Item(int Index)
        {
            return (P22_Listino)this.InnerList[Index];
        }

        public P22_Listino Item(P22_Listino record)
        {
            int Index = 0;
            // IndexOf returns -1 for a record that is not in the list, and the ArrayList indexer
            // then throws ArgumentOutOfRangeException.
            Index = this.InnerList.IndexOf(record);
            return (P22_Listino)this.InnerList[Index];
        }

        /// <summary>
        /// Finds an element in the collection
        /// </summary>
        public P22_Listino Item(string codice)
        {
            P22_Listino recordx = null;
            foreach (P22_Listino myrecord in this.InnerList)
            {
                // The string is converted once per element, so a non-numeric codice throws
                // FormatException only when the list is not empty. With no match the method
                // returns null.
                if (myrecord.Codice == Convert.ToInt32(codice))
                {
                    recordx = myrecord;
                    break;
                }
            }
            return recordx;
        }

        public bool Cerca(P22_Listino record)
        {
            bool isItem = false;
            foreach (P22_Listino myrecord in this.InnerList)
            {
                // Matching is on Codice only, so a different object with the same code counts as
                // present.
                if (myrecord.Codice == record.Codice)
                {
                    isItem = true;
                    break;
                }
            }
            return isItem;
        }

        public void RemoveAll()
        {
            this.Clear();
        }

        public void Remove(P22_Listino record)
        {
            this.InnerList.Remove(record);
        }

        public void Remove(int Index)
        {
            P22_Listino record;
            record = (P22_Listino)this.InnerList[Index];

            if (record != null)
            {
                this.InnerList.Remove(record);
            }
        }

        /// <summary>
        /// Orders by Codice ascending, and Sort relies on this order. An argument that is not a
        /// P22_Listino throws InvalidCastException.
        /// </summary>
        public int Compare(object a, object b)
        {
            return ((P22_Listino)a).Codice.CompareTo(((P22_Listino)b).Codice);
        }

        /// <summary>
        /// Insertion sort by Codice that starts at beginIndex. It assumes the items before
        /// beginIndex are already in order. When beginIndex is beyond the last index, nothing is
        /// sorted.
        /// </summary>
        public void Sort(int beginIndex)
        {
            if (beginIndex >= this.List.Count) { return; }
            for (int i = beginIndex; i < this.List.Count; i++)
            {
                object x = this.List[i];
                int j = i - 1;
                // Take codes [3, 1, 2] with beginIndex 1. At i=1, 3 moves right and 1 goes first,
                // giving [1, 3, 2]. At i=2, 3 moves right again, giving [1, 2, 3].
                while (j >= 0 && Compare(this.List[j], x) > 0)
                {
                    this.List[j + 1] = this.List[j];
                    j--;
                }
                this.List[j + 1] = (P22_Listino)x;
            }
        }

        public string InsertStringa(P22_Listino record)
        {
            // Zero for both values asks the overload below to take the counter and the code from
            // the database.
            return this.InsertStringa(record, 0, 0);
        }

        public string InsertStringa(P22_Listino record, int NuovoContatore, int NuovoNumero)
        {
            string InsertStr = "INSERT INTO P22_LISTINI (IDLISTINO, DESCRIZIONE,  UTENTE,CONTA,DATACREAZIONE )  VALUES ({0}, '{1}', {2}, {3},{4})";

            // Both values are written back into the record, so the caller sees the assigned
            // Contatore and Codice. If the highest IDLISTINO is 41 and NuovoNumero is 0, the new
            // Codice is 42.
            if (NuovoContatore == 0) { record.Contatore = this.DatiTabella.UltimoContatore() + 1; }
            else { record.Contatore = NuovoContatore; }

            if (NuovoNumero == 0) { record.Codice = UltimoRecord() + 1; }
            else { record.Codice = NuovoNumero; }

            // Only Descrizione goes through SqlBralarex.StringaSql; the other values are formatted
            // as they are.
            InsertStr = string.Format(InsertStr, record.Codice, SqlBralarex.StringaSql(record.Descrizione), record.Utente, record.Contatore, record.DataOggi);

            return InsertStr;
        }

        public P22_Listino Insert(P22_Listino record)
        {
            // InsertStringa fills Codice and Contatore before the command runs, so they stay set
            // even if it fails.
            string InsertStr = InsertStringa(record);
            string[] mySQLInserts = { InsertStr };
            if (AvviaDebug) { this.DatiTabella.DebugQuery(mySQLInserts, "p22listini_insert_dataset"); }
            // Returns the same record with its new keys on success, or null when EseguiComandi
            // reports failure.
            if (this.DatiTabella.EseguiComandi(mySQLInserts))
            {
                return record;
            }
            return null;
        }
        public int UltimoRecord(string[] criteri)
        {
            string SQL = "SELECT max(IDLISTINO) as ULTIMO FROM P22_LISTINI WHERE ";
            // Each criterion is put in parentheses and followed by AND, then the final "AND " is
            // cut off. So {"A=1","B=2"} gives "WHERE (A=1) AND (B=2) ".
            for (int i = 0; i < criteri.Length; i++) { SQL += "(" + criteri[i] + ") AND "; }
            SQL = SQL.Substring(0, SQL.Length - 4);
            return this.DatiTabella.RicercaInt(SQL);
        }

        public int UltimoRecord()
        {
            string SQL = "SELECT max(IDLISTINO) as ULTIMO FROM P22_LISTINI";
            return this.DatiTabella.RicercaInt(SQL);
        }

        public string UpdateStringa(P22_Listino record)
        {
            // The placeholders are numbered out of order: {0} is the description, {1} the key and
            // {2} the modification date. CONTA, UTENTE and DATACREAZIONE are left unchanged.
            string UpdateStr = "UPDATE P22_LISTINI  SET  DESCRIZIONE='{0}',  DATAMODIFICA = '{2}' WHERE ( (IDLISTINO={1}) )";
            UpdateStr = string.Format(UpdateStr, SqlBralarex.StringaSql(record.Descrizione), record.Codice, record.DataOggi);
            return UpdateStr;
        } 

        public bool Update(P22_Listino record)
        {
            string UpdateStr = UpdateStringa(record);
            string[] mySQLUpdates = { UpdateStr };
            if (AvviaDebug) { this.DatiTabella.DebugQuery(mySQLUpdates, "p22listino_update_dataset"); }
            return DatiTabella.EseguiComandi(mySQLUpdates);
        }

        public bool Delete(P22_Listino record)
        {
            string strDelete = DeleteStringa(record);
            string[] mySQLDelete = { strDelete };
            if (AvviaDebug) { this.DatiTabella.DebugQuery(mySQLDelete, "listino_DELETE"); }
            return this.DatiTabella.EseguiComandi(mySQLDelete);
        }

        public string DeleteStringa(P22_Listino record)
        {
            // Deletes by IDLISTINO only; this statement does not touch rows in P22_LISTINI_VALORI.
            string DeleteStr = "DELETE FROM P22_LISTINI  WHERE  (IDLISTINO={0}) ";
            DeleteStr = string.Format(DeleteStr, record.Codice);
            return DeleteStr;
        }
        /// <summary>
        /// Restituisce il campo come DataSet
        /// </summary>
        public DataSet RicercaDataset(string[] criteri, string[] ordinamento)
        {
            // This derived table counts P22_LISTINI_VALORI rows per IDLISTINO, and its C column
            // becomes NRECORD in the outer query.
            string GroupValori = "(SELECT IDLISTINO as IL, COUNT(IDLISTINO) AS C FROM P22_LISTINI_VALORI  GROUP BY IDLISTINO) AS VALORI ";
            string SQL = "SELECT IDLISTINO,  DESCRIZIONE,CONTA,  VALORI.C AS NRECORD  FROM P22_LISTINI LEFT JOIN " + GroupValori + " ON  (P22_LISTINI.IDLISTINO = VALORI.IL)  WHERE ";
            int i = 0;

            // A single space as the first criterion means no filter. The trailing "WHERE " (6
            // characters) is removed and any further criteria are ignored.
            if (criteri[0] == " ")
            {
                SQL = SQL.Substring(0, SQL.Length - 6);
            }
            else
            {
                for (i = 0; i < criteri.Length; i++) { SQL += "(" + criteri[i] + ") AND "; }
                SQL = SQL.Substring(0, SQL.Length - 4);
            }
            SQL = SQL + " ORDER BY ";

            // Sort columns are joined with ", " and the last separator is trimmed, so
            // {"P22_LISTINI.IDLISTINO"} yields "ORDER BY P22_LISTINI.IDLISTINO".
            for (i = 0; i < ordinamento.Length; i++) { SQL += ordinamento[i] + ", "; }
            SQL = SQL.Substring(0, SQL.Length - 2);

            if (AvviaDebug)
            {
                string[] MyStrQuery = { SQL };
                this.DatiTabella.DebugQuery(MyStrQuery, "P22LISTINI_dataset");
            }
            DataSet dst_db = new DataSet();
            dst_db = this.DatiTabella.RicercaDataset(SQL);
            // The rename lets CreaCollezione look the table up by NomeTabella.
            dst_db.Tables[0].TableName = this.DatiTabella.NomeTabella;
            return dst_db;
        }
    }
}
