namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Tipologie preventivo disponibili
    /// </summary>
    /// <remarks>
    /// One kind read under several names is one value. The members stay in value order, so that
    /// ToString, which the .p23 file stores, gives nondefinito, carpenteriaLeggera and
    /// carpenteriaPesante, the names its loader reads back.
    /// </remarks>
    public enum TipoPreventivoTalbetro
    {
        /// <summary>
        /// Default value zero, so an unset quote type reads as undefined.
        /// </summary>
        nondefinito,
        Nessuno = nondefinito,
        carpenteriaLeggera,
        CarpenteriaLeggera = carpenteriaLeggera,
        TRAVI_PROFILI = carpenteriaLeggera,
        Laser = carpenteriaLeggera,
        carpenteriaPesante,
        Carpenteria = carpenteriaPesante,
        PESANTE_TUBO = carpenteriaPesante,
        cablaggioPerPunti,
        Torniture = cablaggioPerPunti,
        CABLAGGIO = cablaggioPerPunti,
        TornituraAPeso,
        Tornitura = TornituraAPeso,
        FRESATRICE = TornituraAPeso,
        TORNITURA_A_PEZZO,
        Normal,
        MultiPhase,
        Product,
        ProductFin,
        ProductFinToFinish,
        ForgeFin,
        BiSerie,
        SottoStampo,
        ModalitaStandard,
        Materia,
        Distinte,
        Prev_di_Commessa,
        Talbetro_tubi,
        Talbetro_Mono_Incolla
    }
}
