/*
 * Describes a prima nota model identified by Codice. RecuperaDati fills the rest of the record
 * from the TabellaModelloPN collection built for that code, so Codice must be set first, for
 * example through the string constructor.
 */
namespace ValtaVio.Tabelle
{
    public class RecordPrimaNotaModello : RecordDocumentiIntestati
    {
        private string sCodice = "";
        private string sDescrizione = "";
        private int iCancellabile=0;
        private int iEsisteDocumento = 0;
        private RecordCausaleContabile _RecordCausaleContabile = null;
        private int iRitenuta = 0;

        public int Ritenuta
        {
            set { this.iRitenuta = value; }
            get { return this.iRitenuta; }
        }
        public int EsisteDocumento
        {
            get { return iEsisteDocumento; }
            set { iEsisteDocumento = value; }
        }

        public int Cancellabile
        {
            get { return iCancellabile; }
            set { iCancellabile = value; }
        }

        public string Codice
        {
            get { return this.sCodice; }
            set { this.sCodice = value; }
        }

        public string Descrizione
        {
            get { return this.sDescrizione; }
            set { this.sDescrizione = value; }
        }

        public RecordCausaleContabile RecordCausaleContabile { get => _RecordCausaleContabile; set => _RecordCausaleContabile = value; }

        /// <summary>
        /// Creates the causale record so RecuperaDati can write its Codice.
        /// </summary>
        public RecordPrimaNotaModello()
        {
            _RecordCausaleContabile = new RecordCausaleContabile();
        }
        /// <summary>
        /// Chaining to this() makes RecordCausaleContabile non-null before the code is assigned.
        /// </summary>
        public RecordPrimaNotaModello(string codice):this()
        {
            this.Codice = codice;
        }
        /// <summary>
        /// Uses this record's DatabaseBralarex and accepts only a single match; with none or
        /// several entries it returns false and changes nothing. On success it copies the
        /// description, the deletion flag, the anagrafico precode and code, the causale code, the
        /// payment code and EsisteDocumento from the found item.
        /// </summary>
        public bool RecuperaDati()
        {
            TabellaModelloPN tb = new TabellaModelloPN(DatabaseBralarex);
            tb.CreaCollezione(this.Codice);
            if (tb.Count == 1)
            {
                this.Descrizione = tb.Item(0).Descrizione;
                this.Cancellabile = tb.Item(0).Cancellabile;
                this.RecordAnagrafico.PreCodice = tb.Item(0).RecordAnagrafico.PreCodice;
                this.RecordAnagrafico.Codice = tb.Item(0).RecordAnagrafico.Codice;
                this.RecordCausaleContabile.Codice = tb.Item(0).RecordCausaleContabile.Codice;
                this.RecordAnagrafico.RecordPagamento.Codice = tb.Item(0).RecordAnagrafico.RecordPagamento.Codice;
                EsisteDocumento = tb.Item(0).EsisteDocumento;
                return true;
            }
            else
                return false;
        }

    }
}
