/*
 * Record that adds one text value, CodIso, to its base; it starts as an empty string, not null.
 */
namespace ValtaVio.Tabelle
{
    public class RecordNazione : RecordCodiceStringa
    {
        private string sCodIso = "";
        public string CodIso
        {
            get { return sCodIso; }
            set { sCodIso = value; }
        }
        public RecordNazione()
        {
        }
    }
}
