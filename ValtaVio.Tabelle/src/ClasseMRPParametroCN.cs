using System;
using System.Data.SqlClient;

namespace ValtaVio.Tabelle
{
	/// <summary>
	/// Summary description for RecordClasseParametroMRP.
	/// </summary>
	public class RecordClasseParametroMRP : RecordCodiceStringa
	{
		private TabellaParametriMRP _TabellaParametri = null;
		private bool bUsaGiacenza = true;
		private bool bUsaOrdCli = true; 
		private bool bUsaOrdPro = true; 
		private bool bUsaOrdAcq = true;
		private bool bAccorpaProposte = true;

		#region Get - set

		public TabellaParametriMRP TabellaParametri
		{
			get{return _TabellaParametri;}
			set{_TabellaParametri = value;}
		}

		public bool AccorpaProposte
		{
			get{return bAccorpaProposte;}
			set{bAccorpaProposte = value;}
		}
		public bool UsaGiacenza
		{
			get{return bUsaGiacenza;}
			set{bUsaGiacenza = value;}
		}
		public bool UsaOrdAcq
		{
			get{return bUsaOrdAcq;}
			set{bUsaOrdAcq = value;}
		}
		public bool UsaOrdCli
		{
			get{return bUsaOrdCli;}
			set{bUsaOrdCli = value;}
		}
		public bool UsaOrdPro
		{
			get{return bUsaOrdPro;}
			set{bUsaOrdPro = value;}
		}
		#endregion

		public RecordClasseParametroMRP()
		{		
		}

		public bool CaricaDati()
		{
			try
			{
				TabellaClassiParametriMRP classiMRP = new TabellaClassiParametriMRP(base.DatabaseBralarex);
				classiMRP.CreaCollezione(base.Codice);
				if (classiMRP != null && classiMRP.Count > 0)
				{
					this.TabellaParametri = classiMRP.Item(0).TabellaParametri;
					this.UsaGiacenza = classiMRP.Item(0).UsaGiacenza;
					this.UsaOrdAcq = classiMRP.Item(0).UsaOrdAcq;
					this.UsaOrdCli = classiMRP.Item(0).UsaOrdCli;
					this.UsaOrdPro = classiMRP.Item(0).UsaOrdPro;
					this.AccorpaProposte = classiMRP.Item(0).AccorpaProposte;
					return true;
				}
				else return false;
			}
			catch
			{
				return false;
			}
		}
	}

	

	/// <summary>
	/// Summary description for RecordParametroMRP.
	/// </summary>
	public class RecordParametroMRP : RecordCodiceStringa
	{
		private string sTipoDato = "";
		private int iRiga = 0;	
		private RecordMagazzino _RecordMagazzinoFinale = null;
		private string sArticoloInizio = "";
		private string sArticoloFine = "ZZZZZZZZZZZZZZZZZZ";
		private int iAnnoInizio = 0;
		private int iAnnoFine = 999;
		private int iNumeroInizio = 0;
		private int iNumeroFine = 99999999;
		private int iPrecodiceAnagrafico=0;
		private int iCodiceAnagrafico=0;
		private int iRigaInizio=0;
		private int iRigaFine=1000;
		private string sCommessaInizio="";
		private string sCommessaFine="ZZZZZZZZZZZ";


		#region Get-set

		public string CommessaFine
		{
			get { return sCommessaFine; }
			set { sCommessaFine = value; }
		}

		public string CommessaInizio
		{
			get { return sCommessaInizio; }
			set { sCommessaInizio = value; }
		}

		public int RigaInizio
		{
			get { return iRigaInizio; }
			set { iRigaInizio = value; }
		}

		public int RigaFine
		{
			get { return iRigaFine; }
			set { iRigaFine = value; }
		}

		public int CodiceAnagrafico
		{
			get { return iCodiceAnagrafico; }
			set { iCodiceAnagrafico = value; }
		}

		public int PrecodiceAnagrafico
		{
			get { return iPrecodiceAnagrafico; }
			set { iPrecodiceAnagrafico = value; }
		}




		public int AnnoInizio
		{
			get { return iAnnoInizio; }
			set { iAnnoInizio = value; }
		}

		public int AnnoFine
		{
			get { return iAnnoFine; }
			set { iAnnoFine = value; }
		}

		public int NumeroInizio
		{
			get { return iNumeroInizio; }
			set { iNumeroInizio = value; }
		}

		public int NumeroFine
		{
			get { return iNumeroFine; }
			set { iNumeroFine = value; }
		}

		public string ArticoloFine
		{
			get { return sArticoloFine; }
			set { sArticoloFine = value; }
		}

		public string ArticoloInizio
		{
			get { return sArticoloInizio; }
			set { sArticoloInizio = value; }
		}

		public int Riga
		{
			get { return iRiga; }
			set { iRiga = value; }
		}

		public string TipoDato
		{
			get { return sTipoDato; }
			set { sTipoDato = value; }
		}

		public RecordMagazzino RecordMagazzinoFinale
		{
			get { return _RecordMagazzinoFinale;}
			set { _RecordMagazzinoFinale = value;}
		}
		
		#endregion



		public RecordParametroMRP()
		{
			base.Codice = "";
			this.TipoDato = "";
			this._RecordMagazzinoFinale = new RecordMagazzino();
			this._RecordMagazzinoFinale.Codice = 1;
		}
	}

	
	/// <summary>
	/// Descrizione di riepilogo per TabellaClassiParametriMRP.
	/// </summary>

	public class TabellaClassiParametriMRP : TabellaDatabase
	{
		private System.Data.DataSet oMydst; //MyDataSet

	
		public TabellaClassiParametriMRP()
		{
		}
		
		public TabellaClassiParametriMRP(DatabaseBralarex DatabaseBralarex2) : base(DatabaseBralarex2, "MRP_PARAMETRITEST")
		{
		
		}


		#region gestione del get-set

		public System.Data.DataSet MyDataSet 
		{ 
			get { return oMydst; } 
			set { oMydst = value; } 
		} 


		public System.Collections.ArrayList MyLista 
		{ 
			get { return (System.Collections.ArrayList) base.InnerList; } 
		} 

		#endregion


		/// <summary>
		/// CreaCollezione: Metodo per la creazione dell'array list in base all'oggetto di ricerca
		/// </summary>

		public void CreaCollezione()
		{
			//basta solo inserire nell' array MyArrayRicerca, i capi che serviono alla clausola WHERE
			//dell' SQL che sarà creata da RicercaDataSet
			string ricerca = "MRP_PARAMETRITEST.CONTA > 0";
			string[] ricerche = {ricerca};
			CreaCollezione(ricerche);
		}


		public void CreaCollezione(string MRP)
		{
			string ricerca = "MRP_PARAMETRITEST.MRP = '{0}'";
			ricerca = String.Format(ricerca, SqlBralarex.StringaSql(MRP));

			string[] ricerche = {ricerca};
			CreaCollezione(ricerche);
		}

		/// <summary>
		/// CreaCollezione: Metodo per la creazione dell'array list della collezione contenente i record della tabella.
		/// </summary>
		/// <param name="MyArrayRicerca"></param>

		public void CreaCollezione(string[] MyArrayRicerca)
		{
			string[] ordinamento = {"MRP"}; // dichiarazioni della variabili locali
			MyDataSet = RicercaDataset(MyArrayRicerca, ordinamento);

			if(MyDataSet.Tables[DatiTabella.NomeTabella] != null)
			{
				// devo inizializzare l'istanza dell'oggetto che sarà la 'nuova' collezione
				this.RemoveAll();

				RecordClasseParametroMRP rec;
				foreach (System.Data.DataRow dr in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
				{
					rec = new RecordClasseParametroMRP();
					rec.Codice = Convert.ToString(dr["MRP"]).Trim();
					rec.Descrizione = dr["DESCRIZIONE"].ToString();
					
					if (Convert.ToInt32(dr["USAGIACENZE"]) == 1)
					{
						rec.UsaGiacenza = true;
					}
					else
					{
						rec.UsaGiacenza = false;
					}
					if (Convert.ToInt32(dr["USAORDCLI"]) == 1)
					{
						rec.UsaOrdCli = true;
					}
					else
					{
						rec.UsaOrdCli = false;
					}
					if (Convert.ToInt32(dr["USAORDPRO"]) == 1)
					{
						rec.UsaOrdPro = true;
					}
					else
					{
						rec.UsaOrdPro = false;
					}
					if (Convert.ToInt32(dr["USAORDACQ"]) == 1)
					{
						rec.UsaOrdAcq = true;
					}
					else
					{
						rec.UsaOrdAcq = false;
					}
					if (Convert.ToInt32(dr["ACCORPAPROPOSTE"]) == 1)
					{
						rec.AccorpaProposte = true;
					}
					else
					{
						rec.AccorpaProposte = false;
					}
					rec.Contatore = Convert.ToInt32(dr["CONTA"]);
					rec.TabellaParametri = new TabellaParametriMRP(base.DatabaseBralarex);
					rec.TabellaParametri.CreaCollezione(rec.Codice);
					this.Add(rec);
				}
			}
		}
		/// <summary>
		/// DATABINDING SU DATASET: è un metodo per popolare la collezione in base ad un dataset già creato
		/// </summary>
		/// <param name="dst"></param>

		public void DataBinding(System.Data.DataSet dst) //metodo per il DATABINDING su dataset
		{
			MyDataSet = dst;
		}


		/// <summary>
		/// DataMember: è un metodo per la creazione o dell'array list, si sceglie la tabella del dataset da cui
		/// prendere in base al "nomeTabella".
		/// </summary>
		/// <param name="nomeTabella"></param>

		public void DataMember(string nomeTabella)
		{
			if (MyDataSet != null)
			{
				RecordClasseParametroMRP rec;
				foreach (System.Data.DataRow dr in MyDataSet.Tables[nomeTabella].Rows)
				{
					rec = new RecordClasseParametroMRP();
					rec.Codice = Convert.ToString(dr["MRP"]).Trim();
					rec.Descrizione = dr["DESCRIZIONE"].ToString();
					if (Convert.ToInt32(dr["USAGIACENZE"]) == 1)
					{
						rec.UsaGiacenza = true;
					}
					else
					{
						rec.UsaGiacenza = false;
					}
					if (Convert.ToInt32(dr["USAORDCLI"]) == 1)
					{
						rec.UsaOrdCli = true;
					}
					else
					{
						rec.UsaOrdCli = false;
					}
					if (Convert.ToInt32(dr["USAORDPRO"]) == 1)
					{
						rec.UsaOrdPro = true;
					}
					else
					{
						rec.UsaOrdPro = false;
					}
					if (Convert.ToInt32(dr["USAORDACQ"]) == 1)
					{
						rec.UsaOrdAcq = true;
					}
					else
					{
						rec.UsaOrdAcq = false;
					}
					rec.AccorpaProposte = (Convert.ToInt32(dr["ACCORPAPROPOSTE"]) == 1);
					rec.Contatore = Convert.ToInt32(dr["CONTA"]);

					rec.TabellaParametri = new TabellaParametriMRP(base.DatabaseBralarex);
					rec.TabellaParametri.CreaCollezione(rec.Codice);
					this.Add(rec);
				}
			}
			else
			{
			}
		}



		// Metodi per la manipolazione della collezione



		/// <summary>
		/// Add: aggiunge un elemento alla collezione
		/// </summary>
		/// <param name="Value">Record da aggiungere</param>
		/// <returns>l'elemento inserito ({Value}) o null se non avviene l'inserimento</returns>

		public RecordClasseParametroMRP Add(RecordClasseParametroMRP Value)
		{
			if (!Cerca(Value))
			{
				base.InnerList.Add(Value);
				return Value;
			}
			else
				return null;
		}



		/// <summary>
		/// Item: ritorna l'elemento della collezione in base all'index
		/// </summary>
		/// <param name="Index">numerica: posizione nella collezione del record ricercato</param>
		/// <returns>Record corrispondente all'index</returns>

		public RecordClasseParametroMRP Item(int Index)
		{
			return (RecordClasseParametroMRP)base.InnerList[Index];
		}


		/// <summary>
		/// Item: ritorna l'elemento della collezione in base all'oggetto passato come parametro.
		/// La ricerca dell'oggetto viene fatto internamente alla collezione grazie ai metodi
		/// equals e getHashCode dell'oggetto
		/// </summary>
		/// <param name="record">Record ricercato</param>
		/// <returns>Record ricercato</returns>

		public RecordClasseParametroMRP Item(RecordClasseParametroMRP record)
		{
			int i = base.InnerList.IndexOf(record);
			return (RecordClasseParametroMRP)base.InnerList[i];
		}


		/// <summary>
		/// Cerca: metodo per la ricerca dell'esistenza di un oggetto all'interno della collezione
		/// </summary>
		/// <param name="record">record cercato</param>
		/// <returns>true: l'elemento è presente nella collezione, false: non presente</returns>

		public bool Cerca(RecordClasseParametroMRP record)
		{
			bool trovato = false;
			foreach(RecordClasseParametroMRP c in base.InnerList)
			{
				if (c.Codice == record.Codice)
				{
					trovato = true;
					break;
				}
			}
			return trovato;
		}


		/// <summary>
		/// RemoveAll: elimina tutta la collezione
		/// </summary>

		public void RemoveAll()
		{
			this.Clear();
		}


		/// <summary>
		/// Remove: elimina un oggetto dalla collezione andando a cercare l'oggetto all'interno della collezione
		/// </summary>
		/// <param name="record">oggetto da eliminare</param>

		public void Remove(RecordClasseParametroMRP record)
		{
			base.InnerList.Remove(record);
		}


		/// <summary>
		/// Remove: elimina l'oggetto nella collezione con l'indice passato
		/// </summary>
		/// <param name="Index">intero: posizione nella collezione dell'elemento da eliminare</param>

		public void Remove(int Index)
		{
			RecordClasseParametroMRP r = (RecordClasseParametroMRP)base.InnerList[Index];
			if (r != null)
				base.InnerList.Remove(r);
		}

	

		#region ORDINAMENTO INSERTION SORT CON PARAMETRI PASSATI CON VIRGOLA

		/// <summary>
		/// Compare: esegue la comparazione di due oggetti da inserire nella collezione per il sorting utillizzato nel metodo Sort.
		/// Tiene conto dei criteri di sorting assegnati alla classe
		/// </summary>
		/// <param name="a">oggetto 1</param>
		/// <param name="b">oggetto 2</param>
		/// <returns>
		/// 0 se a e b sono uguali; 
		/// 1 se a e maggiore di b;
		/// -1 se b e maggiore di a.
		/// </returns>

		public int Compare(object a, object b)
		{
			int result = 0;

			result = ((RecordClasseParametroMRP)a).Codice.CompareTo(((RecordClasseParametroMRP)b).Codice);
			return result;


		}

		/// <summary>
		/// Sort: algoritmo di sorting della collezione: insertion Sort - PARAMETRI PASSATI CON VIRGOLA
		/// </summary>
		/// <param name="beginIndex">indice dell'array da cui iniziare</param>

		public void Sort(int beginIndex)
		{
			if (beginIndex >= this.List.Count)
			{
				// se beginIndex è maggiore o uguale alla fine del vettore non si esegue il sort
			}
			else
			{
				for (int i = beginIndex; i < this.List.Count; i++)
				{
					// prende l'oggetto in stato correte e lo spostta nella posizione appropriata a destra,
					// facendo scalare gli altri oggetti.
					object x = this.List[i]; // selects the object in current state
					int j = i - 1;

					while ((j >= 0) && (Compare(this.List[j], x) > 0)) // find the appropriate position to
					{	// Move object at this.List[j] one position to the right
						this.List[j+1] = this.List[j];
						j--;
					}
					// Insert moving object once found its appropriate position
					this.List[j+1] = (RecordClasseParametroMRP)x; 
				}
			}
		}

		#endregion


		/// <summary>
		/// ControllaRecord: esegue una ricerca sulla tabella per cercare un'occorenza
		/// </summary>
		/// <param name="codice">Chiave univoca: primo parametro della ricerca</param>
		/// <returns>true: esiste un'occorrenza sulla base dati, false: non esiste un record</returns>

		public bool ControllaRecord(string codice)
		{
			string ricerca = "MRP_PARAMETRITEST.MRP = '{0}'";
			ricerca = String.Format(ricerca, SqlBralarex.StringaSql(codice));
			string[] ricerche = {ricerca};
			return DatiTabella.ControllaRecord(ricerche);

		}


		/// <summary>
		/// Insert: inserisce in base dati il record passato in ingresso e ne ritorna un'ulteriore istanza
		/// </summary>
		/// <param name="record">record da inserire</param>
		/// <returns>record inserito o null: se non avviene l'inserimento</returns>

		public RecordClasseParametroMRP Insert(RecordClasseParametroMRP record)
		{
			int Giac =0;
			if (record.UsaGiacenza==true) Giac=1;
			int OAcq=0;
			if (record.UsaOrdAcq==true) OAcq=1;
			int OCli=0;
			if (record.UsaOrdCli==true) OCli=1;
			int OPro=0;
			if (record.UsaOrdPro==true) OPro=1;
			int Accorpa=0;
			if (record.AccorpaProposte==true) Accorpa=1;
			string sql = "INSERT INTO MRP_PARAMETRITEST (MRP, DESCRIZIONE, DATACREAZIONE, USAGIACENZE, " +
				" UTENTE,CONTA, USAORDACQ,  USAORDCLI,  USAORDPRO,  ACCORPAPROPOSTE  )  VALUES ('{0}', '{1}', " +
				" {2},{3},{4}, {5}, {6},{7},{8},{9})";
			int MyContatore = DatiTabella.UltimoContatore() + 1;
			string ricerca = "MRP_PARAMETRITEST.MRP = '{0}'";
			ricerca = String.Format(ricerca, SqlBralarex.StringaSql(record.Codice));
			string[] ricerche = {ricerca};
			if (DatiTabella.ControllaRecord(ricerche) == false) // controlla che il record non esista già
			{
				record.Contatore=MyContatore;
				sql = String.Format(sql, SqlBralarex.StringaSql(record.Codice), SqlBralarex.StringaSql(record.Descrizione), record.DataOggi, Giac , record.Utente, record.Contatore , OAcq,OCli,OPro, Accorpa);
				string[] stringhe = {sql};
				if (AvviaDebug)
				{
					DatiTabella.DebugQuery(stringhe, "MRP_PARAMETRITEST_insert_dataset");
				}
				if (DatiTabella.EseguiComandi(stringhe))
					return record;
				else
					return null;
			}
			else
				return null;
		}


		/// <summary>
		/// Update: esegue l'aggiornamento dei dati di una tabella in base alla chiave univoca
		/// </summary>
		/// <param name="record">record contenente le informazioni da aggiornare e la chiave univoca</param>
		/// <returns>true: se l'operazione è andata a buon fine; false: se non ha agito su nessun record</returns>

		public bool Update(RecordClasseParametroMRP record)
		{
			int Giac =0;
			if (record.UsaGiacenza==true) Giac=1;
			int OAcq=0;
			if (record.UsaOrdAcq==true) OAcq=1;
			int OCli=0;
			if (record.UsaOrdCli==true) OCli=1;
			int OPro=0;
			if (record.UsaOrdPro==true) OPro=1;
			int Accorpa=0;
			if (record.AccorpaProposte==true) Accorpa=1;

			string sql = "UPDATE MRP_PARAMETRITEST " +
				" SET  DATAMODIFICA = {1},  USAGIACENZE = {2},  DESCRIZIONE = '{3}',  USAORDACQ = {4}, " +
				" USAORDCLI = {5},  USAORDPRO = {6},  ACCORPAPROPOSTE = {7} " +
				" WHERE ( (MRP ='{0}') )";
			sql = String.Format(sql, SqlBralarex.StringaSql(record.Codice), record.DataOggi, Giac, SqlBralarex.StringaSql(record.Descrizione), OAcq, OCli, OPro, Accorpa);
			string[] stringhe = {sql};

			if (AvviaDebug)
			{
				DatiTabella.DebugQuery(stringhe, "MRP_PARAMETRITEST_update_dataset");
			}
			return DatiTabella.EseguiComandi(stringhe);

		}


		/// <summary>Metodo Delete
		/// 	Esegue la cancellazione di un record identificato dalla chiave univoca
		/// </summary>
		/// <param name="record"></param>
		/// <returns>
		///		TRUE : se l'operazione va a buon fine (almeno un errore)
		///		FALSE : se il reccord non esiste
		/// </returns>

		public bool Delete(RecordClasseParametroMRP record)
		{
			string sql = "DELETE FROM MRP_PARAMETRITEST " +
				" WHERE " +
				" (MRP ='{0}')";
			sql = String.Format(sql, SqlBralarex.StringaSql(record.Codice));
			string[] stringhe = {sql};
			if (AvviaDebug)
			{
				DatiTabella.DebugQuery(stringhe, "MRP_PARAMETRITEST_DELETE_dataset");
			}
			return DatiTabella.EseguiComandi(stringhe);

		}




		/// <summary>
		/// RicercaDataset: esegue la query di selezione sandando come risultato un dataset
		/// </summary>
		/// <param name="criteri">stringa contenente la clausola WHERE dell'SQL da eseguire</param>
		/// <param name="ordinamento">stringa contenente la clausola Order Coloumns dell'SQL da eseguire</param>
		/// <returns>System.DataSet risultato della ricerca</returns>

		public System.Data.DataSet RicercaDataset(string [] criteri, string[] ordinamento)
		{
			string SQL = "SELECT * FROM  MRP_PARAMETRITEST WHERE ";
			int i = 0;
			if (criteri[0] == " ")
			{
				SQL = SQL.Substring(0, SQL.Length - 6); //toglie il WHERE
			}
			else
			{
				while (i < criteri.Length)
				{
					SQL = SQL + "(" + criteri[i] + ") AND ";
					i++;
				}
				SQL = SQL.Substring(0, SQL.Length - 4); //toglie l'ultimo AND
			}

			SQL = SQL + " ORDER BY ";
			i = 0;
			while (i<ordinamento.Length)
			{
				SQL = SQL + ordinamento[i] + ", ";
				i++;
			}
			SQL = SQL.Substring(0, SQL.Length - 2);
			if (AvviaDebug)
			{
				string[] comandi = {SQL};
				DatiTabella.DebugQuery(comandi, "MRP_PARAMETRITEST_dataset");
			}
			System.Data.DataSet myDataSet = new System.Data.DataSet();
			myDataSet = DatiTabella.RicercaDataset(SQL);
			myDataSet.Tables[0].TableName = DatiTabella.NomeTabella;
			return myDataSet;
		}

	}

}
