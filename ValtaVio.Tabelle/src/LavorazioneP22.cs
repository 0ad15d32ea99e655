namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Riga del ciclo del preventivo: i costi vengono da P22_Ciclo.CalcolaValoreUnitario.
    /// </summary>
    public class LavorazioneP22 : P22_Ciclo
    {
        /// <summary>
        /// Nome fisso della fase, chiave del Vocabolario
        /// </summary>
        public string DescrizioneDefault { get; set; }
        /// <summary>
        /// Vero se il costo standard della riga si puo' cambiare a mano
        /// </summary>
        public bool CostoStandardModificabile { get; set; }

        /// <summary>
        /// Costo unitario (per pezzo, kg, ...) della lavorazione morfologica
        /// </summary>
        public double CostoLavorazioneMorfologiaUnitaria
        {
            get { return RecordP22_Lavorazione_Morfo.CostoStandard; }
            set { RecordP22_Lavorazione_Morfo.CostoStandard = value; }
        }

        public LavorazioneP22()
        {
            DescrizioneDefault = "";
        }
    }
}
