/*
 * Keeps a list of RecordArticolo items where no two share a Codice, and raises
 * ModificaCollArticoli after each change. DataMember fills the list from the CODICE column of a
 * table in the DataSet set by DataBinding, so DataBinding must be called first or nothing is
 * added. Add, both Remove forms and RemoveAll notify subscribers, while Sort only reorders items
 * in place. Duplicates are found by Codice, but items are sorted by Descrizione.
 */
using System;
using System.Collections;
using System.Data;

namespace ValtaVio.Tabelle
{
	/// <summary>
	/// Summary description for CollArticoli.
	/// </summary>
	public class CollArticoli : CollectionBase, IComparer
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

		public event ModificaCollArticoli ModificaCollArticoli;


		public CollArticoli()
		{

		}

		public void DataBinding(DataSet dst)
		{
			MyDataSet = dst;
		}

		public void DataMember(string nomeTabella)
		{
			if (MyDataSet != null)
			{
				foreach (DataRow myRow in MyDataSet.Tables[nomeTabella].Rows)
				{
					// Each row gives only its CODICE value, and Add skips any code already
					// present.
					RecordArticolo recordTemp = new RecordArticolo(myRow["CODICE"].ToString());
					Add(recordTemp);
				}
			}
		}

		/// <summary>
		/// Returns the stored item, or null when an item with the same Codice is already in the
		/// list, in which case no event is raised.
		/// </summary>
		public RecordArticolo Add(RecordArticolo Value)
		{
			//metto il controllo di presenza all'interno della classe
			if (!Cerca(Value))
			{
				InnerList.Add(Value);
				Modifica(Value);
				return Value;
			}
			else
			{
				return null;
			}
			
		}

		public RecordArticolo Item(int Index)
		{
			return (RecordArticolo)InnerList[Index];
		}


		/// <summary>
		/// The match uses IndexOf, so a record not in the list gives -1 and ArrayList throws on
		/// that index.
		/// </summary>
		public RecordArticolo Item(RecordArticolo record)
		{
			int posizione = InnerList.IndexOf(record);
			return (RecordArticolo)InnerList[posizione];
		}
		
		/// <summary>
		/// Matches on Codice despite the parameter name, and returns null when no item matches.
		/// </summary>
		public RecordArticolo Item(string nome)
		{
			RecordArticolo ret = null;
			foreach (RecordArticolo recTemp in InnerList)
			{
				if (recTemp.Codice == nome)
				{
					ret = recTemp;
					break;
				}
			}
			return ret;
		}

		public bool Cerca(RecordArticolo record)
		{
			bool ret = false;
			foreach (RecordArticolo recTemp in InnerList)
			{
				if (recTemp.Codice == record.Codice)
				{
					ret = true;
					break;
				}
			}
			return ret;
		}

		public void Modifica(RecordArticolo record)
		{
			if (ModificaCollArticoli != null)
				ModificaCollArticoli(this, new ModificaCollArticoliEventArgs(record));
		}

		public void Modifica()
		{
			if (ModificaCollArticoli != null)
				ModificaCollArticoli(this, new ModificaCollArticoliEventArgs());
		}

		/// <summary>
		/// The new collection holds the same record instances, and it starts with no subscribers,
		/// so its Add calls raise no events.
		/// </summary>
		public CollArticoli Copy()
		{
			CollArticoli collTemp = new CollArticoli();
			foreach (RecordArticolo recTemp in InnerList)
			{
				collTemp.Add(recTemp);
			}
			return collTemp;
		}
		public void RemoveAll()
		{
			Clear();
			Modifica();
		}

		public void Remove(RecordArticolo record)
		{
			InnerList.Remove(record);
			Modifica(record);
		}

		public void Remove(int Index)
		{
			RecordArticolo record = (RecordArticolo)InnerList[Index];
			if (record!=null)
			{
				InnerList.Remove(record);
			}
			Modifica(record);
		}

		/// <summary>
		/// When no item has this Codice, Item returns null and subscribers are still notified with
		/// a null record.
		/// </summary>
		public void Remove(string descr)
		{
			Remove(Item(descr));
		}


		#region Interfaccia_IComparable

		public int Compare(Object a, Object b)
		{
			return ((RecordArticolo)a).Descrizione.CompareTo(((RecordArticolo)b).Descrizione);
		}
		#endregion //Interfaccia_IComparable

		/// <summary>
		/// Insertion sort by Descrizione that treats items before beginIndex as already sorted. For
		/// example, with [B, C, A] and beginIndex 2, A moves past C and B and ends at index 0.
		/// </summary>
		public void Sort(int beginIndex) 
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
					List[j+1] = (RecordArticolo)value;
				}
			}
		}

	}

	#region classi di modifica della collezione

	//---------------------------------------------------
	// modifica collezioni
	//---------------------------------------------------
	public class ModificaCollArticoliEventArgs:EventArgs  
	{
		private RecordArticolo recArticolo;

		public ModificaCollArticoliEventArgs(RecordArticolo record) : base()
		{
			recArticolo = record;
		}

		public ModificaCollArticoliEventArgs() : base()
		{

		}

		public RecordArticolo Tabella
		{
			get{return recArticolo;}
		}

	}
	#endregion
}
