/*
 * Keeps an in-memory list of RecordPorto entries in step with the PORTO table. CreaCollezione
 * builds a SELECT through RicercaDataset and refills the list from the returned rows. DataBinding
 * followed by DataMember instead appends rows from a DataSet supplied by the caller. Add and Cerca
 * keep each Codice unique within the list. Insert and Update write single records with SQL built
 * by string formatting, passing text through Quota. Correggi sets blank porto codes in two other
 * tables to the default code 00.
 */
using System;
using System.Collections;
using System.Data;

namespace ValtaVio.Tabelle
{
	public class RecordPorto : RecordCodiceStringa
	{
		/// <summary>
		/// The default code 00 is the same value that Correggi writes into blank porto fields.
		/// </summary>
		public RecordPorto() 
		{
			Codice = "00";

		}

	}

	public class TabellaPorto : TabellaDatabase 
	{
		private System.Data.DataSet oMydst;
		public TabellaPorto() : base()
		{
		}
		public TabellaPorto(DatabaseBralarex DatabaseBralarex2): base(DatabaseBralarex2,"PORTO")
		{
		}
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
		public ArrayList MyLista
		{
			get
			{
				return InnerList;
			}
		}
		public void CreaCollezione() 
		{
			// The default filter loads only rows whose CONTA is positive.
			string filtroConta = @"PORTO.CONTA > 0";
			string[] MyArrayRicerca = { filtroConta };
			CreaCollezione(MyArrayRicerca);
		}
		public void CreaCollezione(string[] MyArrayRicerca)
		{
			string[] Ordinamento = {"CODICE"};
			MyDataSet = RicercaDataset(MyArrayRicerca, Ordinamento);
			// RicercaDataset names its first table after NomeTabella, so this lookup finds the
			// loaded rows; the list is cleared only when it does.
			if(MyDataSet.Tables[DatiTabella.NomeTabella]!=null)
			{
				RemoveAll();
				RecordPorto Wrecord;
				foreach (DataRow _myRow in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
				{
					Wrecord = new RecordPorto();
					// Codes are trimmed, so Item(string) and Cerca compare them without
					// surrounding spaces.
					Wrecord.Codice = Convert.ToString(_myRow["CODICE"]).Trim();
					Wrecord.Descrizione = _myRow["DESCRIZIONE"].ToString();
					Wrecord.Contatore = Convert.ToInt32(_myRow["CONTA"]);
					this.Add(Wrecord);
				}
			}
	
		}
		public void DataBinding(DataSet dst)
		{
			MyDataSet = dst;
		}
		/// <summary>
		/// The list is not cleared first, so rows whose code is already present are dropped by
		/// Add.
		/// </summary>
		public void DataMember(string nomeTabella)
		{
			if(MyDataSet!=null)
			{
				RecordPorto Wrecord;
				// Tables[nomeTabella] gives null when there is no table by that name, and reading
				// Rows then throws.
				foreach (DataRow _myRow in MyDataSet.Tables[nomeTabella].Rows)
				{
					Wrecord = new RecordPorto();
					Wrecord.Codice = Convert.ToString(_myRow["CODICE"]).Trim();
					Wrecord.Descrizione = _myRow["DESCRIZIONE"].ToString();
					Wrecord.Contatore = Convert.ToInt32(_myRow["CONTA"]);
					this.Add(Wrecord);
				}
			}
			else
			{
				return ;
			}
	
		}
		
		/// <summary>
		/// Returns null and leaves the list unchanged when a record with the same Codice is already
		/// present.
		/// </summary>
		public RecordPorto Add(RecordPorto Value)
		{
			if(! Cerca(Value))
			{
				this.InnerList.Add(Value);
				return Value;

			}
			else
				return null;
		}
		public RecordPorto Item(int Index)	
		{
			return (RecordPorto)this.InnerList[Index];
		}
		/// <summary>
		/// If this instance is not in the list, IndexOf gives -1 and the indexer throws.
		/// </summary>
		public RecordPorto Item(RecordPorto record)	
		{
			int posizione;
			posizione = InnerList.IndexOf(record);
			return (RecordPorto)this.InnerList[posizione];
		}
		/// <summary>
		/// Exact, case-sensitive match on Codice; returns null when nothing matches.
		/// </summary>
		public RecordPorto Item(string codice)	
		{
			RecordPorto valori = null;
			foreach(RecordPorto _record in InnerList) 
			{
				if(_record.Codice==codice) 
				{
					valori = _record;
					break;
				} 
			}
			return valori;
		}
		public bool Cerca(RecordPorto record)	
		{
			bool trovato=false;
			foreach(RecordPorto _record in InnerList)
			{
				if(_record.Codice == record.Codice)
				{
					trovato = true;
					break;
				}
			}
			return trovato;
		}
		public void RemoveAll()
		{
			this.Clear();
		}
		public void Remove(RecordPorto record)	
		{
			InnerList.Remove(record);
		}
		public void Remove(int Index)	
		{
			RecordPorto valori = (RecordPorto)InnerList[Index];
			if(valori !=null)
				InnerList.Remove(valori);
		}
		public int Compare (object a, object b)
		{
			return ((RecordPorto)a).Codice.CompareTo(((RecordPorto)b).Codice);
		}
		/// <summary>
		/// Items from beginIndex onward are inserted into the run before them, which reaches back
		/// to index 0. That run must already be sorted for the result to be sorted. With no item
		/// from beginIndex on, nothing is done.
		/// </summary>
		public void Sort ( int beginIndex)
		{
            //
            // Check for sill requirements for performing sorting
            //
            if ( beginIndex >= this.List.Count )
            {
                // Return as List contains insufficient no. of elements for Sorting
                return ;
            }
            else
            {
                #region Insertion Sort Algorithm Code

                for ( int j = beginIndex ; j < this.List.Count ; ++j )
                {
                    RecordPorto key = (RecordPorto) this.List[j] ;
                    int i = j - 1 ;
                    // Moves larger items one slot right until the insertion point is found; equal
                    // codes are never passed over, so their order is kept.
                    while  ( ( i >= 0 )  && ( Compare (this.List[i], key) > 0 )   )
                    {
                        this.List[i+1] = this.List[i];
                        --i;
                    }

                    this.List[i+1] = (RecordPorto) key ;
                }
                #endregion
            }
        }
        /// <summary>
        /// Doubles single quotes so values fit inside the quoted SQL literals below; String.Format
        /// writes a null result as empty text.
        /// </summary>
        private static string Quota(string valore)
        {
            return valore == null ? null : valore.Replace("'", "''");
        }
        public RecordPorto Insert(RecordPorto record)
		{
			string MyQuery="INSERT INTO PORTO (CODICE, DESCRIZIONE, UTENTE,CONTA )  VALUES ('{0}', '{1}', {2},{3})";
			// The new CONTA is one more than the last counter, e.g. last 41 gives 42; it is also
			// stored on the record.
			int valoreContatore = this.DatiTabella.UltimoContatore()+1;
			//Controllo che non ci siano articoli uguali
			string sWhere = "PORTO.CODICE = '{0}'";
			sWhere = String.Format(sWhere , Quota(record.Codice));
			string[] ArrayWhere = {sWhere};
			// Inserts only when no row with this CODICE exists; otherwise returns null without
			// writing.
			if(! this.DatiTabella.ControllaRecord(ArrayWhere))
			{
				record.Contatore = valoreContatore;
				MyQuery = String.Format(MyQuery, Quota(record.Codice), Quota(record.Descrizione), record.Utente,valoreContatore);
				string[] queryInsert = {MyQuery};
				// Turns debugging on for this table object, so this query and later ones in Update
				// and RicercaDataset go to DebugQuery.
				AvviaDebug=true;
				if(AvviaDebug)
					DatiTabella.DebugQuery(queryInsert, "porto_insert_dataset");
				if(this.DatiTabella.EseguiComandi(queryInsert))
					return record;
				else 
					return null;
			}
			else
				return null;
		}

		public bool Update(RecordPorto record)
		{
			// Only DESCRIZIONE changes; CODICE picks the row and CONTA is left as is.
			string myQuery = "UPDATE PORTO  SET  DESCRIZIONE='{0}'  WHERE ( (CODICE='{1}') )";
			myQuery = string.Format(myQuery, Quota(record.Descrizione),Quota(record.Codice));
			string[] queryDaEseguire = { myQuery };
			if(AvviaDebug)
				DatiTabella.DebugQuery(queryDaEseguire, "porto_update_dataset");

			return this.DatiTabella.EseguiComandi(queryDaEseguire);
		}

		public DataSet RicercaDataset(string[]  criteri, string[] ordinamento)
		{
			string query = "SELECT CODICE,  DESCRIZIONE, CONTA FROM  PORTO WHERE ";
			int i=0;
			// A first criterion of a single space means no filter: cutting 6 characters removes
			// "WHERE " and leaves the query ending "PORTO ".
			if(criteri[0]==" ")
				query = query.Substring(0, query.Length - 6);
			else
			{
				while(i<criteri.Length)
				{
					query = query + "(" + criteri[i] + ") AND ";
					i++;
				}
				// Each criterion is wrapped in parentheses and joined with AND; cutting 4
				// characters drops the last "AND ", e.g. {A, B} gives WHERE (A) AND (B).
				query = query.Substring(0, query.Length - 4);
			}
			query = query + " ORDER BY ";
			i=0;
			while(i<ordinamento.Length)
			{
				query = query + ordinamento[i] + ", ";
				i++;
			}
			// Drops the trailing comma and space, e.g. {CODICE} gives ORDER BY CODICE; this needs
			// at least one ordering entry.
			query = query.Substring(0, query.Length - 2);

			//Debug
			if(AvviaDebug)
			{
				string[] listaQuery = {query};
				DatiTabella.DebugQuery(listaQuery,  "porto_dataset"); 
			}
			//Fine Debug
			DataSet _MyDst = new DataSet();
			_MyDst = DatiTabella.RicercaDataset(query);
			_MyDst.Tables[0].TableName = DatiTabella.NomeTabella; 
			return _MyDst;
		}
		public bool Correggi()
		{
			// Both an empty string and a single space count as blank; the two updates are passed
			// together in one EseguiComandi call.
			string query = @"UPDATE ORDFA00F  SET ORDFA00F.TAPTCO = '00' WHERE ((ORDFA00F.TAPTCO='') OR (ORDFA00F.TAPTCO = ' '))";
			string query1 = @"UPDATE ORDACQTEST  SET ORDACQTEST.PORTO = '00' WHERE ( (ORDACQTEST.PORTO = ' ') OR (ORDACQTEST.PORTO = ''))";
			string[] queryDaEseguire={query, query1};
			return DatiTabella.EseguiComandi(queryDaEseguire);
		}


	}
}
