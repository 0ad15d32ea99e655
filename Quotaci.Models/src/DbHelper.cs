/*
 * Builds a MekDBContext from a database name and a database type string.
 */
using System;


namespace Quotaci.Models
{
    public class DbHelper
    {
        public static MekDBContext
            GetDbContext(string dbName, string dbtype)
        {
            string cnStr = "";
           
            // For dbName "q.db" and dbtype "sqlite3" the connection string becomes "Data
            // Source=q.db;Version=3;". Any other dbtype leaves cnStr at its initial value.
            string cStr = "Data Source={0};Version=3;";

            switch (dbtype)
            {
                case "sqlite3":

                    cStr = string.Format(cStr, dbName);
                    cnStr = cStr;

                    break;
            }
            MekDBContext db = new MekDBContext(cnStr);
            return db;
        }

    }
}
