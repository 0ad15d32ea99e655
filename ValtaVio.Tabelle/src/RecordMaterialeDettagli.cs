namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Famiglia di materiale (1 acciaio, 2 inox, 3 satinato, 4 alluminio, ...)
    /// </summary>
    public class RecordMateriale : RecordCodiceIntero
    {
    }

    /// <summary>
    /// Materiale: costo al kg, peso specifico (kg/dm3), geometria (1 tondo, 2 piatto, 3 tubo) e
    /// famiglia
    /// </summary>
    public class RecordMaterialeDettagli : RecordCodiceIntero
    {
        private double dCosto = 0;
        private double dPesoSpecifico = 0;
        private RecordCodiceIntero oGeometriaMateriali = new RecordCodiceIntero();
        private RecordMateriale oRecordMateriale = new RecordMateriale();

        public double Costo { get { return dCosto; } set { dCosto = value; } }
        public double PesoSpecifico { get { return dPesoSpecifico; } set { dPesoSpecifico = value; } }
        public RecordCodiceIntero GeometriaMateriali { get { return oGeometriaMateriali; } set { oGeometriaMateriali = value; } }
        public RecordMateriale RecordMateriale { get { return oRecordMateriale; } set { oRecordMateriale = value; } }
    }
}
