/*
 * Runs SQL through ADO.NET. The provider is looked up by its invariant name on every call. Each
 * public method opens its own connection and builds a command whose values are bound as @p0, @p1,
 * and so on. The connection is closed when the method returns. Reads return either a filled
 * DataSet or the first column of the first row. EseguiComandi runs a whole batch in one
 * transaction and commits only if every non-blank command succeeds.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Bralarex.Database
{
    /// <summary>
    /// Accesso al database tramite ADO.NET: il provider si sceglie col nome invariante
    /// (DbProviderFactories) dato al costruttore, insieme alla stringa di connessione.
    /// </summary>
    public class DatabaseBralarex
    {
        private string sProvider = "";
        private string sStringaConnessione = "";

        public DatabaseBralarex(string provider, string stringaConnessione)
        {
            sProvider = provider;
            sStringaConnessione = stringaConnessione;
        }

        private DbConnection ApriConnessione()
        {
            // The connection comes back already open, so the caller owns it and must dispose it;
            // every public method wraps it in a using block.
            DbConnection conn = DbProviderFactories.GetFactory(sProvider).CreateConnection();
            conn.ConnectionString = sStringaConnessione;
            conn.Open();
            return conn;
        }

        /// <summary>
        /// I valori vanno nei parametri @p0, @p1, ... nell'ordine dato.
        /// </summary>
        private DbCommand CreaComando(DbConnection conn, string sql, object[] valori)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < valori.Length; i++)
            {
                DbParameter par = cmd.CreateParameter();
                // The SQL must name its values by array position; for example, two values bind to
                // @p0 and @p1.
                par.ParameterName = "@p" + i;
                // A parameter whose Value is null counts as not supplied in ADO.NET, so a null
                // value is sent as DBNull.Value, which is SQL NULL.
                par.Value = valori[i] ?? DBNull.Value;
                cmd.Parameters.Add(par);
            }
            return cmd;
        }

        public DataSet RicercaDataset(string sql, params object[] valori)
        {
            DataSet dst = new DataSet();
            using (DbConnection conn = ApriConnessione())
            {
                // Fill runs on the connection that is already open and leaves it open; the using
                // block closes it afterwards.
                DbDataAdapter adapter = DbProviderFactories.GetFactory(sProvider).CreateDataAdapter();
                adapter.SelectCommand = CreaComando(conn, sql, valori);
                adapter.Fill(dst);
            }
            return dst;
        }

        public object RicercaValore(string sql, params object[] valori)
        {
            using (DbConnection conn = ApriConnessione())
            {
                // ExecuteScalar gives null when there are no rows and DBNull.Value when the value
                // is SQL NULL, so callers must handle both.
                return CreaComando(conn, sql, valori).ExecuteScalar();
            }
        }

        /// <summary>
        /// Esegue i comandi in una transazione; le voci vuote si saltano. Un errore annulla tutto e
        /// restituisce false.
        /// </summary>
        public bool EseguiComandi(string[] comandi)
        {
            using (DbConnection conn = ApriConnessione())
            using (DbTransaction tr = conn.BeginTransaction())
            {
                try
                {
                    foreach (string comando in comandi)
                    {
                        // Null or whitespace-only entries are skipped, so an array with nothing
                        // else in it commits an empty transaction and returns true.
                        if (comando == null || comando.Trim().Length == 0) { continue; }
                        DbCommand cmd = CreaComando(conn, comando, new object[0]);
                        // ADO.NET does not attach a command to the connection's open transaction
                        // by itself, so each command is enlisted here.
                        cmd.Transaction = tr;
                        cmd.ExecuteNonQuery();
                    }
                    tr.Commit();
                    return true;
                }
                catch (DbException)
                {
                    // Rolling back undoes the earlier commands of the batch. Only DbException is
                    // caught; any other exception propagates and the transaction is disposed
                    // without a commit.
                    tr.Rollback();
                    return false;
                }
            }
        }
    }
}
