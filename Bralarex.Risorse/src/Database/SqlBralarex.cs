namespace Bralarex.Database
{
    /// <summary>
    /// Aiuti per comporre il testo SQL.
    /// </summary>
    public static class SqlBralarex
    {
        /// <summary>
        /// Testo da mettere fra apici: gli apici vengono raddoppiati, null diventa vuoto.
        /// </summary>
        public static string StringaSql(string valore)
        {
            return (valore ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Il numero come testo SQL, col punto come separatore decimale.
        /// </summary>
        public static string DaVirgolaAPunto(double valore)
        {
            return valore.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
