using System;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Riga della distinta: materiale, quantita', misure in mm (DimX altezza o lunghezza, DimY
    /// larghezza, DimZ spessore), sfrido %, pieghe e sviluppo del taglio laser. Una riga con
    /// DiametroMax e' una barra tonda lunga DimX, le altre sono piastre DimX x DimY x DimZ.
    /// </summary>
    public class ComponenteP22
    {
        public SottoFamiglieMateriali _ListaMaterialiDettagli;

        public RecordMaterialeDettagli MaterialeDettagli { get; set; }
        public TipoPreventivoTalbetro tipoDistinta { get; set; }
        public double Qty { get; set; }
        public double DimX { get; set; }
        public double DimY { get; set; }
        public double DimZ { get; set; }
        public double DiametroMax { get; set; }
        public double Sfrido { get; set; }
        public int NumeroPieghe { get; set; }
        public double SviluppoTaglioLaser { get; set; }

        /// <summary>
        /// Peso lordo in kg della riga: volume (mm3 in dm3) per peso specifico (kg/dm3), piu' lo
        /// sfrido, per la quantita'.
        /// </summary>
        public double PesoLordo
        {
            get
            {
                if (MaterialeDettagli == null) { return 0; }
                double volume = DimX * DimY * DimZ;
                if (DiametroMax > 0) { volume = Math.PI * DiametroMax * DiametroMax / 4 * DimX; }
                return volume / 1000000 * MaterialeDettagli.PesoSpecifico * (1 + Sfrido / 100) * Qty;
            }
        }

        /// <summary>
        /// Superficie in m2 della riga: la faccia DimX x DimY della piastra o il mantello della barra
        /// tonda, per la quantita'.
        /// </summary>
        public double Area1
        {
            get
            {
                double area = DimX * DimY;
                if (DiametroMax > 0) { area = Math.PI * DiametroMax * DimX; }
                return area / 1000000 * Qty;
            }
        }

        /// <summary>
        /// Costo del materiale della riga: peso lordo per costo al kg.
        /// </summary>
        public double CostoMateriale
        {
            get
            {
                if (MaterialeDettagli == null) { return 0; }
                return PesoLordo * MaterialeDettagli.Costo;
            }
        }

        public ComponenteP22()
        {
            _ListaMaterialiDettagli = new SottoFamiglieMateriali();
            MaterialeDettagli = new RecordMaterialeDettagli();
            Qty = 1;
        }
    }
}
