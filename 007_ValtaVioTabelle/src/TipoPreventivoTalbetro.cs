namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Tipologie preventivo disponibili
    /// </summary>
    public enum TipoPreventivoTalbetro
    {
        /// <summary>
        /// Default value zero, so an unset quote type reads as undefined.
        /// </summary>
        nondefinito,
        carpenteriaLeggera,
        carpenteriaPesante,
        cablaggioPerPunti,
        TornituraAPeso
    }
}
