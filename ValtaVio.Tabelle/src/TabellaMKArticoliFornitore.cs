/*
 * Loads rows from MK05_ARTICOLIANAGRAFICI, joined with MK01_ANAGRAFICI on the two registry key
 * columns, into RecordArticoloFornitore items. Two items count as the same when their priority,
 * registry PreCodice, registry Codice and article code all match. CreaCollezione fills in default
 * filter and ordering, queries through RicercaDataset and rebuilds the list. Insert, Update and
 * Delete each build one SQL string, escape text values with Apici and run it through
 * DatiTabella.EseguiComandi. When AvviaDebug is set, each query is also passed to
 * DatiTabella.DebugQuery.
 */
using System;
using System.Data;
using System.Collections;

namespace ValtaVio.Tabelle
{
	/// <summary>
	/// Summary description for TabellaMKArticoliFornitore.
	/// </summary>
	public class TabellaMKArticoliFornitore : TabellaDatabase
	{

		private DataSet oMydst = null;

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
		/// Returns the same InnerList that the class uses, so items added through it skip the
		/// duplicate check in Add.
		/// </summary>
		public ArrayList MyLista
		{
			get
			{
				return InnerList;
			}
		}

		//------------------------------------------------------------------

		public TabellaMKArticoliFornitore():base()
		{
		}

		public TabellaMKArticoliFornitore(DatabaseBralarex DatabaseBralarex2):base(DatabaseBralarex2,"MK05_ARTICOLIANAGRAFICI")
		{

		}

		/// <summary>
		/// Returns null and adds nothing when an item with the same four-part key is already
		/// present. Unlike CollArticoli, it raises no event.
		/// </summary>
		public RecordArticoloFornitore Add(RecordArticoloFornitore Value)
		{
			if (!Cerca(Value))
			{
				base.InnerList.Add(Value);
				return Value;
			}
			else
			{
				return null;
			}
			
		}

		public RecordArticoloFornitore Item(int Index)
		{
			return (RecordArticoloFornitore)base.InnerList[Index];
		}

		public RecordArticoloFornitore  Item(RecordArticoloFornitore record)
		{
			foreach (RecordArticoloFornitore recTemp in base.InnerList)
			{
				if (recTemp.Codice == record.Codice && recTemp.Articolo == record.Articolo &&
					recTemp.RecordAnagrafico.PreCodice == record.RecordAnagrafico.PreCodice &&
					recTemp.RecordAnagrafico.Codice == record.RecordAnagrafico.Codice)
				{
					return recTemp;
				}
			}
			return null;
		}

		public bool Cerca(RecordArticoloFornitore record)
		{
			bool trovato = false;
			foreach (RecordArticoloFornitore recTemp in base.InnerList)
			{
				if (recTemp.Codice == record.Codice && recTemp.Articolo == record.Articolo &&
					recTemp.RecordAnagrafico.PreCodice == record.RecordAnagrafico.PreCodice &&
					recTemp.RecordAnagrafico.Codice == record.RecordAnagrafico.Codice)
				{
					trovato = true;
					break;
				}
			}
			return trovato;
		}

		public void RemoveAll()
		{
			Clear();
		}

		public void Remove(RecordArticoloFornitore record)
		{
			InnerList.Remove(record);
		}

		public void Remove(int Index)
		{
			RecordArticoloFornitore record = (RecordArticoloFornitore)InnerList[Index];
			if (record!=null)
			{
				InnerList.Remove(record);
			}
		}

		#region Interfaccia_IComparable
		/// <summary>
		/// Orders by Codice (the priority) ascending, then registry PreCodice, then registry
		/// Codice, then Articolo. This differs from the default query order, which is article first
		/// and then priority descending.
		/// </summary>
		public new int Compare(Object a, Object b)
		{
			int comp = 0; 

			comp = ((RecordArticoloFornitore)a).Codice.CompareTo(((RecordArticoloFornitore)b).Codice);
			if (comp == 0)
			{
				comp = ((RecordArticoloFornitore)a).RecordAnagrafico.PreCodice.CompareTo(((RecordArticoloFornitore)b).RecordAnagrafico.PreCodice);
				if (comp == 0)
				{
					comp = ((RecordArticoloFornitore)a).RecordAnagrafico.Codice.CompareTo(((RecordArticoloFornitore)b).RecordAnagrafico.Codice);
					if (comp == 0)
					{
						comp = ((RecordArticoloFornitore)a).Articolo.CompareTo(((RecordArticoloFornitore)b).Articolo);
					}
				}
			}
			
			return comp;
		}
		#endregion //Interfaccia_IComparable

		/// <summary>
		/// This is an insertion sort from beginIndex onward. Items before beginIndex are taken as
		/// already sorted. When no item remains from beginIndex, it returns at once.
		/// </summary>
		public new void Sort(int beginIndex) 
		{
			if (beginIndex >= List.Count)
			{
				return;
			}
			else
			{
				for (int i = beginIndex; i < List.Count; i++)
				{
					Object value = List[i];
					int j = i - 1;
					while (j >= 0 && Compare(List[j], value) > 0)
					{
						List[j + 1] = List[j];
						j--;
					}
					List[j+1] = (RecordArticoloFornitore)value;
				}
			}
		}


		public void CreaCollezione()
		{
			// By default, only rows with CONTA greater than zero are loaded.
			string[] 	str = {"MK05_ARTICOLIANAGRAFICI.CONTA > 0"};
			CreaCollezione(str);
		}

		public void CreaCollezione(string[] MyArrayRicerca)
		{
			String[] stringOrd = {"MK05_ARTICOLIANAGRAFICI.CODICE",
									 "MK05_ARTICOLIANAGRAFICI.PRIORITA DESC",
				                     "MK05_ARTICOLIANAGRAFICI.PRECODICEANAGR",
				                     "MK05_ARTICOLIANAGRAFICI.CODICEANAGR"
								 };
			CreaCollezione(MyArrayRicerca,stringOrd);
		}

		public void CreaCollezione(string[] MyArrayRicerca, string[] MyArrayOrdine)
		{
			// If the result has no table under DatiTabella.NomeTabella, the current items are
			// kept. Otherwise the list is cleared and rebuilt in query order.
			MyDataSet = RicercaDataset(MyArrayRicerca, MyArrayOrdine);
			if (MyDataSet.Tables[DatiTabella.NomeTabella]!=null)
			{
				RemoveAll();
				foreach (DataRow myRow in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
				{
					RecordArticoloFornitore recordTemp= new RecordArticoloFornitore();
					// The PRIORITA column goes into Codice and the CODICE column goes into
					// Articolo. The other parts of this file rely on this mapping.
					recordTemp.Codice = Convert.ToInt32(myRow["PRIORITA"]);
					recordTemp.RecordAnagrafico.PreCodice = Convert.ToInt32(myRow["PRECODICEANAGR"]);
					recordTemp.RecordAnagrafico.Codice = Convert.ToInt32(myRow["CODICEANAGR"]);
					recordTemp.RecordAnagrafico.Descrizione = Convert.ToString(myRow["RAGIONESOCIALE"]);
					recordTemp.Articolo = myRow["CODICE"].ToString();
					recordTemp.ArticoloFornitore = myRow["CODICEFORNITORE"].ToString();
					recordTemp.Contatore= Convert.ToInt32(myRow["CONTA"]);
					Add(recordTemp);
				}
			}
		}
		
		public void DataBinding(DataSet dst)
		{
			MyDataSet = dst;
		}


		//-----------------------------DATASET-------------------------------
		//-----------------------------DATASET-------------------------------
		//-----------------------------DATASET-------------------------------

		private static string Apici(string valore)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, for
			// example O'K becomes O''K. A null value stays null, and String.Format writes null as
			// empty text.
			return valore == null ? null : valore.Replace("'", "''");
		}

		public DataSet RicercaDataset(string[] criteri, string[] ordinamento)
		{
			String Query= "SELECT " + 
				" MK05_ARTICOLIANAGRAFICI.PRIORITA AS PRIORITA," + 
				" MK05_ARTICOLIANAGRAFICI.PRECODICEANAGR AS PRECODICEANAGR," + 
				" MK05_ARTICOLIANAGRAFICI.CODICEANAGR AS CODICEANAGR," + 
				" MK05_ARTICOLIANAGRAFICI.CODICE AS CODICE," + 
				" MK05_ARTICOLIANAGRAFICI.CONTA AS CONTA," + 
				" MK05_ARTICOLIANAGRAFICI.CODICEFORNITORE AS CODICEFORNITORE," +
				" MK01_ANAGRAFICI.ANAGRAFICO AS RAGIONESOCIALE " +
				" FROM MK05_ARTICOLIANAGRAFICI, MK01_ANAGRAFICI " +
				" WHERE " +
				" (MK01_ANAGRAFICI.PRECODICE = MK05_ARTICOLIANAGRAFICI.PRECODICEANAGR) AND " + 
				" (MK01_ANAGRAFICI.CODICE = MK05_ARTICOLIANAGRAFICI.CODICEANAGR) AND ";

			int cont = 0;
			// A first criterion of a single space means no filter, and both branches cut the
			// trailing "AND ". The array must have at least one element, or reading criteri[0]
			// throws. For example, {"CONTA > 0"} adds "(CONTA > 0)" after the join conditions.
			if (criteri[0]==" ")
			{
				Query = Query.Substring(0,Query.Length-4);
			}
			else
			{
				while (cont<criteri.Length)
				{
					Query += @"(" + criteri[cont] + ") AND ";
					cont++;
				}
				Query = Query.Substring(0,Query.Length-4);
			}
			
			Query += " ORDER BY ";
			cont = 0;
			while (cont < ordinamento.Length)
			{
				Query += ordinamento[cont] + ", ";
				cont++;
			}
			// Cuts the final ", ". The ordering array needs at least one entry for the ORDER BY
			// clause to stay complete.
			Query = Query.Substring(0,Query.Length-2);

			DataSet myQueryDataSet = new DataSet();
			if (AvviaDebug)
			{
				String[] arr1 =  { Query	};
				DatiTabella.DebugQuery(arr1,"CODFO_dataset");
			}
			myQueryDataSet = DatiTabella.RicercaDataset(Query);
			// Renames the first result table to DatiTabella.NomeTabella, because CreaCollezione
			// looks the table up by that name.
			myQueryDataSet.Tables[0].TableName=DatiTabella.NomeTabella;
			return myQueryDataSet;
		}

		public RecordArticoloFornitore Insert(RecordArticoloFornitore record)
		{
			string Query = "INSERT INTO MK05_ARTICOLIANAGRAFICI "+
							"(PRIORITA, PRECODICEANAGR, CODICEANAGR, CODICE, CODICEFORNITORE, UTENTE, CONTA) " + 
							" VALUES ( {0}, {1}, {2}, '{3}', '{4}', {5}, {6})";
			// The next counter is read before the duplicate check, so it is computed even when no
			// insert happens.
			int conta = DatiTabella.UltimoContatore()+1;

			string conta1 = "MK05_ARTICOLIANAGRAFICI.PRIORITA = {0}";
			conta1 = String.Format(conta1,record.Codice);
			string conta2 = "MK05_ARTICOLIANAGRAFICI.PRECODICEANAGR = {0}";
			conta2 = String.Format(conta2,record.RecordAnagrafico.PreCodice);
			string conta3 = "MK05_ARTICOLIANAGRAFICI.CODICEANAGR = {0}";
			conta3 = String.Format(conta3,record.RecordAnagrafico.Codice);
			string conta4 = "MK05_ARTICOLIANAGRAFICI.CODICE = '{0}'";
			conta4 = String.Format(conta4,Apici(record.Articolo));
			// These four equality conditions form the key. The insert runs only when
			// DatiTabella.ControllaRecord returns false for them.
			string[] gestori = { conta1, conta2, conta3, conta4 };

			if (!DatiTabella.ControllaRecord(gestori))
			{
				// Contatore is set before the command runs, so it keeps the new value even when
				// EseguiComandi fails and the method returns null.
				record.Contatore = conta;
				Query = String.Format(	Query,
									record.Codice,
									record.RecordAnagrafico.PreCodice,
									record.RecordAnagrafico.Codice,
									Apici(record.Articolo),
									Apici(record.ArticoloFornitore),
									record.Utente,
									conta);
				String[] arr1 =  { Query	};
				if (AvviaDebug)
				{
					DatiTabella.DebugQuery(arr1,"CODFO_insert_dataset");
				}
				if (DatiTabella.EseguiComandi(arr1))
				{
					return record;
				}
				else
					return null;
			}
			else
				return null;
		}

		/// <summary>
		/// Changes only CODICEFORNITORE on the row chosen by the four-part key, and returns
		/// whatever EseguiComandi reports.
		/// </summary>
		public bool Update(RecordArticoloFornitore record)
		{
			string Query = "UPDATE MK05_ARTICOLIANAGRAFICI " + 
							" SET " + 
							" CODICEFORNITORE='{0}' "+
							" WHERE ( (PRIORITA={1}) AND " + 
							" (PRECODICEANAGR={2}) AND " +
							" (CODICEANAGR={3}) AND " +
							" (CODICE='{4}'))";
			Query = Query = String.Format(Query,
									Apici(record.ArticoloFornitore),
									record.Codice,
									record.RecordAnagrafico.PreCodice,
									record.RecordAnagrafico.Codice,
									Apici(record.Articolo));
			String[] arr1 =  { Query	};
			
			if (AvviaDebug)
			{
				DatiTabella.DebugQuery(arr1,"CODFO_update_dataset");
			}

			return DatiTabella.EseguiComandi(arr1);
			
		}

		/// <summary>
		/// Deletes the row matching the same four-part key that Update uses.
		/// </summary>
		public bool Delete(RecordArticoloFornitore record)
		{
			string Query = "DELETE FROM MK05_ARTICOLIANAGRAFICI " + 
							" WHERE ( (PRIORITA={0}) AND " + 
							" (PRECODICEANAGR={1}) AND " +
							" (CODICEANAGR={2}) AND " +
							" (CODICE='{3}'))";
			Query = Query = String.Format(Query,
				record.Codice,
				record.RecordAnagrafico.PreCodice,
				record.RecordAnagrafico.Codice,
				Apici(record.Articolo));
			String[] arr1 =  { Query	};
			if (AvviaDebug)
			{
				DatiTabella.DebugQuery(arr1, "CODFO_delete_dataset");
			}

			return DatiTabella.EseguiComandi(arr1);
		}

		//-----------------------------DATASET-------------------------------
		//-----------------------------DATASET-------------------------------
		//-----------------------------DATASET-------------------------------

	}
}
