/*
 * Reads order headers from table CALLCORDINI into DataSets and defines a header record with order
 * and delivery dates. TabellaOrdiniCallCenter selects year, number and the two dates.
 * TabellaOrdiniCallCenterGamma also joins GM_CG44_CLIFOR on the registry code to add the customer
 * name, and keeps only rows with CG44_TIPOCF = 0. Both build their WHERE and ORDER BY clauses from
 * caller strings, renaming the first result table after the table name.
 */
using Bralarex.Database;
namespace ValtaVio.Tabelle
{
	public class TabellaOrdiniCallCenter: TabellaDatabase
	{
		System.Data.DataSet oMydst;

		public TabellaOrdiniCallCenter()
		{
            
		}

        public TabellaOrdiniCallCenter(Bralarex.Database.DatabaseBralarex DatabaseBralarex2)
			: base(DatabaseBralarex2, "CALLCORDINI")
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

		/// <summary>
		/// Year and number come out as ANNO and NUMERO. A single-space first criterion cuts "WHERE
		/// " and drops all filtering; otherwise each criterion is parenthesised and joined with
		/// AND, and ordinamento must name at least one column.
		/// </summary>
		public System.Data.DataSet RicercaDataset(string[] criteri, string[] ordinamento)
		{
            string myQuery = "SELECT  CALLCNNO AS ANNO, CALLCNUMR AS NUMERO, DATAORDINE,DATACONSEGNA  FROM  CALLCORDINI  " +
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
				DatiTabella.DebugQuery(MyArrayQuery, "CallCenter_Ordini_dataset");
			}

			System.Data.DataSet myDataset=new System.Data.DataSet(); 

			myDataset=DatiTabella.RicercaDataset(myQuery);
			myDataset.Tables[0].TableName = DatiTabella.NomeTabella;
			return myDataset;
		}

	
	}


	public class TabellaOrdiniCallCenterGamma: TabellaDatabase
	{
		System.Data.DataSet oMydst;

		public TabellaOrdiniCallCenterGamma()
		{
            
		}

        public TabellaOrdiniCallCenterGamma(Bralarex.Database.DatabaseBralarex DatabaseBralarex2)
			: base(DatabaseBralarex2, "CALLCORDINI")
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

		public System.Data.DataSet RicercaDataset(string[] criteri, string[] ordinamento)
		{
            string myQuery = "SELECT  CALLCNNO AS ANNO, CALLCNUMR AS NUMERO, CALLCORDINI.DATAORDINE, CALLCORDINI.DATACONSEGNA, " +
				" GM_CG44_CLIFOR.CG16_RAGSOANAG AS CLIENTE " +
				" FROM  CALLCORDINI  INNER JOIN GM_CG44_CLIFOR  " +
				" ON CALLCORDINI.CODICEANAGR = GM_CG44_CLIFOR.CG44_CLIFOR WHERE " +
				" (CG44_TIPOCF = 0) AND ";
               

		
			// Prima sona mi assicuro quanto ho messo dei comndi di ricerca
			int i = 0;
			// Here a single-space first criterion cuts only the trailing "AND ", so the fixed
			// filter (CG44_TIPOCF = 0) still applies; given criteria follow it, as in (CG44_TIPOCF
			// = 0) AND (X).
			if (criteri[0] == " ")
			{
				myQuery = myQuery.Substring(0,myQuery.Length-4);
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
				DatiTabella.DebugQuery(MyArrayQuery, "CallCenter_Ordini_dataset");
			}

			System.Data.DataSet myDataset=new System.Data.DataSet(); 

			myDataset=DatiTabella.RicercaDataset(myQuery);
			myDataset.Tables[0].TableName = DatiTabella.NomeTabella;
			return myDataset;
		}

	
	}
	/// <summary>
	/// Dates are held as plain integers; Anno and Numero come from the base record.
	/// </summary>
	public class TestataOrdiniCallCenter : RecordDocumentiIntestati
	{
		private RecordRubricaAnagrafici _RecordRubrica;
		private int iDataOrdine;
		private int iDataConsegna;

		public int  DataOrdine
		{
			get
			{
				return iDataOrdine;
			}
			set
			{
				iDataOrdine=value;
			}
		}
	


		public int DataConsegna
		{
			get
			{
				return iDataConsegna;
			}
			set
			{
				iDataConsegna=value;
			}
		}
		public RecordRubricaAnagrafici RecordRubrica
		{
			get
			{
				return _RecordRubrica;
			}
			set
			{
				_RecordRubrica=value;
			}
		}


		/// <summary>
		/// Both constructors zero the dates and create a new RecordRubricaAnagrafici, so
		/// RecordRubrica is not null after construction.
		/// </summary>
		public TestataOrdiniCallCenter() 
		{
			_RecordRubrica = new RecordRubricaAnagrafici();
			DataConsegna=0;
			DataOrdine = 0;
			
		}
		public TestataOrdiniCallCenter(int anno, int numero) 
		{
			this.Anno = anno;
			this.Numero=numero;

			_RecordRubrica = new RecordRubricaAnagrafici();
			DataConsegna=0;
			DataOrdine = 0;
			
		}
	}
		
}
