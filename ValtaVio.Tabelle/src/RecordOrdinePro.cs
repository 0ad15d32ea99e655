/*
 * Keeps one production order in memory and derives its planned and actual unit costs from the
 * database. The constructors create every linked record afresh. The DataRow constructor then fills
 * the header, customer order link, article, warehouses and stored costs from one joined row, and
 * RecuperaDati refreshes the header fields by year and number. RecuperaPreventivo rebuilds the
 * planned cost from the routing rows, plus materials from RecuperaCostoDistinta. Each actual-cost
 * method writes one part through a setter that re-sums CostoConsuntivo, so they can run in any
 * order. Every query uses DatabaseBralarex, and of the constructors only the DataRow one assigns
 * it.
 */
using System;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Production order record. It loads the header from a joined data row or from the header
    /// table. It holds the linked customer order row, article, warehouses and comments. It keeps a
    /// planned and an actual unit cost, each the sum of outsourced work, work-centre time and
    /// operator time, with materials added to the planned cost.
    /// </summary>
    public class RecordOrdinePro : RecordDocumento
    {
        /// <summary>
        /// Starts as an empty string. Only assignment through PezzoFuori turns an empty value into
        /// a single space, so a freshly built record reads back "" until the property is set, for
        /// example by the DataRow constructor.
        /// </summary>
        private string sPezzoFuori = "";
        /// <summary>
        /// Set and read only through the TabellaDistintaOrdProDalbelor property. None of the
        /// loading or costing methods below touch it.
        /// </summary>
        private TabellaDistintaOrdProDalbelor oTabellaDistintaOrdProDalbelor = null;
        /// <summary>
        /// Cached bill-of-materials table. RecuperaDistinta creates it on its first call and reuses
        /// it afterwards, emptying and refilling it each time. RecuperaCostoDistinta walks it right
        /// after RecuperaDistinta returns true.
        /// </summary>
        private TabellaDistintaOrdPro oTabellaDistintaOrdPro = null;
        /// <summary>
        /// Lives only for the length of one RecuperaCostiLavEsterne call. It is created at the
        /// start and set back to null at the end, so it holds nothing between calls.
        /// </summary>
        private TabellaRigheMovimenti oTabellaRigheMovimenti = null;
        /// <summary>
        /// Like the movement table above, it exists only while RecuperaCostiTempiCDL runs, and it
        /// is nulled once the sum is built.
        /// </summary>
        private TabellaTempiCDL oTabellaTempiCDL = null;
        /// <summary>
        /// Set and read only through the DalbelorTabellaTempiProduzione property.
        /// </summary>
        private DalbelorTabellaTempiProduzione oDalbelorTabellaTempiProduzione = null;
        /// <summary>
        /// Shared by RecuperaCostiTempiCDLSemplice and RecuperaCostiTempiOperatori. Each method
        /// replaces it with a new table and nulls it at the end, so the two never see each other's
        /// rows.
        /// </summary>
        private TabellaTempiProduzione oTabellaTempiProduzione = null;
        /// <summary>
        /// Created empty by the two plain constructors, which the DataRow constructor runs first.
        /// No method here fills it.
        /// </summary>
        private RecordMagazzinoArticolo _RecordMagazzinoArticolo = null;
        /// <summary>
        /// Stored exactly as given by OrdineCritico, with no single-space rule. The DataRow
        /// constructor trims the column value before assigning it.
        /// </summary>
        private string sOrdineCritico = "";
        /// <summary>
        /// The three actual-cost parts. Their setters call CalcolaConsuntivo, so CostoConsuntivo
        /// always reflects their current sum after any of them is assigned.
        /// </summary>
        private double dCostoLavEsterneConsuntivo = 0;
        private double dCostoTempiCDL = 0;
        private double dCostoOperatori = 0;
        /// <summary>
        /// Derived value. It changes whenever one of the three part setters runs, and otherwise
        /// only when CostoConsuntivo is assigned directly, as the DataRow constructor does with the
        /// stored cost.
        /// </summary>
        private double dCostoConsuntivo = 0;
        /// <summary>
        /// Unit materials cost written by RecuperaCostoDistinta. It is added to the planned cost
        /// only, never to the actual cost, and its setter does not trigger any recalculation.
        /// </summary>
        private double dCostoMateriali = 0;
        /// <summary>
        /// The three planned-cost parts and their total. Setting a part through its property
        /// re-sums the total without materials. RecuperaPreventivo writes these fields directly
        /// instead.
        /// </summary>
        private double dCostoLavEsternePreventivo = 0;
        private double dCostoPreventivo = 0;
        private double dCostoTempiCDLPreventivo = 0;
        private double dCostoOperatoriPreventivo = 0;
        /// <summary>
        /// Defaults to warehouse code 2. Nothing in this class changes it apart from the
        /// MagazzinoContoLavoro setter.
        /// </summary>
        private int iMagazzinoContoLavoro = 2;
        /// <summary>
        /// MRP reference fields, held only through their properties. The type starts as a single
        /// space, which matches the normalisation that MRPtipo applies to an empty value.
        /// </summary>
        private int iMRPanno = 0;
        private int iMRPnumero = 0;
        private int iMRPriga = 0;
        private int iMRPlivello = 0;
        private string sMRPtipo = " ";
        /// <summary>
        /// Article state captured when the order was created. The constructors make a new record,
        /// and the DataRow constructor sets its code from STATOARTICOLOCREAZIONE.
        /// </summary>
        private RecordStatoArticolo _StatoArticoloAllaCreazione = null;
        /// <summary>
        /// Running totals in seconds for time types 1 to 4. The two TEMPI-based cost methods add to
        /// them and never clear them. A caller that wants fresh totals resets them through the
        /// TempoTot setters first.
        /// </summary>
        private int iTempoTot1Secondi = 0;
        private int iTempoTot2Secondi = 0;
        private int iTempoTot3Secondi = 0;
        private int iTempoTot4Secondi = 0;
        /// <summary>
        /// Work centres met by RecuperaCostiTempiCDLSemplice. It is replaced by a new collection
        /// only when that method runs with cdl 0 and a nonzero qta; otherwise it keeps its previous
        /// content, or null.
        /// </summary>
        private TabellaCDL2 cdlUsatiAConsuntivoSuOrdine = null;

        /// <summary>
        /// Customer record. Both plain constructors create it with PreCodice 1. The DataRow
        /// constructor fills it only when a customer order row was joined.
        /// </summary>
        private RecordAnagrafico _RecordCliente;

        public RecordAnagrafico RecordCliente
        {
            get { return _RecordCliente; }
            set { _RecordCliente = value; }
        }

        /// <summary>
        /// Article of the order. It carries the dimensions, weights, lot flags, revision and
        /// optional supplier read by the DataRow constructor.
        /// </summary>
        private RecordArticolo _RecordArticolo;

        public RecordArticolo RecordArticolo
        {
            get { return _RecordArticolo; }
            set { _RecordArticolo = value; }
        }

        /// <summary>
        /// Linked customer order row. It gets its own copies of the article code, descriptions and
        /// customer, so readers of this row do not depend on RecordArticolo or RecordCliente.
        /// </summary>
        private RigaOrdiniCli2 _RigaOrdiniCli2;

        public RigaOrdiniCli2 RigaOrdiniCli2
        {
            get { return _RigaOrdiniCli2; }
            set { _RigaOrdiniCli2 = value; }
        }

        /// <summary>
        /// Main warehouse of the order, read from MAGAZZINO or from the header table.
        /// </summary>
        private RecordMagazzino _RecordMagazzino1;

        public RecordMagazzino RecordMagazzino1
        {
            get { return _RecordMagazzino1; }
            set { _RecordMagazzino1 = value; }
        }

        /// <summary>
        /// Copy of the main warehouse code taken at load time. The DataRow constructor sets it;
        /// RecuperaDati does not refresh it.
        /// </summary>
        private RecordMagazzino _RecordMagazzinoOld1;

        /// <summary>
        /// Scrap warehouse. Its code is 4 after construction and is overwritten by MAGAZSCARTI or
        /// by the header table.
        /// </summary>
        private RecordMagazzino _RecordMagazzinoScarti;

        public RecordMagazzino RecordMagazzinoScarti
        {
            get { return _RecordMagazzinoScarti; }
            set { _RecordMagazzinoScarti = value; }
        }

        /// <summary>
        /// Warehouse whose code comes from the MAGAZCARICODAPROD column or the header table.
        /// </summary>
        private RecordMagazzino _RecordMagazzinoScaricoDistinta;

        public RecordMagazzino RecordMagazzinoScaricoDistinta
        {
            get { return _RecordMagazzinoScaricoDistinta; }
            set { _RecordMagazzinoScaricoDistinta = value; }
        }

        /// <summary>
        /// Created empty by the constructors. Unlike RecordMagazzinoOld1, no method here copies the
        /// current code into it.
        /// </summary>
        private RecordMagazzino _RecordMagazzinoScaricoDistintaOld;

        public RecordMagazzino RecordMagazzinoScaricoDistintaOld
        {
            get { return _RecordMagazzinoScaricoDistintaOld; }
            set { _RecordMagazzinoScaricoDistintaOld = value; }
        }

        /// <summary>
        /// Job record. Only its code is filled, from the COMMESSA column or the header table.
        /// </summary>
        private RecordCommessa _RecordCommessa;

        public RecordCommessa RecordCommessa
        {
            get { return _RecordCommessa; }
            set { _RecordCommessa = value; }
        }

        /// <summary>
        /// The six amount fields from here to ImpostaValuta are zeroed by the constructors and
        /// otherwise only carried through their properties. No method in this class computes them.
        /// </summary>
        private double dImporto;

        public double Importo
        {
            get { return dImporto; }
            set { dImporto = value; }
        }

        private double dImponibile;

        public double Imponibile
        {
            get { return dImponibile; }
            set { dImponibile = value; }
        }

        private double dImportoValuta;

        public double ImportoValuta
        {
            get { return dImportoValuta; }
            set { dImportoValuta = value; }
        }

        private double dImponibileValuta;

        public double ImponibileValuta
        {
            get { return dImponibileValuta; }
            set { dImponibileValuta = value; }
        }

        private double dImposta;

        public double Imposta
        {
            get { return dImposta; }
            set { dImposta = value; }
        }

        private double dImpostaValuta;

        public double ImpostaValuta
        {
            get { return dImpostaValuta; }
            set { dImpostaValuta = value; }
        }

        /// <summary>
        /// The rounding lives in the setter only. The constructors write the field directly, and
        /// both loaders assign through the property, so loaded values are rounded.
        /// </summary>
        private double dQtaProdotta;

        public double QtaProdotta
        {
            get { return dQtaProdotta; }
            set
            {
                // Quantity is stored rounded to 3 decimals, so 12.34567 becomes 12.346.
                dQtaProdotta = System.Math.Round(value, 3);
            }
        }

        /// <summary>
        /// The parameterless constructor never assigns this field, so it stays null until set. The
        /// year-and-number constructor sets it through the property, which leaves a single space.
        /// </summary>
        private string sStatoAvanzamento;

        public string StatoAvanzamento
        {
            get { return sStatoAvanzamento; }
            set
            {
                // An empty progress state is stored as a single space, never as an empty string.
                // PezzoFuori, TipoOrdPro and MRPtipo follow the same rule.
                if (value.Length == 0) value = " ";
                sStatoAvanzamento = value;
            }
        }

        /// <summary>
        /// The three dates are kept as plain integers read straight from their columns. No
        /// conversion or check is done here.
        /// </summary>
        private int iDataInizioPro;

        public int DataInizioPro
        {
            get { return iDataInizioPro; }
            set { iDataInizioPro = value; }
        }

        private int iDataChiusura;

        public int DataChiusura
        {
            get { return iDataChiusura; }
            set { iDataChiusura = value; }
        }

        private int iDataFinePro;

        public int DataFinePro
        {
            get { return iDataFinePro; }
            set { iDataFinePro = value; }
        }

        /// <summary>
        /// Stored as given: unlike the neighbouring string properties, an empty value stays empty.
        /// </summary>
        public string OrdineCritico
        {
            get { return sOrdineCritico; }
            set
            {
                sOrdineCritico = value;
            }
        }

        public string PezzoFuori
        {
            get { return sPezzoFuori; }
            set
            {
                if (value.Length == 0)
                {
                    value = " ";
                }
                sPezzoFuori = value;
            }
        }

        /// <summary>
        /// Simple pass-through properties for tables that the costing methods do not use.
        /// </summary>
        public TabellaDistintaOrdProDalbelor TabellaDistintaOrdProDalbelor
        {
            get { return oTabellaDistintaOrdProDalbelor; }
            set { oTabellaDistintaOrdProDalbelor = value; }
        }

        public DalbelorTabellaTempiProduzione DalbelorTabellaTempiProduzione
        {
            get { return oDalbelorTabellaTempiProduzione; }
            set { oDalbelorTabellaTempiProduzione = value; }
        }

        /// <summary>
        /// The same instance that RecuperaCostiTempiCDLSemplice replaces and fills when it runs
        /// with cdl 0.
        /// </summary>
        public TabellaCDL2 CdlUsatiAConsuntivoSuOrdine
        {
            get { return cdlUsatiAConsuntivoSuOrdine; }
            set { cdlUsatiAConsuntivoSuOrdine = value; }
        }

        /// <summary>
        /// Read and reset points for the seconds counters. Setting one to 0 before a TEMPI-based
        /// cost method makes it hold only that call's seconds.
        /// </summary>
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

        public RecordStatoArticolo StatoArticoloAllaCreazione
        {
            get { return _StatoArticoloAllaCreazione; }
            set { _StatoArticoloAllaCreazione = value; }
        }

        /// <summary>
        /// Order flags filled from ORDCONTROLLATO, TIPOORDPR and ORDSTANDARD. Of these, only
        /// TipoOrdPro gets the single-space rule.
        /// </summary>
        private string sOrdineControllato;

        private string sTipoOrdPro;

        private string sOrdineStandard;

        public string OrdineControllato
        {
            get { return sOrdineControllato; }
            set { sOrdineControllato = value; }
        }

        /// <summary>
        /// Like StatoAvanzamento, an empty value is stored as " ". The constructors bypass this by
        /// writing "" to the field directly.
        /// </summary>
        public string TipoOrdPro
        {
            get { return sTipoOrdPro; }
            set
            {
                if (value.Length == 0)
                {
                    value = " ";
                }
                sTipoOrdPro = value;
            }
        }

        public string OrdineStandard
        {
            get { return sOrdineStandard; }
            set { sOrdineStandard = value; }
        }

        /// <summary>
        /// Unlike QtaProdotta, the scrapped quantity is stored without rounding.
        /// </summary>
        private double dQtaScartata;

        public double QtaScartata
        {
            get { return dQtaScartata; }
            set { dQtaScartata = value; }
        }


        /// <summary>
        /// Warehouse used for outsourced work; it is 2 unless set here.
        /// </summary>
        public int MagazzinoContoLavoro
        {
            get { return iMagazzinoContoLavoro; }
            set { iMagazzinoContoLavoro = value; }
        }

        public RecordMagazzino RecordMagazzinoOld1
        {
            get { return _RecordMagazzinoOld1; }
            set { _RecordMagazzinoOld1 = value; }
        }

        /// <summary>
        /// Plain pass-through for the article-warehouse record created by the constructors.
        /// </summary>
        public RecordMagazzinoArticolo RecordMagazzinoArticolo
        {
            get { return _RecordMagazzinoArticolo; }
            set { _RecordMagazzinoArticolo = value; }
        }

        public int MRPanno
        {
            get { return iMRPanno; }
            set { iMRPanno = value; }
        }

        public int MRPnumero
        {
            get { return iMRPnumero; }
            set { iMRPnumero = value; }
        }

        public int MRPriga
        {
            get { return iMRPriga; }
            set { iMRPriga = value; }
        }

        public int MRPlivello
        {
            get { return iMRPlivello; }
            set { iMRPlivello = value; }
        }
        /// <summary>
        /// Stores the value first and then replaces it with a single space when it is empty. The
        /// end result matches the other normalising setters.
        /// </summary>
        public string MRPtipo
        {
            get { return sMRPtipo; }
            set
            {
                sMRPtipo = value;
                if (value.Length == 0)
                {
                    sMRPtipo = " ";
                }
            }
        }

        /// <summary>
        /// Each assignment, including every "+=" inside RecuperaCostiTempiOperatori, re-sums
        /// CostoConsuntivo through CalcolaConsuntivo.
        /// </summary>
        public double CostoOperatori
        {
            get { return dCostoOperatori; }
            set
            {
                dCostoOperatori = value;
                CalcolaConsuntivo();
            }
        }

        /// <summary>
        /// Same re-summing rule. RecuperaCostiTempiCDL and RecuperaCostiTempiCDLSemplice build
        /// their totals through this property, so the actual cost follows every step.
        /// </summary>
        public double CostoTempiCDL
        {
            get { return dCostoTempiCDL; }
            set
            {
                dCostoTempiCDL = value;
                CalcolaConsuntivo();
            }
        }

        /// <summary>
        /// Same re-summing rule. RecuperaCostiLavEsterne assigns it twice: 0 before reading and the
        /// final value after.
        /// </summary>
        public double CostoLavEsterneConsuntivo
        {
            get { return dCostoLavEsterneConsuntivo; }
            set
            {
                dCostoLavEsterneConsuntivo = value;
                CalcolaConsuntivo();
            }
        }

        /// <summary>
        /// Each planned-part setter rebuilds CostoPreventivo as the sum of the three parts only.
        /// Example: 2, 3 and 5 give 10, and any materials added earlier are lost.
        /// </summary>
        public double CostoLavEsternePreventivo
        {
            get { return dCostoLavEsternePreventivo; }
            set
            {
                dCostoLavEsternePreventivo = value;
                CalcolaPreventivo();
            }
        }

        public double CostoOperatoriPreventivo
        {
            get { return dCostoOperatoriPreventivo; }
            set
            {
                dCostoOperatoriPreventivo = value;
                CalcolaPreventivo();
            }
        }

        public double CostoTempiCDLPreventivo
        {
            get { return dCostoTempiCDLPreventivo; }
            set
            {
                dCostoTempiCDLPreventivo = value;
                CalcolaPreventivo();
            }
        }

        /// <summary>
        /// Plain setter with no recalculation. A value loaded here lasts until one of the three
        /// actual-part setters runs.
        /// </summary>
        public double CostoConsuntivo
        {
            get { return dCostoConsuntivo; }
            set { dCostoConsuntivo = value; }
        }

        public double CostoPreventivo
        {
            // Read back rounded to 3 decimals, while the stored value keeps full precision for the
            // sums in RecuperaPreventivo.
            get { return System.Math.Round(dCostoPreventivo, 3); }
            set { dCostoPreventivo = value; }
        }

        /// <summary>
        /// Plain setter. Writing materials cost here leaves CostoPreventivo unchanged, which is why
        /// RecuperaPreventivo adds it to the total itself.
        /// </summary>
        public double CostoMateriali
        {
            get { return dCostoMateriali; }
            set { dCostoMateriali = value; }
        }

        /// <summary>
        /// costruttore costruisce tutto a nuovo
        /// </summary>
        public RecordOrdinePro()
        {
            // Every linked record is created here, so the DataRow constructor, which chains to
            // this one, can assign sub-fields without null checks.
            _RecordCliente = new RecordAnagrafico();
            RecordCliente.PreCodice = 1;
            _RecordArticolo = new RecordArticolo();
            _RigaOrdiniCli2 = new RigaOrdiniCli2();
            _RecordMagazzino1 = new RecordMagazzino();
            _RecordMagazzinoScarti = new RecordMagazzino();
            // The scrap warehouse defaults to code 4 until a loaded row or header sets it.
            RecordMagazzinoScarti.Codice = 4;
            _RecordMagazzinoScaricoDistinta = new RecordMagazzino();
            _RecordMagazzinoScaricoDistintaOld = new RecordMagazzino();
            _RecordMagazzinoArticolo = new RecordMagazzinoArticolo();
            _RecordMagazzinoOld1 = new RecordMagazzino();
            _RecordCommessa = new RecordCommessa();
            // Fields are written directly, so the rounding and single-space rules in the setters
            // do not apply here.
            dImponibile = 0.0;
            dImporto = 0.0;
            dImponibileValuta = 0.0;
            dImportoValuta = 0.0;
            dImposta = 0.0;
            dImpostaValuta = 0.0;
            dQtaProdotta = 0.0;
            DataInizioPro = 0;
            DataChiusura = 0;
            DataFinePro = 0;
            // sTipoOrdPro is set to "" directly, bypassing the TipoOrdPro setter, so a new record
            // reads back an empty type.
            sOrdineControllato = "";
            sOrdineStandard = "";
            sTipoOrdPro = "";
            dQtaScartata = 0;
            // The only constructor-made object besides the warehouses that the DataRow constructor
            // later fills by code.
            _StatoArticoloAllaCreazione = new RecordStatoArticolo();
        }

        /// <summary>
        /// costruttore costruisce tutto a nuovo passando l'anno ed numero a chiave
        /// </summary>
        public RecordOrdinePro(int myanno, int mynumero) : base(myanno, mynumero)
        {
            // Same initialisation as the parameterless constructor. Year and number are handed to
            // the base constructor, and StatoAvanzamento also goes through its setter.
            _RecordCliente = new RecordAnagrafico();
            RecordCliente.PreCodice = 1;
            _RecordArticolo = new RecordArticolo();
            _RigaOrdiniCli2 = new RigaOrdiniCli2();
            _RecordMagazzino1 = new RecordMagazzino();
            _RecordMagazzinoOld1 = new RecordMagazzino();
            _RecordMagazzinoScarti = new RecordMagazzino();
            RecordMagazzinoScarti.Codice = 4;
            _RecordMagazzinoScaricoDistinta = new RecordMagazzino();
            _RecordMagazzinoScaricoDistintaOld = new RecordMagazzino();
            _RecordMagazzinoArticolo = new RecordMagazzinoArticolo();
            _RecordCommessa = new RecordCommessa();
            dImponibile = 0.0;
            dImporto = 0.0;
            dImponibileValuta = 0.0;
            dImportoValuta = 0.0;
            dImposta = 0.0;
            dImpostaValuta = 0.0;
            dQtaProdotta = 0.0;
            // Through the setter, so the state becomes " " rather than null as it would in the
            // parameterless constructor.
            StatoAvanzamento = "";
            DataInizioPro = 0;
            DataChiusura = 0;
            DataFinePro = 0;
            sOrdineControllato = "";
            sOrdineStandard = "";
            sTipoOrdPro = "";
            dQtaScartata = 0;
            _StatoArticoloAllaCreazione = new RecordStatoArticolo();
        }

        /// <summary>
        /// Builds the order from one row of a joined query. Columns read without a DBNull check
        /// must be present and non-null, or Convert throws. The customer order block and the
        /// supplier block are filled only when their key columns are not null.
        /// </summary>
        public RecordOrdinePro(System.Data.DataRow riga, DatabaseBralarex db) : this()
        {
            // Assigned first, so the supplier record built further down can use the same database
            // for RecuperaNome.
            this.DatabaseBralarex = db;

            // Year and number have no DBNull check. A row without them makes Convert throw before
            // anything else is read.
            this.Anno = System.Convert.ToInt32(riga["ORDPROANNO"]);
            this.Numero = System.Convert.ToInt32(riga["ORDPRONUMR"]);
            // A failure while reading the customer order link is swallowed. The order still loads
            // with whatever part of the link was set before the failure.
            try
            {
                if (riga["ORDCLIANNO"] != DBNull.Value)
                {
                    this.RigaOrdiniCli2.Anno = Convert.ToInt32(riga["ORDCLIANNO"]);
                    this.RigaOrdiniCli2.Numero = Convert.ToInt32(riga["ORDCLINUMR"]);
                    this.RigaOrdiniCli2.Riga = Convert.ToInt32(riga["ORDCLIRIGA"]);
                    if (riga["RIFORDCLIENTE"] != DBNull.Value)
                    {
                        this.RigaOrdiniCli2.RifOrdCliente = Convert.ToString(riga["RIFORDCLIENTE"]);
                    }
                    if (riga["CAUSALETRASP"] != DBNull.Value)
                    {
                        // An empty char array makes TrimEnd remove trailing white space, the same
                        // as calling it with no arguments.
                        this.RigaOrdiniCli2.CausaleDiTrasporto = riga["CAUSALETRASP"].ToString().TrimEnd(new char[] { });
                    }
                }
            }
            catch
            {
            }
            // Text columns use ToString, so a DBNull value becomes an empty string instead of an
            // error. Numeric columns go through Convert and need a value.
            this.RecordArticolo.Descrizione = riga["DESCRIZIONE"].ToString();
            this.RecordArticolo.Descrizione2 = riga["DESCRIZIONEAGG"].ToString();
            this.RecordArticolo.Codice = riga["CODICE"].ToString();
            this.RecordArticolo.PesoLordo = System.Convert.ToDouble(riga["PESOLORDO"]);
            this.RecordArticolo.PesoNetto = System.Convert.ToDouble(riga["PESONETTO"]);
            this.RecordCommessa.Codice = riga["COMMESSA"].ToString();
            // A missing, zero or negative standard cycle quantity is stored as 1, so
            // QtaCicloStandard is always positive after loading.
            if (riga["QTACICLOSTANDARD"] != DBNull.Value)
            {
                // Example: a stored 0 or -5 becomes 1, while 12 stays 12.
                this.RecordArticolo.QtaCicloStandard = System.Convert.ToDouble(riga["QTACICLOSTANDARD"]);
                if (RecordArticolo.QtaCicloStandard <= 0)
                {
                    RecordArticolo.QtaCicloStandard = 1;
                }
            }
            else
            {
                this.RecordArticolo.QtaCicloStandard = 1;
            }

            // The customer order row gets its own copy of the article code and descriptions, so it
            // can be used on its own.
            this.RigaOrdiniCli2.RecordArticolo2.Codice = this.RecordArticolo.Codice;
            this.RigaOrdiniCli2.RecordArticolo2.Descrizione = this.RecordArticolo.Descrizione;
            this.RigaOrdiniCli2.RecordArticolo2.Descrizione2 = this.RecordArticolo.Descrizione2;
            // The confirmed delivery date column tells whether a customer order row was joined.
            // Prices, quantities, customer and comments are read only when it is present.
            if (riga["DATACONSCONF"] != DBNull.Value)
            {
                // The requested date, prices and quantities have no DBNull check of their own;
                // they rely on the confirmed date being present.
                this.RigaOrdiniCli2.DataConsConf = System.Convert.ToInt32(riga["DATACONSCONF"]);
                this.RigaOrdiniCli2.DataConsRich = System.Convert.ToInt32(riga["DATACONSRICH"]);
                this.RigaOrdiniCli2.PrezzoLordo = System.Convert.ToDouble(riga["PREZZOCLI"]);
                this.RigaOrdiniCli2.PrezzoNetto = System.Convert.ToDouble(riga["PREZZONETTOCLI"]);
                this.RigaOrdiniCli2.QtaOrdinata = System.Convert.ToDouble(riga["QTAORDINATACLI"]);
                this.RigaOrdiniCli2.QtaEvasa = System.Convert.ToDouble(riga["QTAEVASACLI"]);

                // Customer code, name and goods address number come from the joined customer
                // order, not from the production order itself.
                this.RecordCliente.Codice = System.Convert.ToInt32(riga["CODICECLIENTE"]);
                this.RecordCliente.Descrizione = System.Convert.ToString(riga["RAGIONESOCIALE"]).Trim();
                RecordCliente.RecordIndirizzoMerce.Numero = System.Convert.ToInt32(riga["SPEDMERCE"]);

                // The customer is copied into the order row's party record with the same code,
                // name and address number, and the row's PreCodice is set to 1 to match
                // RecordCliente.
                this.RigaOrdiniCli2.RecordAnagrafico.Codice = this.RecordCliente.Codice;
                this.RigaOrdiniCli2.RecordAnagrafico.Descrizione = RecordCliente.Descrizione;
                this.RigaOrdiniCli2.RecordAnagrafico.RecordIndirizzoMerce.Numero = System.Convert.ToInt32(this.RecordCliente.RecordIndirizzoMerce.Numero);
                this.RigaOrdiniCli2.QtaOrdinata = System.Convert.ToDouble(riga["QTAORDINATACLI"]);
                this.RigaOrdiniCli2.QtaEvasa = System.Convert.ToDouble(riga["QTAEVASACLI"]);
                this.RigaOrdiniCli2.RecordAnagrafico.PreCodice = 1;

                // Status of the customer order row, trimmed of leading and trailing white space.
                this.RigaOrdiniCli2.Stato = System.Convert.ToString(riga["STATOORDCLI"]).Trim();
                // The second comment line is read only when the first one is present. Its ToString
                // turns a DBNull into an empty string.
                if (riga["COMMENTOCLI1"] != DBNull.Value)
                {
                    this.RigaOrdiniCli2.RecordCommento.Commento1 = riga["COMMENTOCLI1"].ToString();
                    this.RigaOrdiniCli2.RecordCommento.Commento2 = riga["COMMENTOCLI2"].ToString();
                }
            }

            this.QtaEvasa = System.Convert.ToDouble(riga["QTAEVASA"]);
            this.RecordArticolo.RecordUM.Codice = riga["UM"].ToString();

            this.DataCreazione = System.Convert.ToInt32(riga["DATACREAZIONE"]);
            this.DataInizioPro = System.Convert.ToInt32(riga["DATAINIZIOPROD"]);
            this.DataFinePro = System.Convert.ToInt32(riga["DATAFINEPROD"]);
            // Through the setter, so the produced quantity is rounded to 3 decimals.
            this.QtaProdotta = System.Convert.ToDouble(riga["QTAPROD"]);
            this.QtaOrdinata = System.Convert.ToDouble(riga["QTAORDINATA"]);
            // The warehouse quantity starts equal to the ordered quantity.
            this.QtaOrdinataMagaz = this.QtaOrdinata;
            // Row counter from CONTA, stored on the base record.
            this.Contatore = System.Convert.ToInt32(riga["CONTA"]);
            this.Stato = riga["STATO"].ToString();
            // These three go through setters that turn an empty value into " ". OrdineControllato
            // and OrdineStandard keep an empty string.
            this.StatoAvanzamento = riga["STATOAVANZA"].ToString();
            this.PezzoFuori = riga["PEZZOFUORI"].ToString();
            this.OrdineControllato = riga["ORDCONTROLLATO"].ToString();
            this.TipoOrdPro = riga["TIPOORDPR"].ToString();
            this.OrdineStandard = riga["ORDSTANDARD"].ToString();
            this.DataChiusura = System.Convert.ToInt32(riga["DATACHIUSURA"]);
            this.RecordCommento.Commento1 = riga["COMMENTO1"].ToString();
            this.RecordCommento.Commento2 = riga["COMMENTO2"].ToString();
            this.RecordMagazzino1.Codice = System.Convert.ToInt32(riga["MAGAZZINO"]);
            // The loaded warehouse code is copied into the "old" warehouse record, so a later
            // change of warehouse can be compared with the stored one.
            this.RecordMagazzinoOld1.Codice = this.RecordMagazzino1.Codice;
            // Replaces the default scrap warehouse 4 set by the constructor.
            this.RecordMagazzinoScarti.Codice = System.Convert.ToInt32(riga["MAGAZSCARTI"]);
            this.RecordMagazzinoScaricoDistinta.Codice = System.Convert.ToInt32(riga["MAGAZCARICODAPROD"]);
            // The stored actual cost is kept as is and is not recomputed from its parts, which all
            // stay 0 after loading.
            this.CostoConsuntivo = System.Convert.ToDouble(riga["COSTOUNITARIOTOTPROD"]);
            // Stored in full precision in the field; the CostoPreventivo getter rounds it to 3
            // decimals when read.
            this.CostoPreventivo = System.Convert.ToDouble(riga["COSTOUNITARIOTOTPRODPREV"]);
            this.RecordArticolo.Larghezza = System.Convert.ToDouble(riga["LARGHEZZA"]);
            this.RecordArticolo.Lunghezza = System.Convert.ToDouble(riga["LUNGHEZZA"]);
            // The article thickness is taken from the ALTEZZA column.
            this.RecordArticolo.Spessore = System.Convert.ToDouble(riga["ALTEZZA"]);
            this.RecordArticolo.Volume = System.Convert.ToDouble(riga["VOLUME"]);
            this.RecordArticolo.IndiceRevisione = System.Convert.ToString(riga["REVISIONE"]);
            this.RecordArticolo.FlagGestUbicazione = riga["GESTUBICAZIONE"].ToString();
            this.Note = System.Convert.ToString(riga["NOTEPRO"]).TrimEnd(new char[] { });
            this.RecordArticolo.ClasseABC = System.Convert.ToString(riga["CLASSEABC"]);
            // Both article-state codes have no DBNull check and must be present.
            this.RecordArticolo.StatoArticolo.Codice = Convert.ToInt32(riga["STATOARTICOLO"]);
            this.StatoArticoloAllaCreazione.Codice = Convert.ToInt32(riga["STATOARTICOLOCREAZIONE"]);
            // A supplier record is attached only when all three supplier key columns are present.
            // It then becomes the article's only supplier entry.
            if ((riga["COD1"] != DBNull.Value) &&
                (riga["COD2"] != DBNull.Value) &&
                (riga["COD3"] != DBNull.Value))
            {
                // The supplier key is built from COD2, COD3 and COD1 with a fixed first argument
                // of 9999. RecuperaNome then reads its name through the shared database.
                RecordArticoloFornitore recordArticoloFornitore = new RecordArticoloFornitore(9999, System.Convert.ToInt32(riga["COD2"]), System.Convert.ToInt32(riga["COD3"]), riga["COD1"].ToString());
                recordArticoloFornitore.DatabaseBralarex = this.DatabaseBralarex;
                recordArticoloFornitore.RecuperaNome();
                // Any supplier collection the article already had is replaced by this one-element
                // array.
                this.RecordArticolo.CollRecordArticoloFornitore = new RecordArticoloFornitore[1];
                this.RecordArticolo.CollRecordArticoloFornitore[0] = recordArticoloFornitore;
            }
            // Lot and serial management flags, with trailing white space removed.
            this.RecordArticolo.GestioneLotti = riga["GESTIONELOTTI"].ToString().TrimEnd(new char[] { });
            this.RecordArticolo.GestioneMatricole = riga["GESTIONEMATRICOLA"].ToString().TrimEnd(new char[] { });
            this.OrdineCritico = riga["ORDINECRITICO"].ToString().Trim();
            // Like the customer order block, any failure reading the lot column is swallowed and
            // loading goes on.
            try
            {
                if (riga["NOMELOTTO"] != DBNull.Value)
                {
                    this.lotti = new RecordLotto[1];
                    RecordLotto recordLotto = new RecordLotto(this.RecordArticolo.Codice);
                    recordLotto.NomeLotto = riga["NOMELOTTO"].ToString();
                }
            }
            catch
            {
            }
            // The file path is assigned only when present; otherwise PercorsoFile3 keeps whatever
            // the new article record started with.
            if (riga["PERCORSOFILE"] != DBNull.Value)
            {
                this.RecordArticolo.PercorsoFile3 = riga["PERCORSOFILE"].ToString().TrimEnd(new char[] { });
            }
        }

        /// <summary>
        /// Private lot array. Only the DataRow constructor assigns it, with one slot.
        /// </summary>
        private RecordLotto[] _lotti;

        private RecordLotto[] lotti
        {
            get { return _lotti; }
            set { _lotti = value; }
        }

        /// <summary>
        /// Called only from the three actual-part setters.
        /// </summary>
        private void CalcolaConsuntivo()
        {
            // Actual unit cost is the sum of its three parts. The setters of
            // CostoLavEsterneConsuntivo, CostoTempiCDL and CostoOperatori call this, so every "+="
            // on those properties recomputes it, and a value assigned straight to CostoConsuntivo
            // is overwritten by the next such assignment.
            dCostoConsuntivo = dCostoLavEsterneConsuntivo + dCostoTempiCDL + dCostoOperatori;
        }

        /// <summary>
        /// Called only from the three planned-part setters.
        /// </summary>
        private void CalcolaPreventivo()
        {
            // Planned unit cost is the sum of its three parts, without materials. The three
            // planned setters call this, so assigning any of them drops materials that
            // RecuperaPreventivo had added to dCostoPreventivo.
            dCostoPreventivo = dCostoLavEsternePreventivo + dCostoTempiCDLPreventivo + dCostoOperatoriPreventivo;
        }

        /// <summary>
        /// Planned cost with materials recomputed from the bill of materials, including the markup.
        /// </summary>
        public void RecuperaPreventivo()
        {
            // Default call: materials are recomputed with the PERCRICMAT markup, and the cost
            // argument of 0 is ignored on that path.
            this.RecuperaPreventivo(true, 0);
        }
        /// <summary>
        /// Rebuilds the planned unit cost from the order's routing rows. All parts are reset first.
        /// If the order has no rows, every planned part, and the planned cost itself, stays 0 and
        /// materials are not added. The fields are written directly rather than through the
        /// setters, so CalcolaPreventivo does not run while the total is being built up.
        /// </summary>
        public void RecuperaPreventivo(bool recupera_costo_distinta, double costo_distinta)
        {
            // Clearing the fields first means an order with no routing rows ends with a planned
            // cost of 0, not a stale value.
            this.dCostoPreventivo = 0;
            this.dCostoLavEsternePreventivo = 0;
            this.dCostoOperatoriPreventivo = 0;
            this.dCostoTempiCDLPreventivo = 0;
            // Local accumulators keep the per-row sums apart from the fields until the final
            // division.
            double myCostoLavEsternePreventivo = 0;
            double myCostoTempiCDLPreventivo = 0;
            double myCostoOperatoriPreventivo = 0;
            double myQtaOrdinata = 0;
            // The routing rows are loaded through CreaCollezione with this order as argument.
            TabellaRigheOrdPro2 myTabellaRigheOrdPro = new TabellaRigheOrdPro2(this.DatabaseBralarex);
            myTabellaRigheOrdPro.CreaCollezione(this);
            if (myTabellaRigheOrdPro.Count > 0)
            {
                foreach (RecordRigaOrdinePro riga_lavorabile in myTabellaRigheOrdPro)
                {
                    // Resource precode 9 adds work-centre time (Time1) and operator times (Time2
                    // to Time4). Precode 2 adds outsourced price times quantity. Rows with any
                    // other precode add nothing to the cost but still set the dividing quantity.
                    switch (riga_lavorabile.RecordRisorsa.PreCodice)
                    {
                        case 9:
                            // Time1 is converted through its unit code; an unknown code is treated
                            // like "M".
                            switch (riga_lavorabile.RecordCicloOrd.UmTime1)
                            {
                                case "M":
                                    // Unit "M" uses the CDL cost as is. Example: Time1 3, row
                                    // quantity 10 and cost 2 give 60. Unlike operator times, Time1
                                    // is multiplied by the row's ordered quantity.
                                    myCostoTempiCDLPreventivo += (riga_lavorabile.RecordCicloOrd.Time1 * riga_lavorabile.QtaOrdinata * riga_lavorabile.RecordCicloOrd.CostoOrarioCDL);
                                    break;
                                case "S":
                                    // Unit "S" divides the cost by 60. Example: 30, quantity 10
                                    // and cost 2 give 30 × 10 × 2 / 60 = 10.
                                    myCostoTempiCDLPreventivo += (riga_lavorabile.RecordCicloOrd.Time1 * riga_lavorabile.QtaOrdinata * (riga_lavorabile.RecordCicloOrd.CostoOrarioCDL / 60));
                                    break;
                                case "H":
                                    // Unit "H" multiplies the cost by 60. Example: 1, quantity 10
                                    // and cost 2 give 1 × 10 × 120 = 1200.
                                    myCostoTempiCDLPreventivo += (riga_lavorabile.RecordCicloOrd.Time1 * riga_lavorabile.QtaOrdinata * (riga_lavorabile.RecordCicloOrd.CostoOrarioCDL * 60));
                                    break;
                                case "G":
                                    // Unit "G" multiplies the cost by 480, that is 60 × 8.
                                    // Example: 1, quantity 1 and cost 2 give 960.
                                    myCostoTempiCDLPreventivo += (riga_lavorabile.RecordCicloOrd.Time1 * riga_lavorabile.QtaOrdinata * (riga_lavorabile.RecordCicloOrd.CostoOrarioCDL * 60 * 8));
                                    break;
                                default:
                                    // Any other unit code is summed exactly like "M".
                                    myCostoTempiCDLPreventivo += (riga_lavorabile.RecordCicloOrd.Time1 * riga_lavorabile.QtaOrdinata * riga_lavorabile.RecordCicloOrd.CostoOrarioCDL);
                                    break;
                            }
                            // Operator times convert hourly cost by unit: "M" divides by 60, "S"
                            // by 3600, "H" takes it as is, "G" counts 8 hours. Example: 30 with
                            // unit "M" at 24 per hour gives 12. An unknown code is treated like
                            // "M".
                            switch (riga_lavorabile.RecordCicloOrd.UmTime2)
                            {
                                case "M":
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time2 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra / 60));
                                    break;
                                case "S":
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time2 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra / 3600));
                                    break;
                                case "H":
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time2 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra));
                                    break;
                                case "G":
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time2 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra * 8));
                                    break;
                                default:
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time2 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra / 60));
                                    break;
                            }
                            // Time3 uses the same hourly conversion as Time2. Like Time2, it is
                            // not multiplied by the row quantity.
                            switch (riga_lavorabile.RecordCicloOrd.UmTime3)
                            {
                                case "M":
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time3 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra / 60));
                                    break;
                                case "S":
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time3 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra / 3600));
                                    break;
                                case "H":
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time3 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra));
                                    break;
                                case "G":
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time3 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra * 8));
                                    break;
                                default:
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time3 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra / 60));
                                    break;
                            }
                            // Time4 follows the same conversion. All three operator times use the
                            // average employee's hourly cost from the cycle row.
                            switch (riga_lavorabile.RecordCicloOrd.UmTime4)
                            {
                                case "M":
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time4 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra / 60));
                                    break;
                                case "S":
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time4 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra / 3600));
                                    break;
                                case "H":
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time4 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra));
                                    break;
                                case "G":
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time4 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra * 8));
                                    break;
                                default:
                                    myCostoOperatoriPreventivo += (riga_lavorabile.RecordCicloOrd.Time4 * (riga_lavorabile.RecordCicloOrd.RecordDipendenteMedio.CostoOra / 60));
                                    break;
                            }
                            break;
                        case 2:
                            // Outsourced work: price times the row's ordered quantity. Example:
                            // 4.5 × 20 gives 90.
                            myCostoLavEsternePreventivo += (riga_lavorabile.RecordCicloOrd.Prezzo * riga_lavorabile.QtaOrdinata);
                            break;
                    }
                    // The totals are divided by the ordered quantity of the last row read, not by
                    // the header quantity.
                    myQtaOrdinata = riga_lavorabile.QtaOrdinata;
                }
                // Example: CDL total 600, operator total 12 and outsourced total 90 with a
                // last-row quantity of 20 give 30, 0.6 and 4.5. With a quantity of 0, the double
                // division gives infinity or NaN instead of throwing.
                this.dCostoTempiCDLPreventivo = myCostoTempiCDLPreventivo / myQtaOrdinata;
                this.dCostoOperatoriPreventivo = myCostoOperatoriPreventivo / myQtaOrdinata;
                this.dCostoLavEsternePreventivo = myCostoLavEsternePreventivo / myQtaOrdinata;
                // The total was reset to 0 above, so this "+=" leaves exactly the sum of the three
                // unit parts. Example: 30 + 0.6 + 4.5 = 35.1.
                this.dCostoPreventivo += dCostoTempiCDLPreventivo + dCostoOperatoriPreventivo + dCostoLavEsternePreventivo;
                // Materials: recompute from the bill of materials with markup (default). Otherwise
                // use the given cost when positive, else whatever dCostoMateriali already holds
                // from an earlier calculation.
                if (recupera_costo_distinta)
                {
                    // RecuperaCostoDistinta stores its result through the CostoMateriali setter,
                    // which does not run CalcolaPreventivo, so the total built so far survives.
                    this.RecuperaCostoDistinta(true);
                    this.dCostoPreventivo += this.dCostoMateriali;
                }
                else
                {
                   // A given cost of 0 or less falls through to dCostoMateriali, which may be 0 if
                   // materials were never computed.
                   if(costo_distinta>0) 
                   {
                       this.dCostoPreventivo += costo_distinta;
                   }
                   else
                   {
                       // Uses the last materials cost held, for example from an earlier
                       // RecuperaCostoDistinta call or an assignment to CostoMateriali.
                       this.dCostoPreventivo += this.dCostoMateriali;
                   }
                }
            }
         }

        /// <summary>
        /// Unit materials cost: sum of article cost times planned warehouse quantity over the bill
        /// of materials, divided by the order's ordered quantity. Example: components worth 500 on
        /// an order of 100 give 5. With PERCRICMAT set to 10 and markup requested, this becomes
        /// 5.5, rounded to 3 decimals. Without a bill of materials the result is 0. The result is
        /// also stored in CostoMateriali.
        /// </summary>
        public double RecuperaCostoDistinta(bool percentuale_si)
        {
            double myCostoDistinta = 0;
            double myTotCostoDistinta = 0;
            double myPercMateriali = 0;
            double myQtaOrdinata = 0;
            // The divisor is the header's ordered quantity. The planned routing parts in
            // RecuperaPreventivo use the last row's quantity instead.
            myQtaOrdinata = this.QtaOrdinata;
            // RecuperaDistinta refills the cached table, so the loop below always walks a fresh
            // bill of materials.
            if (this.RecuperaDistinta())
            {
                foreach (RecordDistintaProduzione elem in this.oTabellaDistintaOrdPro)
                {
                    // Each component adds its article cost times its planned warehouse quantity.
                    // Example: 20 pieces at 25 add 500.
                    myCostoDistinta += elem.RecordArticolo.RecordCosti.Costo * elem.QtaPrevistaMagaz;
                }
                // With a header quantity of 0, the double division gives infinity or NaN.
                myCostoDistinta = myCostoDistinta / myQtaOrdinata;
                if (percentuale_si)
                {
                    // The settings table is built on each call, and only the PERCRICMAT entry is
                    // read from it.
                    TabellaAmbienteDecimali tabella_ambiente_decimali = new TabellaAmbienteDecimali(this.DatabaseBralarex);
                    tabella_ambiente_decimali.CreaCollezione();
                    myPercMateriali = System.Convert.ToDouble(tabella_ambiente_decimali.MyLista["PERCRICMAT"]);
                    tabella_ambiente_decimali = null;
                    // The markup applies only when the setting is positive. Otherwise the plain
                    // cost, unrounded, is stored and returned.
                    if (myPercMateriali > 0)
                    {
                        myTotCostoDistinta = System.Math.Round((1 + myPercMateriali / 100) * myCostoDistinta, 3);
                        this.CostoMateriali = myTotCostoDistinta;
                        return myTotCostoDistinta;
                    }
                }
            }
            // Reached without a bill of materials, without markup, or with a setting of 0 or less.
            // The plain cost is stored unrounded, and 0 when there are no components.
            this.CostoMateriali = myCostoDistinta;
            return myCostoDistinta;
        }


        /// <summary>
        /// Loads the order-level comments (row number 99999), ordered by progressive. The first one
        /// becomes RecordCommento. Returns false and leaves CollCommenti untouched when there are
        /// none.
        /// </summary>
        public bool RecuperaCommenti()
        {
            TabellaCommentiOrdPro myTabellaCommentiOrdPro = new TabellaCommentiOrdPro(this.DatabaseBralarex);
            // The filters compare year, number and the fixed comment row 99999. Comments are
            // sorted by CCPROG.
            string filtroAnno = "ORDPROCOMM.ORDPROANNO = {0}";
            filtroAnno = string.Format(filtroAnno, Anno);
            string filtroNumero = "ORDPROCOMM.ORDPRONUMR = {0}";
            filtroNumero = string.Format(filtroNumero, Numero);
            string filtroRiga = "ORDPROCOMM.ORDPRORIGA = {0}";
            filtroRiga = string.Format(filtroRiga, 99999);
            string[] MyArrayRicerca = new string[3] { filtroAnno, filtroNumero, filtroRiga };
            string[] MyArrayOrder = new string[1] { "ORDPROCOMM.CCPROG" };
            System.Data.DataSet ds = new System.Data.DataSet();
            ds = myTabellaCommentiOrdPro.RicercaDataset(MyArrayRicerca, MyArrayOrder);
            // The result table is looked up by the name that the comment table reports for itself.
            if (ds.Tables[myTabellaCommentiOrdPro.DatiTabella.NomeTabella].Rows.Count > 0)
            {
                // The array is sized to the row count, so each row fills one slot in progressive
                // order.
                CollCommenti = new RecordCommento[ds.Tables[myTabellaCommentiOrdPro.DatiTabella.NomeTabella].Rows.Count];
                RecordCommento myRecordCommento;
                int i = 0;
                foreach (System.Data.DataRow riga in ds.Tables[myTabellaCommentiOrdPro.DatiTabella.NomeTabella].Rows)
                {
                    // Every comment is keyed to this order's year and number and to row 99999.
                    myRecordCommento = new RecordCommento(this.Anno, this.Numero, 99999);
                    myRecordCommento.Progressivo = Convert.ToInt32(riga["PROGRESSIVO"]);
                    myRecordCommento.Commento1 = Convert.ToString(riga["COMMENTO1"]);
                    myRecordCommento.Commento2 = System.Convert.ToString(riga["COMMENTO2"]);
                    CollCommenti[i] = myRecordCommento;
                    i++;
                }
                // The lowest-progressive comment becomes the single RecordCommento of the order.
                this.RecordCommento = CollCommenti[0];
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Reloads header fields from the header table by year and number. Returns false and
        /// changes nothing when the order is not found. Only the first match is used.
        /// </summary>
        public bool RecuperaDati()
        {
            TabellaTestateOrdPro2 myTabellaTestateOrdPro = new TabellaTestateOrdPro2(this.DatabaseBralarex);
            string filtroAnno = "ORDPROTEST.ORDPROANNO = {0}";
            filtroAnno = string.Format(filtroAnno, this.Anno);
            string filtroNumero = "ORDPROTEST.ORDPRONUMR = {0}";
            filtroNumero = string.Format(filtroNumero, this.Numero);

            string[] MyArrayRicerca = new string[2] { filtroAnno, filtroNumero };
            // Sorting by year and number gives a stable first match; only Item(0) is read below.
            string[] MyArrayOrder = new string[2] { "ORDPROTEST.ORDPROANNO", "ORDPROTEST.ORDPRONUMR" };
            myTabellaTestateOrdPro.CreaCollezione(MyArrayRicerca, MyArrayOrder);
            if (myTabellaTestateOrdPro.Count > 0)
            {
                // Ordered quantity, article code, unit and descriptions are taken from the first
                // match, with the text fields trimmed.
                this.QtaOrdinata = myTabellaTestateOrdPro.Item(0).QtaOrdinata;
                this.RecordArticolo.Codice = myTabellaTestateOrdPro.Item(0).RecordArticolo.Codice.Trim();
                this.RecordArticolo.RecordUM.Codice = myTabellaTestateOrdPro.Item(0).RecordArticolo.RecordUM.Codice.Trim();
                this.RecordArticolo.Descrizione = myTabellaTestateOrdPro.Item(0).RecordArticolo.Descrizione.Trim();
                this.RecordArticolo.Descrizione2 = myTabellaTestateOrdPro.Item(0).RecordArticolo.Descrizione2.Trim();
                // The dates are converted to int, and Stato and StatoAvanzamento then go through
                // their setters.
                this.DataCreazione = System.Convert.ToInt32(myTabellaTestateOrdPro.Item(0).DataCreazione);
                this.DataInizioPro = System.Convert.ToInt32(myTabellaTestateOrdPro.Item(0).DataInizioPro);
                this.DataFinePro = System.Convert.ToInt32(myTabellaTestateOrdPro.Item(0).DataFinePro);

                this.Stato = myTabellaTestateOrdPro.Item(0).Stato;
                this.StatoAvanzamento = myTabellaTestateOrdPro.Item(0).StatoAvanzamento;
                this.RecordCliente.Codice = myTabellaTestateOrdPro.Item(0).RecordCliente.Codice;
                this.RecordCliente.Descrizione = myTabellaTestateOrdPro.Item(0).RecordCliente.Descrizione;
                // As in the DataRow constructor, the customer is mirrored into the order row's
                // party record.
                this.RigaOrdiniCli2.RecordAnagrafico.Codice = this.RecordCliente.Codice;
                this.RigaOrdiniCli2.RecordAnagrafico.Descrizione = this.RecordCliente.Descrizione;
                // The customer order link, delivery dates, prices and quantities are copied field
                // by field from the loaded header.
                this.RigaOrdiniCli2.Anno = System.Convert.ToInt32(myTabellaTestateOrdPro.Item(0).RigaOrdiniCli2.Anno);
                this.RigaOrdiniCli2.Numero = System.Convert.ToInt32(myTabellaTestateOrdPro.Item(0).RigaOrdiniCli2.Numero);
                this.RigaOrdiniCli2.Riga = myTabellaTestateOrdPro.Item(0).RigaOrdiniCli2.Riga;
                this.RigaOrdiniCli2.DataConsConf = myTabellaTestateOrdPro.Item(0).RigaOrdiniCli2.DataConsConf;
                this.RigaOrdiniCli2.DataConsRich = myTabellaTestateOrdPro.Item(0).RigaOrdiniCli2.DataConsRich;
                // The order row gets its own copy of the refreshed article code and descriptions.
                this.RigaOrdiniCli2.RecordArticolo2.Codice = this.RecordArticolo.Codice;
                this.RigaOrdiniCli2.RecordArticolo2.Descrizione = this.RecordArticolo.Descrizione;
                this.RigaOrdiniCli2.RecordArticolo2.Descrizione2 = this.RecordArticolo.Descrizione2;
                this.RigaOrdiniCli2.PrezzoLordo = myTabellaTestateOrdPro.Item(0).RigaOrdiniCli2.PrezzoLordo;
                this.RigaOrdiniCli2.PrezzoNetto = myTabellaTestateOrdPro.Item(0).RigaOrdiniCli2.PrezzoNetto;
                this.RigaOrdiniCli2.QtaOrdinata = myTabellaTestateOrdPro.Item(0).RigaOrdiniCli2.QtaOrdinata;
                this.RigaOrdiniCli2.QtaEvasa = myTabellaTestateOrdPro.Item(0).RigaOrdiniCli2.QtaEvasa;
                // QtaProdotta goes through its setter, so it is rounded to 3 decimals again.
                this.QtaEvasa = myTabellaTestateOrdPro.Item(0).QtaEvasa;
                this.QtaProdotta = myTabellaTestateOrdPro.Item(0).QtaProdotta;
                // The warehouse codes are refreshed, but RecordMagazzinoOld1 keeps the code
                // captured at load time.
                this.RecordMagazzino1.Codice = myTabellaTestateOrdPro.Item(0).RecordMagazzino1.Codice;
                this.RecordMagazzinoScarti.Codice = myTabellaTestateOrdPro.Item(0).RecordMagazzinoScarti.Codice;
                this.RecordMagazzinoScaricoDistinta.Codice = myTabellaTestateOrdPro.Item(0).RecordMagazzinoScaricoDistinta.Codice;
                this.RecordCommessa.Codice = myTabellaTestateOrdPro.Item(0).RecordCommessa.Codice;
                this.RecordArticolo.FlagGestUbicazione = myTabellaTestateOrdPro.Item(0).RecordArticolo.FlagGestUbicazione;
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Loads the order's bill of materials into the cached table. The table is emptied first so
        /// that repeated calls do not append the same components again. Returns whether any
        /// component exists.
        /// </summary>
        public bool RecuperaDistinta()
        {
            // Lazy creation: the table is built once per record and reused by later calls.
            if (this.oTabellaDistintaOrdPro == null)
            {
                this.oTabellaDistintaOrdPro = new TabellaDistintaOrdPro(this.DatabaseBralarex);
            }
            oTabellaDistintaOrdPro.RemoveAll();
            this.oTabellaDistintaOrdPro.CreaCollezione(this);
            // False means an empty bill of materials. The emptied table stays cached either way.
            if (this.oTabellaDistintaOrdPro.Count > 0)
                return true;
            else
                return false;
        }



        /// <summary>
        /// trovaRicarica reads the markup percentage PERCRICLES from the settings. This happens
        /// only when a database is set, and the value replaces the ricarica argument.
        /// </summary>
        public void RecuperaCostiLavEsterne(bool trovaRicarica)
        {
            // All order rows with markup read from the settings when trovaRicarica is true and a
            // database is set; the ricarica argument is 0.
            this.RecuperaCostiLavEsterne(0, 0, trovaRicarica);
        }
        /// <summary>
        /// All order rows and no markup.
        /// </summary>
        public void RecuperaCostiLavEsterne()
        {
            this.RecuperaCostiLavEsterne(0);
        }
        /// <summary>
        /// One order row when nRiga is positive, with no markup.
        /// </summary>
        public void RecuperaCostiLavEsterne(int nRiga)
        {
            this.RecuperaCostiLavEsterne(nRiga, 0);
        }
        /// <summary>
        /// No settings lookup, so the ricarica passed in is used as the markup percentage.
        /// </summary>
        public void RecuperaCostiLavEsterne(int nRiga, double ricarica)
        {
            RecuperaCostiLavEsterne(nRiga, ricarica, false);
        }
        /// <summary>
        /// Actual unit cost of outsourced work from stock movements linked to the order. Only the
        /// three listed movement reasons count, with price reference 2 and flag 'L'. nRiga greater
        /// than 0 limits the search to one order row. With no movements the cost is set to 0.
        /// </summary>
        public void RecuperaCostiLavEsterne(int nRiga, double ricarica, bool trovaRicarica)
        {
            if (trovaRicarica && this.DatabaseBralarex != null)
            {
                Tabelle.TabellaAmbienteDecimali tabellaambientedecimali = new Tabelle.TabellaAmbienteDecimali(this.DatabaseBralarex);
                tabellaambientedecimali.CreaCollezione();
                // The setting replaces the argument, so any ricarica passed by the caller is
                // ignored here.
                ricarica = System.Convert.ToDouble(tabellaambientedecimali.MyLista["PERCRICLES"]);
                tabellaambientedecimali = null;
            }
            double myCostoLavEsterneConsuntivo = 0;
            double myCostoTotLavorazioni = 0;
            double myTot = 0;
            oTabellaRigheMovimenti = new TabellaRigheMovimenti(this.DatabaseBralarex);
            string filtroOrdinePrAnno = "MGMOV00F.MVAORD = {0}";
            filtroOrdinePrAnno = string.Format(filtroOrdinePrAnno, Anno);
            string filtroOrdinePrNumero = "MGMOV00F.MVNORD = {0}";
            filtroOrdinePrNumero = string.Format(filtroOrdinePrNumero, Numero);
            // The default row filter takes every positive order row. It is replaced by an exact
            // match when nRiga is positive.
            string filtroRiga = "MGMOV00F.MVNRGO > 0";
            if (nRiga > 0)
            {
                filtroRiga = "MGMOV00F.MVNRGO = {0}";
                filtroRiga = string.Format(filtroRiga, nRiga);
            }
            string filtroCausinone = "(MGMOV00F.TACMCO = '{0}' OR MGMOV00F.TACMCO = '{1}' OR MGMOV00F.TACMCO = '{2}')";
            // Only movements with one of these three reason codes count toward outsourced cost.
            filtroCausinone = string.Format(filtroCausinone, "P07", "P12", "P01");
            string filtroPrezzoOrdine = "MGMOV00F.MVPREF = 2";
            string filtroPrezzoFlgOR = "MGMOV00F.MVFLOR = 'L'";
            string[] MyArrayCerca = new string[6] { filtroOrdinePrAnno, filtroOrdinePrNumero, filtroCausinone, filtroPrezzoOrdine, filtroPrezzoFlgOR, filtroRiga };
            // Sorting by order row and then by date keeps the movements of one referenced document
            // row next to each other, which the grouping below relies on.
            string[] MyArrayOrder = new string[4] { "MVAORD", "MVNORD", "MVNRGO", "MVDTRG" };
            oTabellaRigheMovimenti.CreaCollezione(MyArrayCerca, MyArrayOrder);
            // Reset through the property, so the actual total is recomputed before the new value
            // is built.
            this.CostoLavEsterneConsuntivo = 0;
            // A year of 0 means no group is open yet, so the first movement always starts a group
            // through the else branch.
            int anno = 0;
            int numero = 0;
            int riga = 0;
            if (oTabellaRigheMovimenti.Count > 0)
            {
                foreach (RigaMovimento2 rigaMovimento in oTabellaRigheMovimenti)
                {
                    // Movements are sorted by order row and date and grouped by the referenced
                    // document (year and number) and row. When a group ends, its quantity-weighted
                    // average price, rounded to 2 decimals, is added to the total. Example: 10 at
                    // 2.00 and 30 at 3.00 give (20 + 90) / 40 = 2.75.
                    if (anno != 0 && (!(rigaMovimento.RecordRigaDocumentiIntestati.Anno == anno && rigaMovimento.RecordRigaDocumentiIntestati.Numero == numero)
                        || (!(rigaMovimento.RecordRigaDocumentiIntestati.Riga == riga))))
                    {
                        // A group whose quantities add to zero contributes nothing, which avoids a
                        // division by zero.
                        if (myTot != 0)
                        {                            
                            myCostoLavEsterneConsuntivo += System.Math.Round(myCostoTotLavorazioni / myTot, 2);
                        }
                        // The closed group's sums are cleared and the current movement opens the
                        // next group.
                        myCostoTotLavorazioni = 0;
                        myTot = 0;
                        myCostoTotLavorazioni += (rigaMovimento.PrezzoNettoMagaz * rigaMovimento.QtaOrdinataMagaz);
                        myTot += rigaMovimento.QtaOrdinataMagaz;
                    }
                    else
                    {
                        // Same document and row as the previous movement: its value and quantity
                        // join the open group.
                        myCostoTotLavorazioni += (rigaMovimento.PrezzoNettoMagaz * rigaMovimento.QtaOrdinataMagaz);
                        myTot += rigaMovimento.QtaOrdinataMagaz;
                    }
                    // The current movement's reference becomes the key compared against the next
                    // movement.
                    anno = rigaMovimento.RecordRigaDocumentiIntestati.Anno;
                    numero = rigaMovimento.RecordRigaDocumentiIntestati.Numero;
                    riga = rigaMovimento.RecordRigaDocumentiIntestati.Riga;
                }
                // The last group is closed here, since the loop only closes a group when the next
                // one starts.
                if (myTot != 0)
                {
                    myCostoLavEsterneConsuntivo += System.Math.Round(myCostoTotLavorazioni / myTot, 2);
                }
            }
            oTabellaRigheMovimenti = null;
            // Markup in percent, rounded to 3 decimals. Example: 12.40 with 5 gives 13.02.
            if (ricarica > 0)
            {
                myCostoLavEsterneConsuntivo = System.Math.Round((1 + (ricarica / 100)) * myCostoLavEsterneConsuntivo, 3);
            }
            // Assigned through the setter, so CostoConsuntivo is re-summed with the new outsourced
            // part.
            this.CostoLavEsterneConsuntivo = myCostoLavEsterneConsuntivo;
        }


        /// <summary>
        /// The delivered quantity QtaEvasa is the divisor.
        /// </summary>
        public void RecuperaCostiTempiCDL()
        {
            this.RecuperaCostiTempiCDL(this.QtaEvasa);
        }

        public void RecuperaCostiTempiCDL(double qta)
        {
            // All order rows, since nRiga is 0.
            this.RecuperaCostiTempiCDL(qta, 0);
        }

        /// <summary>
        /// Actual unit cost of work-centre time from the TEMPICDL records. TempoTot is taken as
        /// minutes against an hourly cost, and the sum is divided by qta and rounded to 2 decimals.
        /// Example: 90 minutes at 40 per hour is 60; with qta 20 the result is 3.00. When qta is 0
        /// the cost stays 0 and nothing is read.
        /// </summary>
        public void RecuperaCostiTempiCDL(double qta, int nRiga)
        {
            // Reset through the setter, so the actual total drops this part before the new sum is
            // built.
            this.CostoTempiCDL = 0;
            if (qta != 0)
            {
                this.oTabellaTempiCDL = new TabellaTempiCDL(this.DatabaseBralarex);
                string filtroOrdinePro = "TEMPICDL.ORDPROANNO = {0}";
                filtroOrdinePro = string.Format(filtroOrdinePro, this.Anno);
                string filtroOrdinePro2 = "TEMPICDL.ORDPRONUMR = {0}";
                filtroOrdinePro2 = string.Format(filtroOrdinePro2, this.Numero);
                // The default takes every positive order row; a positive nRiga selects one row.
                string filtroRiga = "TEMPICDL.ORDPRORIGA > 0";
                if (nRiga > 0)
                {
                    filtroRiga = "TEMPICDL.ORDPRORIGA = {0}"; filtroRiga = string.Format(filtroRiga, nRiga);
                }
                string[] MyArrayRicerca = new string[3] { filtroOrdinePro, filtroOrdinePro2, filtroRiga };
                // The order by row, start and end keeps the records in time order. The sum itself
                // does not depend on it.
                string[] MyArrayOrder = new string[7] { "TEMPICDL.ORDPROANNO", "TEMPICDL.ORDPRONUMR", "TEMPICDL.ORDPRORIGA", "DATAINIZIO", "ORAINIZIO", "DATAFINE", "ORAFINE" };
                this.oTabellaTempiCDL.CreaCollezione(MyArrayRicerca, MyArrayOrder);
                if (this.oTabellaTempiCDL.Count > 0)
                {
                    foreach (RecordTempoCDL recordTempoCDL in this.oTabellaTempiCDL)
                    {
                        // The sum is built in the property, so CostoConsuntivo is recomputed on
                        // each step and again after the final division.
                        this.CostoTempiCDL += (recordTempoCDL.TempoTot * (recordTempoCDL.RecordRisorsa.RecordCDL2.CostoOrario / 60));
                    }
                }
                // Rounded only once, after dividing the full sum by qta.
                this.CostoTempiCDL = System.Math.Round(this.CostoTempiCDL / qta, 2);
            }
            // The table is dropped even when qta was 0 and nothing was created.
            this.oTabellaTempiCDL = null;
        }

        public void RecuperaCostiTempiCDLSemplice(double qta)
        {
            // No date bound, all rows and all resources.
            this.RecuperaCostiTempiCDLSemplice(qta, 0);
        }

        public void RecuperaCostiTempiCDLSemplice(double qta, int dataTransazione)
        {
            this.RecuperaCostiTempiCDLSemplice(qta, dataTransazione, 0);
        }

        public void RecuperaCostiTempiCDLSemplice(double qta, int dataTransazione, int nRiga)
        {
            RecuperaCostiTempiCDLSemplice(qta, dataTransazione, nRiga, 0);
        }
        /// <summary>
        /// Actual unit cost of work-centre time from the TEMPI records of time type 1, registered
        /// up to dataTransazione. Cost is per minute and converted by unit: "S" divides by 60, "H"
        /// multiplies by 60, "G" counts 8 hours, and an unknown code is treated like "M". Example:
        /// 45 minutes at 0.5 per minute is 22.5. The sum is divided by qta and rounded to 2
        /// decimals. When qta is 0 the cost stays 0 and nothing is read.
        /// </summary>
        public void RecuperaCostiTempiCDLSemplice(double qta, int dataTransazione, int nRiga, int cdl)
        {
            this.CostoTempiCDL = 0;
            if (qta != 0)
            {
                this.oTabellaTempiProduzione = new TabellaTempiProduzione(this.DatabaseBralarex);
                string filtroOrdinePro = "TEMPI.ORDPROANNO = {0}";
                filtroOrdinePro = string.Format(filtroOrdinePro, this.Anno);
                string filtroOrdinePro2 = "TEMPI.ORDPRONUMR = {0}";
                filtroOrdinePro2 = string.Format(filtroOrdinePro2, this.Numero);
                string filtroRiga = "TEMPI.ORDPRORIGA > 0";
                if (nRiga > 0)
                {
                    filtroRiga = "TEMPI.ORDPRORIGA = {0}"; filtroRiga = string.Format(filtroRiga, nRiga);
                }
                // Only time type 1 is read here; types 2 to 4 belong to
                // RecuperaCostiTempiOperatori.
                string filtroTipoTime = "TEMPI.TIPOTIME = 1";
                // A zero date is replaced by 30000000, so the date filter always has a bound.
                if (dataTransazione == 0)
                {
                    dataTransazione = 30000000;
                }
                // The filter keeps records registered on or before dataTransazione.
                string filtroDataTransazione = "TEMPI.DATAREG = {0} OR TEMPI.DATAREG < {0}";
                filtroDataTransazione = string.Format(filtroDataTransazione, dataTransazione);
                // The default resource filter accepts every record with a positive CONTA.
                string filtroCDL = "TEMPI.CONTA > 0";
                // A positive cdl limits the search to that resource. With 0, a new
                // CdlUsatiAConsuntivoSuOrdine is created and collects the work centre of every
                // record read, repeats included. With a positive cdl the previous collection is
                // left as it was.
                if (cdl > 0)
                {
                    filtroCDL = "TEMPI.CODICERISORSA = {0}"; filtroCDL = string.Format(filtroCDL, cdl);
                }
                else
                {
                    CdlUsatiAConsuntivoSuOrdine = new TabellaCDL2(this.DatabaseBralarex);
                }
                string[] MyArrayRicerca = new string[6] { filtroOrdinePro, filtroOrdinePro2, filtroRiga, filtroTipoTime, filtroDataTransazione, filtroCDL };
                string[] MyArrayOrder = new string[5] { "TEMPI.ORDPROANNO", "TEMPI.ORDPRONUMR", "TEMPI.ORDPRORIGA", "TEMPI.CODDIP", "TEMPI.DATAREG" };
                this.oTabellaTempiProduzione.CreaCollezione(MyArrayRicerca, MyArrayOrder);
                if (this.oTabellaTempiProduzione.Count > 0)
                {
                    foreach (RecordTempoProduzione recordTempoProduzione in this.oTabellaTempiProduzione)
                    {
                        switch (recordTempoProduzione.UmTime)
                        {
                            case "M":
                                // Unit "M" multiplies minutes by cost per minute and adds TempoTot
                                // × 60 to the type-1 seconds.
                                this.CostoTempiCDL += (recordTempoProduzione.TempoTot * recordTempoProduzione.RecordRisorsa.RecordCDL2.CostoMinuto
                                );
                                // TempoTot1Secondi is never reset here, so repeated calls keep
                                // adding to it.
                                this.iTempoTot1Secondi += (recordTempoProduzione.TempoTot * 60);
                                break;
                            case "S":
                                // Unit "S": example, 120 at 0.5 per minute adds 120 × 0.5 / 60 =
                                // 1.0, and 120 seconds to the counter.
                                this.CostoTempiCDL += (recordTempoProduzione.TempoTot * (recordTempoProduzione.RecordRisorsa.RecordCDL2.CostoMinuto / 60)
                                );
                                this.iTempoTot1Secondi += recordTempoProduzione.TempoTot;
                                break;
                            case "H":
                                // Unit "H": example, 2 at 0.5 per minute adds 2 × 30 = 60, and
                                // 7200 seconds to the counter.
                                this.CostoTempiCDL += (recordTempoProduzione.TempoTot * (recordTempoProduzione.RecordRisorsa.RecordCDL2.CostoMinuto * 60)
                                );
                                this.iTempoTot1Secondi += (recordTempoProduzione.TempoTot * 3600);
                                break;
                            case "G":
                                // Unit "G" counts 8 hours: example, 1 at 0.5 per minute adds 240,
                                // and 28800 seconds to the counter.
                                this.CostoTempiCDL += (recordTempoProduzione.TempoTot * (recordTempoProduzione.RecordRisorsa.RecordCDL2.CostoMinuto * 60 * 8)
                                );
                                this.iTempoTot1Secondi += (recordTempoProduzione.TempoTot * 3600 * 8);
                                break;
                            default:
                                // Any other unit is summed like "M", both in cost and in seconds.
                                this.CostoTempiCDL += (recordTempoProduzione.TempoTot * recordTempoProduzione.RecordRisorsa.RecordCDL2.CostoMinuto
                                );
                                this.iTempoTot1Secondi += (recordTempoProduzione.TempoTot * 60);
                                break;
                        }
                        if (cdl == 0)
                        {
                            // The field and the CdlUsatiAConsuntivoSuOrdine property are the same
                            // instance, created above only on this cdl-0 path.
                            cdlUsatiAConsuntivoSuOrdine.Add(recordTempoProduzione.RecordRisorsa.RecordCDL2);
                        }
                    }
                }
                // Example: a sum of 22.5 with qta 9 gives 2.5.
                this.CostoTempiCDL = System.Math.Round(this.CostoTempiCDL / qta, 2);
            }
            this.oTabellaTempiProduzione = null;
        }

        public void RecuperaCostiTempiOperatori()
        {
            // The delivered quantity is the divisor, with no date bound, all rows and all three
            // operator time types.
            this.RecuperaCostiTempiOperatori(this.QtaEvasa);
        }

        public void RecuperaCostiTempiOperatori(double qta)
        {
            this.RecuperaCostiTempiOperatori(qta, 0);
        }

        public void RecuperaCostiTempiOperatori(double qta, int dataTransazione)
        {
            this.RecuperaCostiTempiOperatori(qta, dataTransazione, 0);
        }

        public void RecuperaCostiTempiOperatori(double qta, int dataTransazione, int nRiga)
        {
            RecuperaCostiTempiOperatori(qta, dataTransazione, nRiga, 0);
        }

        /// <summary>
        /// Actual unit cost of operators from the TEMPI records of time types 2, 3 and 4, or of one
        /// of them when tipoTime is 2, 3 or 4. Records are registered up to dataTransazione, and
        /// zero is replaced by the same bound as above. Hourly cost is converted by unit as in
        /// RecuperaPreventivo; an unknown code is treated like "M". Example: 30 minutes at 24 per
        /// hour gives 12. The sum is divided by qta and rounded to 2 decimals. When qta is 0,
        /// CostoOperatori is left unchanged.
        /// </summary>
        public void RecuperaCostiTempiOperatori(double qta, int dataTransazione, int nRiga, int tipoTime)
        {

            if (qta != 0)
            {
                // Reset only inside this branch, so a call with qta 0 leaves the previous operator
                // cost and the actual total unchanged.
                this.CostoOperatori = 0;
                this.oTabellaTempiProduzione = new TabellaTempiProduzione(this.DatabaseBralarex);
                string filtroOrdinePro = "TEMPI.ORDPROANNO = {0}";
                filtroOrdinePro = string.Format(filtroOrdinePro, this.Anno);
                string filtroOrdinePro2 = "TEMPI.ORDPRONUMR = {0}";
                filtroOrdinePro2 = string.Format(filtroOrdinePro2, this.Numero);
                string filtroRiga = "TEMPI.ORDPRORIGA > 0";
                if (nRiga > 0)
                {
                    filtroRiga = "TEMPI.ORDPRORIGA = {0}";
                    filtroRiga = string.Format(filtroRiga, nRiga);
                }
                // The default reads all three operator types. Any tipoTime other than 2, 3 or 4,
                // including 0 from the shorter overloads, keeps this filter.
                string filtroTipoTime = "TEMPI.TIPOTIME = 2 OR TEMPI.TIPOTIME = 3 OR TEMPI.TIPOTIME = 4";
                if (tipoTime == 2 || tipoTime == 3 || tipoTime == 4)
                {
                    filtroTipoTime = "TEMPI.TIPOTIME = {0}"; filtroTipoTime = string.Format(filtroTipoTime, tipoTime);
                }
                if (dataTransazione == 0)
                {
                    dataTransazione = 30000000;
                }
                // Same inclusive date bound as in RecuperaCostiTempiCDLSemplice.
                string filtroDataTransazione = "TEMPI.DATAREG = {0} OR TEMPI.DATAREG < {0}";
                filtroDataTransazione = string.Format(filtroDataTransazione, dataTransazione);
                string[] MyArrayRicerca = new string[5] { filtroOrdinePro, filtroOrdinePro2, filtroRiga, filtroTipoTime, filtroDataTransazione };
                // The records are sorted by order row, employee and date; the sum does not depend
                // on this order.
                string[] MyArrayOrder = new string[5] { "TEMPI.ORDPROANNO", "TEMPI.ORDPRONUMR", "TEMPI.ORDPRORIGA", "TEMPI.CODDIP", "TEMPI.DATAREG" };
                this.oTabellaTempiProduzione.CreaCollezione(MyArrayRicerca, MyArrayOrder);
                if (this.oTabellaTempiProduzione.Count > 0)
                {
                    foreach (RecordTempoProduzione recordTempoProduzione in this.oTabellaTempiProduzione)
                    {
                        switch (recordTempoProduzione.UmTime)
                        {
                            case "M":
                                // The sum starts from CostoOperatori, which is zeroed above when
                                // qta is not 0. Each "+=" also recomputes the actual
                                // total.
                                this.CostoOperatori += (recordTempoProduzione.TempoTot * (recordTempoProduzione.RecordDipendente.CostoOra / 60)
                                );
                                // Seconds are added to the counter for the record's time type and
                                // are never reset here. A time type other than 1 to 4 adds to no
                                // counter.
                                switch (recordTempoProduzione.TipoTime)
                                {
                                    case 1:
                                        this.iTempoTot1Secondi += (recordTempoProduzione.TempoTot * 60);
                                        break;
                                    case 2:
                                        this.iTempoTot2Secondi += (recordTempoProduzione.TempoTot * 60);
                                        break;
                                    case 3:
                                        this.iTempoTot3Secondi += (recordTempoProduzione.TempoTot * 60);
                                        break;
                                    case 4:
                                        this.iTempoTot4Secondi += (recordTempoProduzione.TempoTot * 60);
                                        break;
                                    default:
                                        break;
                                }

                                break;
                            case "S":
                                // Unit "S" divides the hourly cost by 3600. Example: 1800 at 36
                                // per hour adds 18.
                                this.CostoOperatori += (recordTempoProduzione.TempoTot * (recordTempoProduzione.RecordDipendente.CostoOra / 3600)
                                );
                                switch (recordTempoProduzione.TipoTime)
                                {
                                    case 1:
                                        this.iTempoTot1Secondi += recordTempoProduzione.TempoTot;
                                        break;
                                    case 2:
                                        this.iTempoTot2Secondi += recordTempoProduzione.TempoTot;
                                        break;
                                    case 3:
                                        this.iTempoTot3Secondi += recordTempoProduzione.TempoTot;
                                        break;
                                    case 4:
                                        this.iTempoTot4Secondi += recordTempoProduzione.TempoTot;
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case "H":
                                // Unit "H" takes the hourly cost as is. Example: 1.5 at 20 per
                                // hour adds 30.
                                this.CostoOperatori += (recordTempoProduzione.TempoTot * recordTempoProduzione.RecordDipendente.CostoOra
                                );
                                switch (recordTempoProduzione.TipoTime)
                                {
                                    case 1:
                                        this.iTempoTot1Secondi += (recordTempoProduzione.TempoTot * 3600);
                                        break;
                                    case 2:
                                        this.iTempoTot2Secondi += (recordTempoProduzione.TempoTot * 3600);
                                        break;
                                    case 3:
                                        this.iTempoTot3Secondi += (recordTempoProduzione.TempoTot * 3600);
                                        break;
                                    case 4:
                                        this.iTempoTot4Secondi += (recordTempoProduzione.TempoTot * 3600);
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case "G":
                                // Unit "G" counts 8 hours per unit. Example: 2 at 20 per hour adds
                                // 320.
                                this.CostoOperatori += (recordTempoProduzione.TempoTot * (recordTempoProduzione.RecordDipendente.CostoOra * 8)
                                );
                                switch (recordTempoProduzione.TipoTime)
                                {
                                    case 1:
                                        this.iTempoTot1Secondi += (recordTempoProduzione.TempoTot * 3600 * 8);
                                        break;
                                    case 2:
                                        this.iTempoTot2Secondi += (recordTempoProduzione.TempoTot * 3600 * 8);
                                        break;
                                    case 3:
                                        this.iTempoTot3Secondi += (recordTempoProduzione.TempoTot * 3600 * 8);
                                        break;
                                    case 4:
                                        this.iTempoTot4Secondi += (recordTempoProduzione.TempoTot * 3600 * 8);
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            default:
                                // Any other unit is summed like "M", with TempoTot × 60 seconds
                                // added to its type's counter.
                                this.CostoOperatori += (recordTempoProduzione.TempoTot * (recordTempoProduzione.RecordDipendente.CostoOra / 60)
                                );
                                switch (recordTempoProduzione.TipoTime)
                                {
                                    case 1:
                                        this.iTempoTot1Secondi += (recordTempoProduzione.TempoTot * 60);
                                        break;
                                    case 2:
                                        this.iTempoTot2Secondi += (recordTempoProduzione.TempoTot * 60);
                                        break;
                                    case 3:
                                        this.iTempoTot3Secondi += (recordTempoProduzione.TempoTot * 60);
                                        break;
                                    case 4:
                                        this.iTempoTot4Secondi += (recordTempoProduzione.TempoTot * 60);
                                        break;
                                    default:
                                        break;
                                }
                                break;
                        }
                    }
                }
                // Example: a sum of 45 over qta 10 gives 4.5, and the final assignment re-sums
                // CostoConsuntivo once more.
                this.CostoOperatori = System.Math.Round(this.CostoOperatori / qta, 2);
            }
            // The table is dropped even when qta was 0 and nothing was created.
            this.oTabellaTempiProduzione = null;
        }

        /// <summary>
        /// Number of rows of this order, counted by year and number.
        /// </summary>
        public int ContaRighe()
        {
            // Rows are counted in the row table by this order's year and number, without loading
            // them.
            TabellaRigheOrdPro2 myTabellaRigheOrdPro = new TabellaRigheOrdPro2(this.DatabaseBralarex);
            string filtroAnno = "ORDPRORIGHE.ORDPROANNO = {0}";
            filtroAnno = string.Format(filtroAnno, Anno);
            string filtroNumero = "ORDPRORIGHE.ORDPRONUMR = {0}";
            filtroNumero = string.Format(filtroNumero, this.Numero);

            string[] MyArrayRicerca = new string[2] { filtroAnno, filtroNumero };
            return myTabellaRigheOrdPro.DatiTabella.ContaRecord(MyArrayRicerca);
        }
        /// <summary>
        /// Number of order rows matching the given filters; the order's own key is not added to
        /// them.
        /// </summary>
        public int ContaRighe(string[] MyArrayRicerca)
        {
            // The caller supplies the whole filter, so counting rows of this order alone needs its
            // own year and number filters.
            TabellaRigheOrdPro2 myTabellaRigheOrdPro = new TabellaRigheOrdPro2(this.DatabaseBralarex);
            return myTabellaRigheOrdPro.DatiTabella.ContaRecord(MyArrayRicerca);
        }

        /// <summary>
        /// Largest advanceable quantity over the order rows, or 0 when there are none.
        /// </summary>
        public double RecuperaQtaAvanzabile()
        {
            TabellaRigheOrdPro2 myTabellaRigheOrdPro = new TabellaRigheOrdPro2(this.DatabaseBralarex);
            // The rows are loaded through the two-argument CreaCollezione overload, with this
            // order and true.
            myTabellaRigheOrdPro.CreaCollezione(this,true);
            double qtaAvanzata = 0;
            if (myTabellaRigheOrdPro.Count > 0)
            {
                foreach (RecordRigaOrdinePro riga in myTabellaRigheOrdPro)
                {
                    // Only a strictly larger value replaces the current maximum, so rows at or
                    // below 0 never change the starting value of 0.
                    if (riga.QtaAvanzabile > qtaAvanzata)
                    {
                        qtaAvanzata = riga.QtaAvanzabile;
                    }
                }

            }
            return qtaAvanzata;
        }



    }
}
