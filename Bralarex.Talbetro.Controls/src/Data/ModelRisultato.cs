namespace Bralarex.Talbetro.Data
{
    /// <summary>
    /// Riga dei risultati del preventivo.
    /// </summary>
    public class ModelRisultato
    {
    }
}
