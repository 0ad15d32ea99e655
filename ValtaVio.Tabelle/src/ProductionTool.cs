namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Risorsa di produzione con il suo costo orario
    /// </summary>
    public class ProductionTool : RecordCodiceIntero
    {
        private double dCostoOrario = 0;

        public double CostoOrario { get { return dCostoOrario; } set { dCostoOrario = value; } }
    }
}
