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
    }
}
