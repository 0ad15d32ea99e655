using System.ComponentModel;

namespace ValtaVio.Tabelle
{
    public enum TipoScontoMaggiorazione
    {
        Markup
    }

    /// <summary>
    /// Ricarica: percentuale applicata al valore iniziale
    /// </summary>
    public class ScontoMaggiorazione : INotifyPropertyChanged
    {
        private double dValoreIniziale = 0;
        private double dPercentuale = 0;

        /// <summary>
        /// La griglia delle ricariche rilegge il valore finale quando cambia il valore iniziale o
        /// la percentuale.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public double valoreIniziale { get { return dValoreIniziale; } set { dValoreIniziale = value; Notifica(nameof(valoreIniziale), nameof(valoreFinale)); } }
        public double percentuale { get { return dPercentuale; } set { dPercentuale = value; Notifica(nameof(percentuale), nameof(valoreFinale)); } }
        public TipoScontoMaggiorazione tipo { get; set; }
        /// <summary>
        /// Valore iniziale con la ricarica, valoreIniziale * (1 + percentuale / 100)
        /// </summary>
        public double valoreFinale { get { return valoreIniziale * (1 + percentuale / 100); } }

        private void Notifica(params string[] proprieta)
        {
            if (PropertyChanged != null)
            {
                foreach (string nome in proprieta)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(nome));
                }
            }
        }
    }
}
