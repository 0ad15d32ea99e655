/*
 * Defines three record classes that hold data in plain get/set properties starting at zero or
 * empty defaults. RecordPosizioneFeature pairs an article record and a feature record with a
 * placement number. RecordRegoleFeature holds a feature code, an order number and a script text.
 * RecordTipoOpzione holds a usage count, a table id, an interface type and a table name. No state
 * is shared and no call order is needed.
 */
using System;
using Bralarex.Risorse;
using ValtaVio.Tabelle;
namespace ValtaVio.Tabelle.Pdm
{
    public class RecordPosizioneFeature : ValtaVio.RecordCodiceIntero
    {
        private int iPiazzamento = 0;
        public int Piazzamento
        {
            get { return iPiazzamento; }
            set { iPiazzamento = value; }
        }
        private ValtaVio.Tabelle.Pdm.RecordFeature _RecordFeature;
        /// <summary>
        /// Both constructors create new, empty article and feature records, so those getters return
        /// objects rather than null unless a caller assigns null.
        /// </summary>
        public RecordPosizioneFeature()
        {
            this.Piazzamento = 0;
            this._RecordArticolo = new ValtaVio.Tabelle.RecordArticolo();
            this._RecordFeature = new ValtaVio.Tabelle.Pdm.RecordFeature();

        }

        /// <summary>
        /// Declared after the constructors but filled in by both of them.
        /// </summary>
        private ValtaVio.Tabelle.RecordArticolo _RecordArticolo;
        public ValtaVio.Tabelle.RecordArticolo RecordArticolo
        {
            get { return _RecordArticolo; }
            set { _RecordArticolo = value; }
        }
        public ValtaVio.Tabelle.Pdm.RecordFeature RecordFeature
        {
            get { return _RecordFeature; }
            set { _RecordFeature = value; }
        }

        /// <summary>
        /// The code goes to the nested feature record, not to this record's base class, and the
        /// article record stays a new default one.
        /// </summary>
        public RecordPosizioneFeature(String codice)
        {
            this.Piazzamento = 0;
            this._RecordArticolo = new ValtaVio.Tabelle.RecordArticolo();
            this._RecordFeature = new ValtaVio.Tabelle.Pdm.RecordFeature();
            this._RecordFeature.Codice = codice;
        }


    }
}
namespace ValtaVio.Tabelle.Pdm
{
    public class RecordRegoleFeature : ValtaVio.RecordCodiceIntero
    {
        private string sFeature = "";
        public string Feature
        {
            get { return sFeature; }
            set { sFeature = value; }
        }

        private int iOrdine = 0;
        public int Ordine
        {
            get { return iOrdine; }
            set { iOrdine = value; }
        }

        /// <summary>
        /// Starts as an empty string, so reading it before assignment gives "" rather than null.
        /// </summary>
        private string sMioScript = "";
        public String MioScript
        {
            get { return sMioScript; }
            set { sMioScript = value; }
        }

        public RecordRegoleFeature()
        {
            this.Ordine = 0;

        }

        public RecordRegoleFeature(String feature)
        {
            this.Ordine = 0;
            this.Feature = feature;
        }
        public RecordRegoleFeature(String feature, String tipoOpzione)
        {
            this.Ordine = 0;
            this.Feature = feature;
        }
    }
}
namespace ValtaVio.Tabelle.Pdm
{
    public class RecordTipoOpzione : ValtaVio.RecordCodiceStringa
    {
        /// <summary>
        /// The int fields start at 0 and the string fields at "".
        /// </summary>
        int iNumeroUso = 0;
        public int NumeroUso
        {
            get { return iNumeroUso; }
            set { iNumeroUso = value; }
        }
        int iIdTabella = 0;
        public int IdTabella
        {
            get { return iIdTabella; }
            set { iIdTabella = value; }
        }
        string sTipoInterfaccia = "";
        public string TipoInterfaccia
        {
            get { return sTipoInterfaccia; }
            set { sTipoInterfaccia = value; }
        }
        string sNomeTabella = "";
        public string NomeTabella
        {
            get { return sNomeTabella; }
            set { sNomeTabella = value; }
        }

        public RecordTipoOpzione()
        {
            TipoInterfaccia = "";
        }
        /// <summary>
        /// Unlike RecordPosizioneFeature, the code is passed straight to the RecordCodiceStringa
        /// base constructor.
        /// </summary>
        public RecordTipoOpzione(String codice)
            : base(codice)
        {
            TipoInterfaccia = "";
        }
    }
}
