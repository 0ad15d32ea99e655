namespace ValtaVio.Tabelle.Pdm
{
    /// <summary>
    /// Feature posizionabile su un articolo
    /// </summary>
    public class RecordFeature : ValtaVio.RecordCodiceStringa
    {
    }
}
