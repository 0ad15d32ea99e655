/*
 * Keeps an in-memory list of RecordUbicazione loaded from the UBICAZIONI table, joined to TAMAG00F
 * for the warehouse description, and writes inserts and updates back to it. The CreaCollezione
 * overloads turn a location, a warehouse number or the CONTA > 0 rule into filter strings.
 * RicercaDataset builds and runs the SELECT, and the string[] overload clears and refills the
 * list. Location codes are strings, so ApiciSql escapes them and they are quoted wherever they
 * enter SQL. The checks in Add, Cerca and Insert look at the code alone, while Item matches code
 * and warehouse together.
 */
using System;
using System.Collections;
using System.Data;

namespace ValtaVio.Tabelle
{
    public class TabellaUbicazioni : TabellaDatabase
    {

        #region Proprietà
        /// <summary>
        /// Replaced by each CreaCollezione call or by DataBinding.
        /// </summary>
        private DataSet oMydst= null;
        public DataSet MyDataSet
        {
            get
            {
                return this.oMydst;
            }
            set
            {
                this.oMydst = value;
            }
        }
        public ArrayList MyLista
        {
            get
            {
                return this.InnerList;
            }
        }

        #endregion

        #region Costruttori Distruttori
        public TabellaUbicazioni()
        {
        }
        public TabellaUbicazioni(DatabaseBralarex DatabaseBralarex) : base(DatabaseBralarex, "UBICAZIONI")
        {
        }
        #endregion


        #region Tabella specifica
        private static string ApiciSql(string valore)
        {
            return valore == null ? valore : valore.Replace("'", "''");
        }

        public void CreaCollezione(RecordUbicazione record)
        {
            // Both the code and the warehouse must match; the code is escaped and quoted, the
            // warehouse number is not. Example: code A1 in warehouse 2 gives (UBICAZIONI.MAGAZZINO
            // = 2) AND (UBICAZIONI.CODICE = 'A1').
            string sRicerca="UBICAZIONI.CODICE = '{0}'";
            sRicerca=String.Format(sRicerca,ApiciSql(record.Codice));
            string sRicerca2="UBICAZIONI.MAGAZZINO = {0}";
            sRicerca2=String.Format(sRicerca2,record.Magazzino);
            string[] ArrayRicercaMagazz = {sRicerca2, sRicerca};				
            CreaCollezione(ArrayRicercaMagazz);
        }
        /// <summary>
        /// Loads every location of one warehouse.
        /// </summary>
        public void CreaCollezione(int magazzino)
        {
            string sRicerca="UBICAZIONI.MAGAZZINO = {0}";
            sRicerca=String.Format(sRicerca,magazzino);
            string[] ArrayRicercaMagazz = {sRicerca};				
            CreaCollezione(ArrayRicercaMagazz);
        }
        public void CreaCollezione()
        {
            string sRicerca="UBICAZIONI.CONTA > 0";
            string[] ArrayRicercaMagazz = {sRicerca};				
            CreaCollezione(ArrayRicercaMagazz);
        }
        public void CreaCollezione(string[] MyArrayRicerca)
        {
            // Results come ordered by CODICE. When the same code appears in several warehouses,
            // Add keeps only the first of those rows returned.
            string[] ArrayOrdinamentoMagazz= {"UBICAZIONI.CODICE"};
            MyDataSet = RicercaDataset(MyArrayRicerca, ArrayOrdinamentoMagazz);
            // The list is cleared and refilled only when the named result table exists.
            if (MyDataSet.Tables[this.DatiTabella.NomeTabella] != null)
            {
                this.RemoveAll();
                foreach (DataRow row in MyDataSet.Tables[this.DatiTabella.NomeTabella].Rows)
                {
                    RecordUbicazione oMovMagaz = new RecordUbicazione();
                    oMovMagaz.Codice = Convert.ToString(row["CODICE"]);
                    oMovMagaz.Descrizione = row["DESCRIZIONE"].ToString();
                    oMovMagaz.Magazzino = Convert.ToInt32(row["MAGAZZINO"]);
                    // DATACREAZIONE is read as an integer. A database null in it, or in MAGAZZINO
                    // or CONTA, throws in Convert.ToInt32.
                    oMovMagaz.DataCreazione = Convert.ToInt32(row["DATACREAZIONE"]);                        
                    oMovMagaz.Contatore = Convert.ToInt32(row["CONTA"]);
                    this.Add(oMovMagaz);
                }	
            }
        }

        /// <summary>
        /// Only stores the dataset in MyDataSet; the list is not changed.
        /// </summary>
        public void DataBinding(DataSet dst)
        {
            this.MyDataSet= dst;
        }
        /// <summary>
        /// Rejects a location whose code is already listed, even if it belongs to a different
        /// warehouse, and returns null in that case.
        /// </summary>
        public RecordUbicazione Add(RecordUbicazione Value)
        {
            if (!this.Cerca(Value))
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
        /// Needs both the code and the warehouse to match; returns null when no record does.
        /// </summary>
        public RecordUbicazione Item(string codice, int magazzino)
        {
            RecordUbicazione oRecord=null;
            foreach (RecordUbicazione oUbi in this.InnerList)
            {
                if (oUbi.Codice == codice && oUbi.Magazzino == magazzino)
                {
                    oRecord= oUbi;
                    break;
                }                    
            }                
            return oRecord;
        }
            
        /// <summary>
        /// Matches on Codice only, ignoring Magazzino.
        /// </summary>
        public bool Cerca(RecordUbicazione record)
        {
            bool bCerco= false;
            foreach (RecordUbicazione oUbi in this.InnerList)
            {
                if (oUbi.Codice == record.Codice)
                {
                    bCerco=true;
                    break;
                }
            }
            return bCerco;
        }	
        public void RemoveAll()
        {
            this.Clear();
        }
        public void Remove(RecordUbicazione record)
        {
            this.InnerList.Remove(record);
        }
        /// <summary>
        /// Removes by value the element found at Index; an out-of-range Index throws from the
        /// indexer.
        /// </summary>
        public void Remove(int Index)
        {
            RecordUbicazione Value = (RecordUbicazione)this.InnerList[Index];
            if(Value != null)
            {
                this.InnerList.Remove(Value);
            }
        }

        /// <summary>
        /// Compares Codice with string.CompareTo, which is culture-sensitive; a null Codice on a
        /// throws.
        /// </summary>
        public int Compare(object a, object b)
        {
            RecordUbicazione oMagA=(RecordUbicazione)a;
            RecordUbicazione oMagB=(RecordUbicazione)b;
            return oMagA.Codice.CompareTo(oMagB.Codice);
        }
        /// <summary>
        /// Insertion sort by Codice from beginIndex, assuming earlier items are already ordered;
        /// the strict &gt; keeps equal codes in their existing order. Example: A3, A1, A2 from
        /// index 1 becomes A1, A3, A2 and then A1, A2, A3.
        /// </summary>
        public void Sort(int beginIndex)
        {
            if (beginIndex >= this.List.Count)
                return;

            for (int index = beginIndex; index < this.List.Count; ++index)
            {
                object target = this.List[index];
                int downIndex = index - 1;

                while (downIndex >= 0 && this.Compare(this.List[downIndex], target) > 0)
                {
                    this.List[downIndex + 1] = this.List[downIndex];
                    --downIndex;
                }

                this.List[downIndex + 1] = (RecordUbicazione)target;
            }
        }
            
        /// <summary>
        /// Because the check filters on CODICE alone, the insert is refused when the code exists in
        /// any warehouse. Returns the record on success and null otherwise.
        /// </summary>
        public RecordUbicazione Insert(RecordUbicazione record)
        {	
            string sCmd="INSERT INTO UBICAZIONI "+
                                " ( CODICE, DESCRIZIONE, MAGAZZINO, DATACREAZIONE, UTENTE, CONTA ) "+
                                "VALUES "+
                                " ( '{0}', '{1}', {2}, {3}, {4}, {5} )";

            string sRicerca="UBICAZIONI.CODICE = '{0}'";				
            sRicerca= String.Format(sRicerca, ApiciSql(record.Codice));							
            string[] ArrayControllo= {sRicerca};
            if (!this.DatiTabella.ControllaRecord(ArrayControllo))
            {
                // CONTA gets one more than the last counter, and DATACREAZIONE takes
                // record.DataOggi. Contatore is set on the caller's object before the command runs
                // and stays set if the command fails.
                record.Contatore = this.DatiTabella.UltimoContatore()+1;
                sCmd= String.Format(sCmd, ApiciSql(record.Codice), ApiciSql(record.Descrizione), record.Magazzino,
                    record.DataOggi, record.Utente, record.Contatore);
                string[] ArrayCmd={sCmd};
                if (this.DatiTabella.EseguiComandi(ArrayCmd))
                {
                    return record;
                }
                else
                {	
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sets DESCRIZIONE and stamps DATAMODIFICA with DataOggi. The WHERE uses CODICE only, so
        /// every row with this code is updated whatever its MAGAZZINO.
        /// </summary>
        public bool Update(RecordUbicazione record)
        {	  
            string sCmd=" UPDATE UBICAZIONI  SET "+
                                " DESCRIZIONE = '{0}', DATAMODIFICA = {1} "+
                                "WHERE "+
                                " ( "+
                                    "(CODICE = '{2}') "+
                                ")";
            sCmd= String.Format(sCmd, ApiciSql(record.Descrizione), record.DataOggi, ApiciSql(record.Codice));                				
            string[] ArrayCmd={sCmd};
            return this.DatiTabella.EseguiComandi(ArrayCmd);
        }
            
        /// <summary>
        /// The INNER JOIN drops locations whose MAGAZZINO has no TAMAG00F row, so such locations
        /// never reach the list.
        /// </summary>
        public DataSet RicercaDataset(string[] criteri, string[] ordinamento)
        {
            string sqlSelect="SELECT UBICAZIONI.CODICE as CODICE, UBICAZIONI.DESCRIZIONE, "+
                                    " UBICAZIONI.UTENTE AS UTENTE, UBICAZIONI.CONTA AS CONTA, " +
                                    "UBICAZIONI.MAGAZZINO, UBICAZIONI.DATACREAZIONE, " +
				                    "TAMAG00F.TAMGDE as DESCRIZIONEMAGAZ "+

                                " FROM " +
                                " UBICAZIONI " +
                                " INNER JOIN TAMAG00F ON "+
                                    " (UBICAZIONI.MAGAZZINO = TAMAG00F.TAMGCO) "+
                                " WHERE ";
            int indice =0;
            // A first criterion of exactly one space means no filter, and the trailing "WHERE " is
            // removed. Otherwise each criterion is wrapped in parentheses and joined with AND, and
            // the final "AND " is trimmed. criteri must hold at least one element.
            if (criteri[0] == " ")
            {
                sqlSelect= sqlSelect.Substring(0, sqlSelect.Length-6);
            }
            else
            {		
                while (indice < criteri.Length)
                {
                    sqlSelect = sqlSelect + "(" + criteri[indice] + ") AND ";
                    indice++;
                }	
                sqlSelect= sqlSelect.Substring(0, sqlSelect.Length-4);
            }
            sqlSelect += " ORDER BY ";	
            indice =0;
            while (indice < ordinamento.Length)
            {
                sqlSelect = sqlSelect + ordinamento[indice] + ", ";
                indice++;
            }	
            sqlSelect= sqlSelect.Substring(0, sqlSelect.Length-2);				
            string[] ArrayCmd={sqlSelect};
            DataSet outDataset= new DataSet();
            outDataset= DatiTabella.RicercaDataset(sqlSelect);
            // Renamed so CreaCollezione can find the result under DatiTabella.NomeTabella.
            outDataset.Tables[0].TableName = this.DatiTabella.NomeTabella;
            return outDataset;
        }
        #endregion
    }
}
