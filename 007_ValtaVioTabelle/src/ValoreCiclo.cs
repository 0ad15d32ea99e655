namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Voce del riepilogo dei costi (materiale, ciclo, setup, altro, totale)
    /// </summary>
    public class ValoreCiclo : RecordDescrizione
    {
        private double dTotaleCosto = 0;

        public int id { get; set; }
        /// <summary>
        /// Nome inglese fisso, chiave del Vocabolario e della voce nel .p23
        /// </summary>
        public string DescrizioneIngleseFissa { get; set; }
        public double Valore { get; set; }
        public bool IsTotal { get; set; }
        /// <summary>
        /// Incidenza % della voce sul totale
        /// </summary>
        public double Incidenza { get; set; }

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
