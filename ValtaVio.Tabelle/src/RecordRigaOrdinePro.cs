/*
 * Holds one production order row (a phase done by a resource on an article) together with the
 * related records it refers to, and loads it from the database. A row can be filled in two ways:
 * from a DataRow a caller already has, or through RecuperaDati, which queries the rows table by
 * year and number plus either position or row number. The cost methods create a temporary
 * RecordOrdinePro for the same Anno and Numero, pass it this row's Riga, and copy its costs and
 * second counts back. Three of the copied costs go through setters that keep CostoConsuntivo equal
 * to their sum. Anno, Numero, Riga and DatabaseBralarex must be set before any of the Recupera
 * methods is called.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Classe Record per ordiniprorighe
    /// </summary>
    public class RecordRigaOrdinePro : RecordDocumentoRiga
    {
        /// <summary>
        /// Second totals for the four time kinds. Only the Recupera cost methods below write them:
        /// TempoTot1Secondi comes from the CDL methods, and TempoTot2-4Secondi come from
        /// RecuperaCostiTempiOperatori.
        /// </summary>
        private int iTempoTot1Secondi = 0;
        private int iTempoTot2Secondi = 0;
        private int iTempoTot3Secondi = 0;
        private int iTempoTot4Secondi = 0;
        private TabellaDistintaOrdProGaugin oTabellaDistintaOrdProGaugin = null;
        private RecordRisorsa _RecordRisorsa = null;
        private RecordArticolo _RecordArticolo = null;
        private RecordFase _RecordFase = null;
        /// <summary>
        /// Of the three cycle records, the loaders in this class fill only _RecordCicloOrd, with
        /// the planned times, price, minute cost and days. _RecordCiclo and _RecordCicloCons are
        /// only allocated by the constructors shown here.
        /// </summary>
        private RecordCiclo _RecordCicloCons = null;
        private RecordCiclo _RecordCicloOrd = null;
        private RecordCiclo _RecordCiclo = null;
        private RecordListino _RecordListino = null;

        // 17/04/2020 Gestione Nuovi Campi Ordpro: 
        private int iDataInizioPro = 0; // DATAINIZIOPROD
        private int iDataFinePro = 0; // DATAFINEPROD
        private int iDataChiusura = 0; // DATACHIUSURA
        private int iAnnoOrdRiepilog = 0; // ORDRIEPANNO
        private double dNumeroOrdRiepilog = 0; // ORDRIEPNUMR
        private int iDataCreazOrdRiepilog = 0; //  DATACREAZIONE 
        /// <summary>
        /// The initializer skips the FlagTipoStampa setter, so this starts as an empty string.
        /// After any assignment through the property it is at least one character long.
        /// </summary>
        private string sFlagTipoStampa = ""; // FLAGTIPOSTAMPE 
        // FINE 17/04/2020 Gestione Ordprorighe

        private RecordOrdinePro _RecordOrdinePro = null;
        // cliente in riga ordine produzione
        private RecordAnagrafico _RecordDestinatario = null;

        /// <summary>
        /// Total ordered quantity of the whole order (column QTAORDTOT). The loaders also copy it
        /// into RecordOrdinePro.QtaOrdinata, so the header record carries the same value.
        /// </summary>
        private double dQtaOrdinataTestata = 0;
        private string sNoteProduzione = "";
        private string sNoteAcquisti = "";
        // ---------------------------------------
        // relativo a .net e versione server
        private int iTempoTot1 = 0;
        // ---------------------------------------

        private string sTipoPianificazione = "F";

        private double dQtaAvanzabile = 0;

        /// <summary>
        /// Defaults to 1 here and again in every constructor. The SuddivisioneFase setter stores
        /// any value without checks.
        /// </summary>
        private int iSuddivisioneFase = 1;

        // 03/06/2020  Gestione Consuntivo Ore 
        private double dPesoNettoFase = 0;
        private double dPesoLordoFase = 0;
        private bool bTempiVersati = false;
        private double dCostoLavEsterneConsuntivo = 0;
        private double dCostoTempiCDL = 0;
        private double dCostoOperatori = 0;
        /// <summary>
        /// Recomputed by CalcolaConsuntivo whenever one of its three components is set through its
        /// property. A direct assignment to CostoConsuntivo holds only until the next component
        /// setter runs.
        /// </summary>
        private double dCostoConsuntivo = 0;
        /// <summary>
        /// Stored unrounded. Only the CostoPreventivo getter rounds it.
        /// </summary>
        private double dCostoPreventivo = 0;
        // FINE 03/06/2020

        private RecordCodiceConto _RecordCodiceConto = null;
        public RecordCodiceConto RecordCodiceConto
        {
            get { return _RecordCodiceConto; }
            set { _RecordCodiceConto = value; }
        }

        /// <summary>
        /// Filled only by the three-argument RecuperaCostiTempiCDLSemplice. It stays null until
        /// that call, because the constructors do not allocate it.
        /// </summary>
        private TabellaCDL2 cdlUsatiAConsuntivoSuRiga = null;

        // 14/07/2020 Evidenzio le cdl usate nel consuntivo per valorizzare i CdlUsatiAConsuntivoSuOrdine
        public TabellaCDL2 CdlUsatiAConsuntivoSuRiga
        {
            get { return cdlUsatiAConsuntivoSuRiga; }
            set { cdlUsatiAConsuntivoSuRiga = value; }
        }
        // FINE 14/07/2020 Evidenzio le cdl usate nel consuntivo per valorizzare i CdlUsatiAConsuntivoSuOrdine

        // 03/06/2020   Gestione Consuntivo Ore 
        public int TempoTot1Secondi
        {
            get { return iTempoTot1Secondi; }
            set { iTempoTot1Secondi = value; }
        }
        public int TempoTot2Secondi
        {
            get { return iTempoTot2Secondi; }
            set { iTempoTot2Secondi = value; }
        }
        public int TempoTot3Secondi
        {
            get { return iTempoTot3Secondi; }
            set { iTempoTot3Secondi = value; }
        }
        public int TempoTot4Secondi
        {
            get { return iTempoTot4Secondi; }
            set { iTempoTot4Secondi = value; }
        }
        /// <summary>
        /// Has a plain setter, so a value written here is not checked against the sum of its three
        /// components.
        /// </summary>
        public double CostoConsuntivo
        {
            get { return dCostoConsuntivo; }
            set { dCostoConsuntivo = value; }
        }
        public double CostoPreventivo
        {
            // Rounded on every read to three decimals, e.g. a stored 12.34567 is returned as
            // 12.346.
            get { return Math.Round(dCostoPreventivo, 3); }
            set { dCostoPreventivo = value; }
        }
        public double CostoOperatori
        {
            get { return dCostoOperatori; }
            set
            {
                // Assigning any one of the three consuntivo components immediately recomputes
                // CostoConsuntivo, so the total never lags behind a component set through its
                // property.
                dCostoOperatori = value;
                CalcolaConsuntivo();
            }
        }
        public double CostoTempiCDL
        {
            get { return dCostoTempiCDL; }
            set
            {
                dCostoTempiCDL = value;
                CalcolaConsuntivo();
            }
        }
        public double CostoLavEsterneConsuntivo
        {
            get { return dCostoLavEsterneConsuntivo; }
            set
            {
                dCostoLavEsterneConsuntivo = value;
                CalcolaConsuntivo();
            }
        }
        public bool TempiVersati
        {
            get { return bTempiVersati; }
            set { bTempiVersati = value; }
        }
        public double PesoNettoFase
        {
            get { return dPesoNettoFase; }
            set { dPesoNettoFase = value; }
        }
        public double PesoLordoFase
        {
            get { return dPesoLordoFase; }
            set { dPesoLordoFase = value; }
        }
        // FINE 03/06/2020

        //QtaAvanzabile : qta da produrre indentificata nell'ordine
        public double QtaAvanzabile
        {
            get { return dQtaAvanzabile; }
            // Rounded to three decimals on write, e.g. 2.34567 is stored as 2.346.
            set { dQtaAvanzabile = Math.Round(value, 3); }
        }

        public string TipoPianificazione
        {
            get { return sTipoPianificazione; }
            set
            {
                // An empty string falls back to the default planning type "F". A null value throws
                // NullReferenceException at value.Length, because Length is read before any other
                // check.
                if (value.Length == 0)
                    value = "F";
                sTipoPianificazione = value;
            }
        }

        public string NoteProduzione
        {
            get { return sNoteProduzione; }
            set
            {
                // An empty note is stored as a single space, so after a write through the setter
                // the note is never empty. NoteAcquisti below follows the same rule.
                if (value.Length == 0)
                    value = " ";
                sNoteProduzione = value;
            }
        }

        public string NoteAcquisti
        {
            get { return sNoteAcquisti; }
            set
            {
                if (value.Length == 0)
                    value = " ";
                sNoteAcquisti = value;
            }
        }

        public double QtaOrdinataTestata
        {
            get { return dQtaOrdinataTestata; }
            // Rounded to three decimals on write, like the other quantities.
            set { dQtaOrdinataTestata = Math.Round(value, 3); }
        }

        public RecordAnagrafico RecordDestinatario
        {
            get { return _RecordDestinatario; }
            set { _RecordDestinatario = value; }
        }

        public int SuddivisioneFase
        {
            get { return iSuddivisioneFase; }
            set { iSuddivisioneFase = value; }
        }

        public RecordListino RecordListino
        {
            get
            {
                return _RecordListino;
            }
            set
            {
                _RecordListino = value;
            }
        }


        public RecordCiclo RecordCiclo
        {
            get
            {
                return _RecordCiclo;
            }
            set
            {
                _RecordCiclo = value;
            }
        }

        public RecordCiclo RecordCicloOrd
        {
            get
            {
                return _RecordCicloOrd;
            }
            set
            {
                _RecordCicloOrd = value;
            }
        }

        public RecordCiclo RecordCicloCons
        {
            get
            {
                return _RecordCicloCons;
            }
            set
            {
                _RecordCicloCons = value;
            }
        }

        public RecordRisorsa RecordRisorsa
        {
            get
            {
                return _RecordRisorsa;
            }
            set
            {
                _RecordRisorsa = value;
            }
        }

        public RecordArticolo RecordArticolo
        {
            get
            {
                return _RecordArticolo;
            }
            set
            {
                _RecordArticolo = value;
            }
        }

        public RecordFase RecordFase
        {
            get
            {
                return _RecordFase;
            }
            set
            {
                _RecordFase = value;
            }
        }



        private int iPosizione;
        public int Posizione
        {
            get { return iPosizione; }
            set { iPosizione = value; }
        }

        private double dQtaScartata;
        public double QtaScartata
        {
            get { return dQtaScartata; }
            // Rounded to three decimals on write, e.g. 1.0004 becomes 1.
            set { dQtaScartata = Math.Round(value,3); }
        }

        public int TempoTot1
        {
            get { return iTempoTot1; }
            set { iTempoTot1 = value; }
        }


        private string sStatoOrdine;
        public string StatoOrdine
        {
            set { sStatoOrdine = value;}
            get { return sStatoOrdine;}
        }

        public TabellaDistintaOrdProGaugin TabellaDistintaOrdProGaugin
        {
            set { oTabellaDistintaOrdProGaugin = value; }
            get { return oTabellaDistintaOrdProGaugin; }
        }

        public int DataInizioPro
        {
            get { return iDataInizioPro; }
            set { iDataInizioPro = value; }
        }

        public int DataFinePro
        {
            get { return iDataFinePro; }
            set { iDataFinePro = value; }
        }

        public int DataChiusura
        {
            get { return iDataChiusura; }
            set { iDataChiusura = value; }
        }

        public int AnnoOrdRiepilog
        {
            get { return iAnnoOrdRiepilog; }
            set { iAnnoOrdRiepilog = value; }
        }
        public double NumeroOrdRiepilog
        {
            get { return dNumeroOrdRiepilog; }
            set { dNumeroOrdRiepilog = value; }
        }
        public int DataCreazOrdRiepilog
        {
            get { return iDataCreazOrdRiepilog; }
            set { iDataCreazOrdRiepilog = value; }
        }

        public string FlagTipoStampa
        {
            get { return sFlagTipoStampa; }
            set
            {
                // Same rule as the note properties: an empty value becomes a single space.
                if (value.Length == 0)
                    value = " ";
                sFlagTipoStampa = value;
            }
        }

        public RecordOrdinePro RecordOrdinePro
        {
            set { _RecordOrdinePro = value; }
            get { return _RecordOrdinePro; }
        }

        /// <summary>
        /// Every related record is allocated empty, so that code right after construction can set
        /// nested members such as RecordArticolo.RecordUM.Codice without a null check. The DataRow
        /// constructor chains here for that reason.
        /// </summary>
        public RecordRigaOrdinePro()
        {
            _RecordRisorsa = new RecordRisorsa();
            _RecordArticolo = new RecordArticolo();
            _RecordFase = new RecordFase();
            _RecordCiclo = new RecordCiclo();
            _RecordCicloOrd = new RecordCiclo();
            _RecordCicloCons = new RecordCiclo();
            _RecordListino = new RecordListino();
            iPosizione = 0;
            dQtaScartata = 0;
            iTempoTot1 = 0;
            StatoOrdine = "";
            iSuddivisioneFase = 1;
            _RecordOrdinePro = new RecordOrdinePro();
            _RecordDestinatario = new RecordAnagrafico();
            _RecordCodiceConto = new RecordCodiceConto();
        }

        /// <summary>
        /// Same initialization as the parameterless constructor. The year, number and row
        /// identifiers are handed to the base class.
        /// </summary>
        public RecordRigaOrdinePro(int anno, int numero, int riga)
            : base(anno, numero, riga)
        {
            _RecordRisorsa = new RecordRisorsa();
            _RecordArticolo = new RecordArticolo();
            _RecordFase = new RecordFase();
            _RecordCiclo = new RecordCiclo();
            _RecordCicloOrd = new RecordCiclo();
            _RecordCicloCons = new RecordCiclo();
            _RecordListino = new RecordListino();
            iPosizione = 0;
            dQtaScartata = 0;
            iTempoTot1 = 0;
            StatoOrdine = "";
            iSuddivisioneFase = 1;
            _RecordOrdinePro = new RecordOrdinePro();
            _RecordDestinatario = new RecordAnagrafico();
            _RecordCodiceConto = new RecordCodiceConto();
        }

        /// <summary>
        /// Same initialization, except that the resource record is built from the given resource
        /// type. The base class is built with its parameterless constructor.
        /// </summary>
        public RecordRigaOrdinePro(int _tiporisorsa)
        {
            _RecordRisorsa = new RecordRisorsa(_tiporisorsa);
            _RecordArticolo = new RecordArticolo();
            _RecordFase = new RecordFase();
            _RecordCiclo = new RecordCiclo();
            _RecordCicloOrd = new RecordCiclo();
            _RecordCicloCons = new RecordCiclo();
            _RecordListino = new RecordListino();
            iPosizione = 0;
            dQtaScartata = 0;
            iTempoTot1 = 0;
            StatoOrdine = "";
            iSuddivisioneFase = 1;
            _RecordOrdinePro = new RecordOrdinePro();
            _RecordDestinatario = new RecordAnagrafico();
            _RecordCodiceConto = new RecordCodiceConto();
        }

        /// <summary>
        /// Same initialization. The database handle goes to the base class, so a row built this way
        /// can call the Recupera methods at once.
        /// </summary>
        public RecordRigaOrdinePro(DatabaseBralarex myDatabase)
            : base(myDatabase)
        {
            _RecordRisorsa = new RecordRisorsa();
            _RecordArticolo = new RecordArticolo();
            _RecordFase = new RecordFase();
            _RecordCiclo = new RecordCiclo();
            _RecordCicloOrd = new RecordCiclo();
            _RecordCicloCons = new RecordCiclo();
            _RecordListino = new RecordListino();
            iPosizione = 0;
            dQtaScartata = 0;
            iTempoTot1 = 0;
            StatoOrdine = "";
            iSuddivisioneFase = 1;
            _RecordOrdinePro = new RecordOrdinePro();
            _RecordDestinatario = new RecordAnagrafico();
            _RecordCodiceConto = new RecordCodiceConto();
        }

        /// <summary>
        /// Maps the columns of a production-row query onto this record and onto its nested records.
        /// The column names must match that query. The base database handle is not set here, so set
        /// it before calling the Recupera methods.
        /// </summary>
        public RecordRigaOrdinePro(DataRow riga)
            : this()
        {
            // Any exception stops loading at that point, for example a missing column or a DBNull
            // passed to Convert.ToInt32 on a column without a null check. The catch swallows it,
            // so properties already assigned keep their values and the rest keep the defaults from
            // this(). The caller gets no signal that loading stopped.
            try
            {
                Anno = Convert.ToInt32(riga["ORDPROANNO"]);
                Numero = Convert.ToInt32(riga["ORDPRONUMR"]);
                Riga = Convert.ToInt32(riga["RIGA"]);
                // Stato comes from FASESALDATA, while the order-level status goes separately into
                // StatoOrdine.
                Stato = riga["FASESALDATA"].ToString();
                StatoOrdine = riga["STATOORDPRO"].ToString();
                RecordArticolo.Codice = riga["CODICE"].ToString();
                RecordArticolo.RecordUM.Codice = riga["UM"].ToString();
                RecordArticolo.Descrizione = riga["ARTIDE"].ToString();
                Contatore = Convert.ToInt32(riga["CONTA"]);
                Posizione = Convert.ToInt32(riga["POSIZIONE"]);
                QtaEvasa = Convert.ToDouble(riga["QTAEVASA"]);
                QtaOrdinata = Convert.ToDouble(riga["QTAORDINATA"]);
                QtaScartata = Convert.ToDouble(riga["QTASCARTI"]);
                QtaOrdinataTestata = Convert.ToDouble(riga["QTAORDTOT"]);
                RecordRisorsa.PreCodice = Convert.ToInt32(riga["TIPORISORSA"]);
                RecordRisorsa.Codice = Convert.ToInt32(riga["CODICERISORSA"]);
                RecordRisorsa.Descrizione = Convert.ToString(riga["DESCRISORSA"]);
                RecordFase.Codice = Convert.ToString(riga["LAVORAZIONE"]);
                RecordFase.Descrizione = Convert.ToString(riga["DESCRIZIONEFASE"]);
                // A null VAT code leaves the supplier VAT record as allocated.
                if (riga["CODIVA"] != DBNull.Value)
                {
                    RecordRisorsa.RecordFornitore.RecordIVA.Codice = Convert.ToString(riga["CODIVA"]);
                }

                // A null planned time is loaded as 0 for each of the four time kinds.
                if (riga["TIME1PREV"] != DBNull.Value)
                    RecordCicloOrd.Time1 = Convert.ToInt32(riga["TIME1PREV"]);
                else
                    RecordCicloOrd.Time1 = 0;

                // The stopwatch time copies Time1 right after it is loaded, so it equals the first
                // planned time, or 0 when that time is null.
                RecordCicloOrd.TempoCronometro = RecordCicloOrd.Time1;

                if (riga["TIME2PREV"] != DBNull.Value)
                    RecordCicloOrd.Time2 = Convert.ToInt32(riga["TIME2PREV"]);
                else
                    RecordCicloOrd.Time2 = 0;

                if (riga["TIME3PREV"] != DBNull.Value)
                    RecordCicloOrd.Time3 = Convert.ToInt32(riga["TIME3PREV"]);
                else
                    RecordCicloOrd.Time3 = 0;

                if (riga["TIME4PREV"] != DBNull.Value)
                    RecordCicloOrd.Time4 = Convert.ToInt32(riga["TIME4PREV"]);
                else
                    RecordCicloOrd.Time4 = 0;

                if (riga["PREZZO"] != DBNull.Value)
                    RecordCicloOrd.Prezzo = Convert.ToDouble(riga["PREZZO"]);
                else
                    RecordCicloOrd.Prezzo = 0;

                if (riga["COSTOMINUTO"] != DBNull.Value)
                    RecordCicloOrd.CostoOrarioCDL = Convert.ToDouble(riga["COSTOMINUTO"]);
                else
                    RecordCicloOrd.CostoOrarioCDL = 0;

                // The capacity goes on the resource's work-center record, not on the cycle.
                if (riga["CAPACITAOREGIORNO"] != DBNull.Value)
                    RecordRisorsa.RecordCDL2.CapacitaOreGiorno = Convert.ToDouble(riga["CAPACITAOREGIORNO"]);
                else
                    RecordRisorsa.RecordCDL2.CapacitaOreGiorno = 0;

                if (riga["GGAPP"] != DBNull.Value)
                    RecordCicloOrd.GiorniApp = Convert.ToInt32(riga["GGAPP"]);
                else
                    RecordCicloOrd.GiorniApp = 0;

                // A null planning type keeps the "F" default. A non-null empty string also ends up
                // as "F" through the setter.
                if (riga["TIPOPIANIFICAZIONE"] != DBNull.Value)
                {
                    TipoPianificazione = Convert.ToString(riga["TIPOPIANIFICAZIONE"]);
                }
                // The cycle record gets the same article, phase, resource and row keys as this
                // row. For that reason these lines must run after those values are read above.
                RecordCicloOrd.RecordArticolo2.Codice = RecordArticolo.Codice; 
                RecordCicloOrd.RecordFase.Codice = RecordFase.Codice;
                RecordCicloOrd.RecordRisorsa.PreCodice = RecordRisorsa.PreCodice;
                RecordCicloOrd.RecordRisorsa.Codice = RecordRisorsa.Codice;
                RecordCicloOrd.Riga = Riga;

                // A null production date leaves 0, so the rest of the row still loads.
                if (riga["DATAINIZIOPROD"] != DBNull.Value)
                    iDataInizioPro = Convert.ToInt32(riga["DATAINIZIOPROD"]);
                if (riga["DATAFINEPROD"] != DBNull.Value)
                    iDataFinePro = Convert.ToInt32(riga["DATAFINEPROD"]);

                // Only the single RecordCommento is filled here. CollCommenti is filled by
                // RecuperaCommenti.
                if (riga["COMMENTO1"] != DBNull.Value)
                    RecordCommento.Commento1 = riga["COMMENTO1"].ToString();
                if (riga["COMMENTO2"] != DBNull.Value)
                    RecordCommento.Commento2 = riga["COMMENTO2"].ToString();

                // ORDRIEPNUMR is converted to an int, then stored in a double property. Unlike the
                // production dates, it has no null check.
                AnnoOrdRiepilog = Convert.ToInt32(riga["ORDRIEPANNO"]);
                NumeroOrdRiepilog = Convert.ToInt32(riga["ORDRIEPNUMR"]);

                // The header record gets this row's year and number, the total quantity, and the
                // client order row read from ORDCLIANNO, ORDCLINUMR and ORDCLIRIGA.
                RecordOrdinePro.Anno = Anno;
                RecordOrdinePro.Numero = Numero;
                RecordOrdinePro.QtaOrdinata = QtaOrdinataTestata;
                RecordOrdinePro.RigaOrdiniCli2.Anno = Convert.ToInt32(riga["ORDCLIANNO"]);
                RecordOrdinePro.RigaOrdiniCli2.Numero = Convert.ToInt32(riga["ORDCLINUMR"]);
                RecordOrdinePro.RigaOrdiniCli2.Riga = Convert.ToInt32(riga["ORDCLIRIGA"]);

                // Runs only for an external resource with all three COD columns present. Otherwise
                // the article's supplier collection is left as it is.
                if ((RecordRisorsa.PreCodice == (int)EnumRisorsePerCodice.Esterna) &&
                    riga["COD1"] != DBNull.Value && riga["COD2"] != DBNull.Value && riga["COD3"] != DBNull.Value)
                {
                    // COD2 and COD3 become the numeric keys and COD1 the string key. The supplier
                    // name is then looked up through this row's database handle.
                    RecordArticoloFornitore tempaf = new RecordArticoloFornitore(9999, Convert.ToInt32(riga["COD2"]),
                        Convert.ToInt32(riga["COD3"]), riga["COD1"].ToString());
                    tempaf.DatabaseBralarex = DatabaseBralarex;
                    tempaf.RecuperaNome();
                    // Replaces any existing supplier collection with a one-element array.
                    RecordArticolo.CollRecordArticoloFornitore = new RecordArticoloFornitore[] { tempaf };
                }

                // The MRP reference columns have no null check. A null in any of them ends loading
                // through the catch.
                RecordOrdinePro.MRPanno = Convert.ToInt32(riga["MRPANNO"]);
                RecordOrdinePro.MRPnumero = Convert.ToInt32(riga["MRPNUMR"]);
                RecordOrdinePro.MRPriga = Convert.ToInt32(riga["MRPRIGA"]);
                RecordOrdinePro.MRPlivello = Convert.ToInt32(riga["MRPLIV"]);
                RecordOrdinePro.MRPtipo = Convert.ToString(riga["MRPTIPO"]);
                // When the MRP type is "C" and no client order row was set (number and row both
                // 0), the MRP reference becomes the client order row. For example, MRPNUMR 57 and
                // MRPRIGA 3 give RigaOrdiniCli2 number 57, row 3.
                if(RecordOrdinePro.MRPtipo == "C" && RecordOrdinePro.RigaOrdiniCli2.Numero == 0 && RecordOrdinePro.RigaOrdiniCli2.Riga== 0)
                {
                    RecordOrdinePro.RigaOrdiniCli2.Anno = RecordOrdinePro.MRPanno;
                    RecordOrdinePro.RigaOrdiniCli2.Numero = RecordOrdinePro.MRPnumero;
                    RecordOrdinePro.RigaOrdiniCli2.Riga = RecordOrdinePro.MRPriga;
                }

                // 03/06/2020
                PesoLordoFase = Convert.ToDouble(riga["PESOLORDOFASE"]);
                PesoNettoFase = Convert.ToDouble(riga["PESONETTOFASE"]);
                RecordCicloOrd.UmTime1 = Convert.ToString(riga["UMTIME1"]);
                RecordCicloOrd.UmTime2 = Convert.ToString(riga["UMTIME2"]);
                RecordCicloOrd.UmTime3 = Convert.ToString(riga["UMTIME3"]);
                RecordCicloOrd.UmTime4 = Convert.ToString(riga["UMTIME4"]);

                // TempiVersati is true only for a positive TIMETOT. Null, 0 or a negative value
                // all give false.
                if (riga["TIMETOT"] != DBNull.Value)
                {
                    if (Convert.ToInt32(riga["TIMETOT"]) > 0)
                        TempiVersati = true;
                    else
                        TempiVersati = false;
                }
                else
                {
                    TempiVersati = false;
                }
                // FINE 03/06/2020

                // 14/08/2020  Gestione DistintePro
                if(riga["PERCORSOFILE"] != DBNull.Value)
                {
                    // Trailing spaces are trimmed from the file path, which is stored as the
                    // article's third path.
                    RecordArticolo.PercorsoFile3 = riga["PERCORSOFILE"].ToString().TrimEnd();
                }
            }
            catch { }
        }

        /** \brief CalcolaConsuntivo */
        private void CalcolaConsuntivo()
        {
            // The total is the plain sum of external work, work-center time and operator costs.
            // For example, 10 + 20 + 5 gives 35.
            dCostoConsuntivo = dCostoLavEsterneConsuntivo + dCostoTempiCDL + dCostoOperatori;
        }

        /** \brief RecuperaCostiLavEsterne */
        public void RecuperaCostiLavEsterne()
        {
            // Calls the overload below with a markup of 0.
            RecuperaCostiLavEsterne(0);
        }

        /** \brief RecuperaCostiLavEsterne */
        public void RecuperaCostiLavEsterne(double ricarica)
        {
            // A temporary header record for the same year and number does the query work, using
            // this row's database handle. Only its results are kept.
            RecordOrdinePro tempordprotot = new RecordOrdinePro(Anno, Numero);
            tempordprotot.DatabaseBralarex = DatabaseBralarex;
            // This row's number limits the header's calculation to this row. The result goes
            // through the property setter, so CostoConsuntivo is recomputed.
            tempordprotot.RecuperaCostiLavEsterne(Riga, ricarica);
            CostoLavEsterneConsuntivo = tempordprotot.CostoLavEsterneConsuntivo;
            tempordprotot = null;
        }


        /** \brief RecuperaCostiTempiOperatori */
        public void RecuperaCostiTempiOperatori()
        {
            // The default quantity is the shipped quantity, the transaction date is 0 and the time
            // type is 0.
            RecuperaCostiTempiOperatori(QtaEvasa);
        }

        public void RecuperaCostiTempiOperatori(double qta)
        {
            RecuperaCostiTempiOperatori(qta, 0);
        }

        public void RecuperaCostiTempiOperatori(double qta, int dataTransazione)
        {
            RecuperaCostiTempiOperatori(qta, dataTransazione, 0);
        }

        public void RecuperaCostiTempiOperatori(double qta, int dataTransazione, int tipoTime)
        {
            // Resetting through the property recomputes CostoConsuntivo without the old operator
            // cost, before the new value is fetched.
            CostoOperatori = 0;
            RecordOrdinePro tempordprotot = new RecordOrdinePro(Anno, Numero);
            tempordprotot.DatabaseBralarex = DatabaseBralarex;
            tempordprotot.RecuperaCostiTempiOperatori(qta, dataTransazione, Riga, tipoTime);
            CostoOperatori = tempordprotot.CostoOperatori;
            // Only the second totals for time kinds 2-4 are copied. TempoTot1Secondi keeps
            // whatever the CDL methods last set.
            iTempoTot2Secondi = tempordprotot.TempoTot2Secondi;
            iTempoTot3Secondi = tempordprotot.TempoTot3Secondi;
            iTempoTot4Secondi = tempordprotot.TempoTot4Secondi;
            tempordprotot = null;
        }

        public void RecuperaTempiOperatoriInSecondi(double qta, int dataTransazione, int tipoTime)
        {
        }

        /** \brief RecuperaCostiTempiCDL */
        public void RecuperaCostiTempiCDL()
        {
            // Uses the shipped quantity as the default quantity.
            RecuperaCostiTempiCDL(QtaEvasa);
        }

        public void RecuperaCostiTempiCDL(double qta)
        {
            RecordOrdinePro tempordprotot = new RecordOrdinePro(Anno, Numero);
            tempordprotot.DatabaseBralarex = DatabaseBralarex;
            tempordprotot.RecuperaCostiTempiCDL(qta, Riga);
            CostoTempiCDL = tempordprotot.CostoTempiCDL;
            // The work-center cost goes through its setter, which updates CostoConsuntivo, and the
            // time-kind-1 seconds are copied directly.
            iTempoTot1Secondi = tempordprotot.TempoTot1Secondi;
            tempordprotot = null;
        }


        /** \brief RecuperaCostiTempiCDLSemplice */
        public void RecuperaCostiTempiCDLSemplice(double qta)
        {
            RecuperaCostiTempiCDLSemplice(qta, 0);
        }

        public void RecuperaCostiTempiCDLSemplice(double qta, int dataTransazione)
        {
            RecuperaCostiTempiCDLSemplice(qta, dataTransazione, 0);
        }

        /// <summary>
        /// cdl defaults to 0 in the shorter overloads. Besides the cost and the seconds, this
        /// overload also copies the set of work centers used by the consuntivo.
        /// </summary>
        public void RecuperaCostiTempiCDLSemplice(double qta, int dataTransazione, int cdl)
        {
            RecordOrdinePro tempordprotot = new RecordOrdinePro(Anno, Numero);
            tempordprotot.DatabaseBralarex = DatabaseBralarex;
            tempordprotot.RecuperaCostiTempiCDLSemplice(qta, dataTransazione, Riga, cdl);
            CostoTempiCDL = tempordprotot.CostoTempiCDL;
            iTempoTot1Secondi = tempordprotot.TempoTot1Secondi;
            
            // Prendo le cdl usate per le righe dall'unione dei ciclologora su ordini 
            CdlUsatiAConsuntivoSuRiga = tempordprotot.CdlUsatiAConsuntivoSuOrdine;

            tempordprotot = null;
        }

        /** \brief Copy */
        public RecordRigaOrdinePro Copy()
        {
            // Copies only the year, number, row, position and scrap quantity. All other fields and
            // nested records in the copy are new empty defaults from the parameterless
            // constructor, not shared with this row.
            RecordRigaOrdinePro tempOrdProRiga = new RecordRigaOrdinePro();
            tempOrdProRiga.Anno = Anno;
            tempOrdProRiga.Numero = Numero;
            tempOrdProRiga.Riga = Riga;
            tempOrdProRiga.Posizione = Posizione;
            tempOrdProRiga.QtaScartata = QtaScartata;
            return tempOrdProRiga;
        }

        /**
         * @brief query per avere i dati da passare alla classe
         */
        public bool RecuperaDati()
        {
            return RecuperaDati(true);
        }

        /**
         * @brief query per avere i dati da passare alla classe
         */
        public bool RecuperaDati(bool RecuperaConPosizione)
        {
            // Queries the rows table and copies the first matching row's columns into this record.
            // It returns true when a row is found and false otherwise; on false, no field is
            // changed.
            TabellaRigheOrdPro2 tab = new TabellaRigheOrdPro2(DatabaseBralarex);
            tab.AvviaDebug = true;
            DataSet dsRiga = new DataSet();

            string riga1 = "ORDPRORIGHE.ORDPROANNO = {0}";
            riga1 = string.Format(riga1, Anno);

            string riga2 = "ORDPRORIGHE.ORDPRONUMR = {0}";
            riga2 = string.Format(riga2, Numero);

            string riga3 = "ORDPRORIGHE.POSIZIONE = {0}";
            riga3 = string.Format(riga3, Posizione);

            // With RecuperaConPosizione false, the third filter matches the row number instead of
            // the position. The year and number filters stay the same.
            if(!RecuperaConPosizione)
            {
                riga3 = "ORDPRORIGHE.ORDPRORIGA = {0}";
                riga3 = string.Format(riga3, Riga);
            }


            string[] arrayfiltri = { riga1, riga2, riga3 };

            // Rows are ordered by position, and only the first is read. Several rows with the same
            // position or row number therefore yield the lowest-positioned one.
            string[] arrayorder = { "ORDPRORIGHE.POSIZIONE" };
            dsRiga = tab.RicercaDataset(arrayfiltri, arrayorder);

            if (dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows.Count > 0)
            {
                RecordRisorsa.Codice = (int)dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["CODICERISORSA"];
                RecordRisorsa.PreCodice = (int)dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["TIPORISORSA"];

                QtaScartata = Convert.ToDouble(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["QTASCARTI"]);
                QtaOrdinata = Convert.ToDouble(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["QTAORDINATA"]);
                QtaEvasa = Convert.ToDouble(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["QTAEVASA"]);
                Riga = (int)dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["RIGA"];
                Posizione = (int)dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["POSIZIONE"];
                RecordFase.Codice = Convert.ToString(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["LAVORAZIONE"]);
                RecordFase.Descrizione = Convert.ToString(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["DESCRIZIONEFASE"]);


                // 17/04/2020 Gestione Ordprorighe
                DataInizioPro = Convert.ToInt32(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["DATAINIZIOPROD"]);
                DataFinePro = Convert.ToInt32(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["DATAFINEPROD"]);
                AnnoOrdRiepilog = Convert.ToInt32(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["ORDRIEPANNO"]);
                NumeroOrdRiepilog = Convert.ToInt32(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["ORDRIEPNUMR"]);
                // FINE 17/04/2020 Gestione Ordprorighe


                if (dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["PREZZO"] != DBNull.Value)
                    RecordCicloOrd.Prezzo = Convert.ToDouble(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["PREZZO"]);
                else
                    RecordCicloOrd.Prezzo = 0;


                Stato = dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["FASESALDATA"].ToString();
                if (dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["TIME1PREV"] != DBNull.Value)
                    RecordCicloOrd.Time1 = Convert.ToInt32(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["TIME1PREV"]);
                else
                    RecordCicloOrd.Time1 = 0;
                RecordCicloOrd.TempoCronometro = RecordCicloOrd.Time1;

                if (dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["TIME2PREV"] != DBNull.Value)
                    RecordCicloOrd.Time2 = Convert.ToInt32(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["TIME2PREV"]);
                else
                    RecordCicloOrd.Time2 = 0;

                if (dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["TIME3PREV"] != DBNull.Value)
                    RecordCicloOrd.Time3 = Convert.ToInt32(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["TIME3PREV"]);
                else
                    RecordCicloOrd.Time3 = 0;

                if (dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["TIME4PREV"] != DBNull.Value)
                    RecordCicloOrd.Time4 = Convert.ToInt32(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["TIME4PREV"]);
                else
                    RecordCicloOrd.Time4 = 0;

                if (dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["GGAPP"] != DBNull.Value)
                    RecordCicloOrd.GiorniApp = Convert.ToInt32(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["GGAPP"]);
                else
                    RecordCicloOrd.GiorniApp = 0;

                 if (dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["TIPOPIANIFICAZIONE"] != DBNull.Value)
                {
                    TipoPianificazione = Convert.ToString(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["TIPOPIANIFICAZIONE"]);
                }
                QtaOrdinataTestata = Convert.ToDouble(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["QTAORDTOT"]);
                // The total quantity, article code and unit are pushed into the nested header
                // record. Code that reads RecordOrdinePro after this call sees the same values.
                RecordOrdinePro.QtaOrdinata = QtaOrdinataTestata;
                RecordArticolo.Codice = Convert.ToString(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["CODICE"]);
                RecordArticolo.RecordUM.Codice = Convert.ToString(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["UM"]);
                RecordOrdinePro.RecordArticolo.Codice = RecordArticolo.Codice;
                RecordOrdinePro.RecordArticolo.RecordUM.Codice = RecordArticolo.RecordUM.Codice;
                RecordOrdinePro.Anno = Anno;
                RecordOrdinePro.Numero = Numero;

                // 03/06/2020
                PesoLordoFase = Convert.ToDouble(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["PESOLORDOFASE"]);
                PesoNettoFase = Convert.ToDouble(dsRiga.Tables[tab.DatiTabella.NomeTabella].Rows[0]["PESONETTOFASE"]);
                // FINE 03/06/2020

                return true;
            }
            else
                return false;
        }

        /**
         * @brief query per recuperare i campi
         */
        public bool RecuperaCommenti()
        {
            // Loads every comment row for this year, number and row, ordered by CCPROG. It returns
            // false and leaves the comments untouched when there are none.
            TabellaCommentiOrdPro tabcomorig = new TabellaCommentiOrdPro(DatabaseBralarex);

            string riga1 = "ORDPROCOMM.ORDPROANNO = {0}";
            riga1 = string.Format(riga1, Anno);

            string riga2 = "ORDPROCOMM.ORDPRONUMR = {0}";
            riga2 = string.Format(riga2, Numero);

            string riga3 = "ORDPROCOMM.ORDPRORIGA = {0}";
            riga3 = string.Format(riga3, Riga);

            string[] arrayfiltri = { riga1, riga2, riga3 };
            string[] arrayorder = { "ORDPROCOMM.CCPROG" };
            DataSet dsRiga = new DataSet();

            dsRiga = tabcomorig.RicercaDataset(arrayfiltri, arrayorder);

            if (dsRiga.Tables[tabcomorig.DatiTabella.NomeTabella].Rows.Count > 0)
            {
                // The array is sized to the query's row count and filled in that order, one
                // comment per row.
                CollCommenti = new RecordCommento[dsRiga.Tables[tabcomorig.DatiTabella.NomeTabella].Rows.Count];
                RecordCommento tempRovRig;
                int i = 0;
                foreach (DataRow tempRec in dsRiga.Tables[tabcomorig.DatiTabella.NomeTabella].Rows)
                {
                    tempRovRig = new RecordCommento(Anno, Numero, Riga);
                    tempRovRig.Progressivo = Convert.ToInt32(tempRec["PROGRESSIVO"]);
                    tempRovRig.Commento1 = Convert.ToString(tempRec["COMMENTO1"]);
                    tempRovRig.Commento2 = Convert.ToString(tempRec["COMMENTO2"]);
                    CollCommenti[i] = tempRovRig;
                    i = ++i;
                }
                // The single RecordCommento is set to the first comment by CCPROG order.
                RecordCommento = CollCommenti[0];
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns how many units can be made with current stock, capped at qtaDiRiga. With an
        /// empty bill of materials, qtaDiRiga is returned unchanged.
        /// </summary>
        public double RecuperaQuantitaAvanzabileDaDistinta(double qtaDiRiga)
        {
            double qta = 0;
            TabellaDistintaOrdPro TabellaDistintaOrdPro1 = new TabellaDistintaOrdPro(DatabaseBralarex);
            TabellaDistintaOrdPro1.CreaCollezione(this);
            if (TabellaDistintaOrdPro1.Count > 0)
            {

                foreach (RecordDistintaProduzione riga in TabellaDistintaOrdPro1)
                {
                    // Each component allows floor(stock / quantity per unit) units, and the lowest
                    // across components wins. For example, with qtaDiRiga 100, stock 250 at 3 per
                    // unit gives 83 and stock 500 at 2 gives 250, so the result is 83.
                    qta = Math.Floor(riga.RecordMagazzinoArticolo.Giacenza / riga.QtaDistintaMagaz);
                    if (qta < qtaDiRiga)
                        qtaDiRiga = qta;
                }
            }

            // qtaDiRiga now holds the minimum of the requested quantity and every component's
            // limit.
            return qtaDiRiga;
        }

    }
}
