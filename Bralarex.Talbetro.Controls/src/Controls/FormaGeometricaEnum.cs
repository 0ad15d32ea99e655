namespace Bralarex.Talbetro.Controls
{
    /// <summary>
    /// Forma geometrica del materiale: i valori sono i codici GeometriaMateriali.
    /// </summary>
    public enum FormaGeometricaEnum
    {
        Tondo = 1,
        Piatto = 2,
        Tubo = 3
    }
}
