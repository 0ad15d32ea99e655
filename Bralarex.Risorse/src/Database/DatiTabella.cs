using System;
using System.Data;

namespace Bralarex.Database
{
    /// <summary>
    /// Dati di una tabella: il nome e le interrogazioni che le tabelle fanno sul database.
    /// </summary>
    public class DatiTabella
    {
        private DatabaseBralarex oDatabase = null;
        private string sNomeTabella = "";

        public string NomeTabella { get { return sNomeTabella; } set { sNomeTabella = value; } }

        public DatiTabella(DatabaseBralarex database, string nomeTabella)
        {
            oDatabase = database;
            sNomeTabella = nomeTabella;
        }

        /// <summary>
        /// Il contatore (CONTA) piu' alto della tabella, 0 se e' vuota.
        /// </summary>
        public int UltimoContatore()
        {
            return RicercaInt("SELECT MAX(CONTA) FROM " + sNomeTabella);
        }

        /// <summary>
        /// true se la tabella ha almeno una riga che soddisfa tutte le condizioni.
        /// </summary>
        public bool ControllaRecord(string[] condizioni)
        {
            return RicercaInt("SELECT COUNT(*) FROM " + sNomeTabella + " WHERE (" + string.Join(") AND (", condizioni) + ")") > 0;
        }

        /// <summary>
        /// Primo valore della prima riga come intero; 0 se nullo.
        /// </summary>
        public int RicercaInt(string sql)
        {
            object valore = oDatabase.RicercaValore(sql);
            if (valore == null || valore == DBNull.Value) { return 0; }
            return Convert.ToInt32(valore);
        }

        public DataSet RicercaDataset(string sql, params object[] valori)
        {
            return oDatabase.RicercaDataset(sql, valori);
        }

        public bool EseguiComandi(string[] comandi)
        {
            return oDatabase.EseguiComandi(comandi);
        }

        public void DebugQuery(string[] query, string nome)
        {
            foreach (string q in query)
            {
                System.Diagnostics.Debug.WriteLine(nome + ": " + q);
            }
        }
    }
}
