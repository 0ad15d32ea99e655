/*
 * Represents one line of an outgoing document and builds it from a joined query row, together with
 * its document header, its client order line, its stock movement line and its agent invoice and
 * CLAV order references. The DataRow constructor copies each column into this object or into one
 * of the linked objects created by the parameterless constructor. Optional columns are copied only
 * when they are not DBNull, so those fields keep their defaults when absent. The comment and
 * movement methods then query further tables using the keys already set and the stored
 * DatabaseBralarex. For that reason they must run after the keys and the database are in place.
 */
using System;
using System.Data;

namespace ValtaVio.Tabelle


{
    public class RigaDocumentiUscita2 : RecordRigaDocumentiIntestati
    {
        /// <summary>
        /// The CLAV order reference stays at 0 unless the source row has ANNOFASECLAV, NUMRFASECLAV
        /// and RIGAFASECLAV all non-null. In that case these five fields are filled together.
        /// </summary>
        private int iAnnoOrdProCLAV = 0;
        private int iNumeroOrdProCLAV = 0;
        private int iRigaOrdProCLAV = 0;
        private int iPosizioneOrdProCLAV = 0;
        private int iRigaAccOrdProCLAV = 0;

        /// <summary>
        /// This pair is filled in the same DataRow branch as the five fields above, so both groups
        /// are either all zero or all read from the row.
        /// </summary>
        private int iAnnoOrdProRipCLAV = 0;
        private int iNumeroOrdProRipCLAV = 0;

        /// <summary>
        /// Agent invoice data stays empty or 0 unless the matching AGENTE* column is non-null. Each
        /// of the three columns is checked separately.
        /// </summary>
        private string sAgenteSaldato = "";
        private string sAgenteFatturaNumero = "";
        private int iAgenteDataFattura = 0;



        public int AgenteDataFattura
        {
            get { return iAgenteDataFattura; }
            set { iAgenteDataFattura = value; }
        }

        public string AgenteFatturaNumero
        {
            get { return sAgenteFatturaNumero; }
            set { sAgenteFatturaNumero = value; }
        }

        public string AgenteSaldato
        {
            get { return sAgenteSaldato; }
            set { sAgenteSaldato = value; }
        }

        public int NumeroOrdProRipCLAV
        {
            get { return iNumeroOrdProRipCLAV; }
            set { iNumeroOrdProRipCLAV = value; }
        }


        public int AnnoOrdProRipCLAV
        {
            get { return iAnnoOrdProRipCLAV; }
            set { iAnnoOrdProRipCLAV = value; }
        }


        public int PosizioneOrdProCLAV
        {
            get { return iPosizioneOrdProCLAV; }
            set { iPosizioneOrdProCLAV = value; }
        }

        public int RigaAccOrdProCLAV
        {
            get { return iRigaAccOrdProCLAV; }
            set { iRigaAccOrdProCLAV = value; }
        }

        public int RigaOrdProCLAV
        {
            get { return iRigaOrdProCLAV; }
            set { iRigaOrdProCLAV = value; }
        }

        public int NumeroOrdProCLAV
        {
            get { return iNumeroOrdProCLAV; }
            set { iNumeroOrdProCLAV = value; }
        }

        public int AnnoOrdProCLAV
        {
            get { return iAnnoOrdProCLAV; }
            set { iAnnoOrdProCLAV = value; }
        }




        /// <summary>
        /// Only the key (Anno, Numero, Riga) is set by the DataRow constructor. CaricaDatiMovimento
        /// uses that key to load the rest of the movement.
        /// </summary>
        private RigaMovimento2 _RigaMovimento;
        public RigaMovimento2 RigaMovimento
        {
            get { return _RigaMovimento; }
            set { _RigaMovimento = value; }
        }
        private RigaOrdiniCli2 _RigaOrdiniCli;
        public RigaOrdiniCli2 RigaOrdiniCli
        {
            get { return _RigaOrdiniCli; }
            set { _RigaOrdiniCli = value; }

        }
        private TestataDocumentiUscita2 _TestataDocumentiUscita;
        public TestataDocumentiUscita2 TestataDocumentiUscita
        {
            get { return _TestataDocumentiUscita; }
            set { _TestataDocumentiUscita = value; }

        }
        /// <summary>
        /// Creates the header, client order line and movement objects up front, so the DataRow
        /// constructor and callers can write into them without null checks. Segno starts at +1.
        /// </summary>
        public RigaDocumentiUscita2()
            : base()
        {
            _TestataDocumentiUscita = new TestataDocumentiUscita2();
            _RigaOrdiniCli = new RigaOrdiniCli2();
            Segno = 1.0;
            _RigaMovimento = new RigaMovimento2();
        }

        /// <summary>
        /// Same setup as the parameterless constructor, but passes the document key to the base
        /// class.
        /// </summary>
        public RigaDocumentiUscita2(int anno, int numero, int riga)
            : base(anno, numero, riga)
        {
            _TestataDocumentiUscita = new TestataDocumentiUscita2();
            _RigaOrdiniCli = new RigaOrdiniCli2();
            Segno = 1.0;
            _RigaMovimento = new RigaMovimento2();
        }

        /// <summary>
        /// Passes a null database. As a result, the supplier-article lookup in the main constructor
        /// is skipped and no query runs while the row is being built.
        /// </summary>
        public RigaDocumentiUscita2(DataRow riga) : this(riga, (DatabaseBralarex) null) 
        {

        }
        public RigaDocumentiUscita2(DataRow riga, DatabaseBralarex  db)
            : this()
        {
            
            // The database is stored first because the supplier-article lookup further down reads
            // it from this.DatabaseBralarex.
            this.DatabaseBralarex = db;

            this.Anno = Convert.ToInt32(riga["ANNO"]);
            this.Numero = Convert.ToInt32(riga["NUMERO"]);
            this.Riga = Convert.ToInt32(riga["RIGA"]);

            this.RecordArticolo2.Codice = riga["CODICE"].ToString();
            this.RecordArticolo2.Descrizione = riga["DESCRIZIONE"].ToString();

            this.Contatore = Convert.ToInt32(riga["CONTA"]);
            this.QtaOrdinata = Convert.ToDouble(riga["QTA_ORD"]);
            this.PrezzoLordo = Convert.ToDouble(riga["PREZZOLORDO"]);
            this.PrezzoLordoMagaz = Convert.ToDouble(riga["PREZZOLORDOCONV"]);

            this.RecordAnagrafico.Descrizione = riga["ANAGRAFICO"].ToString();
            this.RecordAnagrafico.PreCodice = Convert.ToInt32(riga["PRECODICEANAGRAF"]);

            this.RecordAnagrafico.Codice = Convert.ToInt32(riga["CODICEANAGRAF"]);

            this.TestataDocumentiUscita.DataBolla = Convert.ToInt32(riga["DATABOLLA"]);
            this.TestataDocumentiUscita.NumeroBolla = Convert.ToInt32(riga["BOLLA"]);

            // Trailing blanks are removed from the suffix, the invoice suffix and the state.
            // Compare these values without padding.
            this.TestataDocumentiUscita.SuffissoBolla = Convert.ToString(riga["SUFFISSOBOLLA"]).TrimEnd();


            this.TestataDocumentiUscita.Imponibile = Convert.ToDouble(riga["IMPONIBILE"]);
            this.TestataDocumentiUscita.Imposta = Convert.ToDouble(riga["IMPOSTA"]);

            this.TestataDocumentiUscita.NumeroFattura = Convert.ToInt32(riga["FATTURA"]);
            this.TestataDocumentiUscita.DataFattura = Convert.ToInt32(riga["DATAFATTURA"]);

            this.TestataDocumentiUscita.SuffissoFattura = Convert.ToString(riga["SUFFISSOFATTURA"]).TrimEnd();

            this.TestataDocumentiUscita.Stato = Convert.ToString(riga["STATO"]).TrimEnd();

            this.RecordUM.Codice = riga["UM"].ToString();
            // The unit description is set only when the joined row carries one. Otherwise RecordUM
            // keeps whatever description it already had.
            if (riga["TAUMDE"] != System.DBNull.Value)
            {
                this.RecordUM.Descrizione = riga["TAUMDE"].ToString().TrimEnd();
            }

            this.RecordCommessa.Codice = riga["COMMESSA"].ToString();
            // DATAFINECONS is read only inside this branch. When the description is present, the
            // end date is therefore expected to be non-null as well.
            if (riga["DESCRIZIONECOMMESSA"] != System.DBNull.Value)
            {
                this.RecordCommessa.Descrizione = riga["DESCRIZIONECOMMESSA"].ToString();
            
                this.RecordCommessa.DataChiusura = Convert.ToInt32(riga["DATAFINECONS"]);
            }

            this.RecordMagazzino1.Codice = Convert.ToInt32(riga["MAGAZZINO"]);


            this.RecordArticolo2.Descrizione2 = riga["DESCRIZIONEAGG"].ToString();
            this.RecordArticolo2.RecordUM.Codice = riga["UMMAGAZ"].ToString();

            this.RecordArticolo2.PesoLordo = Convert.ToDouble(riga["PESOLORDO"]);
            this.RecordArticolo2.PesoNetto = Convert.ToDouble(riga["PESONETTO"]);
            this.RecordArticolo2.QtaCicloStandard = Convert.ToDouble(riga["QTACICLOSTANDARD"]);
            // A standard cycle quantity of zero or less is forced to 1: a value of 0 becomes 1,
            // and -5 also becomes 1. Later readers always see a positive value.
            if (this.RecordArticolo2.QtaCicloStandard <= 0)
            {
                this.RecordArticolo2.QtaCicloStandard = 1;
            }


            this.QtaOrdinataMagaz = Convert.ToDouble(riga["QTACONV"]);

            this.PrezzoNetto = Convert.ToDouble(riga["PREZZONETTO"]);
            this.PrezzoNettoMagaz = Convert.ToDouble(riga["PREZZONETTOCONV"]);

            // The client order line key is read unconditionally. Its reference fields below are
            // optional.
            this.RigaOrdiniCli.Anno = Convert.ToInt32(riga["ANNOORDCLI"]);
            this.RigaOrdiniCli.Numero = Convert.ToInt32(riga["NUMEROORDCLI"]);
            this.RigaOrdiniCli.Riga = Convert.ToInt32(riga["RIGAORDCLI"]);

            if (riga["RIFCLIENTEORDCLI"] != System.DBNull.Value)
            {
                this.RigaOrdiniCli.RiferimentoAnagrafico = Convert.ToString(riga["RIFCLIENTEORDCLI"]);    //riferimento della riga
            }
            // RIFORDCLIRIGA is read only when RIFORDCLIENTE is non-null, so the two are treated as
            // a pair.
            if (riga["RIFORDCLIENTE"] != System.DBNull.Value)
            {
                this.RigaOrdiniCli.RifOrdCliente = Convert.ToString(riga["RIFORDCLIENTE"]);             //riferimento dell'ordine
                this.RigaOrdiniCli.RifOrdClienteRiga = Convert.ToInt32(riga["RIFORDCLIRIGA"]);          //riferimento riga dell'ordine
            }

            if (riga["DATACONCORDATA"] != System.DBNull.Value)
            {
                this.RigaOrdiniCli.DataConsConf = Convert.ToInt32(riga["DATACONCORDATA"]);
            }

            // Only the exact text "-" gives -1. DBNull becomes an empty string and gives +1. A
            // padded value such as "- " also gives +1, because the comparison is not trimmed.
            if (riga["SEGNO"].ToString() == "-")
            {
                this.Segno = -1;
            }
            else
            {
                this.Segno = 1;
            }


            if (riga["COMMENTO1"] != System.DBNull.Value)
            {
                this.RecordCommento.Commento1 = riga["COMMENTO1"].ToString();
            }
            if (riga["COMMENTO2"] != System.DBNull.Value)
            {
                this.RecordCommento.Commento2 = riga["COMMENTO2"].ToString();
            }

            this.TipoSconto = riga["TIPOSCONTO"].ToString();
            this.ScontoRiga = Convert.ToDouble(riga["SCONTO"]);
            this.Sconto = Convert.ToDouble(riga["SCONTOTESTATA"]);




            // ORDPROANNO alone gates the production order block. The number and both unit costs
            // are then read unchecked.
            if (riga["ORDPROANNO"] != System.DBNull.Value)
            {
                this.RigaOrdiniCli.AnnoOrdPro = Convert.ToInt32(riga["ORDPROANNO"]);
                this.RigaOrdiniCli.NumeroOrdPro = Convert.ToInt32(riga["ORDPRONUMR"]);
                this.RigaOrdiniCli.CostoConsuntivoOrdPro = Convert.ToDouble(riga["COSTOUNITARIOTOTPROD"]);
                this.RigaOrdiniCli.CostoPreventivoOrdPro = Convert.ToDouble(riga["COSTOUNITARIOTOTPRODPREV"]);
            }


            this.RigaMovimento.Anno = Convert.ToInt32(riga["ANNOMOV"]);
            this.RigaMovimento.Numero = Convert.ToInt32(riga["NUMRMOV"]);
            this.RigaMovimento.Riga = Convert.ToInt32(riga["RIGAMOV"]);

            // TipoRiga is trimmed on both sides, unlike the TrimEnd used elsewhere in this
            // constructor.
            this.TipoRiga = riga["TIPORIGA"].ToString().Trim();

            if (riga["NOTA1"] != System.DBNull.Value)
            {
                this.RecordRigaNote.Nota1 = riga["NOTA1"].ToString();
            }

            if (riga["NOTA2"] != System.DBNull.Value)
            {
                this.RecordRigaNote.Nota2 = riga["NOTA2"].ToString();
            }

            if (riga["NOTA3"] != System.DBNull.Value)
            {
                this.RecordRigaNote.Nota3 = riga["NOTA3"].ToString();
            }

            if (riga["NOTA4"] != System.DBNull.Value)
            {
                this.RecordRigaNote.Nota4 = riga["NOTA4"].ToString();
            }

            // The supplier article is looked up only when all three codes are non-null and a
            // database was supplied. RecuperaNome runs against that database. Any earlier supplier
            // collection on the article is replaced by a one-element array holding this record.
            if (riga["COD1"] != System.DBNull.Value && riga["COD2"] != System.DBNull.Value && riga["COD3"] != System.DBNull.Value && this.DatabaseBralarex != null)
            {
                RecordArticoloFornitore recArtForn = new RecordArticoloFornitore(9999, Convert.ToInt32(riga["COD2"]), Convert.ToInt32(riga["COD3"]), riga["COD1"].ToString());
                recArtForn.DatabaseBralarex = this.DatabaseBralarex;
                recArtForn.RecuperaNome();

                this.RecordArticolo2.CollRecordArticoloFornitore = new RecordArticoloFornitore[1];
                this.RecordArticolo2.CollRecordArticoloFornitore[0] = recArtForn;
            }

            // The three keys gate the block. POSIZIONEFASECLAV, RIGAACC, ANNORIEPCLAV and
            // NUMRRIEPCLAV are then read without a DBNull check.
            if (riga["ANNOFASECLAV"] != System.DBNull.Value && riga["NUMRFASECLAV"] != System.DBNull.Value && riga["RIGAFASECLAV"] != System.DBNull.Value)
            {
                AnnoOrdProCLAV = Convert.ToInt32(riga["ANNOFASECLAV"]);
                NumeroOrdProCLAV = Convert.ToInt32(riga["NUMRFASECLAV"]);
                RigaOrdProCLAV = Convert.ToInt32(riga["RIGAFASECLAV"]);
                PosizioneOrdProCLAV = Convert.ToInt32(riga["POSIZIONEFASECLAV"]);
                RigaAccOrdProCLAV = Convert.ToInt32(riga["RIGAACC"]);

                AnnoOrdProRipCLAV = Convert.ToInt32(riga["ANNORIEPCLAV"]);
                NumeroOrdProRipCLAV = Convert.ToInt32(riga["NUMRRIEPCLAV"]);
            }

            //Iva riga intestata
            this.RecordIVARigaDoc.Codice = riga["CODICEIVA"].ToString().TrimEnd();
            // The VAT code is always copied, trimmed at the end. The rate is set only when
            // ALIQUOTA is non-null, so a missing rate leaves the record's default.
            if (riga["ALIQUOTA"] != System.DBNull.Value)
            {
                this.RecordIVARigaDoc.Aliquota = Convert.ToDouble(riga["ALIQUOTA"]);
            }


            // A missing agent gets code "000" and description "NON DEFINITO". A non-null
            // DESCRAGENTE below still overrides that description. For example, AGENTE null and
            // DESCRAGENTE "X" give code "000" with description "X".
            if (riga["AGENTE"] != System.DBNull.Value)
            {
                this.RecordAnagrafico.RecordAgente.Codice = Convert.ToString(riga["AGENTE"]);

            }
            else
            {
                this.RecordAnagrafico.RecordAgente.Codice = "000";
                this.RecordAnagrafico.RecordAgente.Descrizione = "NON DEFINITO";
            }

            if (riga["DESCRAGENTE"] != System.DBNull.Value)
            {
                this.RecordAnagrafico.RecordAgente.Descrizione = Convert.ToString(riga["DESCRAGENTE"]);
            }


            // The line commission is read unconditionally, even when the agent is the "000"
            // placeholder.
            this.RecordAnagrafico.RecordAgente.ProvvigionePerc = Convert.ToDouble(riga["PROVVIGIONEPERCRIGA"]);

            if (riga["AGENTEFATTURA"] != System.DBNull.Value)
            {
                this.AgenteFatturaNumero = Convert.ToString(riga["AGENTEFATTURA"]);

            }

            if (riga["AGENTEDATAFATTURA"] != System.DBNull.Value)
            {
                this.AgenteDataFattura = Convert.ToInt32(riga["AGENTEDATAFATTURA"]);

            }

            if (riga["AGENTESALDATO"] != System.DBNull.Value)
            {
                this.AgenteSaldato = Convert.ToString(riga["AGENTESALDATO"]);

            }


            this.RecordArticolo2.ProvvigionePerc = Convert.ToDouble(riga["PROVVIGIONEPERCART"]);

            this.RecordArticolo2.Larghezza = Convert.ToDouble(riga["LARGHEZZA"]);
            this.RecordArticolo2.Lunghezza = Convert.ToDouble(riga["LUNGHEZZA"]);
            this.RecordArticolo2.Spessore = Convert.ToDouble(riga["ALTEZZA"]);
            this.RecordArticolo2.Volume = Convert.ToDouble(riga["VOLUME"]);
            this.RecordArticolo2.IndiceRevisione = Convert.ToString(riga["REVISIONE"]);
            // If REVISIONE is blank after trimming (for example "   "), the client order line
            // revision is used when present. Otherwise the blank value is kept as read.
            if (this.RecordArticolo2.IndiceRevisione.Trim().Length == 0 && riga["REVISIONEORDCLIRIGA"] != System.DBNull.Value)
            {
                this.RecordArticolo2.IndiceRevisione = Convert.ToString(riga["REVISIONEORDCLIRIGA"]);
            }
            this.RecordArticolo2.StatoArticolo.Codice = Convert.ToInt32(riga["STATOARTICOLO"]);
            if (riga["DESCRSTATO"] != System.DBNull.Value)
            {
                this.RecordArticolo2.StatoArticolo.Descrizione = riga["DESCRSTATO"].ToString().TrimEnd();
            }
            if (riga["CODICECONTO"] != System.DBNull.Value)
            {
                this.RecordCodiceConto.Codice = Convert.ToString(riga["CODICECONTO"]);
            }

            // Lot and serial flags are kept with trailing blanks removed.
            this.RecordArticolo2.GestioneLotti = Convert.ToString(riga["GESTIONELOTTI"]).TrimEnd();
            this.RecordArticolo2.GestioneMatricole = Convert.ToString(riga["GESTIONEMATRICOLA"]).TrimEnd();

        }


        public bool RecuperaCommento()
        {
            TabellaCommentiDocUscita2 tc = new TabellaCommentiDocUscita2(this.DatabaseBralarex);

            string[] filtri = new string[3];
            filtri[0] = "COMFA00F.OFANNO = " + this.Anno.ToString();
            filtri[1] = "COMFA00F.OFNDOC = " + this.Numero.ToString();
            filtri[2] = "COMFA00F.RFRIGA = 99999";          //il commento della riga 99999 contiene anche il commento A e B utilizzati nella bolla

            string[] ordine = new string[1];
            ordine[0] = "COMFA00F.RFRIGA";

            DataSet dsCommenti = new DataSet();
            // The DataSet created on the previous line is replaced by the one RicercaDataset
            // returns.
            dsCommenti = tc.RicercaDataset(filtri, ordine);

            if (dsCommenti.Tables[tc.DatiTabella.NomeTabella].Rows.Count == 1)
            {
                // The direct string casts throw if COMMENTO1 or COMMENTO2 is DBNull.
                this.RecordCommento.Commento1 = (string)dsCommenti.Tables[tc.DatiTabella.NomeTabella].Rows[0]["COMMENTO1"];
                this.RecordCommento.Commento2 = (string)dsCommenti.Tables[tc.DatiTabella.NomeTabella].Rows[0]["COMMENTO2"];

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Loads every comment of this document line, ordered by CFPROG, into CollCommenti, one
        /// RecordCommento per row in query order. On success RecordCommento points to the first
        /// one. With no rows it returns false and leaves CollCommenti and RecordCommento as they
        /// were.
        /// </summary>
        public bool RecuperaCommenti()
        {
            TabellaCommentiDocUscita2 tc = new TabellaCommentiDocUscita2(this.DatabaseBralarex);

            string[] filtri = new string[3];
            filtri[0] = "COMFA00F.OFANNO = " + this.Anno.ToString();
            filtri[1] = "COMFA00F.OFNDOC = " + this.Numero.ToString();
            filtri[2] = "COMFA00F.RFRIGA = " + this.Riga.ToString();

            string[] ordine = new string[1];
            ordine[0] = "COMFA00F.CFPROG";

            DataSet dsCommenti = new DataSet();
            dsCommenti = tc.RicercaDataset(filtri, ordine);

            if (dsCommenti.Tables[tc.DatiTabella.NomeTabella].Rows.Count > 0)
            {
                // The array is sized to the row count, so i runs from 0 to count-1 and every slot
                // is filled.
                this.CollCommenti = new RecordCommento[dsCommenti.Tables[tc.DatiTabella.NomeTabella].Rows.Count];
                RecordCommento riga;
                int i = 0;

                foreach (DataRow r in dsCommenti.Tables[tc.DatiTabella.NomeTabella].Rows)
                {
                    riga = new RecordCommento(this.Anno, this.Numero, this.Riga);
                    // PROGRESSIVO must be non-null, because Convert.ToInt32 throws on DBNull. Null
                    // comments just become empty strings.
                    riga.Progressivo = Convert.ToInt32(r["PROGRESSIVO"]);
                    riga.Commento1 = Convert.ToString(r["COMMENTO1"]);
                    riga.Commento2 = Convert.ToString(r["COMMENTO2"]);


                    this.CollCommenti[i] = riga;
                    i++;
                }
                // RecordCommento and CollCommenti[0] are the same object after this assignment, so
                // a change through one is seen through the other.
                this.RecordCommento = this.CollCommenti[0];
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Same rules as RecuperaCommento, read through the Dalbelor comment table: line 99999 and
        /// exactly one row.
        /// </summary>
        public bool RecuperaCommentoDalbelor()
        {
            // Unlike RecuperaCommento, this queries through the TabellaCommentiDocUscitaDalbelor
            // class. The filters, order and one-row rule are the same.
            TabellaCommentiDocUscitaDalbelor tc = new TabellaCommentiDocUscitaDalbelor(this.DatabaseBralarex);

            string[] filtri = new string[3];
            filtri[0] = "COMFA00F.OFANNO = " + this.Anno.ToString();
            filtri[1] = "COMFA00F.OFNDOC = " + this.Numero.ToString();
            filtri[2] = "COMFA00F.RFRIGA = 99999";          //il commento della riga 99999 contiene anche il commento A e B utilizzati nella bolla

            string[] ordine = new string[1];
            ordine[0] = "COMFA00F.RFRIGA";

            DataSet dsCommenti = new DataSet();
            dsCommenti = tc.RicercaDataset(filtri, ordine);

            if (dsCommenti.Tables[tc.DatiTabella.NomeTabella].Rows.Count == 1)
            {
                this.RecordCommento.Commento1 = (string)dsCommenti.Tables[tc.DatiTabella.NomeTabella].Rows[0]["COMMENTO1"];
                this.RecordCommento.Commento2 = (string)dsCommenti.Tables[tc.DatiTabella.NomeTabella].Rows[0]["COMMENTO2"];

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same rules as RecuperaCommenti, through the Dalbelor comment table, with its debug flag
        /// switched on before the query.
        /// </summary>
        public bool RecuperaCommentiDalbelor()
        {
            // Builds the same three filters as RecuperaCommenti, so only this line's comments are
            // returned.
            TabellaCommentiDocUscitaDalbelor tc = new TabellaCommentiDocUscitaDalbelor(this.DatabaseBralarex);
            string[] filtri = new string[3];
            filtri[0] = "COMFA00F.OFANNO = " + this.Anno.ToString();
            filtri[1] = "COMFA00F.OFNDOC = " + this.Numero.ToString();
            filtri[2] = "COMFA00F.RFRIGA = " + this.Riga.ToString();

            string[] ordine = new string[1];
            ordine[0] = "COMFA00F.CFPROG";

            // The flag is set before RicercaDataset so that it is in effect for this query.
            tc.AvviaDebug = true;
            DataSet dsCommenti = new DataSet();
            dsCommenti = tc.RicercaDataset(filtri, ordine);

            if (dsCommenti.Tables[tc.DatiTabella.NomeTabella].Rows.Count > 0)
            {
                this.CollCommenti = new RecordCommento[dsCommenti.Tables[tc.DatiTabella.NomeTabella].Rows.Count];
                RecordCommento riga;
                int i = 0;

                foreach (DataRow r in dsCommenti.Tables[tc.DatiTabella.NomeTabella].Rows)
                {
                    riga = new RecordCommento(this.Anno, this.Numero, this.Riga);
                    riga.Progressivo = Convert.ToInt32(r["PROGRESSIVO"]);
                    riga.Commento1 = Convert.ToString(r["COMMENTO1"]);
                    riga.Commento2 = Convert.ToString(r["COMMENTO2"]);

                    this.CollCommenti[i] = riga;
                    i++;
                }
                // As in RecuperaCommenti, the first loaded comment also becomes RecordCommento.
                this.RecordCommento = this.CollCommenti[0];
                return true;
            }
            else return false;
        }



        /// <summary>
        /// Loads the stock movement linked to this line by passing its Anno, Numero and Riga as
        /// three equality filters to RecuperaDati. It returns that call's result. The keys are set
        /// by the DataRow constructor or by the caller. After the parameterless constructor they
        /// are still at their defaults.
        /// </summary>
        public bool CaricaDatiMovimento()
        {
            // The database must be handed to the movement before RecuperaDati, which runs on the
            // movement object itself.
            this.RigaMovimento.DatabaseBralarex = this.DatabaseBralarex;

            string f0 = "MGMOV00F.MAANOR = {0}";
            // With movement Anno 24, Numero 150 and Riga 3, the filters read "MGMOV00F.MAANOR =
            // 24", "MGMOV00F.MANORD = 150" and "MGMOV00F.MVPRGM = 3".
            f0 = String.Format(f0, this.RigaMovimento.Anno);

            string f1 = "MGMOV00F.MANORD = {0}";
            f1 = String.Format(f1, this.RigaMovimento.Numero);

            string f2 = "MGMOV00F.MVPRGM = {0}";
            f2 = String.Format(f2, this.RigaMovimento.Riga);

            string[] filtri = new string[3] { f0, f1, f2 };

            return this.RigaMovimento.RecuperaDati(filtri);
        }

    }
}
