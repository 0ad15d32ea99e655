using System.ComponentModel;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Voce del riepilogo dei costi (materiale, ciclo, setup, altro, totale)
    /// </summary>
    public class ValoreCiclo : RecordDescrizione, INotifyPropertyChanged
    {
        private double dTotaleCosto = 0;
        private double dValore = 0;
        private double dIncidenza = 0;

        /// <summary>
        /// La griglia del riepilogo rilegge valore e incidenza quando il preventivo li ricalcola.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public int id { get; set; }
        /// <summary>
        /// Nome inglese fisso, chiave del Vocabolario e della voce nel .p23
        /// </summary>
        public string DescrizioneIngleseFissa { get; set; }
        public double Valore { get { return dValore; } set { dValore = value; Notifica(nameof(Valore)); } }
        public bool IsTotal { get; set; }
        /// <summary>
        /// Incidenza % della voce sul totale
        /// </summary>
        public double Incidenza { get { return dIncidenza; } set { dIncidenza = value; Notifica(nameof(Incidenza)); } }

        /// <summary>
        /// Totale dei costi: impostandolo si ricalcola l'incidenza della voce, Valore * 100 / totale.
        /// </summary>
        public double TotaleCosto
        {
            get { return dTotaleCosto; }
            set
            {
                dTotaleCosto = value;
                Incidenza = 0;
                if (dTotaleCosto > 0) { Incidenza = Valore * 100 / dTotaleCosto; }
                Notifica(nameof(TotaleCosto));
            }
        }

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

    /// <summary>
    /// Fascia di interi, estremi compresi
    /// </summary>
    public class ValoreBetweenInteri
    {
        public int Minimo { get; set; }
        public int Massimo { get; set; }

        /// <summary>
        /// "minimo - massimo"; vuota per la fascia 0..0, la scelta vuota
        /// </summary>
        public string Descrizione
        {
            get
            {
                if (Minimo == 0 && Massimo == 0) { return ""; }
                return Minimo + " - " + Massimo;
            }
        }

        public override string ToString()
        {
            return Descrizione;
        }
    }
}
