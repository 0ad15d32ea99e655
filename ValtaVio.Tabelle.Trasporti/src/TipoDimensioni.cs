using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using Bralarex.Database;

namespace ValtaVio.Tabelle.Trasporti
{
	/// <summary>
	/// Descrizione di TipoDimensioni.
	/// </summary>
	public class TipoDimensioni : TabellaDatabase
	{
		private DataSet oMydst;

		public TipoDimensioni(){}

		public TipoDimensioni(DatabaseBralarex db) : base(db, "TRA02_TIPODIMENSIONI"){}

		public DataSet MyDataSet
		{
			set
			{
				oMydst = value;
			}
			get
			{
				return oMydst;
			}
		}

		public ArrayList MyLista
		{
			get
			{
				return InnerList;
			}
		}

		//Crea il dataset
		public void CreaCollezione()
		{
			string[] MyArrayRicerca = new string[] { "TRA02_TIPODIMENSIONI.CONTA > 0" };
			CreaCollezione(MyArrayRicerca);
		}

		//Crea l'array degli elementi in base ai criteri di ricerca passati come parametro
		public void CreaCollezione(string[] MyArrayRicerca)
		{
			string [] ordine =	{ "ID_DIMENSIONE"};

			MyDataSet = RicercaDataset(MyArrayRicerca, ordine);

			if(MyDataSet.Tables[DatiTabella.NomeTabella] != null)
			{
				RemoveAll();

				foreach (DataRow dr in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
				{
					RecordTipoDimensione newRecord = new RecordTipoDimensione();

					newRecord.Codice  		= Convert.ToInt32(dr["ID_DIMENSIONE"]);            
					newRecord.Descrizione = dr["DIMENSIONI"].ToString();
					newRecord.Peso  		= Convert.ToDouble(dr["PESO"]);        
					newRecord.Contatore    = Convert.ToInt32(dr["CONTA"]);        

					this.Add(newRecord);
				}
			}
		}
		//Imposta il dataset passato come parametro
		public void DataBinding(DataSet dst)
		{
			MyDataSet = dst;
		}
		//Riempie MyLista con gli elementi della tabella del dataset passata come parametro
		public void DataMember(string nomeTabella)
		{
			if(MyDataSet != null)
			{
				foreach (DataRow dr in MyDataSet.Tables[nomeTabella].Rows)
				{
					RecordTipoDimensione newRecord = new RecordTipoDimensione();

					newRecord.Codice  		= Convert.ToInt32(dr["ID_DIMENSIONE"]);            
					newRecord.Descrizione = dr["DIMENSIONI"].ToString();
					newRecord.Peso  		= Convert.ToDouble(dr["PESO"]);        
					newRecord.Contatore    = Convert.ToInt32(dr["CONTA"]);        

					Add(newRecord);
				}
			}
		}
		//Aggiunge un record passato come parametro all'array dei record
		public RecordTipoDimensione Add(RecordTipoDimensione Value)
		{
			if(!this.Cerca(Value))
			{
				InnerList.Add(Value);
				return Value;
			}
			else
				return null;
		}
		//Ritorna il record alla posizione Index
		public RecordTipoDimensione Item(int Index)
		{
			return (RecordTipoDimensione) InnerList[Index];
		}
		//Ritorna il record corrispondente nella collezione
		public RecordTipoDimensione Item(RecordTipoDimensione record)
		{
			int pos = InnerList.IndexOf(record);
			return (RecordTipoDimensione) InnerList[pos];
		}

		public RecordTipoDimensione Item(string codice)
		{
			RecordTipoDimensione ret = null;

			foreach(RecordTipoDimensione record in InnerList)
			{
				if(record.Codice == Convert.ToInt32(codice))
				{
					ret = record;
					break;
				}
			}

			return ret;
		}

		//Cerca l'elemento nell'array
		public Boolean Cerca(RecordTipoDimensione record)
		{
			Boolean trovato = false;
			foreach(RecordTipoDimensione pRecord in InnerList)
			{
				if(pRecord.Codice == record.Codice)
				{
					trovato = true;
					break;
				}
			}
			return trovato;
		}
		//Rimuove tutti i record
		public void RemoveAll()
		{
			Clear();
		}
		//Rimuove il record passato come parametro dall'array
		public void Remove(RecordTipoDimensione record)
		{
			InnerList.Remove(record);
		}
		//Rimuove il record alla posizione Index
		public void Remove(int Index)
		{
			RecordTipoDimensione pRecord = (RecordTipoDimensione) InnerList[Index];
			if(pRecord != null)
				InnerList.Remove(pRecord);
		}
		//Funzione utilizzata dall'algortimo di ordinamento Sort
		public Int32 Compare(object a, object b)
		{
			RecordTipoDimensione ra = (RecordTipoDimensione) a;
			RecordTipoDimensione rb = (RecordTipoDimensione) b;
			return (ra.Codice.CompareTo(rb.Codice));
		}
		//Ordina i record nell'array
		public void Sort(int beginIndex)
		{
			if(beginIndex >= List.Count) return;

			for(int i = beginIndex; i < List.Count; i++)
			{
				object val = List[i];

				int j = i - 1;
				while((j >= 0) && (Compare(List[j],val) > 0))
				{
					List[j + 1] = List[j];
					j--;
				}
				List[j + 1] = (RecordTipoDimensione) val;
			}
		}

		//Inserisce un nuovo record
		public RecordTipoDimensione Insert(RecordTipoDimensione record)
		{
			string query =  "INSERT INTO TRA02_TIPODIMENSIONI (ID_DIMENSIONE, DIMENSIONI, PESO, UTENTE,CONTA ) " +
							" VALUES ({0}, '{1}', '{2}', {3},{4})";

			int contatore = DatiTabella.UltimoContatore() + 1;
			record.Contatore = contatore;

			int ultimo = UltimoRecord() + 1;
			record.Codice = ultimo;

			string descrizione = (record.Descrizione ?? "").Replace("'", "''");

			query = string.Format(query, ultimo, descrizione, SqlBralarex.DaVirgolaAPunto(record.Peso), record.Utente, contatore);
			
			string[] MyStringa = new string[]{query};

			if(AvviaDebug)
				DatiTabella.DebugQuery(MyStringa, "dimensioni_insert_dataset");

			if(DatiTabella.EseguiComandi(MyStringa))
				return record;
			else
				return null;
		}
		//Ritorna il codice dell'ultimo record nella tabella che soddisfa i criteri
		public int UltimoRecord(string[] criteri)
		{
			string query = "SELECT max(ID_DIMENSIONE) as ULTIMO FROM TRA02_TIPODIMENSIONI WHERE ";

			int i=0;
			while(i<criteri.Length)
			{
				query += "(" + criteri[i] + ") AND ";
				i++;
			}

			query = query.Substring(0, query.Length-4);

			return DatiTabella.RicercaInt(query);
		}
		//Ritorna il codice dell'ultimo record nella tabella
		public int UltimoRecord()
		{
			string query = "SELECT max(ID_DIMENSIONE) as ULTIMO FROM TRA02_TIPODIMENSIONI";

			return DatiTabella.RicercaInt(query);
		}
		//'gestisce le query di aggiornamento su db
		public bool Update(RecordTipoDimensione record)
		{
			string query =  "UPDATE TRA02_TIPODIMENSIONI " +
							" SET " +
							" DIMENSIONI='{0}', " + 
							" PESO='{1}' " + 
							" WHERE " +
							" ( (ID_DIMENSIONE={2}) )";
			
			string descrizione = (record.Descrizione ?? "").Replace("'", "''");

			query = String.Format(query, descrizione, SqlBralarex.DaVirgolaAPunto(record.Peso), record.Codice);
			
			string[] MyStringa = new string[]{query};

			if(AvviaDebug)
				DatiTabella.DebugQuery(MyStringa, "dimensioni_update_dataset");

			return DatiTabella.EseguiComandi(MyStringa);
		}
		//Ritorna un dataset con i record corrispondenti ai criteri passati, nell' ordine passato come parametro
		
		public DataSet RicercaDataset(string[] ricerca, string[] ordine)
		{
			string query = "select * from TRA02_TIPODIMENSIONI where ";
			int i=0;
			if(ricerca[0].Trim().Length == 0)
				query = query.Substring(0, query.Length-6);
			else
			{
				while(i<ricerca.Length)
				{
					query += "(" + ricerca[i] + ") and ";		
					i++;
				}
			
				query = query.Substring(0, query.Length-4);
			}

			query += " order by ";
			i=0;
			while(i<ordine.Length)
			{
				query += ordine[i] + ", ";
				i++;
			}

			query = query.Substring(0, query.Length-2);

			if(AvviaDebug)
			{
				string[] MyStringa= new string[]{query};
				DatiTabella.DebugQuery(MyStringa, "tipodimnesioni_dataset");
			}

			DataSet MyDataSet = new DataSet();
			MyDataSet =	DatiTabella.RicercaDataset(query);
			MyDataSet.Tables[0].TableName = DatiTabella.NomeTabella;

			return MyDataSet;
		}

		//Ritorna un dataset con tutti i record 
		public DataSet RicercaDataset()
		{
			string[] append = new string[]{"TRA02_TIPODIMENSIONI.CONTA > 0"};
			string [] ordine =	{ "ID_DIMENSIONE"};
			return RicercaDataset(append, ordine);
		}
	}
}
