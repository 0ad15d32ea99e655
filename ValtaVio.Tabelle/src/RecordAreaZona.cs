/*
 * Extends the code-and-string base record with two free text values, Area and Zona. Both start as
 * empty strings rather than null, and both setters store whatever is assigned.
 */
namespace ValtaVio.Tabelle
{
    public class RecordAreaZona : RecordCodiceStringa
    {
        private string sArea = "";
        private string sZona = "";

        public string Area
        {
            get { return sArea; }
            set
            {
                sArea = value;
            }
        }

        public string Zona
        {
            get { return sZona; }
            set { sZona = value; }
        }

        public RecordAreaZona()
        {
        }
    }
}
