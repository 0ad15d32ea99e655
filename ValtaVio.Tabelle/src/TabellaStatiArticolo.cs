/*
 * Keeps an in-memory list of RecordStatoArticolo rows from table MK08_STATOARTICOLI, keyed by
 * IDSTATO, and writes changes back with SQL built as strings. CreaCollezione queries through
 * RicercaDataset, stores the result in MyDataSet, clears the list and maps each row. DataBinding
 * followed by DataMember appends rows from a caller's dataset. Add skips any record whose Codice
 * is already listed, so codes stay unique in the list. Insert takes the next IDSTATO over the
 * whole table and Update rewrites only the description; neither changes the list.
 */
using System;
using Bralarex.Database;
namespace ValtaVio.Tabelle
{
    public class TabellaStatiArticolo: TabellaDatabase
	{
		System.Data.DataSet oMydst;

		public TabellaStatiArticolo()
		{
            
		}

        public TabellaStatiArticolo(Bralarex.Database.DatabaseBralarex DatabaseBralarex2)
			: base(DatabaseBralarex2, "MK08_STATOARTICOLI")
		{
            
		}

		public System.Data.DataSet MyDataSet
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
		public System.Collections.ArrayList MyLista
		{
			get
			{
				return InnerList;
			}
		}

		public void CreaCollezione()
		{
			string myCriterio = "MK08_STATOARTICOLI.CONTA > 0";
			string[] MyArrayRicerca = {myCriterio};
			CreaCollezione(MyArrayRicerca);
		}
		/// <summary>
		/// Clears and refills in IDSTATO order; a null IDSTATO or CONTA throws InvalidCastException
		/// in Convert.ToInt32, and a null description becomes empty.
		/// </summary>
		public void CreaCollezione(string[] MyArrayRicerca)
		{
            string[] myOrderBy = { "IDSTATO" };

			MyDataSet = RicercaDataset(MyArrayRicerca, myOrderBy);

			if (MyDataSet.Tables[DatiTabella.NomeTabella] != null)
			{
				RemoveAll();
				
				foreach (System.Data.DataRow myRow in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
				{
					RecordStatoArticolo RecordUnita = new RecordStatoArticolo();
					RecordUnita.Codice = System.Convert.ToInt32(myRow["IDSTATO"]);
					RecordUnita.Descrizione = myRow["DESCRIZIONE"].ToString();
					RecordUnita.Contatore = Convert.ToInt32(myRow["CONTA"]);
					Add(RecordUnita);
				}
			}
		}
		public void DataBinding(System.Data.DataSet dst)
		{
			MyDataSet=dst;
			
		}
		/// <summary>
		/// Appends without clearing; rows whose IDSTATO is already listed are skipped by Add. A
		/// table name missing from the dataset makes reading Rows throw NullReferenceException.
		/// </summary>
		public void DataMember(string nomeTabella)
		{
			if (MyDataSet != null)
			{
				foreach (System.Data.DataRow myRow in MyDataSet.Tables[nomeTabella].Rows)
				{
					RecordStatoArticolo RecordUnita = new RecordStatoArticolo();
					RecordUnita.Codice = System.Convert.ToInt32(myRow["IDSTATO"]);
					RecordUnita.Descrizione = myRow["DESCRIZIONE"].ToString();
					RecordUnita.Contatore = Convert.ToInt32(myRow["CONTA"]);
					Add(RecordUnita);
				}
			}

		}

		/// <summary>
		/// Returns null when a record with the same Codice is already listed, otherwise the record
		/// itself after appending it.
		/// </summary>
		public RecordStatoArticolo Add(RecordStatoArticolo Value)
		{
			if(!Cerca(Value))
			{
				InnerList.Add(Value);
				return(Value);
			}
			else
			{
				return(null);
			}
			
		}

		public RecordStatoArticolo Item(int Index)
		{
			return((RecordStatoArticolo)InnerList[Index]);
		}

		public RecordStatoArticolo Item(RecordStatoArticolo record)
		{
			int Index = InnerList.IndexOf(record);
			return ((RecordStatoArticolo)InnerList[Index]);
		}

		/// <summary>
		/// First entry whose Codice equals the converted text, or null; a non-numeric codice throws
		/// FormatException unless the list is empty.
		/// </summary>
		public RecordStatoArticolo Item(string codice)
		{
			RecordStatoArticolo record=null;
			foreach(RecordStatoArticolo tmpRecord in InnerList)
			{
				if (tmpRecord.Codice==System.Convert.ToInt32(codice))
				{
					record=tmpRecord;
					break;
				}
			}
			return record;
		}

		/// <summary>
		/// Compares Codice alone and stops at the first match.
		/// </summary>
		public bool Cerca(RecordStatoArticolo record)
		{
		
			bool trovato=false;

			foreach (RecordStatoArticolo tmprecord in InnerList)
			{
				if (tmprecord.Codice==record.Codice)
				{
					trovato=true;
					break;
				}
			}
			
			return(trovato);

		}

		public void RemoveAll()
		{
			Clear();
		}
		public void Remove(RecordStatoArticolo record)
		{
			InnerList.Remove(record);
		}
		public void Remove(int Index)
		{
			RecordStatoArticolo record = (RecordStatoArticolo) InnerList[Index];
			if ( record != null )
			{
				InnerList.Remove( record );
			}
		}

		public int Compare(Object a, Object b) 
		{
			return ((RecordStatoArticolo)a).Codice.CompareTo(((RecordStatoArticolo)b).Codice);
		}
		/// <summary>
		/// Insertion sort by Codice starting at beginIndex; entries before it are expected to be
		/// sorted already. A start at or past the end of the list returns at once.
		/// </summary>
		public void Sort(int beginIndex) 
		{
			if (beginIndex >= List.Count) 
			{
				return;
			}
			for (int i = beginIndex; i < List.Count; i++) 
			{
				Object o = List[i];
				int j;
				// Shifts larger codes one place up until the slot for o is found; with 2, 6, 4 the
				// 4 ends up between 2 and 6.
				for (j = i-1 ; j >= 0 && Compare(List[j], o) > 0 ; j--)
				{
					List[j+1] = List[j];
				}
				List[j+1] = (RecordStatoArticolo) o;
			}
		}

		/// <summary>
		/// Codes run over the whole table: with a highest IDSTATO of 4 the new row gets 5. Returns
		/// the record with Contatore and Codice set, or null when the command fails; the record is
		/// changed either way, the list is not.
		/// </summary>
		public RecordStatoArticolo Insert(RecordStatoArticolo record)
		{
            string MyQuery = "INSERT INTO MK08_STATOARTICOLI (IDSTATO, DESCRIZIONE, UTENTE,CONTA ) "
				+" VALUES ({0}, '{1}', {2}, {3})";

			int conta=DatiTabella.UltimoContatore()+1;
			record.Contatore=conta;
			int MyUltimoRecord=UltimoRecord()+1;
			record.Codice=MyUltimoRecord;

			MyQuery=string.Format(MyQuery, MyUltimoRecord, (record.Descrizione ?? "").Replace("'", "''"),record.Utente,conta);
			
			string[] MyArrayQuery ={MyQuery};

			if (AvviaDebug)
			{
				DatiTabella.DebugQuery(MyArrayQuery, "vettori_insert_dataset");
			}

			if (DatiTabella.EseguiComandi(MyArrayQuery))
			{
				return record;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Each criterion is parenthesised and joined with AND; at least one is expected, since the
		/// trim removes a trailing "AND ".
		/// </summary>
		public int UltimoRecord(string[] criteri)
		{
			string myQuery = "SELECT max(IDSTATO) as ULTIMO FROM MK08_STATOARTICOLI " +
				"WHERE ";

			for (int i=0;i<criteri.Length;i++)
			{
				myQuery +="(" + criteri[i] + ") AND ";
			}
			myQuery = myQuery.Substring(0,myQuery.Length-4);
			return(DatiTabella.RicercaInt(myQuery));
		}
		public int UltimoRecord()
		{
            string myQuery = "SELECT max(IDSTATO) as ULTIMO FROM MK08_STATOARTICOLI";
			return(DatiTabella.RicercaInt(myQuery));
		}

		/// <summary>
		/// Changes only DESCRIZIONE, for the row with the record's IDSTATO, and returns whether the
		/// command ran.
		/// </summary>
		public bool Update(RecordStatoArticolo record)
		{
            string MyQuery = "UPDATE MK08_STATOARTICOLI "
				+" SET "
                + " DESCRIZIONE='{0}' "
				+" WHERE ( (IDSTATO={1}) )";

            MyQuery = string.Format(MyQuery, (record.Descrizione ?? "").Replace("'", "''"), record.Codice);		

			string[] MyArrayQuery ={MyQuery};
			if (AvviaDebug)
			{
				DatiTabella.DebugQuery(MyArrayQuery, "vettori_update_dataset");
			}

			return DatiTabella.EseguiComandi(MyArrayQuery);
		}

	
		/// <summary>
		/// A single-space first criterion drops "WHERE " and all filtering; otherwise criteria are
		/// parenthesised and joined with AND. Renaming the first result table is how CreaCollezione
		/// finds it.
		/// </summary>
		public System.Data.DataSet RicercaDataset(string[] criteri, string[] ordinamento)
		{
            string myQuery = "SELECT IDSTATO,  DESCRIZIONE, CONTA FROM  MK08_STATOARTICOLI " +
				"WHERE ";

		
			// Prima sona mi assicuro quanto ho messo dei comndi di ricerca
			int i = 0;
			if (criteri[0] == " ")
			{
				myQuery = myQuery.Substring(0,myQuery.Length-6);
			}
			else
			{
				while (i<criteri.Length)
				{
					myQuery +="(" + criteri[i] + ") AND ";
					i+=1;
				}
				myQuery = myQuery.Substring(0,myQuery.Length-4);
			}
			myQuery +=" ORDER BY ";
			i=0;	
			while (i<ordinamento.Length)
			{
				myQuery += ordinamento[i] + ", ";
				i+=1;
			}
			myQuery = myQuery.Substring(0,myQuery.Length-2);

			if (AvviaDebug)
			{
				string[] MyArrayQuery = {myQuery};
				DatiTabella.DebugQuery(MyArrayQuery, "vettori_dataset");
			}

			System.Data.DataSet myDataset=new System.Data.DataSet(); 

			myDataset=DatiTabella.RicercaDataset(myQuery);
			myDataset.Tables[0].TableName = DatiTabella.NomeTabella;
			return myDataset;
		}

	
	}
}
