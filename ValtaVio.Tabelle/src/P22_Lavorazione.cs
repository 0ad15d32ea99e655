/*
 * Holds plain data records for machining operations. Each class keeps private fields that start at
 * zero, an empty string or a new empty object, and exposes them through properties with no checks.
 * P22_Lavorazione_Value refers to a P22_Lavorazione and stores its row's input strings and numbers
 * plus four outputs. P22_Lavorazione_Morfo pairs a standard cost and a unit of measure with a
 * P22_Distinta item that carries weight, area and volume.
 */
namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Lavorazione parametrica: costo orario standard o da listino, etichette degli input
    /// </summary>
    public class P22_Lavorazione : RecordCodiceIntero
    {
        /// <summary>
        /// The standard cost and the four price-list costs are stored side by side, with IdListino
        /// naming a price list; this class does not choose between them.
        /// </summary>
        private double dCostoStandard = 0;
        private double dCostoListino1 = 0;
        private double dCostoListino2 = 0;
        private double dCostoListino3 = 0;
        private double dCostoListino4 = 0;
        private int iIdListino = 0;
        private string sPathImmagine = "";
        private string sTipoDatiInput = "";
        private string sCDL = "";
        /// <summary>
        /// There are five captions, as many as the five InputStringa fields of
        /// P22_Lavorazione_Value; that class has only three InputFloat fields.
        /// </summary>
        private string sLabelinput1 = "";
        private string sLabelinput2 = "";
        private string sLabelinput3 = "";
        private string sLabelinput4 = "";
        private string sLabelinput5 = "";

        public double CostoStandard { get { return dCostoStandard; } set { dCostoStandard = value; } }
        public double CostoListino1 { get { return dCostoListino1; } set { dCostoListino1 = value; } }
        public double CostoListino2 { get { return dCostoListino2; } set { dCostoListino2 = value; } }
        public double CostoListino3 { get { return dCostoListino3; } set { dCostoListino3 = value; } }
        public double CostoListino4 { get { return dCostoListino4; } set { dCostoListino4 = value; } }
        public int IdListino { get { return iIdListino; } set { iIdListino = value; } }
        public string PathImmagine { get { return sPathImmagine; } set { sPathImmagine = value; } }
        public string TipoDatiInput { get { return sTipoDatiInput; } set { sTipoDatiInput = value; } }
        public string CDL { get { return sCDL; } set { sCDL = value; } }
        public string Labelinput1 { get { return sLabelinput1; } set { sLabelinput1 = value; } }
        public string Labelinput2 { get { return sLabelinput2; } set { sLabelinput2 = value; } }
        public string Labelinput3 { get { return sLabelinput3; } set { sLabelinput3 = value; } }
        public string Labelinput4 { get { return sLabelinput4; } set { sLabelinput4 = value; } }
        public string Labelinput5 { get { return sLabelinput5; } set { sLabelinput5 = value; } }
    }

    /// <summary>
    /// Riga di valori di una lavorazione: gli input della riga e i tempi che ne risultano
    /// </summary>
    public class P22_Lavorazione_Value : RecordCodiceIntero
    {
        /// <summary>
        /// This starts as a new empty P22_Lavorazione, so a new row has a non-null Lavorazione
        /// until a caller replaces it.
        /// </summary>
        private P22_Lavorazione oLavorazione = new P22_Lavorazione();
        private int iRiga = 0;
        private string sInputStringa1 = "";
        private string sInputStringa2 = "";
        private string sInputStringa3 = "";
        private string sInputStringa4 = "";
        private string sInputStringa5 = "";
        private double dInputFloat1 = 0;
        private double dInputFloat2 = 0;
        private double dInputFloat3 = 0;
        /// <summary>
        /// The four results of the row are only stored here; nothing in this class computes them.
        /// </summary>
        private double dOutput1 = 0;
        private double dOutput2 = 0;
        private double dOutput3 = 0;
        private double dOutput4 = 0;

        public P22_Lavorazione Lavorazione { get { return oLavorazione; } set { oLavorazione = value; } }
        public int Riga { get { return iRiga; } set { iRiga = value; } }
        public string InputStringa1 { get { return sInputStringa1; } set { sInputStringa1 = value; } }
        public string InputStringa2 { get { return sInputStringa2; } set { sInputStringa2 = value; } }
        public string InputStringa3 { get { return sInputStringa3; } set { sInputStringa3 = value; } }
        public string InputStringa4 { get { return sInputStringa4; } set { sInputStringa4 = value; } }
        public string InputStringa5 { get { return sInputStringa5; } set { sInputStringa5 = value; } }
        public double InputFloat1 { get { return dInputFloat1; } set { dInputFloat1 = value; } }
        public double InputFloat2 { get { return dInputFloat2; } set { dInputFloat2 = value; } }
        public double InputFloat3 { get { return dInputFloat3; } set { dInputFloat3 = value; } }
        public double Output1 { get { return dOutput1; } set { dOutput1 = value; } }
        public double Output2 { get { return dOutput2; } set { dOutput2 = value; } }
        public double Output3 { get { return dOutput3; } set { dOutput3 = value; } }
        public double Output4 { get { return dOutput4; } set { dOutput4 = value; } }
    }

    /// <summary>
    /// Lavorazione morfologica: costo standard per unita' di misura (NR pezzo, KG peso, DQ area,
    /// DC volume) applicato al codice in distinta
    /// </summary>
    public class P22_Lavorazione_Morfo : RecordCodiceIntero
    {
        /// <summary>
        /// This cost is per unit of UM rather than hourly like P22_Lavorazione.CostoStandard;
        /// LavorazioneP22 reads and writes it through CostoLavorazioneMorfologiaUnitaria.
        /// </summary>
        private double dCostoStandard = 0;
        private string sLabelinput1 = "";
        private string sTipoCalcoloArea = "";
        private string sTipoCalcoloPeso = "";
        /// <summary>
        /// Both the unit and the item start as new empty objects, so a new record never has a null
        /// UM or UnCodiceInDistinta until a caller sets one.
        /// </summary>
        private UM oUM = new UM();
        private P22_Distinta oUnCodiceInDistinta = new P22_Distinta();

        public double CostoStandard { get { return dCostoStandard; } set { dCostoStandard = value; } }
        public string Labelinput1 { get { return sLabelinput1; } set { sLabelinput1 = value; } }
        public string TipoCalcoloArea { get { return sTipoCalcoloArea; } set { sTipoCalcoloArea = value; } }
        /// <summary>
        /// G peso lordo, N peso netto
        /// </summary>
        public string TipoCalcoloPeso { get { return sTipoCalcoloPeso; } set { sTipoCalcoloPeso = value; } }
        public UM UM { get { return oUM; } set { oUM = value; } }
        public P22_Distinta UnCodiceInDistinta { get { return oUnCodiceInDistinta; } set { oUnCodiceInDistinta = value; } }
    }

    /// <summary>
    /// Codice in distinta con le sue misure: pesi (kg), aree e volume
    /// </summary>
    public class P22_Distinta : RecordArticolo
    {
        /// <summary>
        /// The computed area and the hand-entered one are kept in separate fields, so setting
        /// AreaMia leaves Area unchanged; per AreaMia's comment, any value above zero takes its
        /// place.
        /// </summary>
        private double dArea = 0;
        private double dAreaMia = 0;
        private double dVolume = 0;

        public double Area { get { return dArea; } set { dArea = value; } }
        /// <summary>
        /// Area data a mano; se positiva vale al posto di Area
        /// </summary>
        public double AreaMia { get { return dAreaMia; } set { dAreaMia = value; } }
        public double Volume { get { return dVolume; } set { dVolume = value; } }
    }

    /// <summary>
    /// Unita' di misura
    /// </summary>
    public class UM : RecordCodiceStringa
    {
    }
}
