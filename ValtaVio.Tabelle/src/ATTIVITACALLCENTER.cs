/*
 * Keeps an in-memory list of RecordAttivita rows from table CAL01_ATTIVITA and writes changes back
 * with SQL built as strings. CreaCollezione queries through RicercaDataset, stores the result in
 * MyDataSet, clears the list and maps each row to a record. DataBinding followed by DataMember
 * appends rows from a dataset the caller supplies. Add refuses a record whose Codice and Ditta
 * pair is already listed. Insert numbers new rows per company and Update rewrites the two
 * description columns; neither changes the in-memory list.
 */
using System;
using Bralarex.Database;
namespace ValtaVio.Tabelle
{
	/// <summary>
	/// Adds to RecordCodiceIntero the DESCRIZIONEAGG text as Descrizione2 and the IDDITTA company
	/// number as Ditta; they default to empty and zero.
	/// </summary>
	public class RecordAttivita: RecordCodiceIntero
	{
		private string sDescrizione2 = "";
		private int iDitta = 0;

		public string Descrizione2 { get { return sDescrizione2; } set { sDescrizione2 = value; } }
		public int Ditta { get { return iDitta; } set { iDitta = value; } }
	
		public RecordAttivita()
		{
			
		}

		public RecordAttivita Copy()
		{
			RecordAttivita CopyRecord = new RecordAttivita();
		
			return(CopyRecord);
		}
	}

	/// <summary>
	/// Wraps CAL01_ATTIVITA; the list is unique by Codice within a company (Ditta) through Add.
	/// </summary>
	public class TabellaAttivitaCallCenter: TabellaDatabase
	{
		/// <summary>
		/// Holds the last dataset read by CreaCollezione or handed in through DataBinding;
		/// DataMember reads its rows from here.
		/// </summary>
		System.Data.DataSet oMydst;

		public TabellaAttivitaCallCenter()
		{
            
		}

        public TabellaAttivitaCallCenter(Bralarex.Database.DatabaseBralarex DatabaseBralarex2)
			: base(DatabaseBralarex2, "CAL01_ATTIVITA")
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
		/// <summary>
		/// Exposes the live inner list, so anything added through it skips the duplicate check in
		/// Add.
		/// </summary>
		public System.Collections.ArrayList MyLista
		{
			get
			{
				return InnerList;
			}
		}

		/// <summary>
		/// Default load: every row with CONTA above zero, across all companies.
		/// </summary>
		public void CreaCollezione()
		{
			string myCriterio = "CAL01_ATTIVITA.CONTA > 0";
			string[] MyArrayRicerca = {myCriterio};
			CreaCollezione(MyArrayRicerca);
		}
		/// <summary>
		/// RemoveAll runs only after the query has returned, then rows come in CODICE order.
		/// CODICE, CONTA and IDDITTA go through Convert.ToInt32, so a null value there throws
		/// InvalidCastException, while a null description becomes an empty string.
		/// </summary>
		public void CreaCollezione(string[] MyArrayRicerca)
		{
            string[] myOrderBy = { "CODICE" };

			MyDataSet = RicercaDataset(MyArrayRicerca, myOrderBy);

			if (MyDataSet.Tables[DatiTabella.NomeTabella] != null)
			{
				RemoveAll();
				
				foreach (System.Data.DataRow myRow in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
				{
					RecordAttivita RecordUnita = new RecordAttivita();
					RecordUnita.Codice = System.Convert.ToInt32(myRow["CODICE"]);
					RecordUnita.Descrizione = myRow["DESCRIZIONE"].ToString();
					RecordUnita.Descrizione2 = myRow["DESCRIZIONEAGG"].ToString();
					RecordUnita.Contatore = Convert.ToInt32(myRow["CONTA"]);
					RecordUnita.Ditta = Convert.ToInt32(myRow["IDDITTA"]);
					Add(RecordUnita);
				}
			}
		}
		/// <summary>
		/// Only stores the dataset; the list changes when DataMember is called with a table name
		/// from it.
		/// </summary>
		public void DataBinding(System.Data.DataSet dst)
		{
			MyDataSet=dst;
			
		}
		/// <summary>
		/// Appends without clearing; a code already listed for the same company is skipped by Add.
		/// </summary>
		public void DataMember(string nomeTabella)
		{
			if (MyDataSet != null)
			{
				// A table name absent from the dataset yields null here, and reading Rows then
				// throws NullReferenceException.
				foreach (System.Data.DataRow myRow in MyDataSet.Tables[nomeTabella].Rows)
				{
					RecordAttivita RecordUnita = new RecordAttivita();
					RecordUnita.Codice = System.Convert.ToInt32(myRow["CODICE"]);
					RecordUnita.Descrizione = myRow["DESCRIZIONE"].ToString();
					RecordUnita.Descrizione2 = myRow["DESCRIZIONEAGG"].ToString();
					RecordUnita.Contatore = Convert.ToInt32(myRow["CONTA"]);
					RecordUnita.Ditta = Convert.ToInt32(myRow["IDDITTA"]);
					Add(RecordUnita);
				}
			}

		}

		/// <summary>
		/// Null means a record with that Codice and Ditta was already listed.
		/// </summary>
		public RecordAttivita Add(RecordAttivita Value)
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

		public RecordAttivita Item(int Index)
		{
			return((RecordAttivita)InnerList[Index]);
		}

		/// <summary>
		/// A record not in the list makes IndexOf return -1, and the indexer then throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public RecordAttivita Item(RecordAttivita record)
		{
			int Index = InnerList.IndexOf(record);
			return ((RecordAttivita)InnerList[Index]);
		}

		/// <summary>
		/// Matches on Codice only, so when several companies share a code the first in list order
		/// is returned; null when nothing matches. A non-numeric codice throws FormatException
		/// unless the list is empty.
		/// </summary>
		public RecordAttivita Item(string codice)
		{
			RecordAttivita record=null;
			foreach(RecordAttivita tmpRecord in InnerList)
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
		/// Linear scan that stops at the first entry with both the same Codice and the same Ditta.
		/// </summary>
		public bool Cerca(RecordAttivita record)
		{
		
			bool trovato=false;

			foreach (RecordAttivita tmprecord in InnerList)
			{
				if (tmprecord.Codice==record.Codice && tmprecord.Ditta==record.Ditta)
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
		public void Remove(RecordAttivita record)
		{
			InnerList.Remove(record);
		}
		public void Remove(int Index)
		{
			RecordAttivita record = (RecordAttivita) InnerList[Index];
			if ( record != null )
			{
				InnerList.Remove( record );
			}
		}

		/// <summary>
		/// Orders by Codice alone, ignoring Ditta; used by Sort.
		/// </summary>
		public int Compare(Object a, Object b) 
		{
			return ((RecordAttivita)a).Codice.CompareTo(((RecordAttivita)b).Codice);
		}
		/// <summary>
		/// Insertion sort from beginIndex on. With codes 1, 5, 3 and beginIndex 1: 5 stays, then 5
		/// shifts up, 1 stops the scan and 3 lands at position 1, giving 1, 3, 5.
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
				for (j = i-1 ; j >= 0 && Compare(List[j], o) > 0 ; j--)
				{
					List[j+1] = List[j];
				}
				List[j+1] = (RecordAttivita) o;
			}
		}

		/// <summary>
		/// Returns the same record with Contatore and Codice filled in, or null when the command
		/// fails; the record is changed either way. Descriptions have apostrophes doubled and null
		/// treated as empty; the other values go in unquoted.
		/// </summary>
		public RecordAttivita Insert(RecordAttivita record)
		{
            string MyQuery = "INSERT INTO CAL01_ATTIVITA (CODICE, DESCRIZIONE, DESCRIZIONEAGG, UTENTE,CONTA,IDDITTA,DATACREAZIONE ) "
				+" VALUES ({0}, '{1}', '{2}', {3},{4}, {5},{6})";
	
	
			int conta=DatiTabella.UltimoContatore()+1;
			record.Contatore=conta;
			string myCond;
			myCond="IDDITTA = {0}";
			myCond=string.Format(myCond, record.Ditta);
			
			string[] arrayCondATT={myCond};
			// Codes are numbered per company: if company 2 already has codes up to 7, the new
			// record gets 8, whatever other companies use.
			record.Codice = UltimoRecord(arrayCondATT)+1;
			
			MyQuery=string.Format(MyQuery, record.Codice, (record.Descrizione ?? "").Replace("'", "''"), (record.Descrizione2 ?? "").Replace("'", "''"),record.Utente,
				conta, record.Ditta, record.DataOggi );
			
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
		/// Each criterion is parenthesised and joined with AND, and the last four characters drop
		/// the trailing "AND "; for {"IDDITTA = 2"} the query ends WHERE (IDDITTA = 2). At least
		/// one criterion is expected.
		/// </summary>
		public int UltimoRecord(string[] criteri)
		{
			string myQuery = "SELECT max(CODICE) as ULTIMO FROM CAL01_ATTIVITA WHERE ";

			for (int i=0;i<criteri.Length;i++)
			{
				myQuery +="(" + criteri[i] + ") AND ";
			}
			myQuery = myQuery.Substring(0,myQuery.Length-4);
			return(DatiTabella.RicercaInt(myQuery));
		}
	

		/// <summary>
		/// Matches on CODICE and IDDITTA, so only the row of the record's company gets
		/// updated.
		/// </summary>
		public bool Update(RecordAttivita record)
		{
            string MyQuery = "UPDATE CAL01_ATTIVITA "
				+" SET "
				+" DESCRIZIONE='{0}', "
				+" DESCRIZIONEAGG='{1}' "
				+" WHERE ( (CODICE={2}) AND (IDDITTA={3}) )";

            MyQuery = string.Format(MyQuery, (record.Descrizione ?? "").Replace("'", "''"), (record.Descrizione2 ?? "").Replace("'", "''"), record.Codice, record.Ditta);		

			string[] MyArrayQuery ={MyQuery};
			if (AvviaDebug)
			{
				DatiTabella.DebugQuery(MyArrayQuery, "vettori_update_dataset");
			}

			return DatiTabella.EseguiComandi(MyArrayQuery);
		}

		/// <summary>
		/// Same search ordered by DESCRIZIONE rather than CODICE.
		/// </summary>
		public System.Data.DataSet RicercaDataset(string[] criteri)
		{
            string[] myOrderBy = { "DESCRIZIONE" };
			return RicercaDataset(criteri, myOrderBy);
		}

		/// <summary>
		/// A first criterion of a single space cuts the last six characters, "WHERE ", and ignores
		/// any further criteria. Otherwise {"IDDITTA = 1", "CONTA &gt; 0"} with {"CODICE"} gives
		/// WHERE (IDDITTA = 1) AND (CONTA &gt; 0) ORDER BY CODICE. An empty criteri array throws
		/// IndexOutOfRangeException at criteri[0].
		/// </summary>
		public System.Data.DataSet RicercaDataset(string[] criteri, string[] ordinamento)
		{
            string myQuery = "SELECT CODICE,  DESCRIZIONEAGG, DESCRIZIONE, CONTA, IDDITTA FROM  CAL01_ATTIVITA " +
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
				DatiTabella.DebugQuery(MyArrayQuery, "ATTIVITACALCENTER_dataset");
			}

			System.Data.DataSet myDataset=new System.Data.DataSet(); 

			myDataset=DatiTabella.RicercaDataset(myQuery);
			// Renaming the first table lets callers such as CreaCollezione find it with
			// Tables[DatiTabella.NomeTabella].
			myDataset.Tables[0].TableName = DatiTabella.NomeTabella;
			return myDataset;
		}

	
	}
}
