/*
 * Keeps an in-memory list of RecordMagazzino built from the MK03_MAGAZZINI table, joined to
 * MK01_ANAGRAFICI for the linked party's name, and writes inserts and updates back to that table.
 * The CreaCollezione overloads turn a record, or the CONTA > 0 rule, into filter strings.
 * RicercaDataset then builds and runs the SELECT, and the string[] overload clears the list and
 * refills it from the result. Add rejects a record whose Codice is already listed, whether it
 * comes from loading, from DataMember or from a direct call. MyDataSet holds either the last query
 * result or a dataset handed in through DataBinding, which DataMember then reads.
 */
using System;
using System.Collections;
using System.Data;

namespace ValtaVio.Tabelle
{
    public class TabellaMKMagazzini : TabellaDatabase
    {

        #region Proprietà
            /// <summary>
            /// Replaced on each CreaCollezione call; stays null until a load or a DataBinding call.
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
            public TabellaMKMagazzini()
            {
            }
            public TabellaMKMagazzini(DatabaseBralarex DatabaseBralarex) : base(DatabaseBralarex, "MK03_MAGAZZINI")
            {
            }
        #endregion


        #region Tabella specifica
            /// <summary>
            /// Doubles single quotes for SQL string literals, so O'K becomes O''K. Null passes
            /// through, and String.Format then writes it as empty.
            /// </summary>
            private static string ApiciSql(string valore)
            {
                return valore == null ? valore : valore.Replace("'", "''");
            }

            public void CreaCollezione(RecordMagazzino record)
            {
                // CODICE is numeric, so the value goes in unquoted: Codice 7 gives
                // MK03_MAGAZZINI.CODICE = 7.
                string sRicerca="MK03_MAGAZZINI.CODICE = {0}";
                sRicerca=String.Format(sRicerca,record.Codice);
                string[] ArrayRicercaMagazz = {sRicerca};				
                CreaCollezione(ArrayRicercaMagazz);
            }
            public void CreaCollezione()
            {
                // Loads every warehouse whose counter is positive.
                string sRicerca="MK03_MAGAZZINI.CONTA > 0";
                string[] ArrayRicercaMagazz = {sRicerca};				
                CreaCollezione(ArrayRicercaMagazz);
            }
            public void CreaCollezione(string[] MyArrayRicerca)
            {
                // Results come ordered by CODICE, so when two rows share a code, Add keeps the one
                // returned first.
                string[] ArrayOrdinamentoMagazz= {"MK03_MAGAZZINI.CODICE"};
                MyDataSet = RicercaDataset(MyArrayRicerca, ArrayOrdinamentoMagazz);
                // RicercaDataset names its first table after DatiTabella.NomeTabella, so this
                // lookup finds the result. The list is cleared only after the query returns, and
                // it is left as it was if the table is missing.
                if (MyDataSet.Tables[this.DatiTabella.NomeTabella] != null)
                {
                    this.RemoveAll();
                    foreach (DataRow row in MyDataSet.Tables[this.DatiTabella.NomeTabella].Rows)
                    {
                        RecordMagazzino oMovMagaz = new RecordMagazzino();
                        // Each numeric column goes through Convert.ToInt32, so a database null in
                        // CODICE, PRECODICEANAGR, CODICEANAGR or CONTA throws instead of loading.
                        oMovMagaz.Codice = Convert.ToInt32(row["CODICE"]);
                        oMovMagaz.Descrizione = row["DESCRIZIONE"].ToString();
                        oMovMagaz.RecordAnagrafico.PreCodice = Convert.ToInt32(row["PRECODICEANAGR"]);
                        oMovMagaz.RecordAnagrafico.Codice = Convert.ToInt32(row["CODICEANAGR"]);                        
                        oMovMagaz.Contatore = Convert.ToInt32(row["CONTA"]);
                        this.Add(oMovMagaz);
                    }	
                }
            }

            /// <summary>
            /// Only stores the dataset; nothing is added to the list until DataMember is called.
            /// </summary>
            public void DataBinding(DataSet dst)
            {
                this.MyDataSet= dst;
            }
            /// <summary>
            /// Appends records from the named table without clearing the list first, and Add skips
            /// codes already present. With no dataset set, nothing happens.
            /// </summary>
            public void DataMember( string nomeTabella)
            {
                if (this.MyDataSet !=null)
                {
                    foreach (System.Data.DataRow row in this.MyDataSet.Tables[nomeTabella].Rows)
                    {
                        RecordMagazzino oMovMagaz = new RecordMagazzino();
                        oMovMagaz.Codice = Convert.ToInt32(row["CODICE"]);
                        oMovMagaz.Descrizione = row["DESCRIZIONE"].ToString();
                        oMovMagaz.RecordAnagrafico.PreCodice = Convert.ToInt32(row["PRECODICEANAGR"]);
                        oMovMagaz.RecordAnagrafico.Codice = Convert.ToInt32(row["CODICEANAGR"]);                        
                        oMovMagaz.Contatore = Convert.ToInt32(row["CONTA"]);
                        this.Add(oMovMagaz);
                    }
                }
                else
                {
                }
            }
            /// <summary>
            /// Returns the added record, or null when a record with the same Codice is already
            /// listed; in that case the list is unchanged.
            /// </summary>
            public RecordMagazzino Add(RecordMagazzino Value)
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
		    /// Looks up by Codice, not by position: Item(5) returns the record whose Codice is 5,
		    /// or null if there is none.
		    /// </summary>
		    public RecordMagazzino Item(int codice)
            {
                RecordMagazzino oRecord=null;
                foreach (RecordMagazzino oMag in this.InnerList)
                {
                    if (oMag.Codice== codice)
                    {
                        oRecord= oMag;
                        break;
                    }                    
                }                
                return oRecord;
            }
            
		    /// <summary>
		    /// Matches on Codice alone; the other fields are ignored.
		    /// </summary>
		    public bool Cerca(RecordMagazzino record)
            {
                bool bCerco= false;
                foreach (RecordMagazzino oMag in this.InnerList)
                {
                    if (oMag.Codice == record.Codice)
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
            public void Remove(RecordMagazzino record)
            {
                this.InnerList.Remove(record);
            }
            /// <summary>
            /// Fetches the element at Index, then removes by value the first entry that Equals it.
            /// An out-of-range Index throws from the indexer.
            /// </summary>
            public void Remove(int Index)
            {
                RecordMagazzino Value = (RecordMagazzino)this.InnerList[Index];
                if(Value != null)
                {
                    this.InnerList.Remove(Value);
                }
            }

            /// <summary>
            /// Orders by Codice ascending: negative when a's code is smaller, zero when the codes
            /// are equal.
            /// </summary>
            public int Compare(object a, object b)
            {
                RecordMagazzino oMagA=(RecordMagazzino)a;
                RecordMagazzino oMagB=(RecordMagazzino)b;
                return oMagA.Codice.CompareTo(oMagB.Codice);
            }
            /// <summary>
            /// Insertion sort by Codice, starting at beginIndex. Items before beginIndex are
            /// expected to be sorted already. With no items from beginIndex onward there is
            /// nothing to do.
            /// </summary>
            public void Sort(int beginIndex)
            {
                if (beginIndex >= this.List.Count)
                    return;

                for (int index = beginIndex; index < this.List.Count; ++index)
                {
                    object target = this.List[index];
                    int downIndex = index - 1;

                    // Shifting only while the left item is strictly greater keeps records with
                    // equal Codice in their original order. Example: codes 1, 5, 3 from index 0;
                    // at index 2 the 5 moves right and the 3 lands at index 1, giving 1, 3, 5.
                    while (downIndex >= 0 && this.Compare(this.List[downIndex], target) > 0)
                    {
                        this.List[downIndex + 1] = this.List[downIndex];
                        --downIndex;
                    }

                    this.List[downIndex + 1] = (RecordMagazzino)target;
                }
            }
            
            /// <summary>
            /// Inserts only if no row with this CODICE exists. Returns the record on success, and
            /// null if the code is taken or the command fails.
            /// </summary>
            public RecordMagazzino Insert(RecordMagazzino record)
            {	
                string sCmd="INSERT INTO MK03_MAGAZZINI "+
                                    " ( CODICE, PRECODICEANAGR, CODICEANAGR, DESCRIZIONE, UTENTE, CONTA ) "+
                                    "VALUES "+
                                    " ( {0}, {1}, {2}, '{3}', {4}, {5} )";

                string sRicerca="MK03_MAGAZZINI.CODICE = {0}";				
                sRicerca= String.Format(sRicerca, record.Codice);							
                string[] ArrayControllo= {sRicerca};
                if (!this.DatiTabella.ControllaRecord(ArrayControllo))
                {
                    // The new CONTA is one past the last counter. It is written into the caller's
                    // record before the command runs, so it stays changed even when the insert
                    // fails.
                    record.Contatore = this.DatiTabella.UltimoContatore()+1;
                    sCmd= String.Format(sCmd, record.Codice, record.RecordAnagrafico.PreCodice, record.RecordAnagrafico.Codice, ApiciSql(record.Descrizione), record.Utente, record.Contatore);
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
            /// Rewrites the description and party link of the row with this CODICE, leaving UTENTE
            /// and CONTA unchanged. Returns what EseguiComandi reports.
            /// </summary>
            public bool Update(RecordMagazzino record)
            {	  
                string sCmd=" UPDATE MK03_MAGAZZINI  SET "+
                                    " DESCRIZIONE = '{0}', PRECODICEANAGR = {1}, CODICEANAGR = {2} "+
                                    "WHERE "+
                                    " ( "+
                                        "(CODICE = {3}) "+
                                    ")";
                sCmd= String.Format(sCmd, ApiciSql(record.Descrizione), record.RecordAnagrafico.PreCodice, record.RecordAnagrafico.Codice, record.Codice);                				
                string[] ArrayCmd={sCmd};
                return this.DatiTabella.EseguiComandi(ArrayCmd);
            }
            
            /// <summary>
            /// Builds the SELECT from the criteria and sort columns and runs it. The RIGHT JOIN
            /// keeps warehouses with no matching party, in which case RAGIONESOCIALE comes back as
            /// a database null.
            /// </summary>
            public DataSet RicercaDataset(string[] criteri, string[] ordinamento)
            {
                string sqlSelect="SELECT MK03_MAGAZZINI.CODICE as CODICE, MK03_MAGAZZINI.DESCRIZIONE as DESCRIZIONE, "+
                                    " MK03_MAGAZZINI.UTENTE AS UTENTE, MK03_MAGAZZINI.CONTA AS CONTA, "+

			                        "MK03_MAGAZZINI.PRECODICEANAGR AS PRECODICEANAGR, MK03_MAGAZZINI.CODICEANAGR AS CODICEANAGR, "+
				                    "MK01_ANAGRAFICI.ANAGRAFICO AS RAGIONESOCIALE "+

                                " FROM MK01_ANAGRAFICI "+
                                " RIGHT JOIN MK03_MAGAZZINI ON "+
                                    " (MK01_ANAGRAFICI.CODICE = MK03_MAGAZZINI.CODICEANAGR) AND "+
                                    " (MK01_ANAGRAFICI.PRECODICE = MK03_MAGAZZINI.PRECODICEANAGR) "+
                                " WHERE ";
                int indice =0;
                // A first criterion of exactly one space means no filter, and the trailing "WHERE
                // " (6 characters) is cut off. criteri needs at least one element, because
                // criteri[0] is read in every case.
                if (criteri[0] == " ")
                {
                    sqlSelect= sqlSelect.Substring(0, sqlSelect.Length-6);
                }
                else
                {		
                    // Criteria are inserted verbatim, so callers do any quoting. Example: {"A =
                    // 1", "B > 0"} appends "(A = 1) AND (B > 0) AND ", and dropping the last 4
                    // characters removes the final "AND ".
                    while (indice < criteri.Length)
                    {
                        sqlSelect = sqlSelect + "(" + criteri[indice] + ") AND ";
                        indice++;
                    }	
                    sqlSelect= sqlSelect.Substring(0, sqlSelect.Length-4);
                }
                sqlSelect += " ORDER BY ";	
                indice =0;
                // Sort columns are joined with ", ", and the last two characters remove the final
                // separator, so a single CODICE column gives ORDER BY CODICE.
                while (indice < ordinamento.Length)
                {
                    sqlSelect = sqlSelect + ordinamento[indice] + ", ";
                    indice++;
                }	
                sqlSelect= sqlSelect.Substring(0, sqlSelect.Length-2);				
                string[] ArrayCmd={sqlSelect};
                DataSet outDataset= new DataSet();
                outDataset= DatiTabella.RicercaDataset(sqlSelect);
                // Renaming the first table to NomeTabella is what lets CreaCollezione find the
                // result by name.
                outDataset.Tables[0].TableName = this.DatiTabella.NomeTabella;
                return outDataset;
            }
        #endregion
    }
}
