namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Listino delle lavorazioni; NRecord e' il numero dei suoi valori
    /// </summary>
    public class P22_Listino : RecordCodiceIntero
    {
        private int iNRecord = 0;

        public int NRecord { get { return iNRecord; } set { iNRecord = value; } }
    }
}
