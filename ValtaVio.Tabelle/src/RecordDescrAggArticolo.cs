/*
 * Holds one description line of an article as TabellaDescrAggArticolo reads it. The string Codice
 * carries the article code and Riga the line number, which both constructors start at 1; the table
 * matches records on this pair.
 */
namespace ValtaVio.Tabelle
{
    public class RecordDescrAggArticolo : RecordCodiceStringa
    {
        #region Campi

        private int iRiga;

        #endregion

        #region Proprietà

        // Proprietà
        public int Riga
        {
            get
            {
                return iRiga;
            }
            set
            {
                iRiga = value;
            }
        }

        #endregion

        public RecordDescrAggArticolo()
        {
            iRiga = 1;
        }

        public RecordDescrAggArticolo(string articolo)
        {
            Codice = articolo;
            iRiga = 1;
        }
    }
}
