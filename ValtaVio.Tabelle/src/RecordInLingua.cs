namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Record con un nome fisso (DescrizioneDefault) e la sua descrizione nella lingua corrente
    /// </summary>
    public class RecordInLingua : RecordCodiceIntero
    {
        public string DescrizioneDefault { get; set; }

        public RecordInLingua()
        {
            DescrizioneDefault = "";
        }

        /// <summary>
        /// Prende la descrizione dal Vocabolario con chiave DescrizioneDefault; senza voce resta il
        /// nome fisso.
        /// </summary>
        public void Refresh()
        {
            Descrizione = Bralarex.Risorse.Vocabolario.ResourceManager.GetString(DescrizioneDefault, System.Threading.Thread.CurrentThread.CurrentUICulture) ?? DescrizioneDefault;
        }
    }

    /// <summary>
    /// Voce della distinta di cablaggio: numero di punti, moltiplicatore e ore per punto
    /// </summary>
    public class RecordRigaDBPlus : RecordInLingua
    {
        public double Qta { get; set; }
        public double MoltiplicatoreQta1 { get; set; }
        public double Tempo1 { get; set; }

        public RecordRigaDBPlus()
        {
            MoltiplicatoreQta1 = 1;
        }
    }
}
