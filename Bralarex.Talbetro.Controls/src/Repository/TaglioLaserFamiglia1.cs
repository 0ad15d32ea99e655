namespace ValtaVio.Talbetro
{
    /// <summary>
    /// Famiglie di materiale delle tabelle tempi: i valori sono i codici RecordMateriale di SottoFamiglieMateriali.
    /// </summary>
    public enum TaglioLaserFamiglia1
    {
        Steel = 1,
        Steel_stainless = 2,
        Steel_alloy = 3,
        Aluminum = 4
    }
}
