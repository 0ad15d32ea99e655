namespace ValtaVio.Tabelle
{
    public enum TipoScontoMaggiorazione
    {
        Markup
    }

    /// <summary>
    /// Ricarica: percentuale applicata al valore iniziale
    /// </summary>
    public class ScontoMaggiorazione
    {
        public double valoreIniziale { get; set; }
        public double percentuale { get; set; }
        public TipoScontoMaggiorazione tipo { get; set; }
        /// <summary>
        /// Valore iniziale con la ricarica, valoreIniziale * (1 + percentuale / 100)
        /// </summary>
        public double valoreFinale { get { return valoreIniziale * (1 + percentuale / 100); } }
    }
}
