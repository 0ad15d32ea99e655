/*
 * Holds the header of an outgoing document on top of RecordDocumentiIntestati: Bolla and Fattura
 * numbers, dates and suffixes, transport data, weights and a second RecordAnagrafico, and it loads
 * related rows and comments. Most query methods build filter strings from this.Anno and
 * this.Numero, pass them with an ordering list to a table object built on this.DatabaseBralarex,
 * and read the DataTable named by DatiTabella.NomeTabella. Comment loaders write into the
 * inherited RecordCommento and CollCommenti. RecuperaValoriGaugin instead overwrites Anno, Numero
 * and RecordAnagrafico from one matched row, so it changes which document the later filters
 * target.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml.XPath;
using ValtaVio.Tabelle;
using BralaRex.Web;

namespace ValtaVio.Tabelle
{
    public class TestataDocumentiUscita2	: RecordDocumentiIntestati
	{
        #region campi privati

        /// <summary>
        /// The suffix fields start as empty strings, but their setters turn an empty value into a
        /// single space, so an unset suffix reads "" while one set to "" reads " ".
        /// </summary>
        string sSuffissoBolla = "";
        string sSuffissoFattura = "";
        int iNumeroBolla;
        int iDataBolla;
        RecordCausaleTrasporto _RecordCausaleTrasporto;
        string sAspettoBeni;
        string sCuratoreTrasporto;
        int iNumeroColli;
        int iDataTrasporto;
        int iOraTrasporto;
        int iNumeroFattura;
        int iDataFattura;
        string sTipoFattura = "";
        int iCodiceNumeratoreFiscale = 1;
        double dPesoLordo;
        double dPesoNetto;
        /// <summary>
        /// Every constructor replaces this null initializer with a new RecordAnagrafico, as it does
        /// for the transport-reason record.
        /// </summary>
        RecordAnagrafico _RecordSecondoAnagrafico = null;
           
        #endregion	
    
        #region Constructors

        /// <summary>
        /// All four constructors apply the same defaults after the base constructor runs: numbers
        /// and dates 0, one package, AspettoBeni "A VISTA", and new empty transport-reason and
        /// second-registry records.
        /// </summary>
        public TestataDocumentiUscita2()
        {
            NumeroBolla = 0;
            DataBolla = 0;
            NumeroFattura = 0;
            DataFattura = 0;
            _RecordCausaleTrasporto = new RecordCausaleTrasporto();
            _RecordSecondoAnagrafico = new RecordAnagrafico();
            AspettoBeni = "A VISTA";
            // This goes through the setter, so CuratoreTrasporto actually becomes " " rather than
            // an empty string.
            CuratoreTrasporto = "";
            NumeroColli = 1;
            DataTrasporto = 0;
            OraTrasporto = 0;
            dPesoLordo = 0;
            dPesoNetto = 0;
        }

        public TestataDocumentiUscita2(DatabaseBralarex myDatabase)
            : base(myDatabase)
        {
            NumeroBolla = 0;
            DataBolla = 0;
            NumeroFattura = 0;
            DataFattura = 0;
            _RecordCausaleTrasporto = new RecordCausaleTrasporto();
            _RecordSecondoAnagrafico = new RecordAnagrafico();
            AspettoBeni = "A VISTA";
            CuratoreTrasporto = "";
            NumeroColli = 1;
            DataTrasporto = 0;
            OraTrasporto = 0;
            dPesoLordo = 0;
            dPesoNetto = 0;
        }

        /// <summary>
        /// This overload does not assign the weights, but they keep the field default of 0, so the
        /// resulting state matches the other constructors.
        /// </summary>
        public TestataDocumentiUscita2(int myanno, int mynumero)
            : base(myanno, mynumero)
        {
            NumeroBolla = 0;
            DataBolla = 0;
            NumeroFattura = 0;
            DataFattura = 0;
            _RecordCausaleTrasporto = new RecordCausaleTrasporto();
            _RecordSecondoAnagrafico = new RecordAnagrafico();
            AspettoBeni = "A VISTA";
            CuratoreTrasporto = "";
            NumeroColli = 1;
            DataTrasporto = 0;
            OraTrasporto = 0;
        }

        public TestataDocumentiUscita2(int myanno, int mynumero, DatabaseBralarex myDatabase)
            : base(myanno, mynumero, myDatabase)
        {
            NumeroBolla = 0;
            DataBolla = 0;
            NumeroFattura = 0;
            DataFattura = 0;
            _RecordCausaleTrasporto = new RecordCausaleTrasporto();
            _RecordSecondoAnagrafico = new RecordAnagrafico();
            AspettoBeni = "A VISTA";
            CuratoreTrasporto = "";
            NumeroColli = 1;
            DataTrasporto = 0;
            OraTrasporto = 0;
            dPesoLordo = 0;
            dPesoNetto = 0;
        }
        #endregion	

        #region campi public
        public string SuffissoBolla
        {
            get { return sSuffissoBolla; }
            set
            {
                // The value must not be null, because value.Length throws NullReferenceException
                // before the empty check. An empty string is stored as one space, so SuffissoBolla
                // = "" reads back " ".
                if (value.Length == 0)
                    value = " ";
                sSuffissoBolla = value;
            }
        }

        public int CodiceNumeratoreFiscale
        {
            get { return iCodiceNumeratoreFiscale; }
            set { iCodiceNumeratoreFiscale = value; }
        }

        public string TipoFattura
        {
            get { return sTipoFattura; }
            set { sTipoFattura = value; }
        }

        public string SuffissoFattura
        {
            get { return sSuffissoFattura; }
            set
            {
                // This uses the same empty-to-space rule and null precondition as SuffissoBolla.
                if (value.Length == 0)
                    value = " ";
                sSuffissoFattura = value;
            }
        }
        public double PesoLordo
        {
            get { return dPesoLordo; }
            set { dPesoLordo = value; }
        }
        public double PesoNetto
        {
            get { return dPesoNetto; }
            set { dPesoNetto = value; }
        }
        public int NumeroFattura
        {
            get { return iNumeroFattura; }
            set { iNumeroFattura = value; }
        }

        public int DataFattura
        {
            get { return iDataFattura; }
            set { iDataFattura = value; }
        }

        public int NumeroBolla
        {
            get { return iNumeroBolla; }
            set { iNumeroBolla = value; }
        }

        public int DataBolla
        {
            get { return iDataBolla; }
            set { iDataBolla = value; }
        }

        public RecordCausaleTrasporto RecordCausaleTrasporto
        {
            get { return _RecordCausaleTrasporto; }
            set { _RecordCausaleTrasporto = value; }
        }

        public string AspettoBeni
        {
            get { return sAspettoBeni; }
            set
            {
                // The same empty-to-space rule applies, so AspettoBeni never holds "" once set.
                if (value.Length == 0)
                    value = " ";
                sAspettoBeni = value;
            }
        }

        public string CuratoreTrasporto
        {
            get { return sCuratoreTrasporto; }
            set
            {
                // The same empty-to-space rule applies here.
                if (value.Length == 0)
                    value = " ";
                sCuratoreTrasporto = value;
            }
        }

        public int NumeroColli
        {
            get { return iNumeroColli; }
            set { iNumeroColli = value; }
        }

        public int DataTrasporto
        {
            get { return iDataTrasporto; }
            set { iDataTrasporto = value; }
        }

        public int OraTrasporto
        {
            get { return iOraTrasporto; }
            set { iOraTrasporto = value; }
        }
        public RecordAnagrafico RecordSecondoAnagrafico
        {
            get { return _RecordSecondoAnagrafico; }
            set { _RecordSecondoAnagrafico = value; }
        }

        #endregion

        #region metodi

        /// <summary>
        /// Counts this document's rows by giving ContaRecord two filters and returning its count.
        /// With Anno 7 and Numero 15 the filters are "RIGFA00F.OFANNO = 7" and "RIGFA00F.OFNDOC =
        /// 15".
        /// </summary>
        public int ContaRighe()
		{
			TabellaRigheDocumentiUscita2 DatiRighe=new TabellaRigheDocumentiUscita2(this.DatabaseBralarex);
			
			//ordine
			string sFiltroAnno= "RIGFA00F.OFANNO = {0}";
			sFiltroAnno = string.Format(sFiltroAnno, this.Anno);

			//ordine
			string sFiltroDoc= "RIGFA00F.OFNDOC = {0}";
			sFiltroDoc = string.Format(sFiltroDoc, this.Numero);
			
			string[] ArrayRicerca = {sFiltroAnno, sFiltroDoc};

			return DatiRighe.DatiTabella.ContaRecord(ArrayRicerca);
		}

		/// <summary>
		/// Only the caller's filter strings are used; Anno and Numero are not added, so the caller
		/// must include them to limit the count to this document.
		/// </summary>
		public int ContaRighe(string[] MyArrayRicerca)
		{
			TabellaRigheDocumentiUscita2 DatiRighe=new TabellaRigheDocumentiUscita2(this.DatabaseBralarex);
			
			return DatiRighe.DatiTabella.ContaRecord(MyArrayRicerca);
		}

        /// <summary>
        /// Uses the same year and number filters as ContaRighe plus RFFLG6 different from 'N' and
        /// RFPZNC equal to 0. It returns how many rows match all four.
        /// </summary>
        public int ContaRighePrezzoNullo()
        {
            TabellaRigheDocumentiUscita2 DatiRighe = new TabellaRigheDocumentiUscita2(this.DatabaseBralarex);

            //ordine
            string sFiltroAnno = "RIGFA00F.OFANNO = {0}";
            sFiltroAnno = string.Format(sFiltroAnno, this.Anno);

            //ordine
            string sFiltroDoc = "RIGFA00F.OFNDOC = {0}";
            sFiltroDoc = string.Format(sFiltroDoc, this.Numero);

            string sFiltroRiga9999 = "RIGFA00F.RFFLG6 <> 'N'";
            string sFiltroPrezzo0 = "RIGFA00F.RFPZNC = 0";

            string[] ArrayRicerca = { sFiltroAnno, sFiltroDoc, sFiltroRiga9999, sFiltroPrezzo0 };

            return DatiRighe.DatiTabella.ContaRecord(ArrayRicerca);
        }
        
        /// <summary>
        /// Loads the RFRIGA 99999 comment into the inherited RecordCommento only when exactly one
        /// such row exists. Zero or several rows return false and leave RecordCommento unchanged.
        /// </summary>
        public bool RecuperaCommento()
		{
			TabellaCommentiDocUscita2 DatiCommenti=new TabellaCommentiDocUscita2(this.DatabaseBralarex);

			//ordine
			string sFiltroAnno= "COMFA00F.OFANNO = {0}";
			sFiltroAnno = string.Format(sFiltroAnno, this.Anno);

			//ordine
			string sFiltroDoc= "COMFA00F.OFNDOC = {0}";
			sFiltroDoc = string.Format(sFiltroDoc, this.Numero);

			string sFiltroRiga= "COMFA00F.RFRIGA = 99999";
			
			string[] ArrayRicerca = {sFiltroAnno, sFiltroDoc, sFiltroRiga};

			string[] ArrayOrdinamento={"COMFA00F.RFRIGA"};

			DataSet DatiOut = new DataSet();
			DatiOut = DatiCommenti.RicercaDataset(ArrayRicerca, ArrayOrdinamento);
			if (DatiOut.Tables[DatiCommenti.DatiTabella.NomeTabella].Rows.Count==1)
			{
                // The direct string casts throw if COMMENTO1 or COMMENTO2 is DBNull.
                base.RecordCommento.Commento1 = (string)DatiOut.Tables[DatiCommenti.DatiTabella.NomeTabella].Rows[0]["COMMENTO1"];
				base.RecordCommento.Commento2 = (string)DatiOut.Tables [DatiCommenti.DatiTabella.NomeTabella].Rows[0]["COMMENTO2"];
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Loads every RFRIGA 99999 comment for this document, ordered by CFPROG, into a new
		/// CollCommenti array sized to the row count. With no rows it returns false and keeps the
		/// previous CollCommenti and RecordCommento.
		/// </summary>
		public bool RecuperaCommenti()
		{
			TabellaCommentiDocUscita2 DatiCommenti=new TabellaCommentiDocUscita2(this.DatabaseBralarex);

			//ordine
			string sFiltroAnno= "COMFA00F.OFANNO = {0}";
			sFiltroAnno = string.Format(sFiltroAnno, this.Anno);

			//ordine
			string sFiltroDoc= "COMFA00F.OFNDOC = {0}";
			sFiltroDoc = string.Format(sFiltroDoc, this.Numero);

			string sFiltroRiga= "COMFA00F.RFRIGA = 99999";
			
			string[] ArrayRicerca = {sFiltroAnno, sFiltroDoc, sFiltroRiga};

			string[] ArrayOrdinamento={"COMFA00F.CFPROG"};

			DataSet DatiOut = new DataSet();
			DatiOut = DatiCommenti.RicercaDataset(ArrayRicerca, ArrayOrdinamento);
			if (DatiOut.Tables[DatiCommenti.DatiTabella.NomeTabella].Rows.Count>0)
			{
				base.CollCommenti=new RecordCommento[DatiOut.Tables[DatiCommenti.DatiTabella.NomeTabella].Rows.Count];

				RecordCommento rc;
				int i=0;
				foreach(DataRow dr in DatiOut.Tables[DatiCommenti.DatiTabella.NomeTabella].Rows)
				{
					rc=new RecordCommento(Anno,Numero,99999);
					rc.Progressivo =Convert.ToInt32(dr["PROGRESSIVO"]);
					// Convert.ToString turns DBNull into an empty string, so these reads accept
					// null comment columns, unlike the casts in RecuperaCommento.
					rc.Commento1 =Convert.ToString(dr["COMMENTO1"]);
					rc.Commento2 =Convert.ToString(dr["COMMENTO2"]);
					base.CollCommenti[i]=rc;
					i++;
				}
				// Because of the CFPROG ordering, index 0 holds the comment with the lowest
				// progressive.
				base.RecordCommento=base.CollCommenti[0];
				return true;
			}
			else
				return false;
		}
		
		/// <summary>
		/// The conditions are joined with &amp;&amp;, so evaluation stops at the first false one.
		/// ContaRighe queries only when PreCodice is 1, and the cast to RecordCodiceStringa throws
		/// InvalidCastException if RecordTipoDocFiscaleFatture holds another type. Stato must trim
		/// to something other than "" and "E", so Stato " E " fails.
		/// </summary>
		public bool ControllaDocumentoFatturabile()
		{
			bool Ok = false;
			Ok =	(
						this.RecordAnagrafico.PreCodice == 1	&&  //Cliente
						ContaRighe() > 0						&& //Ci sono righe
						((RecordCodiceStringa)this.RecordTipoDoc.RecordTipoDocFiscaleFatture).Codice.Trim()=="FAT"	&&  //fatturabile
						this.Stato.Trim() != "" &&  //non in corso
						this.Stato.Trim() != "E" //non emesso  
					);	
			return Ok;
		}

		/// <summary>
		/// Each call builds a new table object and fills it through CreaCollezione for the current
		/// Anno and Numero.
		/// </summary>
		public TabellaRigheDocumentiUscita2 RigheDocumento()
		{
			TabellaRigheDocumentiUscita2 tbr = new TabellaRigheDocumentiUscita2(this.DatabaseBralarex);
			tbr.CreaCollezione(Anno, Numero);
			return tbr;
		}

		/// <summary>
		/// The caller supplies the whole filter, and only an exact single match is loaded. On
		/// success Anno and Numero are overwritten, so later calls such as ContaRighe or
		/// RecuperaCommentiGaugin filter on the found document. Codes, names, ABI, CAB and Aliquota
		/// go into the inherited RecordAnagrafico and its nested records.
		/// </summary>
		public bool RecuperaValoriGaugin(string[] ArrayRicerca)
		{
			string[] Ordinamento = {"ORDFA00F.OFANNO", "ORDFA00F.OFNDOC"};
            // Built without this.DatabaseBralarex, unlike the other table objects in this class.
            TabellaDocumentiUscitaGaugin BRcu = new TabellaDocumentiUscitaGaugin();
			DataSet DatiOut = BRcu.RicercaDataset(ArrayRicerca, Ordinamento);
			if (DatiOut.Tables[BRcu.DatiTabella.NomeTabella].Rows.Count == 1)
			{
				Anno=Convert.ToInt32(DatiOut.Tables[BRcu.DatiTabella.NomeTabella].Rows[0]["ANNO"]);
				Numero=Convert.ToInt32(DatiOut.Tables[BRcu.DatiTabella.NomeTabella].Rows[0]["NUMERO"]);
				DataBolla = Convert.ToInt32(DatiOut.Tables[BRcu.DatiTabella.NomeTabella].Rows[0]["DATABOLLA"]);
				DataFattura = Convert.ToInt32(DatiOut.Tables[BRcu.DatiTabella.NomeTabella].Rows[0]["DATAFATTURA"]);
				RecordAnagrafico.PreCodice=Convert.ToInt32(DatiOut.Tables[BRcu.DatiTabella.NomeTabella].Rows[0]["BAPRCF"]);
                RecordAnagrafico.Codice = Convert.ToInt32(DatiOut.Tables[BRcu.DatiTabella.NomeTabella].Rows[0]["BACOCF"]);
                RecordAnagrafico.Descrizione = Convert.ToString(DatiOut.Tables[BRcu.DatiTabella.NomeTabella].Rows[0]["RAGIONESOCIALE"]);
                RecordAnagrafico.Descrizione2 = Convert.ToString(DatiOut.Tables[BRcu.DatiTabella.NomeTabella].Rows[0]["RAGIONESOCIALE2"]);
                // This writes through RecordCAB.RecordABI, so those nested records must already
                // exist on RecordAnagrafico or the assignment throws.
                RecordAnagrafico.RecordCAB.RecordABI.Codice = Convert.ToInt32(DatiOut.Tables[BRcu.DatiTabella.NomeTabella].Rows[0]["ABI"]);
                RecordAnagrafico.RecordCAB.Codice = Convert.ToInt32(DatiOut.Tables[BRcu.DatiTabella.NomeTabella].Rows[0]["CAB"]);
				RecordAnagrafico.RecordIVA.Aliquota=Convert.ToDouble(DatiOut.Tables[BRcu.DatiTabella.NomeTabella].Rows[0]["ALIQUOTA"]);
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Works like RecuperaCommento but reads the Gaugin comment table and adds CFPROG = 1, so
		/// it targets only the first comment line of RFRIGA 99999.
		/// </summary>
		public bool RecuperaPrimoCommentoGaugin()
		{
			TabellaCommentiDocUscitaGaugin DatiCommenti=new TabellaCommentiDocUscitaGaugin(this.DatabaseBralarex);

			//ordine
			string sFiltroAnno= "COMFA00F.OFANNO = {0}";
			sFiltroAnno = string.Format(sFiltroAnno, this.Anno);

			//ordine
			string sFiltroDoc= "COMFA00F.OFNDOC = {0}";
			sFiltroDoc = string.Format(sFiltroDoc, this.Numero);

			string sFiltroRiga= "COMFA00F.RFRIGA = 99999";
            string sFiltroProgressivo = "COMFA00F.CFPROG = 1";

			string[] ArrayRicerca = {sFiltroAnno, sFiltroDoc, sFiltroRiga, sFiltroProgressivo};

            string[] ArrayOrdinamento = { "COMFA00F.RFRIGA" };

			DataSet DatiOut = new DataSet();
			DatiOut = DatiCommenti.RicercaDataset(ArrayRicerca, ArrayOrdinamento);
			if (DatiOut.Tables[DatiCommenti.DatiTabella.NomeTabella].Rows.Count==1)
			{
                base.RecordCommento.Commento1 = (string)DatiOut.Tables[DatiCommenti.DatiTabella.NomeTabella].Rows[0]["COMMENTO1"];
                base.RecordCommento.Commento2 = (string)DatiOut.Tables[DatiCommenti.DatiTabella.NomeTabella].Rows[0]["COMMENTO2"];
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Loads like RecuperaCommenti against the Gaugin comment table. CollCommenti is rebuilt
		/// only when rows exist, and RecordCommento becomes its first element.
		/// </summary>
		public bool RecuperaCommentiGaugin()
		{
			TabellaCommentiDocUscitaGaugin DatiCommenti=new TabellaCommentiDocUscitaGaugin(this.DatabaseBralarex);

			//ordine
			string sFiltroAnno= "COMFA00F.OFANNO = {0}";
			sFiltroAnno = string.Format(sFiltroAnno, this.Anno);

			//ordine
			string sFiltroDoc= "COMFA00F.OFNDOC = {0}";
			sFiltroDoc = string.Format(sFiltroDoc, this.Numero);

			string sFiltroRiga= "COMFA00F.RFRIGA = 99999";
			
			string[] ArrayRicerca = {sFiltroAnno, sFiltroDoc, sFiltroRiga};

            string[] ArrayOrdinamento = { "COMFA00F.CFPROG" };

			DataSet DatiOut = new DataSet();
			DatiOut = DatiCommenti.RicercaDataset(ArrayRicerca, ArrayOrdinamento);
			if (DatiOut.Tables[DatiCommenti.DatiTabella.NomeTabella].Rows.Count > 0)
			{
				base.CollCommenti=new RecordCommento[DatiOut.Tables[DatiCommenti.DatiTabella.NomeTabella].Rows.Count];

				RecordCommento rc;
				int i=0;
				foreach(DataRow dr in DatiOut.Tables[DatiCommenti.DatiTabella.NomeTabella].Rows)
				{
					// Every element is tagged with the current Anno, Numero and RFRIGA 99999,
					// matching the filter used for the query.
					rc=new RecordCommento(Anno,Numero,99999);
					rc.Progressivo =Convert.ToInt32(dr["PROGRESSIVO"]);
					rc.Commento1 =Convert.ToString(dr["COMMENTO1"]);
					rc.Commento2 =Convert.ToString(dr["COMMENTO2"]);
					base.CollCommenti[i]=rc;
					i++;
				}
				base.RecordCommento=base.CollCommenti[0];
				return true;
			}
			else
				return false;
		}
        #endregion
    }
}
