/*
 * Holds one movement header, adding a linked-document reference, a delivery-note record and an
 * origin string to its base record. The DataRow constructor reads the column aliases that
 * TabellaTestateMovimenti.RicercaDataset produces. ContaRighe counts the header's rows in MGMOV00F
 * through a new TabellaRigheMovimenti on the same database.
 */
using System;
using System.Data;

namespace ValtaVio.Tabelle
{
	/// <summary>
	/// Oggetto contenente una testata movimento.
	/// </summary>
	public class TestataMovimento2 : RecordDocumentiIntestati 
	{

		private RecordDocumentiIntestati _RecordTestataDocumentiLegati = null; 
		private RecordDDT _RecordDDT;		
		private string sOrigineMovimento;
	
		public RecordDocumentiIntestati RecordTestataDocumentiLegati 
		{
			get
			{
				return _RecordTestataDocumentiLegati;    
			}
			set
			{
				_RecordTestataDocumentiLegati = value;
			}
		}

		public RecordDDT RecordDDT 
		{
			get
			{
				return _RecordDDT;    
			}
			set
			{
				_RecordDDT = value;
			}
		}
	
		public string OrigineMovimento
		{
			get
			{
				return sOrigineMovimento;
			}
			set
			{
				// An empty origin is stored as a single space; a null value throws at Length.
				if(value.Length == 0)
				{
					value =  " ";
				}

				sOrigineMovimento = value;
			}
		}
	
		/// <summary>
		/// Costruttore
		/// </summary>
		/// <param name="anno">Anno movimento</param>
		/// <param name="numero">Numero movimento</param>
		public TestataMovimento2(int anno, int numero): base(anno, numero)
		{
			_RecordDDT = new	RecordDDT();
			_RecordTestataDocumentiLegati = new RecordDocumentiIntestati();
		}
		
		/// <summary>
		/// Costruttore vuoto
		/// </summary>
		public TestataMovimento2()
		{
			_RecordDDT = new	RecordDDT();
			_RecordTestataDocumentiLegati = new RecordDocumentiIntestati();
		}

		/// <summary>
		/// Costruttore con riga sql 
		/// </summary>
		/// <param name="riga">Riga dal database</param>
		public TestataMovimento2(DataRow riga) : this()
		{
			// Each try block swallows any error, so a null or bad value leaves the default. Fields
			// after the failing one in the same block stay unset too: a null DATAREG also leaves
			// DataBolla and NumeroBolla unset.
			try
			{
				base.Anno  = Convert.ToInt32(riga["ANNO"]);  
				base.Numero  = Convert.ToInt32(riga["NUMERO"]);  
			}
			catch
			{}

			// A missing column here, outside any try, makes the constructor throw.
			this.RecordTipoDoc.Codice = riga["TIPODOC"].ToString();
			if (riga["DESCRTIPODOC"] != DBNull.Value)
			{
				this.RecordTipoDoc.Descrizione = riga["DESCRTIPODOC"].ToString();
			}

			try
			{
				base.DataCreazione = Convert.ToInt32(riga["DATAREG"]);	
				RecordDDT.DataBolla = Convert.ToInt32(riga["DATABOLLA"]);
				RecordDDT.NumeroBolla = Convert.ToInt32(riga["NUMEROBOLLA"]);
			}
			catch
			{}

			// A DBNull suffix becomes an empty string.
			RecordDDT.SuffBolla = Convert.ToString(riga["SUFFISSOBOLLA"]);
			
			try
			{
				this.RecordAnagrafico.PreCodice = Convert.ToInt32(riga["PRECODICE"]);
				this.RecordAnagrafico.Codice = Convert.ToInt32(riga["CODICE"]);			
				base.Contatore = Convert.ToInt32(riga["CONTA"]);
			}
			catch
			{}
			
			this.RecordAnagrafico.RecordIVA.Codice = Convert.ToString(riga["IVA"]);
			
			if (riga["ANAGRAFICO"] != DBNull.Value)
			{
				this.RecordAnagrafico.Descrizione = Convert.ToString(riga["ANAGRAFICO"]);
			}
			
			try
			{
				_RecordTestataDocumentiLegati.Anno = Convert.ToInt32(riga["ANNODOCRIFTEST"]);
				_RecordTestataDocumentiLegati.Numero = Convert.ToInt32(riga["NUMRDOCRIFTEST"]);
			}
			catch
			{}
			
			// Goes through the setter, so an empty or DBNull value becomes a single space.
			OrigineMovimento = Convert.ToString(riga["TIPODOCRIFTEST"]);
		}
	

		/// <summary>
		/// Restituisce il numero totale di righe contenute per il movimento corrente
		/// </summary>
		public int ContaRighe()
		{
			// Counts rows matching this header's Anno and Numero through ContaRecord.
			TabellaRigheMovimenti TR = new TabellaRigheMovimenti(base.DatabaseBralarex);
			string condizioni = "MGMOV00F.MAANOR = {0}";
			condizioni = string.Format(condizioni, Anno);
			string condizioni2 = "MGMOV00F.MANORD = {0}";
			condizioni2 = string.Format(condizioni2, Numero);
			
			string[] camporicerca = {condizioni, condizioni2};
			return TR.DatiTabella.ContaRecord(camporicerca);
		}

		public int ContaRighe(string[] MyArrayRicerca)
		{
			// Takes caller-built criteria as raw SQL, counted in the MGMOV00F rows table.
			TabellaRigheMovimenti TR = new TabellaRigheMovimenti(base.DatabaseBralarex);
			return TR.DatiTabella.ContaRecord(MyArrayRicerca);
		}

	}
}
