namespace Bralarex.Talbetro.Data
{
    /// <summary>
    /// Punto di una serie del grafico dei costi.
    /// </summary>
    public class ModelPuntoGrafico
    {
        private int iX;
        public int X { get { return iX; } set { iX = value; } }

        private double dY;
        public double Y { get { return dY; } set { dY = value; } }

        public ModelPuntoGrafico(int x, double y)
        {
            iX = x;
            dY = y;
        }
    }
}
