using System;
using System.ComponentModel;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Riga della distinta: materiale, quantita', misure in mm (DimX altezza o lunghezza, DimY
    /// larghezza, DimZ spessore), sfrido %, pieghe e sviluppo del taglio laser. Una riga con
    /// DiametroMax e' una barra tonda lunga DimX, le altre sono piastre DimX x DimY x DimZ.
    /// </summary>
    public class ComponenteP22 : INotifyPropertyChanged
    {
        public SottoFamiglieMateriali _ListaMaterialiDettagli;

        private RecordMaterialeDettagli oMaterialeDettagli;
        private double dQty = 0;
        private double dDimX = 0;
        private double dDimY = 0;
        private double dDimZ = 0;
        private double dDiametroMax = 0;
        private double dSfrido = 0;
        private int iNumeroPieghe = 0;
        private double dSviluppoTaglioLaser = 0;

        /// <summary>
        /// La griglia della distinta rilegge le colonne che cambiano, anche area, peso e costo
        /// quando cambia una misura da cui derivano.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public RecordMaterialeDettagli MaterialeDettagli { get { return oMaterialeDettagli; } set { oMaterialeDettagli = value; Notifica(nameof(MaterialeDettagli), nameof(PesoLordo), nameof(CostoMateriale)); } }
        public TipoPreventivoTalbetro tipoDistinta { get; set; }
        public double Qty { get { return dQty; } set { dQty = value; Notifica(nameof(Qty), nameof(Area1), nameof(PesoLordo), nameof(CostoMateriale)); } }
        public double DimX { get { return dDimX; } set { dDimX = value; Notifica(nameof(DimX), nameof(Area1), nameof(PesoLordo), nameof(CostoMateriale)); } }
        public double DimY { get { return dDimY; } set { dDimY = value; Notifica(nameof(DimY), nameof(Area1), nameof(PesoLordo), nameof(CostoMateriale)); } }
        public double DimZ { get { return dDimZ; } set { dDimZ = value; Notifica(nameof(DimZ), nameof(PesoLordo), nameof(CostoMateriale)); } }
        public double DiametroMax { get { return dDiametroMax; } set { dDiametroMax = value; Notifica(nameof(DiametroMax), nameof(Area1), nameof(PesoLordo), nameof(CostoMateriale)); } }
        public double Sfrido { get { return dSfrido; } set { dSfrido = value; Notifica(nameof(Sfrido), nameof(PesoLordo), nameof(CostoMateriale)); } }
        public int NumeroPieghe { get { return iNumeroPieghe; } set { iNumeroPieghe = value; Notifica(nameof(NumeroPieghe)); } }
        public double SviluppoTaglioLaser { get { return dSviluppoTaglioLaser; } set { dSviluppoTaglioLaser = value; Notifica(nameof(SviluppoTaglioLaser)); } }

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
