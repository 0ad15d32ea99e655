using System.Collections;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Base delle tabelle: una collezione di record legata a una tabella del database.
    /// </summary>
    public class TabellaDatabase : CollectionBase
    {
        private DatiTabella oDatiTabella = null;
        private bool bAvviaDebug = false;

        /// <summary>
        /// Se vero le query vengono passate a DatiTabella.DebugQuery prima di eseguirle
        /// </summary>
        public bool AvviaDebug { get { return bAvviaDebug; } set { bAvviaDebug = value; } }
        public DatiTabella DatiTabella { get { return oDatiTabella; } set { oDatiTabella = value; } }

        public TabellaDatabase()
        {
        }

        public TabellaDatabase(DatabaseBralarex database, string nomeTabella)
        {
            oDatiTabella = new DatiTabella(database, nomeTabella);
        }
    }
}
