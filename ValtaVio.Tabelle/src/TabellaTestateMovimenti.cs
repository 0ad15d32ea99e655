/*
 * Keeps an in-memory list of TestataMovimento2 headers that mirrors rows of MGTES00F, and builds
 * the SQL that reads, inserts, updates and deletes those rows. Every CreaCollezione overload ends
 * in the three-argument one. That overload runs RicercaDataset, renames the result table to
 * DatiTabella.NomeTabella, clears the list and refills it through Add, which drops duplicates by
 * Anno and Numero. DataBinding followed by DataMember is a second way to load the list from a
 * DataSet supplied by the caller. Insert relies on InsertStringa, which also assigns the record's
 * new Numero and Contatore from database lookups. All queries are plain text built by joining
 * criteria with AND.
 */
using System; 
using System.Data;
using System.Collections; 


namespace ValtaVio.Tabelle
{
	public class TabellaTestateMovimenti : TabellaDatabase 
	{

		/// <summary>
		/// Filled by CreaCollezione or by DataBinding, and read by DataMember.
		/// </summary>
		DataSet oMydst;	
	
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
		/// Returns the live inner list, so items added through it skip the duplicate check in Add.
		/// </summary>
		public ArrayList MyLista
		{
			get
			{
				return this.InnerList;
			}
		}
	
		public TabellaTestateMovimenti()
			{
			}
		/// <summary>
		/// Passes the table name MGTES00F to the base, which supplies DatiTabella and AvviaDebug.
		/// </summary>
		public TabellaTestateMovimenti(DatabaseBralarex DatabaseBralarex2): base(DatabaseBralarex2, "MGTES00F")
			{
			}
	
		/// <summary>
		/// Criteria are raw SQL text. For anno 7 and numero 12 the result is "MGTES00F.MAANOR = 7"
		/// and "MGTES00F.MANORD = 12", which RicercaDataset joins with AND.
		/// </summary>
		public void CreaCollezione(int anno, int numero)
		{
			string criterio1 = "MGTES00F.MAANOR = {0}";
			criterio1 = string.Format(criterio1, anno);
			string criterio2 = "MGTES00F.MANORD = {0}";
			criterio2 = string.Format(criterio2, numero);
					
			string[] arg ={criterio1, criterio2};
			CreaCollezione(arg);
		}

		/// <summary>
		/// The default order is year first, then number.
		/// </summary>
		public void CreaCollezione(string[] MyArrayRicerca)
		{
			string[] MyArrayOrdine ={"MGTES00F.MAANOR", "MGTES00F.MANORD"};
			CreaCollezione(MyArrayRicerca, MyArrayOrdine);
		}
	
		public void CreaCollezione(string[] MyArrayRicerca, string[] MyArrayOrdine)
		{
			MyDataSet = RicercaDataset(MyArrayRicerca, MyArrayOrdine);

			// RicercaDataset renames its first table to this name, so the check normally passes;
			// if it fails, the list keeps its old contents.
			if(MyDataSet.Tables[DatiTabella.NomeTabella] != null)
			{
				// Clearing first means the list reflects only the latest search.
				this.RemoveAll(); 
			
				TestataMovimento2 record;
				foreach(DataRow riga in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
				{
					record = new TestataMovimento2(riga);
					// If a row has the same Anno and Numero as an earlier one, Add returns null
					// and the row is skipped.
					Add(record);       
				}	
			}
		}

		/// <summary>
		/// Only stores the DataSet; DataMember must then be called to build records from it.
		/// </summary>
		public void DataBinding(DataSet dst)
		{
			MyDataSet = dst;
		}

		/// <summary>
		/// The list is not cleared, so records add up across calls, with duplicates still dropped
		/// by Add. The table must have the columns read below. Unlike the DataRow constructor, a
		/// DBNull in any integer column throws here.
		/// </summary>
		public void DataMember(string nomeTabella)
		{
			TestataMovimento2 record;
			if(MyDataSet != null)
			{
				// nomeTabella must name a table in the DataSet.
				foreach(DataRow riga in MyDataSet.Tables[nomeTabella].Rows)
				{
					record = new TestataMovimento2();
					record.Anno  = Convert.ToInt32(riga["ANNO"]);  
					record.Numero  = Convert.ToInt32(riga["NUMERO"]);  
					record.RecordTipoDoc.Codice = riga["TIPODOC"].ToString();
					record.RecordTipoDoc.Descrizione=riga["DESCRTIPODOC"].ToString();
					record.DataCreazione = Convert.ToInt32(riga["DATAREG"]);
					record.RecordDDT.DataBolla = Convert.ToInt32(riga["DATABOLLA"]);
					record.RecordDDT.NumeroBolla = Convert.ToInt32(riga["NUMEROBOLLA"]);
					record.RecordAnagrafico.PreCodice = Convert.ToInt32(riga["PRECODICE"]);
					record.RecordAnagrafico.Codice = Convert.ToInt32(riga["CODICE"]);
					record.Contatore = Convert.ToInt32(riga["CONTA"]);	
					// ANAGRAFICO is null when the right join in RicercaDataset found no matching
					// ANAGR00J row.
					if (riga["ANAGRAFICO"] != DBNull.Value)
					{
						record.RecordAnagrafico.Descrizione = Convert.ToString(riga["ANAGRAFICO"]);
					}
					
					Add(record);
				}	
			}
		}
	
		public TestataMovimento2 Item(int Index)
		{
			return (TestataMovimento2)this.InnerList[Index];
		}
	
		/// <summary>
		/// The record must be in the list; otherwise IndexOf gives -1 and the indexer throws.
		/// </summary>
		public TestataMovimento2 Item(TestataMovimento2 record)
		{
			int Index = this.InnerList.IndexOf(record);
			return (TestataMovimento2)this.InnerList[Index];
		}

		/// <summary>
		/// Returns the same instance when it was added, or null when a header with the same Anno
		/// and Numero is already present. The check is a linear scan.
		/// </summary>
		public TestataMovimento2 Add(TestataMovimento2 Value)
		{     
			if (Cerca(Value)  == false)
			{
				this.InnerList.Add(Value);
				return Value;
			}
			return null;
		}

		/// <summary>
		/// Two headers count as equal on Anno and Numero alone; all other fields are ignored.
		/// </summary>
		public bool Cerca(TestataMovimento2 record)
		{
			bool rit = false;

			foreach (TestataMovimento2 MioRecord  in this.InnerList)
			{
				if (MioRecord.Anno == record.Anno && MioRecord.Numero == record.Numero)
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
	
		public void Remove(TestataMovimento2 record)
		{
			this.InnerList.Remove(record);
		}
	
		/// <summary>
		/// An index outside the list throws; the null check only skips null entries.
		/// </summary>
		public void Remove(int Index)
		{
			TestataMovimento2 record = (TestataMovimento2)this.InnerList[Index];
			if (record != null)
			{
				this.InnerList.Remove(record);
			}
		}

		/// <summary>
		/// Cases 0 and 1 both order by Anno, then Numero. Any other tipoComparazione returns 0, so
		/// Sort leaves the order unchanged. For (7,12) against (7,3), Anno ties and 12.CompareTo(3)
		/// is positive.
		/// </summary>
		public int Compare(int tipoComparazione, object a, object b)
		{
			int cmp =0;

			switch (tipoComparazione)
			{
				//x ord. anno/numero
				case 0:
					cmp = ((TestataMovimento2)a).Anno.CompareTo(((TestataMovimento2)b).Anno);
					if (cmp == 0)
					{
						cmp= ((TestataMovimento2)a).Numero.CompareTo(((TestataMovimento2)b).Numero);
					}	
					break;
					//x ord. anno/numero
				case 1:
					cmp = ((TestataMovimento2)a).Anno.CompareTo(((TestataMovimento2)b).Anno);
					if (cmp == 0)
					{
						cmp= ((TestataMovimento2)a).Numero.CompareTo(((TestataMovimento2)b).Numero);
					}	
					break;
			}
			return cmp;
		}

		/// <summary>
		/// Insertion sort in place; elements before beginIndex are assumed already sorted, and with
		/// no element from beginIndex on nothing moves.
		/// </summary>
		public void Sort(int tipoComparazione, int beginIndex)
		{
			if (beginIndex >= this.List.Count)
			{
				return ;
			}

			// Each element from beginIndex on is taken out and placed after the last predecessor
			// that is not greater. The strict > keeps equal elements in their earlier order.
			for (int i=beginIndex; i<this.List.Count; i++)
			{
				object ElementoCorrente = this.List[i];
				int j=i-1;

				// For [(7,3),(7,12),(7,5)] with beginIndex 2: (7,12) shifts right, (7,3) is not
				// greater, and (7,5) lands at index 1.
				while (j >= 0 && Compare(tipoComparazione, this.List[j], ElementoCorrente) > 0)
				{
					this.List[j+1]= this.List[j];
					j=j-1;
				}
				this.List[j+1] = (TestataMovimento2)ElementoCorrente;
			}
		}
	
		public void Sort(int beginIndex)
		{
			Sort(0, beginIndex);
		}

		//Trova l'ultimo numero registrato 
		public int UltimoRecord(string[] criteri)
		{
			int cnt=0;
			// Needs at least one criterion. For ["MAANOR = 7"] the query ends "WHERE (MAANOR = 7)
			// " after the trailing "AND " is cut.
			string Query="SELECT max(MANORD) as ULTIMO FROM MGTES00F WHERE ";	
			
			for (int j=0; j < criteri.Length; j++)
			{
				Query=Query +  "(" + criteri[j] +") AND "; 
			}
			Query=Query.Substring(0, Query.Length-4);
			
			cnt=DatiTabella.RicercaInt(Query);
			return cnt;
		}

		/// <summary>
		/// The returned instance is the one passed in; InsertStringa has already changed its Numero
		/// and Contatore, even when the command then fails and null is returned.
		/// </summary>
		public TestataMovimento2 Insert(TestataMovimento2 record)
		{
			string Query=InsertStringa(record);
			string[] arg = {Query};
			
			if (AvviaDebug) {DatiTabella.DebugQuery( arg, "test_movimenti_INSERT");}			
			if (DatiTabella.EseguiComandi(arg))
			{
				return record;
			}
			return null;
		}

		/// <summary>
		/// Builds the SQL but also writes the new Numero and Contatore into the record and makes
		/// two database lookups, so calling it only to see the SQL still changes the record.
		/// Placeholders follow the column order, not numeric order: '{13}', the payment code, fills
		/// MAPGCO; {9} fills MAFLBO; {10} fills X_UPID. MATOTO, MASCPG, MAIMSP and ANASP1 are
		/// always 0, and MAFVAL is always empty.
		/// </summary>
		public string InsertStringa(TestataMovimento2 record)
		{
			string Query=" INSERT INTO MGTES00F " + 
				" ( MAANOR, " +
				"MANORD, " +
				"TAORCO, " +
				"MAPGCO, " +
				"MADTRG, " +
				"MADTBL, " +
				"MANRBL, " +
				"MASFBL, " +
				"MACPCO, " +
				"MAPREF, " +
				"MATOTO, " +
				"MAFVAL, " +
				"MAFLBO, " +
				"MASCPG, " +
				"MAIMSP, " +
				"ANASP1, " +
				"X_UPID, " +
				"X_RRNO, " +
				"IVA, " +
				" ANNODOCRIFTEST, " +
				" NUMRDOCRIFTEST, " +
				"TIPODOCRIFTEST " +
				" ) VALUES " +
				" ( {0}, {1}, '{2}', '{13}', {3}, {4}, {5}, '{6}', {7}, {8}, 0," +
				"'', '{9}', 0, 0, 0, {10}, {11}, '{12}', {14}, {15}, '{16}' )";

			// X_RRNO is one past the value UltimoContatore returns, and it is also written to
			// record.Contatore.
			int x_RRNO= (DatiTabella.UltimoContatore() + 1);

			int numero = 0;
			string condizioni = "MAANOR = {0}";
			condizioni = string.Format(condizioni, record.AnnoCorrente);
			string[] camporicerca = {condizioni};
			// Numbering restarts for each AnnoCorrente: if the highest MANORD for year 7 is 41,
			// the new Numero is 42. AnnoCorrente is also the value written to MAANOR.
			numero = UltimoRecord(camporicerca) + 1;
			record.Numero = numero;

			record.Contatore = x_RRNO;
				
			// Text values pass through SqlBralarex.StringaSql before being quoted; numeric values
			// are formatted straight into the SQL.
			Query= string.Format(Query,	
				record.AnnoCorrente,
				numero,
				SqlBralarex.StringaSql(record.RecordTipoDoc.Codice),	
				record.DataCreazione,	
				record.RecordDDT.DataBolla,	
				record.RecordDDT.NumeroBolla,	
				SqlBralarex.StringaSql(record.RecordDDT.SuffBolla),	
				record.RecordAnagrafico.Codice,	
				record.RecordAnagrafico.PreCodice,
				record.Stato,	
				record.Utente,	
				x_RRNO,
				SqlBralarex.StringaSql(record.RecordAnagrafico.RecordIVA.Codice),
				SqlBralarex.StringaSql(record.RecordAnagrafico.RecordPagamento.Codice),	
				record.RecordTestataDocumentiLegati.Anno,
				record.RecordTestataDocumentiLegati.Numero,
				SqlBralarex.StringaSql(record.OrigineMovimento));

			return Query;
		}

		/// <summary>
		/// Changes only TAORCO, MACPCO and MAPREF, finding the row by Anno and Numero. Returns the
		/// record when EseguiComandi succeeds, otherwise null.
		/// </summary>
		public TestataMovimento2 Update(TestataMovimento2 record)
		{
			string Query=" UPDATE MGTES00F " + 
				" SET " +
				" TAORCO =  '{0}', "+
				"MACPCO =  {1}, "+
				"MAPREF =  {2} "+
				"WHERE " + 
				" ( (MAANOR = {3}) AND (MANORD = {4})  )";

			Query = string.Format(Query, SqlBralarex.StringaSql(record.RecordTipoDoc.Codice), record.RecordAnagrafico.Codice, 
				record.RecordAnagrafico.PreCodice, record.Anno, record.Numero);
			
			string[] arg={Query};
			if (AvviaDebug) { DatiTabella.DebugQuery(arg, "update_test_movimenti");}		
			if (DatiTabella.EseguiComandi(arg))
			{
				return record;
			}
			return null;
		}
	
		/// <summary>
		/// Removes only the header row for Anno and Numero, and returns the result of
		/// EseguiComandi.
		/// </summary>
		public bool Delete(TestataMovimento2 record)
		{	
			string Query="DELETE " +
				" FROM MGTES00F " +
				" WHERE " +
				" ( (MAANOR = {0}) AND (MANORD = {1}) )";
			
			Query = string.Format(Query, record.Anno, record.Numero);

			string[] arg={Query};
			if (AvviaDebug) {DatiTabella.DebugQuery( arg, "testata_mov_delete");}			
			return DatiTabella.EseguiComandi(arg);
		}

		/// <summary>
		/// The right join keeps headers that have no ANAGR00J match, leaving ANAGRAFICO null. The
		/// inner join drops headers whose TAORCO has no row in TAORN00F. Both arrays need at least
		/// one element.
		/// </summary>
		public DataSet RicercaDataset(string[] criteri,	string[] ordinamento)
		{
			string Query=" SELECT " +
				" MGTES00F.MAANOR AS ANNO, " +
				"MGTES00F.MANORD AS NUMERO, " +
				"MGTES00F.TAORCO AS TIPODOC, " +
				" TAORN00F.TAORDE AS DESCRTIPODOC, " + 
				" MGTES00F.MADTRG AS DATAREG, " +
				" MGTES00F.MADTBL AS DATABOLLA, " +
				" MGTES00F.MANRBL AS NUMEROBOLLA, " +
				" MGTES00F.MACPCO AS CODICE, " +
				" MGTES00F.MAPREF AS PRECODICE, " +
				" MGTES00F.MAFLBO AS STATO, " +
				" MGTES00F.MASFBL AS SUFFISSOBOLLA, " +	
				" MGTES00F.X_RRNO AS CONTA, " +
				" MGTES00F.IVA,  MGTES00F.ANNODOCRIFTEST, " +
				" MGTES00F.NUMRDOCRIFTEST, MGTES00F.TIPODOCRIFTEST, "  +
				" ANAGR00J.BARAGS AS ANAGRAFICO " +
				"FROM "+
				"(ANAGR00J  RIGHT JOIN MGTES00F ON " +
				" (ANAGR00J.BAPRCF = MGTES00F.MAPREF) AND " +
				" (MGTES00F.MACPCO = ANAGR00J.BACOCF) ) INNER JOIN TAORN00F ON " +
				" MGTES00F.TAORCO = TAORN00F.TAORCO WHERE ";
				
			for (int j=0; j < criteri.Length; j++)
			{
				Query=Query +  "(" + criteri[j] +") AND "; 
			}
			// For criteri ["A = 1","B = 2"] and ordinamento ["X"], this gives "WHERE (A = 1) AND
			// (B = 2)  ORDER BY X" once the final ", " is cut below.
			Query=Query.Substring(0, Query.Length-4) + " ORDER BY ";
			
			for (int i=0; i< ordinamento.Length; i++)
			{
				Query = Query + ordinamento[i] + ", ";
			}			
			Query = Query.Substring(0, Query.Length-2);

			string[] arg={Query};
			if(AvviaDebug) {DatiTabella.DebugQuery(arg, "test_movimenti");}

			DataSet myDS=new DataSet();
			myDS= DatiTabella.RicercaDataset(Query);
			// This renaming is what lets CreaCollezione find the result under
			// DatiTabella.NomeTabella.
			myDS.Tables[0].TableName= DatiTabella.NomeTabella;

			return myDS;
		}

		/// <summary>
		/// Any exception, including a failed query, makes this return null instead of throwing.
		/// </summary>
		public DataTable RicercaDataTable(string[] criteri,	string[] ordinamento)
		{
			try
			{
				DataSet ds = new DataSet();
				ds = RicercaDataset(criteri, ordinamento);

				return ds.Tables[0];
			}
			catch
			{
				return null;
			}
		}

		public DataTable RicercaDataTable()
		{
			try
			{
				// Selects all headers with a positive X_RRNO, ordered by year, then number.
				string criterio = "MGTES00F.X_RRNO > 0";
				string[] arrcriteri={criterio};
				string[] arrordinamento ={"MGTES00F.MAANOR", "MGTES00F.MANORD"};
				DataSet ds = new DataSet();

				ds = RicercaDataset(arrcriteri, arrordinamento);
				return ds.Tables[0];
			}
			catch
			{
				return null;
			}
		}
	
		/// <summary>
		/// Rimuove le testate che non hanno righe collegate
		/// </summary>
		public bool CancellaTestateNulle()
		{		
			// Deletes headers with no rows. The right join from MGMOV00F keeps every header, and
			// "MVPRGM Is Null" keeps only those with no matching row. All the DELETE commands are
			// sent in one EseguiComandi call. False is returned both when no such header exists
			// and when the commands fail.
			string Query;
			string QueryRicerca =  " SELECT MGTES00F.MAANOR, MGTES00F.MANORD " + 
				" FROM MGMOV00F RIGHT JOIN MGTES00F ON " +
				" (MGMOV00F.MANORD = MGTES00F.MANORD) AND " +
				" (MGMOV00F.MAANOR = MGTES00F.MAANOR) " +
				" WHERE (MGMOV00F.MVPRGM Is Null)";
				
			int righeTrovate=0;

			DataSet myDS=new DataSet();
			myDS= DatiTabella.RicercaDataset(QueryRicerca);
			myDS.Tables[0].TableName= DatiTabella.NomeTabella;

			righeTrovate=myDS.Tables[DatiTabella.NomeTabella].Rows.Count;

			if(righeTrovate>0)
			{
				int i=0;
				// One DELETE per header found, keyed by MAANOR and MANORD.
				string[] Comandi=new string[righeTrovate];

				foreach(DataRow riga in myDS.Tables[DatiTabella.NomeTabella].Rows)
				{
					Query = " DELETE" +
						" FROM MGTES00F " +
						" WHERE " +
						" ( (MAANOR = {0}) AND (MANORD = {1}) )";
			
					Query = string.Format(Query,Convert.ToInt32(riga["MAANOR"]), Convert.ToInt32(riga["MANORD"]));
			
					Comandi[i] = Query;
					i++;
				}

				return DatiTabella.EseguiComandi(Comandi);
			}

			return false;
		}
	
	} 
}
