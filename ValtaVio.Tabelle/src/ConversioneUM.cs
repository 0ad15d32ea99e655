/*
 * Keeps unit-of-measure conversion coefficients in two in-memory collections, each backed by a
 * database table: one keyed by article code plus a from-unit and to-unit pair, the other holding
 * default coefficients keyed by the unit pair alone. Loading goes from CreaCollezione, which
 * builds WHERE criteria, to RicercaDataset, which assembles the SELECT with its ORDER BY and
 * fetches it through DatiTabella; each row then becomes a RecordConversioneUM added through Add,
 * which drops duplicate keys. Writes go from Insert, which checks for an existing row and assigns
 * the next counter, to InsertStringa, which builds the INSERT text. InsertDefault links the two
 * classes by copying the defaults for one unit onto an article, and RicercaCoeff reads a single
 * coefficient straight from the database.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml.Schema;

namespace ValtaVio.Tabelle
{
	public class TabellaConversioneUM : TabellaDatabase
	{
		/// <summary>
		/// Holds the last DataSet, either loaded by CreaCollezione or handed in by DataBinding;
		/// DataMember reads its rows from here.
		/// </summary>
		private DataSet oMydst;
		public DataSet MyDataSet {get {return oMydst;} set{oMydst=value;}}
		/// <summary>
		/// Exposes the same InnerList that Add and Remove work on, so items added through it skip
		/// the duplicate-key check in Add.
		/// </summary>
		public ArrayList MyLista
		{
			get
			{
				return InnerList;
			}
		}

		/// <summary>
		/// Set only by the constructor that takes a database; with the parameterless constructor it
		/// stays null, so InsertDefault needs the other constructor.
		/// </summary>
		private TabellaConversioneUMDefault TabDefault =null;
		public TabellaConversioneUM(){}
		public TabellaConversioneUM(DatabaseBralarex DatabaseBralarex)
			:base(DatabaseBralarex,"CONVERSIONEUM")
		{
            TabDefault = new TabellaConversioneUMDefault(DatabaseBralarex);
		}
		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
		/// becomes a''b; null is returned as is and String.Format writes it as empty text.
		/// </summary>
		private static string Apici(string valore)
		{
			if (valore==null)
				return valore;
			return valore.Replace("'","''");
		}
		/// <summary>
		/// Reads only RecordArticolo2.Codice from the record, so this loads every conversion stored
		/// for that article code.
		/// </summary>
		public void CreaCollezione(RecordConversioneUM record)
		{
			string
				MyString = "CONVERSIONEUM.CODICE = '{0}'";
				MyString=String.Format(MyString,Apici(record.RecordArticolo2.Codice));
			string[] MyArrayRicerca={MyString};
			string[] MyArrayOrdinamento={"CODICE","UM1","UM2"};
			CreaCollezione(MyArrayRicerca);
		}
		public void CreaCollezione()
		{
			string
				MyString = "CONVERSIONEUM.CONTA > 0";
			string[] MyArrayRicerca={MyString};
			string[] MyArrayOrdinamento={"CODICE","UM1","UM2"};
			CreaCollezione(MyArrayRicerca);
		}
		/// <summary>
		/// The ordering is always CODICE, UM1, UM2, whatever criteria the caller passes; the list
		/// is refilled only when the result holds a table under NomeTabella, which RicercaDataset
		/// guarantees by renaming table 0.
		/// </summary>
		public void CreaCollezione(string[] MyArrayRicerca)
		{
			string[] MyArrayOrdinamento={"CODICE","UM1","UM2"};
			MyDataSet=RicercaDataset(MyArrayRicerca,MyArrayOrdinamento);
			if (MyDataSet.Tables[DatiTabella.NomeTabella]!=null)
			{
				// Clearing first keeps repeated loads from piling up; DataMember, unlike this,
				// appends.
				RemoveAll();
				RecordConversioneUM record;
				foreach (DataRow MyRow in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
				{
					record=new RecordConversioneUM();
					// Column mapping: CODICE is the article, UM1 the article's unit (the
					// from-unit) and UM2 the record's own unit (the to-unit); a DBNull value
					// becomes an empty string through ToString.
					record.RecordArticolo2.Codice=MyRow["CODICE"].ToString();
					record.RecordArticolo2.RecordUM.Codice=MyRow["UM1"].ToString();
					record.RecordUM.Codice=MyRow["UM2"].ToString();
					record.Coeff=Convert.ToDouble(MyRow["COEFF"]);
					record.Contatore=Convert.ToInt32(MyRow["CONTA"]);
					// A row whose three-part key is already in the list is dropped silently.
					Add(record);
				}
			}
		}
		/// <summary>
		/// Only stores the DataSet; DataMember must be called afterwards to turn its rows into
		/// records.
		/// </summary>
		public void DataBinding(DataSet dst)
		{
			MyDataSet=dst;
		}
		/// <summary>
		/// Appends to the current contents without clearing them, and the named table must exist in
		/// the bound DataSet; duplicate keys are dropped by Add.
		/// </summary>
		public void DataMember(string nomeTabella)
		{
			if (MyDataSet !=null)
			{
				RecordConversioneUM record;
				foreach (DataRow MyRow in MyDataSet.Tables[nomeTabella].Rows)
				{
					record=new RecordConversioneUM();
					record.RecordArticolo2.Codice=MyRow["CODICE"].ToString();
					record.RecordArticolo2.RecordUM.Codice=MyRow["UM1"].ToString();
					record.RecordUM.Codice=MyRow["UM2"].ToString();
					record.Coeff=Convert.ToDouble(MyRow["COEFF"]);
					record.Contatore=Convert.ToInt32(MyRow["CONTA"]);
					Add(record);
				}
			}
		}
		/// <summary>
		/// Returns the stored record, or null when Cerca finds one with the same key, so a null
		/// result means nothing was added.
		/// </summary>
		public RecordConversioneUM Add(RecordConversioneUM Value)
		{
			if (!Cerca(Value))
			{
				InnerList.Add(Value);
				return Value;
			}
			else
				return null;
		}
		public RecordConversioneUM Item(int Index)
		{
			return (RecordConversioneUM)InnerList[Index];
			
		}
		/// <summary>
		/// The key is article code, article unit code and record unit code, compared with string
		/// ==, so the match is ordinal and case-sensitive; the scan is linear and stops at the
		/// first match.
		/// </summary>
		public bool Cerca(RecordConversioneUM record)
		{
			//cerca un record nella collezione
			bool risultato=false;
			foreach (RecordConversioneUM MyRecord in InnerList)
			{
				if ((MyRecord.RecordArticolo2.Codice==record.RecordArticolo2.Codice) &&
					(MyRecord.RecordArticolo2.RecordUM.Codice==record.RecordArticolo2.RecordUM.Codice )&&
					(MyRecord.RecordUM.Codice==record.RecordUM.Codice))
				{
					risultato=true;
					break;
				}

			}
			return risultato;
		}
		public void RemoveAll()
		{
			Clear();
		}
		public void Remove(RecordConversioneUM record)
		{
			InnerList.Remove(record);
		}
		/// <summary>
		/// The ArrayList indexer throws when Index is out of range; removal then goes through the
		/// object, not the position.
		/// </summary>
		public void Remove(int Index)
		{
			RecordConversioneUM Value=(RecordConversioneUM)InnerList[Index];

			if (Value!=null)
				InnerList.Remove(Value);
		}
		/// <summary>
		/// Orders by article code, then by the from-unit, then by the to-unit, using culture-aware
		/// string CompareTo; e.g. A/PZ/KG comes before A/PZ/MT because the first two parts tie.
		/// </summary>
		public int Compare(object a, object b)
		{
			// 	 ritorna	 un intero minoro di zero se a é minore di b
			//						uguale a zero se a é uguale a b
			//						maggiore di zero se a é maggiore di b
			//
			int RisCh;
			
			RisCh=(((RecordConversioneUM)a).RecordArticolo2.Codice).CompareTo(((RecordConversioneUM)b).RecordArticolo2.Codice);
			if (RisCh==0)
				RisCh=(((RecordCodiceStringa)((RecordConversioneUM)a).RecordArticolo2.RecordUM).Codice).CompareTo(((RecordCodiceStringa)((RecordConversioneUM)b).RecordArticolo2.RecordUM).Codice);
				if (RisCh==0)
					RisCh=(((RecordCodiceStringa)((RecordConversioneUM)a).RecordUM).Codice).CompareTo(((RecordCodiceStringa)((RecordConversioneUM)b).RecordUM).Codice);
			return RisCh;
		}
		
		/// <summary>
		/// Insertion sort over List that takes entries before beginIndex as already ordered and
		/// places each later entry among them; beginIndex 0 sorts everything.
		/// </summary>
		public void Sort(int beginIndex)
		{
			if (beginIndex >= List.Count)
				return ;
			for (int j = beginIndex; j < List.Count; j++)
			{
				object temp=List[j];
				int i;
				for ( i = j-1; i >= 0; i--)
				{
					// Stopping at the first entry not greater than temp keeps equal entries in
					// their original order, which makes the sort stable.
					if (Compare(List[i],temp)<=0) break;	
					List[i+1]=List[i];
				}
				List[i+1]=(RecordConversioneUM)temp;
			}
		}
		/// <summary>
		/// An existing row with the same three key values makes this return null with no database
		/// change; otherwise the record gets the next counter and is inserted, and the result is
		/// the record on success or null when the command fails.
		/// </summary>
		public RecordConversioneUM Insert(RecordConversioneUM record)
		{
			string MyStringa="";
			string MyString = "CONVERSIONEUM.CODICE = '{0}'";
			string MyString2 = "CONVERSIONEUM.UM1 = '{0}'";
			string MyString3= "CONVERSIONEUM.UM2 = '{0}'";
			MyString = String.Format(MyString, Apici(record.RecordArticolo2.Codice)); 
			MyString2 = String.Format(MyString2, Apici(record.RecordArticolo2.RecordUM.Codice));
			MyString3 = String.Format(MyString3, Apici(record.RecordUM.Codice));  

			string[] MyControllo={MyString,MyString2,MyString3};
			if (!DatiTabella.ControllaRecord(MyControllo))
			{
				// Counter is the table's last CONTA plus one, e.g. 41 gives 42; it must be set
				// before InsertStringa because CONTA is written from it, and it stays on the
				// record even if the insert fails.
				record.Contatore=DatiTabella.UltimoContatore()+1;
				MyStringa=InsertStringa(record);
				string[] ArrayInsert={MyStringa};
				if (DatiTabella.EseguiComandi(ArrayInsert))
								{ return record;}
								else
								{ return null;}
			}
			else
			{return null;}
		}

		/// <summary>
		/// Text keys are escaped and quoted, COEFF goes through DaVirgolaAPunto and is quoted,
		/// while UTENTE, CONTA, the two dates and DITTA are placed unquoted, so their string forms
		/// must already be valid SQL values.
		/// </summary>
		public string InsertStringa(RecordConversioneUM record)
		{
			string MyString = "INSERT INTO CONVERSIONEUM ( CODICE, UM1, UM2, COEFF, UTENTE, CONTA, DATACREAZIONE,DATAIMPORT,DITTA ) VALUES  ( '{0}', '{1}', '{2}', '{3}', {4}, {5}, {6},{7},{8} )";
			MyString=String.Format(MyString, new object[]{Apici(record.RecordArticolo2.Codice),Apici(record.RecordArticolo2.RecordUM.Codice),Apici(record.RecordUM.Codice),SqlBralarex.DaVirgolaAPunto(record.Coeff),record.Utente,record.Contatore,record.DataOggi,record.DataImport,record.Ditta});
			return MyString;
		}
		
		/// <summary>
		/// Loads the defaults whose from-unit is um1, stamps each with the article code and inserts
		/// it; the records stamped are the ones held by TabDefault, and the result is true whatever
		/// each Insert returns.
		/// </summary>
		public bool InsertDefault(string codice, string um1)
		{
			//CON UN'UNICA REFERENZA ALLE CONVERSIONI DI DEFAULT LEGGO LE CONVERSIONI .. SE NON CI SONO LE CREO
			TabDefault.CreaCollezione(um1);
			if (TabDefault.Count>0)
			{
				foreach(RecordConversioneUM record in TabDefault)
				{

					record.RecordArticolo2.Codice=codice;
					// Rows already present are skipped by Insert, so a second call for the same
					// article adds nothing.
					Insert(record);
				}
				
			}
				
			return true;
		}



		/// <summary>
		/// Changes only COEFF and DATAMODIFICA on the row matched by the three key columns;
		/// placeholder {4} is the fifth array element, DataOggi.
		/// </summary>
		public bool Update(RecordConversioneUM record)
		{
			string MyStringa = " UPDATE CONVERSIONEUM  SET  COEFF = '{0}', DATAMODIFICA = {4}  WHERE  ( (CODICE = '{1}') AND (UM1 = '{2}') AND (UM2 = '{3}') )";
			MyStringa=String.Format(MyStringa, new object[]{SqlBralarex.DaVirgolaAPunto(record.Coeff),Apici(record.RecordArticolo2.Codice),Apici(record.RecordArticolo2.RecordUM.Codice),Apici(record.RecordUM.Codice),record.DataOggi});
			string[] MyArrayRicerca={MyStringa};
			return DatiTabella.EseguiComandi(MyArrayRicerca);
		}

		

		/// <summary>
		/// criteri and ordinamento each need at least one element; a criteri[0] of a single space
		/// means no filter.
		/// </summary>
		public DataSet RicercaDataset(string [] criteri, string [] ordinamento)
		{
			string MioSelect = "SELECT  CONVERSIONEUM.CODICE,  CONVERSIONEUM.UM1,  CONVERSIONEUM.UM2,  CONVERSIONEUM.COEFF,  CONVERSIONEUM.CONTA  FROM  CONVERSIONEUM  WHERE ";
			int TmpConta1=0;
			// The six characters removed are the trailing "WHERE ".
			if (criteri[0]==" ")
				MioSelect=MioSelect.Substring(0,MioSelect.Length-6);
			else
			{
				while (TmpConta1<criteri.Length)
				{
					// Each criterion is wrapped in parentheses and joined with AND, e.g. {A, B}
					// gives "WHERE (A) AND (B) " once the last "AND " is cut below.
					MioSelect=MioSelect+"("+criteri[TmpConta1]+") AND ";
					TmpConta1++;
				}
				MioSelect=MioSelect.Substring(0,MioSelect.Length-4);
			}
			MioSelect=MioSelect+" ORDER BY ";
			TmpConta1=0;
			while (TmpConta1<ordinamento.Length)
			{
				MioSelect=MioSelect+ordinamento[TmpConta1]+", ";
				TmpConta1++;
			}
			// Removes the final ", " so the ORDER BY list ends on a column name, e.g. "ORDER BY
			// CODICE, UM1, UM2".
			MioSelect=MioSelect.Substring(0,MioSelect.Length-2);
			string[] MyArrayRicerca={MioSelect};
			
			if (AvviaDebug==true)
				DatiTabella.DebugQuery(MyArrayRicerca,"CONEVRSIONEUM");
			DataSet MyCollDoc = new DataSet();
			MyCollDoc=DatiTabella.RicercaDataset(MioSelect);
			// Renaming table 0 lets callers look the table up by NomeTabella.
			MyCollDoc.Tables[0].TableName=DatiTabella.NomeTabella;
			return MyCollDoc;
		}
		/// <summary>
		/// Sends three fixed statements in one call: COEFF becomes 0.001 for UM1 ML / UM2 MM and
		/// 1000 for the reverse pair, touching only rows that differ, and rows whose two units
		/// match are deleted.
		/// </summary>
		public bool Correggi()
		{
			string MyStringa = "UPDATE CONVERSIONEUM  SET CONVERSIONEUM.COEFF = 0.001 WHERE ( (CONVERSIONEUM.UM1 = 'ML') AND (CONVERSIONEUM.UM2 = 'MM') AND (CONVERSIONEUM.COEFF <> 0.001))";
			string MyStringa2 = "UPDATE CONVERSIONEUM  SET CONVERSIONEUM.COEFF = 1000 WHERE ( (CONVERSIONEUM.UM1 = 'MM') AND (CONVERSIONEUM.UM2 = 'ML') AND (CONVERSIONEUM.COEFF <> 1000))";
			string MyStringa3 = "DELETE  FROM CONVERSIONEUM WHERE CONVERSIONEUM.UM2=CONVERSIONEUM.UM1";
			string[] MyArrayRicerca={MyStringa,MyStringa2,MyStringa3};
			return DatiTabella.EseguiComandi(MyArrayRicerca);
		}
		///////////////////////////////////////////
		// RICERCA LA CONVERSIONE
		//////////////////////////////////////////
		public double RicercaCoeff(RecordArticolo articolo, RecordUM um)
		{
			// Returns 1 without a query when the article's own unit equals the target unit;
			// otherwise it looks up the row for article code, article unit as UM1 and target unit
			// as UM2.
			double MyCoeff=0;
			//si riportano le dimensioni di misura cioè un articolo con specifica 
			//UM che è la stessa delle riga non serve saperne la conversione... 
			if (articolo.RecordUM.Codice==um.Codice)
			{
				MyCoeff=1;
				return MyCoeff;
			}
			
			//codice, le UM richiamare sempre la UM dall'articolo...
			string MyStringa = "SELECT CODICE,  UM1, UM2,COEFF, CONTA FROM  CONVERSIONEUM WHERE  (CODICE = '{0}') AND (UM1 = '{1}') AND (UM2 = '{2}')";
			MyStringa=String.Format(MyStringa,Apici(articolo.Codice),Apici(articolo.RecordUM.Codice),Apici(um.Codice));

			DataSet MyCollDoc = new DataSet();
			if (AvviaDebug==true)
			{
				string[] MyArrayRicerca={MyStringa};
			
				DatiTabella.DebugQuery(MyArrayRicerca,"CONEVRSIONEUM");
			}
			MyCollDoc=DatiTabella.RicercaDataset(MyStringa);
			MyCollDoc.Tables[0].TableName=DatiTabella.NomeTabella;
			// Only a single matching row gives a coefficient; none or several both yield 0, so 0
			// is how callers tell that no conversion was found.
			if (MyCollDoc.Tables[DatiTabella.NomeTabella].Rows.Count==1)
			{
				MyCoeff=Convert.ToDouble(MyCollDoc.Tables[DatiTabella.NomeTabella].Rows[0]["COEFF"]);
			}
			else
			{
				MyCoeff=0;
			}

			return MyCoeff;
		}
	}
	/// <summary>
	/// Same collection pattern over CONVERSIONEUMDEFAULT, keyed only by the from-unit and to-unit
	/// pair; these rows carry no article code.
	/// </summary>
	public class TabellaConversioneUMDefault : TabellaDatabase
	{
		
		private DataSet oMydst;
		public DataSet MyDataSet {get {return oMydst;} set{oMydst=value;}}
		public ArrayList MyLista
		{
			get
			{
				return InnerList;
			}
		}
		public TabellaConversioneUMDefault(){}
		public TabellaConversioneUMDefault(DatabaseBralarex DatabaseBralarex)
			:base(DatabaseBralarex,"CONVERSIONEUMDEFAULT")
		{}
		private static string Apici(string valore)
		{
			if (valore==null)
				return valore;
			return valore.Replace("'","''");
		}
		/// <summary>
		/// Loads the defaults for one from-unit; InsertDefault of the article-level class calls it.
		/// </summary>
		public void CreaCollezione(string um1)
		{
			string
				MyString = "CONVERSIONEUMDEFAULT.UM1 = '{0}'";
				MyString=String.Format(MyString,Apici(um1));
			string[] MyArrayRicerca={MyString};
			string[] MyArrayOrdinamento={"UM1","UM2"};
			CreaCollezione(MyArrayRicerca);
		}
		public void CreaCollezione()
		{
			string
				MyString = "CONVERSIONEUMDEFAULT.CONTA > 0";
			string[] MyArrayRicerca={MyString};
			string[] MyArrayOrdinamento={"UM1","UM2"};
			CreaCollezione(MyArrayRicerca);
		}
		public void CreaCollezione(string[] MyArrayRicerca)
		{
			string[] MyArrayOrdinamento={"UM1","UM2"};
			MyDataSet=RicercaDataset(MyArrayRicerca,MyArrayOrdinamento);
			if (MyDataSet.Tables[DatiTabella.NomeTabella]!=null)
			{
				RemoveAll();
				RecordConversioneUM record;
				foreach (DataRow MyRow in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
				{
					record=new RecordConversioneUM();
					// CODICE is not read, so RecordArticolo2.Codice keeps whatever
					// RecordConversioneUM gives it until InsertDefault sets it.
					record.RecordArticolo2.RecordUM.Codice=MyRow["UM1"].ToString();
					record.RecordUM.Codice=MyRow["UM2"].ToString();
					record.Coeff=Convert.ToDouble(MyRow["COEFF"]);
					record.Contatore=Convert.ToInt32(MyRow["CONTA"]);
					Add(record);
				}
			}
		}
		public void DataBinding(DataSet dst)
		{
			MyDataSet=dst;
		}
		public void DataMember(string nomeTabella)
		{
			if (MyDataSet !=null)
			{
				RecordConversioneUM record;
				foreach (DataRow MyRow in MyDataSet.Tables[nomeTabella].Rows)
				{
					record=new RecordConversioneUM();
					record.RecordArticolo2.RecordUM.Codice=MyRow["UM1"].ToString();
					record.RecordUM.Codice=MyRow["UM2"].ToString();
					record.Coeff=Convert.ToDouble(MyRow["COEFF"]);
					record.Contatore=Convert.ToInt32(MyRow["CONTA"]);
					Add(record);
				}
			}
		}
		public RecordConversioneUM Add(RecordConversioneUM Value)
		{
			if (!Cerca(Value))
			{
				InnerList.Add(Value);
				return Value;
			}
			else
				return null;
		}
		public RecordConversioneUM Item(int Index)
		{
			return (RecordConversioneUM)InnerList[Index];
			
		}
		/// <summary>
		/// Two entries clash when both the from-unit and the to-unit codes match.
		/// </summary>
		public bool Cerca(RecordConversioneUM record)
		{
			//cerca un record nella collezione
			bool risultato=false;
			foreach (RecordConversioneUM MyRecord in InnerList)
			{
				if ((MyRecord.RecordArticolo2.RecordUM.Codice==record.RecordArticolo2.RecordUM.Codice )&&
					(MyRecord.RecordUM.Codice==record.RecordUM.Codice))
				{
					risultato=true;
					break;
				}

			}
			return risultato;
		}
		public void RemoveAll()
		{
			Clear();
		}
		public void Remove(RecordConversioneUM record)
		{
			InnerList.Remove(record);
		}
		public void Remove(int Index)
		{
			RecordConversioneUM Value=(RecordConversioneUM)InnerList[Index];

			if (Value!=null)
				InnerList.Remove(Value);
		}
		/// <summary>
		/// Orders by from-unit, then by to-unit.
		/// </summary>
		public int Compare(object a, object b)
		{
			// 	 ritorna	 un intero minoro di zero se a é minore di b
			//						uguale a zero se a é uguale a b
			//						maggiore di zero se a é maggiore di b
			//
			int RisCh;
			
			RisCh=(((RecordCodiceStringa)((RecordConversioneUM)a).RecordArticolo2.RecordUM).Codice).CompareTo(((RecordCodiceStringa)((RecordConversioneUM)b).RecordArticolo2.RecordUM).Codice);
			if (RisCh==0)
				RisCh=(((RecordCodiceStringa)((RecordConversioneUM)a).RecordUM).Codice).CompareTo(((RecordCodiceStringa)((RecordConversioneUM)b).RecordUM).Codice);
			return RisCh;
		}
		public void Sort(int beginIndex)
		{
			if (beginIndex >= List.Count)
				return ;
			for (int j = beginIndex; j < List.Count; j++)
			{
				object temp=List[j];
				int i;
				for ( i = j-1; i >= 0; i--)
				{
					if (Compare(List[i],temp)<=0) break;	
					List[i+1]=List[i];
				}
				List[i+1]=(RecordConversioneUM)temp;
			}
		}
		/// <summary>
		/// The existence check and the INSERT use only the unit pair; the counter is the last CONTA
		/// plus one.
		/// </summary>
		public RecordConversioneUM Insert(RecordConversioneUM record)
		{
			string MyStringa="";
			string MyString2 = "CONVERSIONEUMDEFAULT.UM1 = '{0}'";
			string MyString3= "CONVERSIONEUMDEFAULT.UM2 = '{0}'";
			MyString2 = String.Format(MyString2, Apici(record.RecordArticolo2.RecordUM.Codice));
			MyString3 = String.Format(MyString3, Apici(record.RecordUM.Codice));  

			string[] MyControllo={MyString2,MyString3};
			if (!DatiTabella.ControllaRecord(MyControllo))
			{
				record.Contatore=DatiTabella.UltimoContatore()+1;
				MyStringa=InsertStringa(record);
				string[] ArrayInsert={MyStringa};
				if (DatiTabella.EseguiComandi(ArrayInsert))
				{ return record;}
				else
				{ return null;}
			}
			else
			{return null;}
		}

		/// <summary>
		/// Writes five columns: the two units, COEFF as a quoted value, and UTENTE and CONTA
		/// unquoted.
		/// </summary>
		public string InsertStringa(RecordConversioneUM record)
		{
			string MyString = "INSERT INTO CONVERSIONEUMDEFAULT ( UM1, UM2, COEFF, UTENTE, CONTA ) VALUES  ( '{0}', '{1}', '{2}', {3}, {4} )";
			MyString=String.Format(MyString, new object[]{Apici(record.RecordArticolo2.RecordUM.Codice),Apici(record.RecordUM.Codice),SqlBralarex.DaVirgolaAPunto(record.Coeff),record.Utente,record.Contatore});
			return MyString;
		}

		public bool Update(RecordConversioneUM record)
		{
			string MyStringa = " UPDATE CONVERSIONEUMDEFAULT  SET  COEFF = '{0}' WHERE  ( (UM1 = '{1}') AND (UM2 = '{2}') )";
				MyStringa=String.Format(MyStringa, new object[]{SqlBralarex.DaVirgolaAPunto(record.Coeff),Apici(record.RecordArticolo2.RecordUM.Codice),Apici(record.RecordUM.Codice)});
				string[] MyArrayRicerca={MyStringa};
			return DatiTabella.EseguiComandi(MyArrayRicerca);
		}

		/// <summary>
		/// Builds the query by the same rules as the article-level RicercaDataset: a single-space
		/// first criterion drops the WHERE, and both arrays must be non-empty.
		/// </summary>
		public DataSet RicercaDataset(string [] criteri, string [] ordinamento)
		{
			string MioSelect = "SELECT  CONVERSIONEUMDEFAULT.UM1,  CONVERSIONEUMDEFAULT.UM2,  CONVERSIONEUMDEFAULT.COEFF,  CONVERSIONEUMDEFAULT.CONTA  FROM  CONVERSIONEUMDEFAULT  WHERE ";
			int TmpConta1=0;
			if (criteri[0]==" ")
				MioSelect=MioSelect.Substring(0,MioSelect.Length-6);
			else
			{
				while (TmpConta1<criteri.Length)
				{
					MioSelect=MioSelect+"("+criteri[TmpConta1]+") AND ";
					TmpConta1++;
				}
				MioSelect=MioSelect.Substring(0,MioSelect.Length-4);
			}
			MioSelect=MioSelect+" ORDER BY ";
			TmpConta1=0;
			while (TmpConta1<ordinamento.Length)
			{
				MioSelect=MioSelect+ordinamento[TmpConta1]+", ";
				TmpConta1++;
			}
			MioSelect=MioSelect.Substring(0,MioSelect.Length-2);
			string[] MyArrayRicerca={MioSelect};
			
			if (AvviaDebug==true)
				DatiTabella.DebugQuery(MyArrayRicerca,"CONEVRSIONEUM");
			DataSet MyCollDoc = new DataSet();
			MyCollDoc=DatiTabella.RicercaDataset(MioSelect);
			MyCollDoc.Tables[0].TableName=DatiTabella.NomeTabella;
			return MyCollDoc;
		}
	}
}
