namespace ValtaVio
{
    /// <summary>
    /// Base dei record: descrizione, contatore, utente e data del giorno.
    /// </summary>
    public class RecordDescrizione
    {
        private string sDescrizione = "";
        private int iContatore = 0;
        private int iUtente = 0;

        public string Descrizione { get { return sDescrizione; } set { sDescrizione = value; } }
        public int Contatore { get { return iContatore; } set { iContatore = value; } }
        public int Utente { get { return iUtente; } set { iUtente = value; } }

        /// <summary>
        /// Data di oggi come intero aaaammgg (es. 20240131)
        /// </summary>
        public int DataOggi { get { return new Bralarex.TimeFunction.Port.TimeClass().MathDateNow(); } }

        /// <summary>
        /// Le liste e le combo senza DisplayMemberPath mostrano la descrizione.
        /// </summary>
        public override string ToString()
        {
            return sDescrizione;
        }
    }

    /// <summary>
    /// Record con codice intero
    /// </summary>
    public class RecordCodiceIntero : RecordDescrizione
    {
        private int iCodice = 0;

        public int Codice { get { return iCodice; } set { iCodice = value; } }

        public RecordCodiceIntero()
        {
        }

        public RecordCodiceIntero(int codice)
        {
            iCodice = codice;
        }
    }

    /// <summary>
    /// Record con codice stringa
    /// </summary>
    public class RecordCodiceStringa : RecordDescrizione
    {
        private string sCodice = "";

        public string Codice { get { return sCodice; } set { sCodice = value; } }

        public RecordCodiceStringa()
        {
        }

        public RecordCodiceStringa(string codice)
        {
            sCodice = codice;
        }
    }
}
