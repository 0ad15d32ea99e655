using System;
using Microsoft.WindowsAzure.Storage.Table;

namespace Quotaci.Azure
{
    /// <summary>
    /// Riga della tabella BralarexSoftware: l'ultima versione pubblicata di un programma
    /// (PartitionKey = nome del programma).
    /// </summary>
    public class BralarexSoftware : TableEntity
    {
        public BralarexSoftware()
        {
        }

        public BralarexSoftware(string partitionKey, string rowKey) : base(partitionKey, rowKey)
        {
        }

        public string Versione { get; set; }
    }

    /// <summary>
    /// Riga della tabella BralarexSoftwareUser: l'uso di un programma per utente e macchina
    /// (PartitionKey = utente@macchina, RowKey = nome del programma).
    /// </summary>
    public class BralarexSoftwareUser : TableEntity
    {
        public BralarexSoftwareUser()
        {
        }

        public BralarexSoftwareUser(string partitionKey, string rowKey) : base(partitionKey, rowKey)
        {
        }

        public string Licenza { get; set; }
        public string Lingua { get; set; }
        public string UserName { get; set; }
        public string MachineName { get; set; }
        public string Dominio { get; set; }
        public string VersioneLocale { get; set; }
        public string IpInterno { get; set; }
        public string IpEsterno { get; set; }
        public string EmailAddress { get; set; }
        public int NumeroEsecuzioni { get; set; }
        public DateTime PrimoAccesso { get; set; }
    }
}
