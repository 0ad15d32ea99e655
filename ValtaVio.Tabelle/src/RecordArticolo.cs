/*
 * Holds an article record: a string code inherited from RecordCodiceStringa, a second description
 * and net and gross weights in kilograms, all starting empty or zero.
 */
namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Articolo: codice, seconda descrizione e pesi in kg
    /// </summary>
    public class RecordArticolo : RecordCodiceStringa
    {
        private string sDescrizione2 = "";
        private double dPesoNetto = 0;
        private double dPesoLordo = 0;

        public string Descrizione2 { get { return sDescrizione2; } set { sDescrizione2 = value; } }
        public double PesoNetto { get { return dPesoNetto; } set { dPesoNetto = value; } }
        public double PesoLordo { get { return dPesoLordo; } set { dPesoLordo = value; } }

        public RecordArticolo() : base()
        {
        }

        public RecordArticolo(string codice) : base(codice)
        {
        }

        /// <summary>
        /// Only the CODICE column is read, trimmed of spaces. The description, weights and other
        /// fields keep their defaults, and a row without a CODICE column throws.
        /// </summary>
        public RecordArticolo(System.Data.DataRow riga) : base(riga["CODICE"].ToString().Trim())
        {
        }
    }
}
