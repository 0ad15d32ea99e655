/*
 * Holds one prima nota row together with its header data (customer, causale, VAT register,
 * currency, payment, withholding and bank details), mostly by writing into nested records reached
 * through RecordAnagrafico and the two record fields. The constructors create fresh nested records
 * first, and the DataRow constructor chains to the default one before it maps the columns of a
 * joined query row onto fields and nested records. RecuperaDatiRigaPrimanota reloads a few fields
 * from the database by the Anno/Numero/Riga key. RecuperaFattura builds a TestataFattura purely
 * from the values already in memory, so it should follow loading. CalcolaTotaleScadenze queries
 * the scadenze matching Partita and RigaPartita and stores their summed IMPORTO in TotaleScadenze.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Miscellanea;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Classe che rappresenta una riga di prima nota, compresa informazioni di testata (Registrazione IVA).
    /// </summary>
    public class RecordPrimaNota : RecordRigaDocumentiIntestati
    {
        #region Dichiarazioni

        #region Variabili private

        /// <summary>
        /// Created in every constructor so that the DataRow constructor and
        /// RecuperaDatiRigaPrimanota can write Codice and the other members without a null check.
        /// </summary>
        private RecordCausaleContabile _RecordCausaleContabile = null;

        /// <summary>
        /// Also created in every constructor.
        /// </summary>
        private RecordRegistroIVA _RecordRegistroIVA = null;

        private string sCausale;

        private string sNumeroFattura;

        /// <summary>
        /// Starts as an empty string, but any later assignment through SuffissoFattura turns an
        /// empty value into a single space.
        /// </summary>
        private string sSuffissoFattura = "";

        private string sNumeroRegistrazione = "";

        private int iDataDoc;

        private int iRigaGiornale;

        private int iDareAvere;

        /// <summary>
        /// No constructor sets this or TipoOperazione, so both stay 0 unless assigned through their
        /// properties.
        /// </summary>
        private int iAnnoEsercizio = 0;

        private int iTipoOperazione = 0;

        private int iPartita;

        private int iRigaPartita;

        private int iProtocollo;

        /// <summary>
        /// Default origin for rows built in code; the DataRow constructor overwrites it with the
        /// trimmed ORIGINE column.
        /// </summary>
        private string sOrigine = "MEK";

        /// <summary>
        /// Cached sum written only by CalcolaTotaleScadenze or the setter; it is not refreshed when
        /// Partita or RigaPartita change.
        /// </summary>
        private double dTotaleScadenze = 0;

        #endregion

        #region Proprietà

        /// <summary>
        /// Proprietà per assegnare il valore del totale delle scadenze relativo alla riga di prima nota.
        /// </summary>
        public double TotaleScadenze
        {
            get { return this.dTotaleScadenze; }
            set { this.dTotaleScadenze = value; }
        }
        /// <summary>
        /// Proprietà per assegnare l'origine della registrazione
        /// </summary>
        public string Origine
        {
            get { return this.sOrigine; }
            set { this.sOrigine = value; }
        }

        /// <summary>
        /// Proprietà per assegnare il tipo operazione
        /// </summary>
        public int TipoOperazione
        {
            get { return this.iTipoOperazione; }
            set { this.iTipoOperazione = value; }
        }

        /// <summary>
        /// Proprietà per assegnare l'anno di esercizio 
        /// </summary>
        public int AnnoEsercizio
        {
            get { return this.iAnnoEsercizio; }
            set { this.iAnnoEsercizio = value; }
        }

        /// <summary>
        /// Proprietà per assegnare il numero di registrazione
        /// </summary>
        public string NumeroRegistrazione
        {
            get { return this.sNumeroRegistrazione; }
            set { this.sNumeroRegistrazione = value; }
        }
        /// <summary>
        /// Proprietà per assegnare il Suffisso del numero della fattura.
        /// </summary>
        public string SuffissoFattura
        {
            get { return this.sSuffissoFattura; }
            set
            {
                // An empty suffix is stored as one space, e.g. setting "" makes the getter return
                // " ", so callers comparing with "" will not match.
                if (value.Length == 0)
                {
                    value = " ";
                }
                this.sSuffissoFattura = value; 
            }
        }
        /// <summary>
        /// Proprietà per assegnare la causale.
        /// </summary>
        public string Causale
        {
            get { return this.sCausale; }
            set { this.sCausale = value; }
        }
        /// <summary>
        /// Proprietà per assegnare il numero della fattura.
        /// </summary>
        public string NumeroFattura
        {
            get { return this.sNumeroFattura; }
            set { this.sNumeroFattura = value; }
        }

        /// <summary>
        /// Proprietà per assegnare la data del documento (numero della fattura).
        /// </summary>
        public int DataDoc
        {
            get { return this.iDataDoc; }
            set { this.iDataDoc = value; }
        }
        /// <summary>
        /// Proprietà per assegnare il numero del giornale.
        /// </summary>
        public int RigaGiornale
        {
            get { return this.iRigaGiornale; }
            set { this.iRigaGiornale = value; }
        }
        /// <summary>
        /// Proprietà per assegnare il dato di Dare o Avere.
        /// </summary>
        public int DareAvere
        {
            get { return this.iDareAvere; }
            set { this.iDareAvere = value; }
        }
        /// <summary>
        /// Proprietà per assegnare il record della causale contabile.
        /// </summary>
        public RecordCausaleContabile RecordCausaleContabile
        {
            get { return this._RecordCausaleContabile; }
            set { this._RecordCausaleContabile = value; }
        }
        /// <summary>
        /// Proprietà per assegnare il record del registro IVA.
        /// </summary>
        public RecordRegistroIVA RecordRegistroIVA
        {
            get { return this._RecordRegistroIVA; }
            set { this._RecordRegistroIVA = value; }
        }
        /// <summary>
        /// Proprietà per assegnare il numero di partita.
        /// </summary>
        public int Partita
        {
            get { return this.iPartita; }
            set { this.iPartita = value; }
        }
        /// <summary>
        /// Proprietà per assegnare il numero della riga per la raggiunta del dato.
        /// </summary>
        public int RigaPartita
        {
            get { return this.iRigaPartita; }
            set { this.iRigaPartita = value; }
        }
        /// <summary>
        /// Proprietà per assegnare il numero progressivo dei protocolli.
        /// </summary>
        public int Protocollo
        {
            get { return this.iProtocollo; }
            set { this.iProtocollo = value; }
        }

        #endregion

        #endregion

        #region Costruttori

        /// <summary>
        /// Sets NumeroFattura to the text "0" and leaves the key fields to the base default
        /// constructor.
        /// </summary>
        public RecordPrimaNota()
            : base()
        {
            this.Causale = "";
            this.NumeroFattura = "0";
            this.DataDoc = 0;
            this.RigaGiornale = 0;
            this.DareAvere = 0;
            this._RecordRegistroIVA = new RecordRegistroIVA();
            this._RecordCausaleContabile = new RecordCausaleContabile();
            this.Partita = 0;
            this.RigaPartita = 0;
            this.Protocollo = 0;
        }

        /// <summary>
        /// Passes the row key to the base class and then applies the same field defaults as the
        /// default constructor.
        /// </summary>
        public RecordPrimaNota(int anno, int numero, int riga)
            : base(anno, numero, riga)
        {
            this.Causale = "";
            this.NumeroFattura = "0";
            this.DataDoc = 0;
            this.RigaGiornale = 0;
            this.DareAvere = 0;
            this._RecordRegistroIVA = new RecordRegistroIVA();
            this._RecordCausaleContabile = new RecordCausaleContabile();
            this.Partita = 0;
            this.RigaPartita = 0;
            this.Protocollo = 0;
        }

        public RecordPrimaNota(DataRow riga)
            : this()
        {
            this.Anno = Convert.ToInt32(riga["PRMNANNO"]);
            this.Numero = Convert.ToInt32(riga["PRMNNUMR"]);
            this.Riga = Convert.ToInt32(riga["PRMNRIGA"]);

            this.RecordAnagrafico.PreCodice = Convert.ToInt32(riga["PRECODICEINTEST"]);
            this.RecordAnagrafico.Codice = Convert.ToInt32(riga["CODICEINTEST"]);
            // When BARAGS is null the description is not touched and keeps its previous value.
            if (!(riga["BARAGS"] == DBNull.Value))
            {
                this.RecordAnagrafico.Descrizione = Convert.ToString(riga["BARAGS"]);
            }

            this.DataCreazione = Convert.ToInt32(riga["DATAREG"]);
            this.Contatore = Convert.ToInt32(riga["CONTA"]);

            // CAUSALE is read twice, here into Causale and again into
            // RecordCausaleContabile.Codice.
            this.Causale = Convert.ToString(riga["CAUSALE"]);
            this.DataDoc = Convert.ToInt32(riga["DATADOC"]);
            this.NumeroFattura = Convert.ToString(riga["NUMERODOC"]);
            // Convert.ToString on DBNull gives "", which the setter then stores as " ".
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

            this.RecordCausaleContabile.Codice = Convert.ToString(riga["CAUSALE"]);
            // The four causale detail columns are read only when TIPOCAUSALE is not null;
            // otherwise they keep the defaults of the new RecordCausaleContabile.
            if (!(riga["TIPOCAUSALE"] == DBNull.Value))
            {
                this.RecordCausaleContabile.TipoCausale = Convert.ToString(riga["TIPOCAUSALE"]);
                this.RecordCausaleContabile.Descrizione = Convert.ToString(riga["DESCRCAUSALE"]);
                this.RecordCausaleContabile.RecordRegistroIVA.Codice = Convert.ToString(riga["REGISTROIVA"]);
                this.RecordCausaleContabile.DareAvere = Convert.ToInt32(riga["DAREAVERECAUSALE"]);
            }

            // A null NOTE or ORIGINE becomes "" through Convert.ToString; trailing padding is
            // removed.
            this.Note = Convert.ToString(riga["NOTE"]).TrimEnd();
            this.Origine = Convert.ToString(riga["ORIGINE"]).TrimEnd();
            // ToString on DBNull yields "", so a null flag or tribute code becomes an empty string
            // rather than throwing.
            this.RecordAnagrafico.RitenutaAcconto = riga["GESTITARITENUTA"].ToString().Trim();

            this.RecordAnagrafico.RecordRitenutaAcconto.Codice = riga["CODICETRIBUTO"].ToString().Trim();
            // Unlike the causale block, a null DESCRRITENUTA explicitly resets description and
            // both rates to "" and 0.
            if (!(riga["DESCRRITENUTA"] == DBNull.Value))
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
           
           
            // CONTOCCMIO is converted outside the try block, so a null value here still throws.
            this.RecordAnagrafico.RecordContoCorrente.Codice = Convert.ToInt32(riga["CONTOCCMIO"]);
            // A failing ABI conversion skips the CAB conversion too, and the exception is
            // swallowed, leaving both codes at their previous values.
            try
            {
                this.RecordAnagrafico.RecordCAB.RecordABI.Codice = Convert.ToInt32(riga["ABI"]);
                this.RecordAnagrafico.RecordCAB.Codice = Convert.ToInt32(riga["CAB"]);
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Metodo per il recupero di alcuni dati di una riga di prima nota
        /// </summary>
        public bool RecuperaDatiRigaPrimanota()
        {
            // Opens the table through the DatabaseBralarex value from the base class.
            TabellaPrimaNota tabella = new TabellaPrimaNota(this.DatabaseBralarex);
            tabella.AvviaDebug = true;
            // Builds three equality conditions from the key; e.g. Numero 15 and Riga 3 give
            // "PRIMANOTA.PRMNNUMR = 15" and "PRIMANOTA.PRMNRIGA = 3".
            string strAnno = "PRIMANOTA.PRMNANNO = {0}";
            strAnno = string.Format(strAnno, this.Anno);
            string strNumero = "PRIMANOTA.PRMNNUMR = {0}";
            strNumero = string.Format(strNumero, this.Numero);
            string strRiga = "PRIMANOTA.PRMNRIGA = {0}";
            strRiga = string.Format(strRiga, this.Riga);
            string[] strWhere = { strAnno, strNumero, strRiga };
            string[] campiOrdinamento = { "PRIMANOTA.PRMNRIGA" };

            DataSet dataset = new DataSet();
            dataset = tabella.RicercaDatasetSemplice(strWhere, campiOrdinamento);
            bool recupero = false;
            // Only an exact single match counts; zero or several rows leave every field unchanged
            // and return false.
            if (dataset.Tables[tabella.DatiTabella.NomeTabella].Rows.Count == 1)
            {

                this.Importo = Convert.ToDouble(dataset.Tables[tabella.DatiTabella.NomeTabella].Rows[0]["IMPORTO"]);
                // The causale code goes into RecordCausaleContabile.Codice, while the Causale
                // string field is left as it was.
                this.RecordCausaleContabile.Codice = Convert.ToString(dataset.Tables[tabella.DatiTabella.NomeTabella].Rows[0]["CAUSALE"]);
                this.DataDoc = Convert.ToInt32(dataset.Tables[tabella.DatiTabella.NomeTabella].Rows[0]["DATADOC"]);
                this.NumeroFattura = Convert.ToString(dataset.Tables[tabella.DatiTabella.NomeTabella].Rows[0]["NUMERODOC"]);
                // Assigned through the setter, so an empty suffix becomes " ".
                this.SuffissoFattura = Convert.ToString(dataset.Tables[tabella.DatiTabella.NomeTabella].Rows[0]["SUFFISSODOC"]);
                recupero = true;
            }
            return recupero;
        }
        /// <summary>
        /// Metodo per il recupero della fattura
        /// </summary>
        public TestataFattura RecuperaFattura()
        {
            // No query is made; the header is filled only from this row's current values, so
            // loading must happen first.
            TestataFattura fattura = new TestataFattura();
            // The invoice year comes from DataDoc passed as text to
            // DataItaliana.mostraAnnoItaliano, with the result converted by Convert.ToInt32, which
            // throws if that result is not numeric.
            fattura.Anno = Convert.ToInt32(this.DataItaliana.mostraAnnoItaliano(this.DataDoc.ToString()));
            fattura.RecordPrimaNotaIVA.Numero = this.Numero;
            fattura.RecordAnagrafico.PreCodice = this.RecordAnagrafico.PreCodice;
            fattura.RecordAnagrafico.Codice = this.RecordAnagrafico.Codice;
            // Uses RecordCausaleContabile.Codice rather than the Causale field, matching where
            // RecuperaDatiRigaPrimanota writes the code.
            fattura.RecordPrimaNotaIVA.Causale = this.RecordCausaleContabile.Codice;
            fattura.NumeroFattura = this.NumeroFattura;
            fattura.DataFattura = this.DataDoc;
            fattura.RecordAnagrafico.RecordPagamento.Codice = this.RecordAnagrafico.RecordPagamento.Codice;
            fattura.SuffissoFattura = this.SuffissoFattura;
            fattura.RecordPrimaNotaIVA.Note = this.Note;
            fattura.RecordPrimaNotaIVA.Origine = this.Origine; 
            return fattura;
        }
        /// <summary>
        /// Metodo per il calcolo del totale delle scadenza
        /// </summary>
        public bool CalcolaTotaleScadenze()
        {
            // Reset first so repeated calls do not accumulate, and so the total is 0 when no
            // scadenze match.
            this.dTotaleScadenze = 0;
            TabellaScadenze tabellaScad = new TabellaScadenze(this.DatabaseBralarex);
            // Filters on this row's Partita and RigaPartita; the RATA ordering does not affect the
            // sum.
            string strPartita = "SCADENZE.PARTITA = {0}";
            strPartita = string.Format(strPartita, this.Partita);
            string strRigaPartita = "SCADENZE.RIGAPARTITA = {0}";
            strRigaPartita = string.Format(strRigaPartita, this.RigaPartita);
            string[] strWhere = { strPartita, strRigaPartita };
            string[] campiOrdinamento = { "SCADENZE.RATA" };

            DataSet dataset = new DataSet();
            dataset = tabellaScad.RicercaDataset(strWhere, campiOrdinamento);
            bool calcolato = false;
            // Returns false with a zero total when there are no rows.
            if (dataset.Tables[tabellaScad.DatiTabella.NomeTabella].Rows.Count > 0)
            {
                foreach (DataRow riga in dataset.Tables[tabellaScad.DatiTabella.NomeTabella].Rows)
                {
                    // Adds each row's IMPORTO; e.g. rates of 100.5 and 200 give TotaleScadenze
                    // 300.5.
                    this.dTotaleScadenze += Convert.ToDouble(riga["IMPORTO"]);
                }
                calcolato = true;
            }
            return calcolato;
        }

    }
}
