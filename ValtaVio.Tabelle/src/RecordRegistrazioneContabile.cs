/*
 * Models one PRIMANOTA row, keyed by the Anno, Numero and Riga inherited from the base, with
 * document, DareAvere, Partita and causal details. An instance starts with empty sub-records from
 * either the parameterless or the key constructor. It can also be filled column by column from a
 * DataRow, and that constructor chains to the parameterless one first. CalcolaTotaleScadenze sums
 * the SCADENZE amounts linked by Partita and RigaPartita into TotaleScadenze, so that value is
 * stale until it runs. RecuperaDatiRigaPrimanota reloads a few document fields from the PRIMANOTA
 * row matching the key.
 */
using System;
namespace ValtaVio.Tabelle
{
public class RecordRegistrazioneContabile : RecordRigaDocumentiIntestati
	{
		/// <summary>
		/// Every constructor replaces these nulls with fresh instances, so callers can write
		/// through RecordCausaleContabile and RecordRegistroIVA without null checks.
		/// </summary>
		private RecordCausaleContabile _RecordCausaleContabile = null;
		private RecordRegistroIVA _RecordRegistroIVA = null;
		private string sSuffissoFattura = "";
		private string sNumeroRegistrazione = "";
		private int iAnnoEsercizio = 0;
		private int iTipoOperazione = 0;
		private string sCausale;
		private string sNumeroFattura;
		private int iDataDoc;
		private int iRigaGiornale;
		private int iDareAvere;
		/// <summary>
		/// Default origin code; the DataRow constructor overwrites it with the trimmed ORIGINE
		/// column.
		/// </summary>
		private string sOrigine = "MEK";
		/// <summary>
		/// Written by CalcolaTotaleScadenze, which resets it to 0 before each recalculation.
		/// </summary>
		private double dTotaleScadenze = 0;
		private int iPartita;
		private int iRigaPartita;
		private int iProtocollo; 
		#region Costruttori
		public RecordRegistrazioneContabile()
		{
			sCausale = "";
			sNumeroFattura = "0";
			DataDoc = 0;
			RigaGiornale = 0;
			DareAvere = 0;
			_RecordRegistroIVA = new RecordRegistroIVA();
			_RecordCausaleContabile = new RecordCausaleContabile();
            Partita = 0;
            RigaPartita = 0;
            Protocollo = 0;
		}
		/// <summary>
		/// Passes the key to the base, then repeats the defaults of the parameterless constructor;
		/// a default added to one must also be added to the other.
		/// </summary>
		public RecordRegistrazioneContabile(int anno, int numero, int riga)
			: base(anno, numero, riga)
		{
			sCausale = "";
			sNumeroFattura = "0";
			DataDoc = 0;
			RigaGiornale = 0;
			DareAvere = 0;
			_RecordRegistroIVA = new RecordRegistroIVA();
            _RecordCausaleContabile = new RecordCausaleContabile();
            Partita = 0;
            RigaPartita = 0;
            Protocollo = 0;
		}
        public RecordRegistrazioneContabile(System.Data.DataRow riga)
            :this()
		{
            this.Anno = Convert.ToInt32(riga["PRMNANNO"]);
            this.Numero = Convert.ToInt32(riga["PRMNNUMR"]);
            this.Riga = Convert.ToInt32(riga["PRMNRIGA"]);
            this.RecordAnagrafico.PreCodice = Convert.ToInt32(riga["PRECODICEINTEST"]);
            this.RecordAnagrafico.Codice = Convert.ToInt32(riga["CODICEINTEST"]);
            if (riga["BARAGS"] != System.DBNull.Value)
            this.RecordAnagrafico.Descrizione = Convert.ToString(riga["BARAGS"]);
            this.DataCreazione = Convert.ToInt32(riga["DATAREG"]);
            this.Contatore = Convert.ToInt32(riga["CONTA"]);
            // CAUSALE is stored here and again as RecordCausaleContabile.Codice below, so both
            // start out equal.
            this.Causale = Convert.ToString(riga["CAUSALE"]);
            this.DataDoc = Convert.ToInt32(riga["DATADOC"]);
            this.NumeroFattura = Convert.ToString(riga["NUMERODOC"]);
            // An empty or DBNull SUFFISSODOC reaches the setter as "" and is stored as " ".
            this.SuffissoFattura = Convert.ToString(riga["SUFFISSODOC"]);
            this.DareAvere = Convert.ToInt32(riga["DAREAVERE"]);
            this.RecordAnagrafico.RecordValuta.Codice = Convert.ToString(riga["VALUTA"]);
            this.RecordAnagrafico.RecordValuta.DataValuta = Convert.ToInt32(riga["DATAVALUTA"]);
            this.RecordAnagrafico.RecordValuta.CambioValuta = Convert.ToDouble(riga["CAMBIOVALUTA"]);
            this.Importo = Convert.ToDouble(riga["IMPORTO"]);
            this.ImportoValuta = Convert.ToDouble(riga["IMPORTOVALUTA"]);
            this.RecordAnagrafico.RecordPagamento.Codice = Convert.ToString(riga["PAGAMENTO"]);
            this.Partita = Convert.ToInt32(riga["PARTITA"]);
            this.RigaPartita = Convert.ToInt32(riga["RIGAPARTITA"]);
            this.RecordCausaleContabile.Codice =Convert.ToString( riga["CAUSALE"]);
            // Only TIPOCAUSALE is tested: when it is present, DAREAVERECAUSALE must also be
            // non-null. When it is DBNull, the causal record keeps just its code and the defaults
            // of a new RecordCausaleContabile.
            if (riga["TIPOCAUSALE"] != System.DBNull.Value)
            {
                this.RecordCausaleContabile.TipoCausale = Convert.ToString(riga["TIPOCAUSALE"]);
                this.RecordCausaleContabile.Descrizione = Convert.ToString(riga["DESCRCAUSALE"]);
                this.RecordCausaleContabile.RecordRegistroIVA.Codice = Convert.ToString(riga["REGISTROIVA"]);
                this.RecordCausaleContabile.DareAvere = Convert.ToInt32(riga["DAREAVERECAUSALE"]);
            }
            this.Note = Convert.ToString(riga["NOTE"]).TrimEnd();
            this.Origine = Convert.ToString(riga["ORIGINE"]).TrimEnd();
            this.RecordAnagrafico.RitenutaAcconto =riga["GESTITARITENUTA"].ToString().Trim();
            this.RecordAnagrafico.RecordRitenutaAcconto.Codice = riga["CODICETRIBUTO"].ToString().Trim();
            // When DESCRRITENUTA is present, VALRITENUTA and CASSAPREV must be non-null. Otherwise
            // the description and both Aliquota values are set explicitly to "" and 0.
            if (riga["DESCRRITENUTA"] != System.DBNull.Value)
            {
                this.RecordAnagrafico.RecordRitenutaAcconto.Descrizione = riga["DESCRRITENUTA"].ToString().Trim();
                this.RecordAnagrafico.RecordRitenutaAcconto.Aliquota = Convert.ToDouble(riga["VALRITENUTA"]);
                this.RecordAnagrafico.RecordRitenutaAcconto.AliquotaCassaPrevidenza = Convert.ToDouble(riga["CASSAPREV"]);
            }
            else
            {
                this.RecordAnagrafico.RecordRitenutaAcconto.Descrizione = "";
                this.RecordAnagrafico.RecordRitenutaAcconto.Aliquota = 0;
                this.RecordAnagrafico.RecordRitenutaAcconto.AliquotaCassaPrevidenza = 0;
            }
            this.RecordAnagrafico.RecordContoCorrente.Codice = Convert.ToInt32(riga["CONTOCCMIO"]);
		}
        #endregion
		#region Proprieta
		public double TotaleScadenze
		{
			get { return dTotaleScadenze;}
			set{dTotaleScadenze = value;}
		}
		public string Origine
		{
			get { return sOrigine; }
			set { sOrigine = value; }
		}
		public int TipoOperazione
		{
			get { return iTipoOperazione; }
			set { iTipoOperazione = value; }
		}
		public int AnnoEsercizio
		{
			get { return iAnnoEsercizio; }
			set { iAnnoEsercizio = value; }
		}
		public string NumeroRegistrazione
		{
			get { return sNumeroRegistrazione; }
			set { sNumeroRegistrazione = value; }
		}
		public string SuffissoFattura
		{
			get { return sSuffissoFattura; }
			// Empty input is stored as a single space, so "" becomes " "; a null value throws
			// NullReferenceException on Length.
			set { if(value.Length ==0) value= " ";sSuffissoFattura = value; }
		}
		public string Causale
		{
			get { return sCausale; }
			set { sCausale = value; }
		}
		public string NumeroFattura
		{
			get { return sNumeroFattura; }
			set { sNumeroFattura = value; }
		}
		public int DataDoc
		{
			get { return iDataDoc; }
			set { iDataDoc = value; }
		}
		public RecordCausaleContabile  RecordCausaleContabile
		{
			get { return _RecordCausaleContabile; }
			set { _RecordCausaleContabile = value; }
		}
		public RecordRegistroIVA RecordRegistroIVA
		{
			get { return _RecordRegistroIVA; }
			set { _RecordRegistroIVA = value; }
		}
		public int RigaGiornale
		{
			get { return iRigaGiornale; }
			set { iRigaGiornale = value; }
		}
		public int DareAvere
		{
			get { return iDareAvere; }
			set { iDareAvere = value; }
		}
		public int Partita
		{
			get { return iPartita; }
			set { iPartita = value; }
		}
		public int RigaPartita
		{
			get { return iRigaPartita; }
			set { iRigaPartita = value; }
		}
        public int Protocollo
		{
			get { return iProtocollo; }
			set { iProtocollo = value; }
        }
		#endregion
		/// <summary>
		/// restituisce una nuova testata fattura vuota
		/// </summary>
		/// <returns></returns>
		public TestataFattura RecuperaFattura()
           {
               TestataFattura fattura = new TestataFattura();
               return fattura;
           }

        #region   "Ritorna Datitatabella e aggiorna spese automatiche"
        /// <summary>
        /// controlla la presenza di scadenze per la riga di primanota e sistema la presenza e l' importo in this.dTotaleScadenze 
        /// </summary>
        /// <returns></returns>
        public  bool CalcolaTotaleScadenze()
        {
            // Resetting first means a lookup with no rows leaves the total at 0 and returns false.
            dTotaleScadenze = 0;
            TabellaScadenze TabellaScadenze = new TabellaScadenze(DatabaseBralarex);
            // Both criteria are formatted from the int keys and passed together to RicercaDataset;
            // the RATA ordering does not change the sum.
            string sCriterio = "SCADENZE.PARTITA = {0}";
            sCriterio = string.Format(sCriterio, Partita);
            string sCriterio1 = "SCADENZE.RIGAPARTITA = {0}";
            sCriterio1 = string.Format(sCriterio1, RigaPartita);
            string[] sCriteri = { sCriterio, sCriterio1 };
            string[] sOrdine = { "SCADENZE.RATA" };
            System.Data.DataSet dstScadenze = new System.Data.DataSet();
            dstScadenze = TabellaScadenze.RicercaDataset(sCriteri,sOrdine);
            if (dstScadenze.Tables[TabellaScadenze.DatiTabella.NomeTabella].Rows.Count > 0)
            {
               foreach (System.Data.DataRow MyRiga in dstScadenze.Tables[TabellaScadenze.DatiTabella.NomeTabella].Rows)
               {
                   dTotaleScadenze = dTotaleScadenze + Convert.ToDouble( MyRiga["IMPORTO"]);
               }
               return true;
            }
            else
                return false;
        }
        /// <summary>
          /// recupera alla ricerca le informazioni per la registrazione contabile nella tabella primanota dati anno numero riga
          /// </summary>
          /// <returns></returns>
        public bool RecuperaDatiRigaPrimanota()
        {
            // Filters on the inherited Anno, Numero and Riga, so the key must be set first, for
            // example by the key constructor or the DataRow constructor.
            TabellaPrimaNota primanota = new TabellaPrimaNota(DatabaseBralarex);
            primanota.AvviaDebug=true;
            string sCriterio = "PRIMANOTA.PRMNANNO = {0}";
            sCriterio = string.Format(sCriterio,Anno);
            string sCriterio1 = "PRIMANOTA.PRMNNUMR = {0}";
            sCriterio1 = string.Format(sCriterio1, Numero);
            string sCriterio2 = "PRIMANOTA.PRMNRIGA = {0}";
            sCriterio2 = string.Format(sCriterio2, Riga);
            string[] sCriteri = { sCriterio, sCriterio1, sCriterio2 };
            string[] sOrdine = { "PRIMANOTA.PRMNRIGA" };
            System.Data.DataSet MiodstRicerca1 = new System.Data.DataSet();
            MiodstRicerca1 = primanota.RicercaDatasetSemplice(sCriteri, sOrdine);
            // Only an exact single match counts; zero or duplicate rows return false and leave
            // every field unchanged. The causal code goes to RecordCausaleContabile.Codice, not to
            // the Causale property.
            if (MiodstRicerca1.Tables[primanota.DatiTabella.NomeTabella].Rows.Count == 1)
            {
                Importo = Convert.ToDouble(MiodstRicerca1.Tables[primanota.DatiTabella.NomeTabella].Rows[0]["IMPORTO"]);
                this.RecordCausaleContabile.Codice = Convert.ToString(MiodstRicerca1.Tables[primanota.DatiTabella.NomeTabella].Rows[0]["CAUSALE"]);
		        DataDoc = Convert.ToInt32(MiodstRicerca1.Tables[primanota.DatiTabella.NomeTabella].Rows[0]["DATADOC"]);
		        NumeroFattura = Convert.ToString(MiodstRicerca1.Tables[primanota.DatiTabella.NomeTabella].Rows[0]["NUMERODOC"]);
		        SuffissoFattura = Convert.ToString(MiodstRicerca1.Tables[primanota.DatiTabella.NomeTabella].Rows[0]["SUFFISSODOC"]);
                return true;
            }
            else
                return false;
        }
        #endregion
      	}
}
