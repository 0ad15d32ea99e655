/*
 * Keeps an in-memory list of RecordNotaTipoDoc notes that mirrors NOTETIPIDOC, where each note is
 * keyed by document type, PRECODICEANAGR and CODICEANAGR. Every CreaCollezione overload ends in
 * the two-array one. That overload runs RicercaDataset, which joins TAORN00F and ANAGR00J, then
 * clears the list and refills it through Add, which drops duplicate keys. DataBinding followed by
 * DataMember loads records from a DataSet supplied by the caller instead.
 * ControlloOKAnagraficoTipo and Insert both check the database for an existing key before allowing
 * a new note, and Update and Delete find the row by the same three-part key.
 */
using System; 
using System.Data;
using System.Collections; 

namespace ValtaVio.Tabelle
{
	/// <summary>
	/// Gestione tabella NOTETIPIDOC
	/// </summary>
	public class TavalviRixteDocumentiAnagrafici : TabellaDatabase
	{

		DataSet oMydst;
		
		public TavalviRixteDocumentiAnagrafici()
		{
		}

		/// <summary>
		/// Passes the table name NOTETIPIDOC to the base, which supplies DatiTabella and
		/// AvviaDebug.
		/// </summary>
		public TavalviRixteDocumentiAnagrafici(DatabaseBralarex DatabaseBralarex2): base(DatabaseBralarex2, "NOTETIPIDOC")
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

		/// <summary>
		/// Hides a base member of the same name with the live inner list; items added through it
		/// skip the duplicate check in Add.
		/// </summary>
		new public ArrayList MyLista
		{
			get
			{
				return this.InnerList;
			}
		}
		#region Recupero dati
		/// <summary>
		/// Crea una collezione grazie a una ricerca.
		/// Per comportamento predefinito le restituisce 
		/// tutta la tabella
		/// </summary>
		public void CreaCollezione()
		{
			// Selects every note with a positive CONTA, ordered by TIPODOC.
			string criterio = "NOTETIPIDOC.CONTA > 0";
			string[] ricerca={criterio};
			CreaCollezione(ricerca);
		}
	
		/// <summary>
		/// Crea una collezione di righe con un filtro su campi specifici
		/// </summary>
		/// <param name="tipodoc"></param>
		/// <param name="precodice"></param>
		/// <param name="codice"></param>
		public void CreaCollezione(string tipodoc, int precodice, int codice)
		{
			// A blank tipodoc makes the call do nothing and leaves the list as it was; a null
			// tipodoc throws at Trim.
			if (tipodoc.Trim().Length > 0)
			{
				string criterio = "NOTETIPIDOC.TIPODOC = '{0}'";
				criterio = string.Format(criterio, SqlBralarex.StringaSql(tipodoc));
			
				string criterio2 = "NOTETIPIDOC.PRECODICEANAGR = {0}";
				criterio2 = string.Format(criterio2, precodice); 
				
				string criterio3= "NOTETIPIDOC.CODICEANAGR = {0}"; 
				criterio3 = string.Format(criterio3, codice); 
				
				string[] rciercaNote ={criterio, criterio2, criterio3};
			
				string[] ordine = {"TIPODOC", "NOTETIPIDOC.PRECODICEANAGR", "NOTETIPIDOC.CODICEANAGR"};

				// AvviaDebug stays true afterwards, so every later query on this instance also
				// goes through DebugQuery.
				AvviaDebug=true;
				CreaCollezione(rciercaNote, ordine);
			}
		}

		/// <summary>
		/// Crea una collezione di righe con un filtro su campi specifici
		/// </summary>
		/// <param name="MyArrayRicerca"></param>
		public void CreaCollezione(string[] MyArrayRicerca)
		{
			// The default order is by document type only.
			string[] MyArrayOrdine = {"TIPODOC"};
			CreaCollezione(MyArrayRicerca, MyArrayOrdine);
		}

		/// <summary>
		/// Crea una collezione di righe con un filtro su campi specifici
		/// utilizza le chiavi come ricerca generica
		/// </summary>
		/// <param name="MyArrayRicerca"></param>
		/// <param name="MyArrayOrdine"></param>
		public void CreaCollezione(string[] MyArrayRicerca, string[]MyArrayOrdine)
		{
		
			MyDataSet = RicercaDataset(MyArrayRicerca, MyArrayOrdine);
			// RicercaDataset renames its first table to this name; if the table is missing, the
			// list keeps its old contents.
			if(MyDataSet.Tables[DatiTabella.NomeTabella] != null)
			{
				this.RemoveAll(); // Vuotiamo l' ArrayList
				RecordNotaTipoDoc record;
				foreach(DataRow riga in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
				{
					record = new RecordNotaTipoDoc();
					// The code is trimmed, so Item(precodice, codice, doc) matches only when it is
					// given a trimmed doc.
					record.RecordTipoDoc.Codice = Convert.ToString(riga["TIPODOC"]).Trim();
					record.RecordTipoDoc.Descrizione = Convert.ToString(riga["DESCRTIPODOC"]);
					record.Descrizione = riga["TESTO"].ToString();
					record.RecordAnagrafico.PreCodice = Convert.ToInt32(riga["PRECODICEANAGR"]);
					record.RecordAnagrafico.Codice = Convert.ToInt32(riga["CODICEANAGR"]);
					// RAGIONESOCIALE is DBNull when the left join found no ANAGR00J row;
					// Convert.ToString turns that into an empty string.
					record.RecordAnagrafico.Descrizione = Convert.ToString(riga["RAGIONESOCIALE"]);
                    record.Contatore = Convert.ToInt32(riga["CONTA"]);
                    
					Add(record);       
				}
			}
		}
		#endregion

		public void DataBinding(DataSet dst)
		{
			MyDataSet = dst;
		}

		/// <summary>
		/// Does not clear the list and does not set RecordAnagrafico.Descrizione, because
		/// RAGIONESOCIALE is not read here. nomeTabella must name a table in the DataSet.
		/// </summary>
		public void DataMember(string nomeTabella)
		{
			if(MyDataSet != null)
			{
				RecordNotaTipoDoc record;
				foreach(DataRow riga in MyDataSet.Tables[nomeTabella].Rows)
				{
					record = new RecordNotaTipoDoc();
					record.RecordTipoDoc.Codice = Convert.ToString(riga["TIPODOC"]).Trim();
					record.RecordTipoDoc.Descrizione = Convert.ToString(riga["DESCRTIPODOC"]);
					record.Descrizione = riga["TESTO"].ToString();
					record.RecordAnagrafico.PreCodice = Convert.ToInt32(riga["PRECODICEANAGR"]);
					record.RecordAnagrafico.Codice = Convert.ToInt32(riga["CODICEANAGR"]);
					record.Contatore = Convert.ToInt32(riga["CONTA"]);
					Add(record);
				}
			}
		}
		#region Proprietě
		#region Metodi di collection per la gestione dell'ArrayList
	
		/// <summary>
		/// Aggiunge un record alla collezione in memoria
		/// </summary>
		/// <param name="Value"></param>
		public RecordNotaTipoDoc Add(RecordNotaTipoDoc Value) 
		{     
			// A note is a duplicate when its type code, PreCodice and Codice all match a listed
			// note. The method returns null in that case.
			if (Cerca(Value)  == false)
			{
				this.InnerList.Add(Value);
				return Value;
			}
			return null;
		}
	
		public RecordNotaTipoDoc Item(int Index)
		{
			return (RecordNotaTipoDoc)this.InnerList[Index];
		}

		public RecordNotaTipoDoc Item(RecordNotaTipoDoc record)
		{
			// The record must be in the list; otherwise IndexOf gives -1 and the indexer throws.
			int Index = this.InnerList.IndexOf(record);
			return (RecordNotaTipoDoc)this.InnerList[Index];
		}

		/// <summary>
		/// A linear search returning the first note whose three key fields match, or null. doc is
		/// compared exactly with ==.
		/// </summary>
		public RecordNotaTipoDoc Item(int precodice, int codice, string doc)
		{
			foreach (RecordNotaTipoDoc record  in this.InnerList)
			{
				if (record.RecordAnagrafico.Codice == codice && record.RecordAnagrafico.PreCodice == precodice && record.RecordTipoDoc.Codice ==doc)
				{
					return record;
				}
			}
			return null;
		}
		/// <summary>
		/// metodo che cerca
		/// </summary>
		/// <param name="record"></param>
		public bool Cerca(RecordNotaTipoDoc record)
		{
			bool rit = false;

			foreach (RecordNotaTipoDoc MioRecord  in this.InnerList)
			{
				if (MioRecord.RecordTipoDoc.Codice == record.RecordTipoDoc.Codice && MioRecord.RecordAnagrafico.PreCodice == record.RecordAnagrafico.PreCodice && MioRecord.RecordAnagrafico.Codice == record.RecordAnagrafico.Codice)
				{
					rit = true;
					break;
				}
			}
			return rit;
		}

		public void RemoveAll()
		{
			this.Clear();
		}

		public void Remove(RecordNotaTipoDoc record)
		{
			this.InnerList.Remove(record);
		}

		public void Remove(int Index)
		{
			// An index outside the list throws; the null check only skips null entries.
			RecordNotaTipoDoc record = (RecordNotaTipoDoc)this.InnerList[Index];
			if (record != null)
			{
				this.InnerList.Remove(record);
			}
		}

		public int Compare(object a, object b)
		{
			int c=0;
			// Orders by PreCodice, then Codice, then the type code as a string. For keys (1,5,"B")
			// and (1,5,"A") the first two tie, and "B".CompareTo("A") is positive.
			c=((RecordNotaTipoDoc)a).RecordAnagrafico.PreCodice.CompareTo(((RecordNotaTipoDoc)b).RecordAnagrafico.PreCodice);
			if(c==0)
			{
				c=((RecordNotaTipoDoc)a).RecordAnagrafico.Codice.CompareTo(((RecordNotaTipoDoc)b).RecordAnagrafico.Codice);
				if(c==0)
				{
					c=((RecordNotaTipoDoc)a).RecordTipoDoc.Codice.CompareTo(((RecordNotaTipoDoc)b).RecordTipoDoc.Codice);
				}
			}
			return c;
		}

		/// <summary>
		/// Insertion sort from beginIndex, as in the header table. The strict &gt; keeps equal keys
		/// in their earlier order.
		/// </summary>
		public void Sort(int beginIndex)
		{
			if (beginIndex >= this.List.Count)
			{
				return ;
			}

			for (int i=beginIndex; i<this.List.Count; i++)
			{
				object ElementoCorrente = this.List[i];
				int j=i-1;

				while (j >= 0 && Compare(this.List[j], ElementoCorrente) > 0)
				{
					this.List[j+1]= this.List[j];
					j=j-1;
				}
				this.List[j+1] = (RecordNotaTipoDoc)ElementoCorrente;
			}
		}
		#endregion
		#endregion
	
		#region Create - Retrive - Update - Delete

		/// <summary>
		/// Metodo che verifica se giŕ esiste un record per i clienti/fornitori
		/// </summary>
		/// <param name="precodice">Precodice</param>
		/// <param name="codice">Codice</param>
		/// <param name="tipodoc">Codice documento</param>
		public bool ControlloOKAnagraficoTipo(int precodice, int codice, string tipodoc) 
		{			
			// Returns true when no note exists for the key, false otherwise. It also replaces the
			// list contents with the search result, because CreaCollezione clears the list before
			// filling it.
			string criterioRicerca="(PRECODICEANAGR = {0} AND CODICEANAGR = {1})";
			criterioRicerca=string.Format(criterioRicerca, precodice, codice);
			
			string criterio2="(TIPODOC = '{0}')";
			criterio2=string.Format(criterio2, SqlBralarex.StringaSql(tipodoc));
			
			string[] criteri = { criterioRicerca, criterio2};
			
			CreaCollezione(criteri);

			if (this.Count > 0 )
			{
				return false;
			}
			return true; 
		}

		public bool Delete(RecordNotaTipoDoc record)
		{
			string Query="DELETE " +
				" FROM " +
				"NOTETIPIDOC " +
				" WHERE " +
				"( (TIPODOC='{0}') AND (PRECODICEANAGR = {1}) AND (CODICEANAGR = {2})  )";
			
			Query = string.Format(Query, SqlBralarex.StringaSql(record.RecordTipoDoc.Codice), record.RecordAnagrafico.PreCodice, record.RecordAnagrafico.Codice);

			string[] arg={Query};
			// Deletes by the three-part key and returns the result of EseguiComandi.
			return Convert.ToBoolean(DatiTabella.EseguiComandi(arg));
		}

		public RecordNotaTipoDoc Insert(RecordNotaTipoDoc record)
		{
			string Query="INSERT INTO NOTETIPIDOC (TIPODOC, " +
				"PRECODICEANAGR, " +
				"CODICEANAGR," +
				"CONTA, " +
				"UTENTE, " +
				"DATACREAZIONE, " +
				"DATAMODIFICA, " +
				"TESTO " +
				")  VALUES ('{0}', {1}, {2},{3}, {4}, {5}, {6},'{7}')";
			
			int x_RRNO = DatiTabella.UltimoContatore() + 1;
			
			string criterio = "NOTETIPIDOC.TIPODOC = '{0}'" ;
			criterio = string.Format(criterio, SqlBralarex.StringaSql(record.RecordTipoDoc.Codice));
            
			string criterio2 = "NOTETIPIDOC.PRECODICEANAGR = {0}";
			criterio2 = string.Format(criterio2, record.RecordAnagrafico.PreCodice); 
            
			string criterio3 = "NOTETIPIDOC.CODICEANAGR = {0}"; 
			criterio3 = string.Format(criterio3, record.RecordAnagrafico.Codice); 

			string[] ricerca={criterio, criterio2, criterio3};

			// Inserts only when ControllaRecord finds no row with the same key. An existing note
			// returns null, just like a failed command, and Contatore is assigned only on the
			// insert path.
			if (DatiTabella.ControllaRecord(ricerca) == false)
			{
				record.Contatore = x_RRNO;

				// DataOggi is written to both DATACREAZIONE and DATAMODIFICA.
				Query=string.Format(Query, SqlBralarex.StringaSql(record.RecordTipoDoc.Codice), record.RecordAnagrafico.PreCodice, record.RecordAnagrafico.Codice,
					x_RRNO, record.Utente, record.DataOggi, record.DataOggi, SqlBralarex.StringaSql(record.Descrizione)); 
                
				string[] arg ={Query};
				if ( AvviaDebug ){ DatiTabella.DebugQuery( arg, "NOTETIPIDOC_insert_dataset" );}  
				if (DatiTabella.EseguiComandi(arg) ) 
				{
					return record;
				}
				return null;
			} 
			return null; 
		}

		public bool Update(RecordNotaTipoDoc record)
		{
			// Changes only TESTO; the three key fields find the row. Returns the result of
			// EseguiComandi.
			string Query="UPDATE NOTETIPIDOC " +
				" SET " +
				" TESTO='{0}' " +
				" WHERE " + 
				"( (TIPODOC='{1}') AND (PRECODICEANAGR = {2}) AND (CODICEANAGR = {3})  )";

			Query = string.Format(Query, SqlBralarex.StringaSql(record.Descrizione), SqlBralarex.StringaSql(record.RecordTipoDoc.Codice), record.RecordAnagrafico.PreCodice, record.RecordAnagrafico.Codice);
			
			string[] arg = {Query};
			if (AvviaDebug) {DatiTabella.DebugQuery(arg, "notetipodoc_update" );}			
			return DatiTabella.EseguiComandi(arg);
		}
		#endregion

		public DataSet RicercaDataset(string[] criteri, string[] ordinamento)
		{
			// The inner join drops notes whose TIPODOC has no TAORN00F row. The left join keeps
			// notes without an ANAGR00J match and leaves RAGIONESOCIALE null.
			string Query = "SELECT " +
				" NOTETIPIDOC.TESTO, " +
				"NOTETIPIDOC.TIPODOC, " +
				"NOTETIPIDOC.UTENTE, " +
				"NOTETIPIDOC.PRECODICEANAGR, " +
				"NOTETIPIDOC.CODICEANAGR, " +
				"NOTETIPIDOC.DATACREAZIONE, " +
				"NOTETIPIDOC.DATAMODIFICA, " +
				"NOTETIPIDOC.CONTA, " +
				"ANAGR00J.BARAGS AS RAGIONESOCIALE, " +
				"TAORN00F.TAORDE AS DESCRTIPODOC " +
				"FROM " +
				" NOTETIPIDOC  INNER JOIN TAORN00F ON " +
				" (NOTETIPIDOC.TIPODOC = TAORN00F.TAORCO) " +
				"LEFT JOIN ANAGR00J ON " +
				" (NOTETIPIDOC.PRECODICEANAGR = ANAGR00J.BAPRCF) AND " +
				" (NOTETIPIDOC.CODICEANAGR = ANAGR00J.BACOCF) " +
				" WHERE ";

			// se  non passa nulla lascia vuoto
			if (criteri[0] == " ")
			{
				// When the first criterion is exactly one space, cutting 6 characters removes the
				// trailing "WHERE " so nothing is filtered, and all other criteria are ignored.
				Query=Query.Substring(0, Query.Length-6);
			}
			else
			{
				for (int i=0; i < criteri.Length; i++)
				{
					Query=Query +  "(" + criteri[i] +") AND "; 
				}
				// Cuts the final "AND "; ordinamento then needs at least one element for the ", "
				// cut to leave valid text.
				Query=Query.Substring(0, Query.Length-4);
			}

			Query=Query + " ORDER BY ";

			for (int i=0; i< ordinamento.Length; i++)
			{
				Query = Query + ordinamento[i] + ", ";
			}
			Query = Query.Substring(0, Query.Length-2);

			if (AvviaDebug)
			{
				string[] arg={Query};
				DatiTabella.DebugQuery(arg, "NOTETIPIDOC_dataset");
			}
			DataSet myDS=new DataSet();
            
			myDS= DatiTabella.RicercaDataset(Query);
			// This renaming is what lets CreaCollezione find the result under
			// DatiTabella.NomeTabella.
			myDS.Tables[0].TableName=this.DatiTabella.NomeTabella;
			
			return myDS;
		}
	}
}
