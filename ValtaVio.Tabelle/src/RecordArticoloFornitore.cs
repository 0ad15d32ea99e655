/*
 * Represents one link between an article and a supplier anagrafica, identified by priority
 * (Codice), anagrafica PreCodice and Codice, and article code. A record is built either from
 * explicit values or from a DataRow whose column names match the aliases in the SELECT of
 * TabellaArticoliFornitore.RicercaDataset. The two lookup methods query CODFO00F through a new
 * TabellaArticoliFornitore on the same DatabaseBralarex and write the first matching row back into
 * this record. For that reason, Articolo and RecordAnagrafico must be set before either lookup is
 * called.
 */
using ValtaVio.Tabelle.Dalbelor;
using System;

namespace ValtaVio.Tabelle
{
    public class RecordArticoloFornitore : RecordCodiceIntero
    {
        #region "Dichiarazioni"

        /// <summary>
        /// Every constructor creates this object, so it is non-null unless a caller assigns null
        /// through the setter. The lookups and TabellaArticoliFornitore's key comparisons
        /// dereference it.
        /// </summary>
        private RecordAnagrafico _RecordAnagrafico;

        #endregion "Dichiarazioni"

        #region "Proprietà"

        public RecordAnagrafico RecordAnagrafico
        {
            get
            {
                return _RecordAnagrafico;
            }
            set
            {
                _RecordAnagrafico = value;
            }
        }

        //Proprietà
        public double Costo
        {
            get
            {
                return dCosto;
            }
            set { dCosto = value; }
        }

        public string Articolo
        {
            get
            {
                return _Articolo;
            }
            set
            {
                _Articolo = value;
            }
        }

        public string ArticoloFornitore
        {
            get
            {
                return _ArticoloFornitore;
            }
            set
            {
                _ArticoloFornitore = value;
            }
        }

        public RecordListino RecordListino { get => _RecordListino; set => _RecordListino = value; }
        #endregion "Proprietà"

        private RecordListino _RecordListino = null;
        private string _Articolo;
        private string _ArticoloFornitore;
        private double dCosto = 0;

        #region "Metodi"

        /// <summary>
        /// Default record with priority 999, PreCodice 2 and empty article codes. The DataRow
        /// constructor starts from these values.
        /// </summary>
        public RecordArticoloFornitore() : base()
        {
            Codice = 999;
            _RecordAnagrafico = new RecordAnagrafico();
            _Articolo = "";
            _RecordAnagrafico.PreCodice = 2;
            _ArticoloFornitore = "";
        }

        /// <summary>
        /// PreCodice is fixed at 2 here, so only the anagrafica Codice varies. Use the
        /// four-argument overload for any other PreCodice.
        /// </summary>
        public RecordArticoloFornitore(int priorita, int fornitore, string articolo) : base()
        {
            Codice = priorita;
            _RecordAnagrafico = new RecordAnagrafico();
            _RecordAnagrafico.PreCodice = 2;
            _Articolo = articolo;
            _RecordAnagrafico.Codice = fornitore;
            _ArticoloFornitore = "";
        }

        public RecordArticoloFornitore(int priorita, int precodice, int anagrafico, string articolo) : base()
        {
            Codice = priorita;
            _RecordAnagrafico = new RecordAnagrafico();
            _RecordAnagrafico.PreCodice = precodice;
            _Articolo = articolo;
            _RecordAnagrafico.Codice = anagrafico;
            _ArticoloFornitore = "";
        }

        /// <summary>
        /// Columns are read in order inside one try block. If a conversion throws, for example
        /// Convert.ToInt32 on a DBNull CODICEANAGR, the fields already read keep their values and
        /// the rest keep the defaults set by this(), and the caller gets no signal.
        /// </summary>
        public RecordArticoloFornitore(System.Data.DataRow riga) : this()
        {
            try
            {
                Codice = System.Convert.ToInt32(riga["PRIORITA"]);
                RecordAnagrafico.PreCodice = System.Convert.ToInt32(riga["PRECODICEANAGR"]);
                RecordAnagrafico.Codice = System.Convert.ToInt32(riga["CODICEANAGR"]);
                RecordAnagrafico.Descrizione = System.Convert.ToString(riga["RAGIONESOCIALE"]);
                Articolo = riga["CODICE"].ToString();
                ArticoloFornitore = riga["CODICEFORNITORE"].ToString();
                Contatore = System.Convert.ToInt32(riga["CONTA"]);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Searches for this exact article, PreCodice and Codice, ordered by COPRGF descending so
        /// the highest-priority row comes first. Its supplier article code is copied into
        /// ArticoloFornitore, or ArticoloFornitore is cleared when nothing matches. The return
        /// value is the unchanged anagrafica Codice, not a row count.
        /// </summary>
        public int RecuperaNome()
        {
            TabellaArticoliFornitore t = new TabellaArticoliFornitore(DatabaseBralarex);

            string c0 = "CODFO00F.ARTICO = '{0}'";
            // Apici doubles single quotes so the value stays inside the SQL literal; for example,
            // L'ASTA becomes L''ASTA.
            c0 = string.Format(c0, TabellaArticoliFornitore.Apici(Articolo));
            string c1 = "CODFO00F.BAPRCF = {0}";
            c1 = string.Format(c1, RecordAnagrafico.PreCodice);
            string c2 = "CODFO00F.BACOCF = {0}";
            c2 = string.Format(c2, RecordAnagrafico.Codice);
            string[] MyArrayRicerca = new string[] { c0, c1, c2 };
            string[] MyArrayOrdine = new string[] { "CODFO00F.COPRGF DESC" };
            System.Data.DataSet _Dst = new System.Data.DataSet();
            _Dst = t.RicercaDataset(MyArrayRicerca, MyArrayOrdine);
            // RicercaDataset renames its first table to DatiTabella.NomeTabella, which is why the
            // table is looked up by that name.
            if (_Dst.Tables[t.DatiTabella.NomeTabella].Rows.Count > 0)
            {
                ArticoloFornitore = System.Convert.ToString(_Dst.Tables[t.DatiTabella.NomeTabella].Rows[0]["CODICEFORNITORE"]);
            }
            else
            {
                ArticoloFornitore = "";
            }
            return _RecordAnagrafico.Codice;
        }

        /// <summary>
        /// Recupera il primo fornitore dell'articolo
        /// </summary>
        public int RecuperaPrimoFornitore()
        {
            // Ordering by article and then by COPRGF descending puts the highest-priority supplier
            // first. Its CODICEANAGR replaces RecordAnagrafico.Codice, or 0 is stored when the
            // article has no such supplier. PreCodice is left as it was, even though the search is
            // limited to 2.
            TabellaArticoliFornitore t = new TabellaArticoliFornitore(DatabaseBralarex);

            string c0 = "CODFO00F.ARTICO = '{0}'";
            c0 = string.Format(c0, TabellaArticoliFornitore.Apici(Articolo));
            string c1 = "CODFO00F.BAPRCF = 2";  //FORNITORI esterni
            string[] MyArrayRicerca = new string[] { c0, c1 };
            string[] MyArrayOrdine = new string[] { "CODFO00F.ARTICO", "CODFO00F.COPRGF DESC", "CODFO00F.BAPRCF", "CODFO00F.BACOCF" };
            System.Data.DataSet _Dst = new System.Data.DataSet();
            _Dst = t.RicercaDataset(MyArrayRicerca, MyArrayOrdine);
            if (_Dst.Tables[t.DatiTabella.NomeTabella].Rows.Count > 0)
            {
                RecordAnagrafico.Codice = System.Convert.ToInt32(_Dst.Tables[t.DatiTabella.NomeTabella].Rows[0]["CODICEANAGR"]);
            }
            else
            {
                RecordAnagrafico.Codice = 0;
            }
            t = null;
            return RecordAnagrafico.Codice;
        }

        #endregion "Metodi"
    }
}
