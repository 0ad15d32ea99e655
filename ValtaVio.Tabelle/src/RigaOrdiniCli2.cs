/*
 * Represents one customer-order row: it is filled either from key values or from a joined DataRow,
 * whose columns are copied onto the inherited record properties and the nested article, customer,
 * job and VAT records. Three production-cost inputs feed a derived final cost, which is recomputed
 * whenever any of them is set. RecuperaDati and RecuperaCommenti look up the same year/number/row
 * key through table helpers built on DatabaseBralarex, so that property (set by the DataRow
 * constructor) should be assigned before calling them. RecuperaDati returns a separate object,
 * while RecuperaCommenti fills this row's comment collection.
 */
using System;
using System.Data;

using Brinerex.VB;
using Brinerex.VB.MeMngDB;

using Tabelle=ValtaVio.Tabelle;

namespace ValtaVio.Tabelle
{
	/// <summary>
	/// Descrizione di RigaOrdiniCli2.
	/// </summary>
	public class  RigaOrdiniCli2:RecordRigaDocumentiIntestati
	{

        #region Dichiarazioni Variabili
        private double dCostoConsuntivoOrdPro = 0;
        private double dCostoPreventivoOrdPro = 0;
        private double dCostoLavEsterneConsuntivo = 0;
        /// <summary>
        /// Holds the sum computed by CalcolaConsuntivo, but the public setter can overwrite it
        /// directly; such a value lasts only until one of the three cost components is set again.
        /// </summary>
        private double dCostoConsuntivo = 0;
        private double dCostoTempiCDL = 0;
        private double dCostoOperatori = 0;
        private double dCostoMateriali = 0;
        private bool bOrdiniAcquisto = false;
        private string sAgenteSaldato = "";
        private string sAgenteFatturaNumero = "";
        private Int32 iAgenteDataFattura = 0;
        private string sRifOrdCliente ="";
        private Int32 iRifOrdClienteRiga = 0;
        /// <summary>
        /// Stored unrounded; the public getters return it rounded to three decimals.
        /// </summary>
        private double dOrdineAcquistoPrev = 0;
        private double dOrdineAcquistoCons = 0;
        /// <summary>
        /// Left uninitialised here; each constructor sets these dates and the production-order key
        /// to zero explicitly.
        /// </summary>
        private Int32 iDataConsRich;
        private Int32 iDataConsConf;
        private Int32 iAnnoOrdPro;
        private Int32 iNumeroOrdPro;
        #endregion

        #region Proprietà

        #region ERP Italia
        private string sCausaleDiTrasporto ="";
        public string CausaleDiTrasporto
        {
            get{return sCausaleDiTrasporto;}
            set{sCausaleDiTrasporto=value;}
        }
        #endregion

        public Int32 RifOrdClienteRiga
        {
            get{return iRifOrdClienteRiga;}
            set {iRifOrdClienteRiga=value;}
        }
        public string RifOrdCliente
        {
            get{return sRifOrdCliente;}
            set{sRifOrdCliente=value;}
        }
        public Double CostoMateriali
        {
            get{return dCostoMateriali;}
            set{dCostoMateriali=value;}
        }
        public Double OrdineAcquistoCons
        {
            // Math.Round with default midpoint handling rounds to even, so a stored 12.34567 is
            // read back as 12.346 while the field keeps all digits.
            get{return System.Math.Round(dOrdineAcquistoCons,3);}
            set{dOrdineAcquistoCons=value;}
        }
        public Double OrdineAcquistoPrev
        {
            get{return System.Math.Round(dOrdineAcquistoPrev,3);}
            set{dOrdineAcquistoPrev=value;}
        }
        public Double CostoConsuntivoOrdPro
        {
            get{return System.Math.Round(dCostoConsuntivoOrdPro,3);}
            set{dCostoConsuntivoOrdPro=value;}
        }
        public Double CostoPreventivoOrdPro
        {
            get{return System.Math.Round(dCostoPreventivoOrdPro,3);}
            set{dCostoPreventivoOrdPro=value;}
        }
        public Int32 AgenteDataFattura
        {
            get{return iAgenteDataFattura;}
            set{iAgenteDataFattura=value;}
        }
        public string AgenteFatturaNumero
        {
            get{return sAgenteFatturaNumero;}
            set{sAgenteFatturaNumero=value;}
        }
        public string AgenteSaldato
        {
            get{return sAgenteSaldato;}
            set{sAgenteSaldato=value;}
        }
        public bool OrdiniAcquisto
        {
            get{return bOrdiniAcquisto;}
            set{bOrdiniAcquisto=value;}
        }
        /// <summary>
        /// Setting this, CostoTempiCDL or CostoLavEsterneConsuntivo recomputes CostoConsuntivo at
        /// once, so any value written earlier through CostoConsuntivo is lost.
        /// </summary>
        public Double CostoOperatori
        {
            get{return dCostoOperatori;}
            set
            {
                dCostoOperatori=value;
                CalcolaConsuntivo();
            }
        }
        public Double CostoTempiCDL
        {
            get{return dCostoTempiCDL;}
            set
            {
                dCostoTempiCDL=value;
                CalcolaConsuntivo();
            }
        }
        public Double CostoLavEsterneConsuntivo
        {
            get{return dCostoLavEsterneConsuntivo;}
            set
            {
                dCostoLavEsterneConsuntivo=value;
                CalcolaConsuntivo();
            }
        }
        public Double CostoConsuntivo
        {
            get{return dCostoConsuntivo;}
            set{dCostoConsuntivo=value;}
        }
        public Int32 AnnoOrdPro
        {
            get{return iAnnoOrdPro;}
            set{iAnnoOrdPro=value;}
        }
        public Int32 NumeroOrdPro
        {
            get{return iNumeroOrdPro;}
            set{iNumeroOrdPro=value;}
        }
        public Int32 DataConsRich
        {
            get{return iDataConsRich;}
            set{iDataConsRich=value;}
        }
        public Int32 DataConsConf
        {
            get{return iDataConsConf;}
            set{iDataConsConf=value;}
        }
        #endregion
        #region Costruttori
        /// <summary>
        /// Clears only the two delivery dates and the production-order key; costs, quantities and
        /// other inherited fields keep their values.
        /// </summary>
        public void Azzera()
        {
            this.DataConsConf=0;
            this.DataConsRich=0;
            iAnnoOrdPro=0;
            iNumeroOrdPro=0;
        }
        // 1 - costruttori
        public RigaOrdiniCli2()
        {
            // Segno is +1 by default; only the DataRow constructor changes it, from the SEGNO
            // column.
            DataConsConf=0;
            DataConsRich=0;
            iAnnoOrdPro=0;
            iNumeroOrdPro=0;
            Segno=+1;
        }
		/// <summary>
		/// Calls the base default constructor, then sets year and number; Riga keeps whatever the
		/// base class gives it.
		/// </summary>
		public RigaOrdiniCli2( int anno, int numero)
		{
			this.Anno=anno;
			this.Numero=numero ;
            DataConsConf=0;
            DataConsRich=0;
            iAnnoOrdPro=0;
            iNumeroOrdPro=0;
            Segno=+1;
        }
         /// <summary>
         /// Passes the full key to the base constructor, so the row is addressable by RecuperaDati
         /// and RecuperaCommenti.
         /// </summary>
         public RigaOrdiniCli2(int anno, int numero, int riga):base(anno,numero,riga)
		{
            DataConsConf=0;
            DataConsRich=0;
            iAnnoOrdPro=0;
            iNumeroOrdPro=0;
            Segno=+1;
        }
		/// <summary>
		/// Passes no database, so the supplier-article lookup in the next constructor is skipped
		/// because that step requires a non-null DatabaseBralarex.
		/// </summary>
		public RigaOrdiniCli2( DataRow  riga):this(riga,null)
		{
		}
        /// <summary>
        /// Chains to the default constructor first, so dates, production-order key and Segno start
        /// from their defaults. Most columns are read inside their own try block: a missing column
        /// or a failed conversion leaves that property unchanged and parsing continues. Reads
        /// outside a try, such as UM, CODICE, TIPOSCONTO or the DBNull checks, throw if the column
        /// is absent.
        /// </summary>
        public RigaOrdiniCli2(DataRow riga, DatabaseBralarex db)
            : this()
        {
            
            this.DatabaseBralarex = db;
            Segno = +1;
            // Assignments inside one try that run before a failure stay applied: if ANNO converts
            // but NUMERO does not, Anno is set and Numero is left as it was.
            try { this.Anno = System.Convert.ToInt32(riga["ANNO"]) ;
                  this.Numero = System.Convert.ToInt32(riga["NUMERO"]) ; }
            catch { };
            try { this.Riga = System.Convert.ToInt32(riga["RIGA"]) ; }
            catch { };
            this.RecordUM.Codice = riga["UM"].ToString();
            this.RecordArticolo2.Codice = riga["CODICE"].ToString();
            try { this.RecordArticolo2.Descrizione = riga["DESCRIZIONE"].ToString(); this.RecordArticolo2.Descrizione2 = riga["DESCRIZIONEAGG"].ToString(); }
            catch { };
            try { this.Contatore = System.Convert.ToInt32(riga["CONTA"]) ; }
            catch { };
            try { this.QtaOrdinata = System.Convert.ToDouble(riga["ORD"]) ; }
            catch { };
            try { this.QtaEvasa = System.Convert.ToDouble(riga["EVA"]) ; this.QtaEvasaMagaz = System.Convert.ToDouble(riga["EVACONV"]) ;}
            catch { };
           
            try { this.PrezzoLordoMagaz = System.Convert.ToDouble(riga["PREZZOLORDOCONV"]) ; }
            catch { };
            try { this.RecordCommessa.Codice =riga["COMMESSA"].ToString(); }
            catch { }
            // DataChiusura is read only when the description is present and DATAFINECONS is not
            // null; otherwise it keeps its previous value.
            if (riga["DESCRIZIONECOMMESSA"] != DBNull.Value)
            {
                this.RecordCommessa.Descrizione = riga["DESCRIZIONECOMMESSA"].ToString();
                if (riga["DATAFINECONS"] != DBNull.Value)
                    this.RecordCommessa.DataChiusura = System.Convert.ToInt32( riga["DATAFINECONS"]);
            }
            try { this.RecordMagazzino1.Codice = System.Convert.ToInt32(riga["MAGAZZINO"]) ; }
            catch { }
            try { this.Utente = System.Convert.ToInt32(riga["UTENTE"]) ; }
            catch { };
            try { this.RecordArticolo2.RecordUM.Codice =riga["UMMAGAZ"].ToString(); }
            catch { }
            try { this.PrezzoNetto = System.Convert.ToDouble(riga["PREZZONETTO"]) ; this.PrezzoNettoMagaz = System.Convert.ToDouble(riga["PREZZONETTOCONV"]) ; }
            catch { };
             try { this.QtaOrdinataMagaz = System.Convert.ToDouble(riga["ORDCONV"]) ; }
            catch { };
            

            // QtaOrdinataMagazOld is copied from QtaOrdinataMagaz only when both weights convert,
            // so a failed weight also leaves the old-quantity snapshot unset.
            try { this.RecordArticolo2.PesoLordo =System.Convert.ToDouble(riga["PESOLORDO"]) ; this.RecordArticolo2.PesoNetto = System.Convert.ToDouble(riga["PESONETTO"]) ; this.QtaOrdinataMagazOld = this.QtaOrdinataMagaz; }
            catch { };

            this.TipoSconto =riga["TIPOSCONTO"].ToString();
            // Derives prices from the converted values and COEFF. Example: COEFF 2.5 and
            // PREZZOLORDOCONV 4 give PrezzoLordo 10; with COEFF 1 or a zero converted price,
            // PrezzoLordo takes PrezzoLordoMagaz read earlier from the same column. If SCONTORIGA,
            // SCONTOTESTATA or COEFF fails to convert, none of this derivation runs.
            try { this.ScontoRiga = System.Convert.ToDouble(riga["SCONTORIGA"]) ; this.Sconto = System.Convert.ToDouble(riga["SCONTOTESTATA"]) ; 
                  if ((System.Convert.ToDouble(riga["COEFF"]) != 1) && (System.Convert.ToDouble(riga["PREZZOLORDOCONV"]) != 0))
                      this.PrezzoLordo = System.Convert.ToDouble(riga["COEFF"]) * System.Convert.ToDouble(riga["PREZZOLORDOCONV"]);
                  else
                      this.PrezzoLordo = this.PrezzoLordoMagaz;
                  // PrezzoNetto is derived only when PREZZONETTO gave zero, using COEFF times
                  // PREZZONETTOCONV or else falling back to the gross price just computed.
                  if (this.PrezzoNetto == 0)
                  {
                      if ((System.Convert.ToDouble(riga["COEFF"]) != 1) && (System.Convert.ToDouble(riga["PREZZONETTOCONV"]) != 0))
                          this.PrezzoNetto = System.Convert.ToDouble(riga["COEFF"]) * System.Convert.ToDouble(riga["PREZZONETTOCONV"]);
                      else
                          this.PrezzoNetto = this.PrezzoLordo;
                  }
            }
            catch { };

            // These values are provisional: DataConsRich is replaced by DATARICHIESTA and
            // RifOrdClienteRiga by RIFORDCLIRIGA in the next two blocks whenever those columns
            // convert.
            try{this.RifOrdClienteRiga= System.Convert.ToInt32(riga["DITTA"]); this.DataConsRich = System.Convert.ToInt32(riga["DATAIMPORT"]) ;}
            catch { };
            try{this.DataConsRich= System.Convert.ToInt32(riga["DATARICHIESTA"]); this.DataConsConf = System.Convert.ToInt32(riga["DATACONCORDATA"]) ;}
            catch { };
            try{this.RifOrdClienteRiga = System.Convert.ToInt32(riga["RIFORDCLIRIGA"]);}
            catch { };
          
            // PreCodice is set to 1 only when both CLIENTE and AGENTE are read without error.
            try { this.RecordAnagrafico.Descrizione =riga["CLIENTE"].ToString(); this.RecordAnagrafico.RecordAgente.Codice =riga["AGENTE"].ToString(); this.RecordAnagrafico.PreCodice = 1; }
            catch { };
            try { this.RecordAnagrafico.Codice = System.Convert.ToInt32(riga["CODICECLIENTE"]); this.RecordAnagrafico.RecordAgente.ProvvigionePerc=System.Convert.ToDouble(riga["PROVVIGIONEPERCRIGA"]);
                  this.RecordArticolo2.ProvvigionePerc=System.Convert.ToDouble(riga["PROVVIGIONEPERCART"]);
            }
            catch { };
            if (riga["DESCRAGENTE"] != DBNull.Value)
                {this.RecordAnagrafico.RecordAgente.Descrizione = System.Convert.ToString(riga["DESCRAGENTE"]);}

            try
            {
                // The production-order key is read only when ORDPROANNO is not null; if ORDPRONUMR
                // then fails, AnnoOrdPro stays set while NumeroOrdPro keeps its previous value.
                if (riga["ORDPROANNO"] != DBNull.Value)
                {
                    AnnoOrdPro = Convert.ToInt32(riga["ORDPROANNO"]);
                    NumeroOrdPro = Convert.ToInt32(riga["ORDPRONUMR"]);
                }
            }
            catch
            {
            };

            try { this.Stato=riga["STATO"].ToString(); }
            catch { };
            if (riga["COMMENTO1"] != DBNull.Value)
            {
                this.RecordCommento.Commento1 = riga["COMMENTO1"].ToString();
            }
            if (riga["COMMENTO2"] != DBNull.Value)
            {
                this.RecordCommento.Commento2 = riga["COMMENTO2"].ToString();
            }
            try { this.TipoRiga = riga["TIPORIGA"].ToString().Trim(); }
            catch { };

            if (riga["NOTA1"] != DBNull.Value)
            {
                this.RecordRigaNote.Nota1 = riga["NOTA1"].ToString();
            }
            if (riga["NOTA2"] != DBNull.Value)
            {
                this.RecordRigaNote.Nota2 = riga["NOTA2"].ToString();
            }
            if (riga["NOTA3"] != DBNull.Value)
            {
                this.RecordRigaNote.Nota3 = riga["NOTA3"].ToString();
            }
            if (riga["NOTA4"] != DBNull.Value)
            {
                this.RecordRigaNote.Nota4 = riga["NOTA4"].ToString();
            }
            try {
                // Only the exact text "-" gives -1; any other value, including DBNull (which gives
                // an empty string), gives +1.
                if (riga["SEGNO"].ToString() == "-") { this.Segno = -1; } else { this.Segno = 1; }
            } catch { };

            // A supplier article is built only when all three codes are present and a database is
            // available; RecuperaNome uses that database, and the article's supplier collection is
            // replaced by an array holding just this one record.
            if (riga["COD1"] != DBNull.Value && riga["COD2"] != DBNull.Value && riga["COD3"] != DBNull.Value && this.DatabaseBralarex!=null)
                {
                 RecordArticoloFornitore r = new RecordArticoloFornitore(9999,System.Convert.ToInt32(riga["COD2"]),System.Convert.ToInt32(riga["COD3"]),riga["COD1"].ToString() );
                 r.DatabaseBralarex =this.DatabaseBralarex;
                 r.RecuperaNome();
                 this.RecordArticolo2.CollRecordArticoloFornitore  = new RecordArticoloFornitore[] { r } ;
                }

            try { this.RecordIVARigaDoc.Codice =riga["CODICEIVA"].ToString().TrimEnd(); }
            catch { };

            if (riga["ALIQUOTA"] != DBNull.Value)
            {
                this.RecordIVARigaDoc.Aliquota = System.Convert.ToDouble(riga["ALIQUOTA"]);
            }

            // True only for a non-null count greater than zero; null, zero or negative values give
            // false. A value that is not numeric throws here because this line is not inside a
            // try.
            if (riga["NORDINIACQUISTO"] != DBNull.Value && System.Convert.ToInt32(riga["NORDINIACQUISTO"]) > 0) { OrdiniAcquisto = true; } else { OrdiniAcquisto = false; }
            
            // Each agent invoice field is assigned only when its column is not null, so a null
            // value keeps the current value, which is initially an empty string or zero.
            if (riga["AGENTEFATTURA"] != DBNull.Value) { this.AgenteFatturaNumero = Convert.ToString(riga["AGENTEFATTURA"]); }
            if (riga["AGENTEDATAFATTURA"] != DBNull.Value) { this.AgenteDataFattura = Convert.ToInt32(riga["AGENTEDATAFATTURA"]); }
            if (riga["AGENTESALDATO"] != DBNull.Value) { this.AgenteSaldato = Convert.ToString(riga["AGENTESALDATO"]); }
            try
            {
                // The ALTEZZA column is stored as the article's Spessore.
                this.RecordArticolo2.Larghezza =System.Convert.ToDouble(riga["LARGHEZZA"]) ; this.RecordArticolo2.Lunghezza = System.Convert.ToDouble(riga["LUNGHEZZA"]) ; this.RecordArticolo2.Spessore = System.Convert.ToDouble(riga["ALTEZZA"]); this.RecordArticolo2.Volume = System.Convert.ToDouble(riga["VOLUME"]);
            }
            catch { };
            //2018.04.17
            try
            {
                // These five reads share one try, so a failure on any of them skips the later
                // ones; for example, a non-numeric STATOARTICOLO leaves only the state code unset.
                this.RecordArticolo2.IndiceRevisione =Convert.ToString(riga["REVISIONE"]);
                this.RiferimentoAnagrafico=Convert.ToString(riga["RIFCLIENTE"]);  
                this.RifOrdCliente=Convert.ToString(riga["RIFORDCLIENTE"]).TrimEnd();
                this.RecordArticolo2.NoteProduzione = Convert.ToString(riga["NOTEPRODUZIONE"]).TrimEnd();
                this.RecordArticolo2.StatoArticolo.Codice = System.Convert.ToInt32(riga["STATOARTICOLO"]);
                
            }
            catch {}
            if(riga["DESCRSTATO"]!=DBNull.Value)
            {
               this.RecordArticolo2.StatoArticolo.Descrizione = riga["DESCRSTATO"].ToString().TrimEnd();
            }
            //---------
            try
            {
                this.RecordArticolo2.GestioneLotti = Convert.ToString(riga["GESTIONELOTTI"]).TrimEnd(); this.RecordArticolo2.GestioneMatricole = Convert.ToString(riga["GESTIONEMATRICOLA"]).TrimEnd(); this.RecordArticolo2.ClasseABC = Convert.ToString(riga["CLASSEABC"]).Trim();
            }
            catch { };
            //---------
            try
            {
                if (riga["SPEDMERCEDESCR"] != DBNull.Value)
                { 
                    // The delivery-address record is created on demand, and only when a
                    // description is present, so rows without one leave RecordIndirizzoMerce as it
                    // was.
                    if (this.RecordAnagrafico.RecordIndirizzoMerce == null)
                        this.RecordAnagrafico.RecordIndirizzoMerce = new Tabelle.RecordIndirizzoAnagr();
                    this.RecordAnagrafico.RecordIndirizzoMerce.Descrizione = Convert.ToString(riga["SPEDMERCEDESCR"]); } 
            }
            catch { };
            //2015.02.25:Ricavo il codice del conto
            if (riga["CODICECONTO"] != DBNull.Value)
            {
                this.RecordCodiceConto.Codice = Convert.ToString(riga["CODICECONTO"]);
            }
            if (riga["CONTOPDCVENDITA"] != DBNull.Value)
            {
                this.RecordArticolo2.CodiceContoPDC_Vendite = Convert.ToString(riga["CONTOPDCVENDITA"]);
            }
            if (riga["PERCORSOFILE"] != DBNull.Value)
            { this.RecordArticolo2.PercorsoFile3 = riga["PERCORSOFILE"].ToString().TrimEnd(); }

            // Assigns the backing field directly rather than going through the CausaleDiTrasporto
            // property.
            if (riga["CAUSALETRASP"] != DBNull.Value)
            { this.sCausaleDiTrasporto = riga["CAUSALETRASP"].ToString().TrimEnd(); }
        }
        
        /// <summary>
        /// Example: external work 100, work-centre time 50.5 and operators 20 give 170.5. The sum
        /// is not rounded, and materials cost is not included.
        /// </summary>
        private void CalcolaConsuntivo()
        {
            dCostoConsuntivo = dCostoLavEsterneConsuntivo + dCostoTempiCDL + dCostoOperatori; 
        }
        /// <summary>
        /// Ricerca su DB1 NumeroRighe elementi in tabella che corrispondano ai criteri
        /// specificati nei valori della chiave
        /// </summary>
        /// <returns>RigaOrdiniCli</returns>
		public RigaOrdiniCli2 RecuperaDati()
		{
			TabellaRigheOrdCli _Tabella;
			_Tabella =new TabellaRigheOrdCli(this.DatabaseBralarex);
			// Example: with Anno 5 the filter becomes "RIGCL00F.OCANNO = 5"; the numeric key
			// values are formatted straight into the clause.
			string strWc = "RIGCL00F.OCANNO = {0}";
			strWc = String.Format(strWc, this.Anno);
			string strWc1 = "RIGCL00F.OCNORD = {0}";
			strWc1 = String.Format(strWc1, this.Numero);
			string strWc2 = "RIGCL00F.RCRIGA = {0}";
			strWc2 = String.Format(strWc2, this.Riga);
			System.String [] sWhere = new System.String[3]{strWc,strWc1,strWc2};
			System.String [] sOrder = new System.String[3]{"RIGCL00F.OCANNO","RIGCL00F.OCNORD","RIGCL00F.RCRIGA"};
			_Tabella.CreaCollezione(sWhere, sOrder);
			if (_Tabella.Count>0)
				return (RigaOrdiniCli2)_Tabella[0];
			return null;
		}
        /// <summary>
        /// Recupera tutti i commenti contenuti nella tabella
        /// </summary>
        /// <returns>Bool: TRUE => commenti recuperati, FALSE => nessun commento</returns>
        public bool RecuperaCommenti()
        {
            TabellaCommentiOrdCli _Tabella;
            _Tabella = new TabellaCommentiOrdCli(this.DatabaseBralarex);
            string strWc = "COMCL00F.OCANNO = {0}";
            strWc = String.Format(strWc, this.Anno);
            string strWc1 = "COMCL00F.OCNORD = {0}";
            strWc1 = String.Format(strWc1, this.Numero);
            string strWc2 = "COMCL00F.RCRIGA = {0}";
            strWc2 = String.Format(strWc2, this.Riga);
            string[] sWhere = new System.String[3] { strWc, strWc1, strWc2 };
            string[] sOrder = new System.String[1] { "COMCL00F.CCPROG" };
            System.Data.DataSet ds= new System.Data.DataSet ();
            ds = _Tabella.RicercaDataset(sWhere, sOrder);

            // The result table is looked up by the name the table helper reports, and that name
            // must match a table in the returned DataSet.
            if (ds.Tables[_Tabella.DatiTabella.NomeTabella].Rows.Count > 0)
            {                
                this.CollCommenti=new RecordCommento[ds.Tables[_Tabella.DatiTabella.NomeTabella].Rows.Count];
                RecordCommento rigaElemento;
                int i = 0;
                foreach (DataRow r in ds.Tables[_Tabella.DatiTabella.NomeTabella].Rows)
                {
                    rigaElemento = new RecordCommento(this.Anno, this.Numero, this.Riga);
                    // Convert.ToString turns null comment columns into empty strings, while a null
                    // PROGRESSIVO makes Convert.ToInt32 throw.
                    rigaElemento.Progressivo = Convert.ToInt32(r["PROGRESSIVO"]);
                    rigaElemento.Commento1 = Convert.ToString(r["COMMENTO1"]);
                    rigaElemento.Commento2 = Convert.ToString(r["COMMENTO2"]);
                    this.CollCommenti[i]=rigaElemento;
                    i++;
                }
                // The single RecordCommento is pointed at the first comment, the lowest CCPROG, so
                // code reading only RecordCommento sees that entry.
                this .RecordCommento = this .CollCommenti[0];
                return true;
            }
            return false;
        }
        #endregion
	}

}
