/*
 * Holds a document's party, its amounts in local and foreign currency, and its linked records for
 * type, carriage, price list, warehouses, group, user and job. Every constructor creates each
 * linked record, so readers need no null checks until a caller assigns null. The constructors
 * assign fields directly, so the note record is not given the document's party or type until the
 * RecordAnagrafico or RecordTipoDoc setters run. RecuperaNoteTipoDoc reads the current type and
 * party and fills the note's text through a three-step fallback from the most specific key to the
 * most general.
 */
using System;
using System.Data.SqlClient;
using ValtaVio.Tabelle;
using BralaRex.Web;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Base record for documents addressed to a party: amounts, document type, carriage, price
    /// list, warehouse and the note for the type and party.
    /// </summary>
    public class RecordDocumentiIntestati : RecordDocumento
	{
        #region campi privati

        RecordGruppo _RecordGruppo = null;
		RecordUtente _RecordUtente = null;
		string sRiferimentoAnagrafico = "";
        RecordAnagrafico _RecordAnagrafico;
        double dImporto;
        double dImponibile;
        double dImportoValuta;
        double dImponibileValuta;
        double dImposta;
        double dImpostaValuta;
        RecordCommessa _RecordCommessa = null;
        RecordTipoDoc _RecordTipoDoc;
        RecordPorto _RecordPorto;
        RecordListino _RecordListino;
        /// <summary>
        /// Shared target of the party and type setters and of RecuperaNoteTipoDoc; replacing it
        /// through the property drops those links until the next setter call.
        /// </summary>
        RecordNotaTipoDoc oRecordNotaTipoDoc = null;
        RecordMagazzino _RecordMagazzino1;
        RecordMagazzino _RecordMagazzinoOld1;
        double dSegno;
        double dSconto;
        string sStato2 = "";
        #endregion

        #region Constructors
	
		/// <summary>
		/// The other constructors run the same field setup; they differ only in what they pass to
		/// the base constructor.
		/// </summary>
		public RecordDocumentiIntestati()
		{
            _RecordAnagrafico = new RecordAnagrafico();
            dImponibile = 0;
            dImporto = 0;
            dImponibileValuta = 0;
            dImportoValuta = 0;
            dImposta = 0;
            dImpostaValuta = 0;
            _RecordTipoDoc = new RecordTipoDoc();
            _RecordPorto = new RecordPorto();
            _RecordListino = new RecordListino();
            _RecordMagazzino1 = new RecordMagazzino();
            _RecordGruppo = new RecordGruppo();
            _RecordUtente = new RecordUtente();
            _RecordCommessa = new RecordCommessa();
            // Must be built before any setter for RecordAnagrafico or RecordTipoDoc runs, because
            // those setters write into it.
            oRecordNotaTipoDoc = new RecordNotaTipoDoc();
            dSegno = 0;
            dSconto = 0;
            _RecordMagazzinoOld1 = new RecordMagazzino();
            _RecordUtente = new RecordUtente();
		}
		/// <summary>
		/// Passes the database object to the base, whose DatabaseBralarex is what
		/// RecuperaNoteTipoDoc uses to build its table object.
		/// </summary>
		public RecordDocumentiIntestati(DatabaseBralarex myDatabase) : base (myDatabase)
		{
            _RecordAnagrafico = new RecordAnagrafico();
            dImponibile = 0;
            dImporto = 0;
            dImponibileValuta = 0;
            dImportoValuta = 0;
            dImposta = 0;
            dImpostaValuta = 0;
            _RecordTipoDoc = new RecordTipoDoc();
            _RecordPorto = new RecordPorto();
            _RecordListino = new RecordListino();
            _RecordMagazzino1 = new RecordMagazzino();
            _RecordGruppo = new RecordGruppo();
            _RecordUtente = new RecordUtente();
            _RecordCommessa = new RecordCommessa();
            oRecordNotaTipoDoc = new RecordNotaTipoDoc();
            dSegno = 0;
            dSconto = 0;
            _RecordMagazzinoOld1 = new RecordMagazzino();
            _RecordUtente = new RecordUtente();
		}

        public RecordDocumentiIntestati(int myanno, int mynumero)
            : base(myanno, mynumero)
		{
            _RecordAnagrafico = new RecordAnagrafico();
            dImponibile = 0;
            dImporto = 0;
            dImponibileValuta = 0;
            dImportoValuta = 0;
            dImposta = 0;
            dImpostaValuta = 0;
            _RecordTipoDoc = new RecordTipoDoc();
            _RecordPorto = new RecordPorto();
            _RecordListino = new RecordListino();
            _RecordMagazzino1 = new RecordMagazzino();
            _RecordGruppo = new RecordGruppo();
            _RecordUtente = new RecordUtente();
            _RecordCommessa = new RecordCommessa();
            oRecordNotaTipoDoc = new RecordNotaTipoDoc();
            dSegno = 0;
            dSconto = 0;
            _RecordMagazzinoOld1 = new RecordMagazzino();
            _RecordUtente = new RecordUtente();
		}
		
		public RecordDocumentiIntestati(int myanno, int mynumero, DatabaseBralarex myDatabase)
            : base(myanno, mynumero, myDatabase)
		{
            _RecordAnagrafico = new RecordAnagrafico();
            dImponibile = 0;
            dImporto = 0;
            dImponibileValuta = 0;
            dImportoValuta = 0;
            dImposta = 0;
            dImpostaValuta = 0;
            _RecordTipoDoc = new RecordTipoDoc();
            _RecordPorto = new RecordPorto();
            _RecordListino = new RecordListino();
            _RecordMagazzino1 = new RecordMagazzino();
            _RecordGruppo = new RecordGruppo();
            _RecordUtente = new RecordUtente();
            _RecordCommessa = new RecordCommessa();
            oRecordNotaTipoDoc = new RecordNotaTipoDoc();
            dSegno = 0;
            dSconto = 0;
            _RecordMagazzinoOld1 = new RecordMagazzino();
            _RecordUtente = new RecordUtente();
		}

        #endregion	
    
        #region campi public
		public string Stato2
		{
			get{return sStato2;}
			set{sStato2 = value;}
		}
		public RecordMagazzino RecordMagazzinoOld1
		{
			get{return _RecordMagazzinoOld1;}
			set{_RecordMagazzinoOld1 = value;}
		}
		/// <summary>
		/// Assigning a new note does not copy the document's current party or type into it, but
		/// RecuperaNoteTipoDoc() still reads those two from the document, so the lookup is
		/// unchanged.
		/// </summary>
		public RecordNotaTipoDoc RecordNotaTipoDoc
		{
			get{return oRecordNotaTipoDoc;}
			set{oRecordNotaTipoDoc = value;}
		}

        public RecordCommessa RecordCommessa
        {
            get { return _RecordCommessa; }
            set { _RecordCommessa = value; }
        }

        public string RiferimentoAnagrafico
        {
            get { return sRiferimentoAnagrafico; }
            set
            {
                // "" is stored as " "; null throws on Length.
                if (value.Length == 0)
                    value = " ";
                sRiferimentoAnagrafico = value;
            }
        }

        public RecordAnagrafico RecordAnagrafico
        {
            get { return _RecordAnagrafico; }
            set
            {
                // A null party is stored as given, and RecuperaNoteTipoDoc() then throws when it
                // reads PreCodice.
                _RecordAnagrafico = value;
                // Keeps the note's party the same as the document's, so RecuperaNoteTipoDoc looks
                // up notes for the current party.
                RecordNotaTipoDoc.RecordAnagrafico = value;
            }
        }

        public RecordGruppo RecordGruppo
        {
            get { return _RecordGruppo; }
            set { _RecordGruppo = value; }
        }

        public RecordUtente RecordUtente
        {
            get { return _RecordUtente; }
            set { _RecordUtente = value; }
        }

        /// <summary>
        /// The six amount properties are plain stores, and nothing here derives Importo from
        /// Imponibile and Imposta, so callers must keep them consistent.
        /// </summary>
        public double Importo
        {
            get { return dImporto; }
            set { dImporto = value; }
        }

        public double Imponibile
        {
            get { return dImponibile; }
            set { dImponibile = value; }
        }

        public double ImportoValuta
        {
            get { return dImportoValuta; }
            set { dImportoValuta = value; }
        }

        public double ImponibileValuta
        {
            get { return dImponibileValuta; }
            set { dImponibileValuta = value; }
        }

        public double Imposta
        {
            get { return dImposta; }
            set { dImposta = value; }
        }

        public double ImpostaValuta
        {
            get { return dImpostaValuta; }
            set { dImpostaValuta = value; }
        }

        public RecordTipoDoc RecordTipoDoc
        {
            get { return _RecordTipoDoc; }
            set 
            { 
                // With a null value the note's type also becomes null, and RecuperaNoteTipoDoc()
                // then throws when it reads Codice.
                _RecordTipoDoc = value; 
                // Keeps the note's document type in step with the document's own type.
                oRecordNotaTipoDoc.RecordTipoDoc = value;
            }
        }

        public RecordPorto RecordPorto
        {
            get { return _RecordPorto; }
            set { _RecordPorto = value; }
        }

        public RecordListino RecordListino
        {
            get { return _RecordListino; }
            set { _RecordListino = value; }
        }

        public RecordMagazzino RecordMagazzino1
        {
            get { return _RecordMagazzino1; }
            set { _RecordMagazzino1 = value; }
        }

        /// <summary>
        /// Plain store that starts at 0 in every constructor; this class never reads it.
        /// </summary>
        public double Segno
        {
            get { return dSegno; }
            set { dSegno = value; }
        }

        public double Sconto
        {
            get { return dSconto; }
            set { dSconto = value; }
        }
        #endregion

        #region metodi     

        /// <summary>
        /// Looks up the note using this document's current type and party.
        /// </summary>
        public void RecuperaNoteTipoDoc()
        {
            // The party kind goes in as tipoAnagrafico and the party code as codiceAnagr, so a new
            // or blank party with 0 in both makes only the type-only lookup run.
            RecuperaNoteTipoDoc(RecordTipoDoc.Codice, RecordAnagrafico.PreCodice, RecordAnagrafico.Codice);
        }

        /// <summary>
        /// Tries the most specific key first: type, party kind and code; then type and party kind
        /// with code 0; then type alone with 0 and 0. The first match that returns rows wins, and
        /// its first row gives the text.
        /// </summary>
        public void RecuperaNoteTipoDoc(string tipoDoc, int tipoAnagrafico, int codiceAnagr)
        {
            // One table object serves all three lookups, and each lookup reads tb.Count right
            // after its own CreaCollezione call.
            TavalviRixteDocumentiAnagrafici tb = new TavalviRixteDocumentiAnagrafici(DatabaseBralarex);
            // The text is cleared first, so when nothing is found, or the type is blank, the note
            // is left as "".
            RecordNotaTipoDoc.Descrizione = "";
            // Set on the first lookup that finds rows, so every later, less specific step is
            // skipped.
            bool esito = false;
            // A blank document type skips every lookup; tipoDoc must not be null.
            if (tipoDoc.Trim().Length > 0)
            {

                //cerco con tipo doc- tipo ana - codice
                if (tipoAnagrafico > 0 && codiceAnagr > 0)
                {
                    tb.CreaCollezione(tipoDoc, tipoAnagrafico, codiceAnagr);
                    if (tb.Count > 0)
                    {
                        // Only the first row's text is used, in the order CreaCollezione returns,
                        // and any other matching rows are ignored.
                        this.RecordNotaTipoDoc.Descrizione = tb[0].Descrizione;
                        esito = true;
                    }
                }

                //altrimenti cerco solo con tipo doc e ana
                if (!esito && tipoAnagrafico > 0)
                {
                    tb.CreaCollezione(tipoDoc, tipoAnagrafico, 0);
                    if (tb.Count > 0)
                    {
                        this.RecordNotaTipoDoc.Descrizione = tb[0].Descrizione;
                        esito = true;
                    }
                }

                //altrimenti solo tipo doc
                if (!esito)
                {
                    tb.CreaCollezione(tipoDoc, 0, 0);
                    if (tb.Count > 0)
                    {
                        // When this last step also finds nothing, Descrizione keeps the "" set at
                        // the start.
                        this.RecordNotaTipoDoc.Descrizione = tb[0].Descrizione;
                        esito = true;
                    }
                }
            }
            
            // Only drops the local reference; the method has no return value, so callers read the
            // result from RecordNotaTipoDoc.Descrizione.
            tb = null;
        }
        #endregion
    }
}
