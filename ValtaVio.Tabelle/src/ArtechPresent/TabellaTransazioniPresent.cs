using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using MekerpCompact_4_0;
using MekerpCompact_4_0_Trasporti;
using ValtaVio.Funzioni;

namespace ValtaVio.Tabelle.ArtechPresent
{
    //tabella delle trasazioni sul database Dxxxxxxx.mdb.
    public class TabellaTransazioniPresent : TabellaDatabase
    {
        private DataSet oMydst; //database per scorrere i dati da quello fonte

        /// <summary>
        /// DataSet memorizzato
        /// </summary>
        public DataSet MyDataSet
        {
            set { oMydst = value; }
            get { return oMydst; }
        }

        /// <summary>
        /// lista con le transazioni caricate
        /// </summary>
        public ArrayList MyLista
        {
            get { return InnerList; }
        }

        /// <summary>
        /// Creatore
        /// </summary>
        public TabellaTransazioniPresent() : base()
        {
        }

        /// <summary>
        /// creatore della tabella con il puntatore al database
        /// </summary>
        /// <param name="DatabaseBralarex"></param>
        public TabellaTransazioniPresent(DatabaseBralarex DatabaseBralarex)
            : base(DatabaseBralarex, "MARCATURE")
        {
        }

        /// <summary>
        /// serve per cambiare il nome del database per gestire tabelle su due database. se le trasazioni le passa il terminale da sapere da dove sono arrivate.
        /// </summary>
        /// <param name="id">indica il nuovo database</param>
        /// <returns></returns>
        public bool CambiaUtente(int id)
        {
            // Only positive ids switch the file. Zero or negative leaves the name unchanged and
            // returns false.
            if (id > 0)
            {
                // 12 is the length of the file-name tail built below: "D" plus 7 digits plus
                // ".mdb".
                int rimuovi = 12;
                // Keeps the path prefix and drops the old tail, so the current name must end in a
                // 12-character name of the same shape.
                string c = DatiTabella.NomeDatabase.Substring(0, DatiTabella.NomeDatabase.Length - rimuovi);
                string temp = id.ToString();
                FunzioniStringa fs = new FunzioniStringa();
                // Left-pads the id with zeros to 7 digits, e.g. id 42 becomes "0000042" and the
                // name "D0000042.mdb".
                temp = fs.RimpieStringaSinistra(temp, 7, '0');
                temp = "D" + temp + ".mdb";
                // The name is replaced before the existence check, so it stays changed even when
                // this method returns false.
                DatiTabella.NomeDatabase = c + temp;
                if (System.IO.File.Exists(DatiTabella.NomeDatabase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// crea la collezione prendendo tutti i dati
        /// </summary>
        public void CreaCollezione()
        {
            string s = "MARCATURE.MARCID > 0";
            string[] MyArrayRicerca = { s };
            // Default order is badge, date, time, then operation code.
            string[] MyArrayOrdine = { "BADGE", "DATATRAN", "ORATRAN", "CODICETRAN" };
            CreaCollezione(MyArrayRicerca, MyArrayOrdine);
        }

        /// <summary>
        /// crea la collezione con i criteri in ingresso
        /// </summary>
        /// <param name="MyArrayRicerca"></param>
        public void CreaCollezione(string[] MyArrayRicerca)
        {
            string[] MyArrayOrdine = { "BADGE", "DATATRAN", "ORATRAN", "CODICETRAN" };
            CreaCollezione(MyArrayRicerca, MyArrayOrdine);
        }

        /// <summary>
        /// crea la collezione con i criteri di ricerca e di ordine in ingresso
        /// </summary>
        /// <param name="MyArrayRicerca"></param>
        /// <param name="MyArrayOrdine"></param>
        public void CreaCollezione(string[] MyArrayRicerca, string[] MyArrayOrdine)
        {
            MyDataSet = RicercaDataset(MyArrayRicerca, MyArrayOrdine);
            // If the result has no table with this name, the current list is left as it was.
            if (MyDataSet.Tables[DatiTabella.NomeTabella] != null)
            {
                // The list is emptied only once a result table exists, so a reload replaces the
                // old records instead of merging with them.
                RemoveAll();
                //qui carica tutta la tabella transazioni
                RecordTransazione x;
                foreach (DataRow RB in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
                {
                    x = new RecordTransazione();
                    x.TipoOperazione = RB["CODICETRAN"].ToString();
                    x.RecordDipendente.Badge = Convert.ToInt32(RB["BADGE"]);
                    x.RecordDipendente.Codice = Convert.ToInt32(RB["DIPENDENTE"]);
                    x.RecordDipendente.Nome = RB["NOME"].ToString();
                    x.RecordDipendente.Cognome = RB["COGNOME"].ToString().ToString();
                    x.DataTran = Convert.ToInt32(RB["DATATRAN"]);
                    x.OraTran = Convert.ToInt32(RB["ORATRAN"]);
                    x.DataCreazione = Convert.ToInt32(RB["DATACREAZIONE"]);
                    x.DataModifica = Convert.ToInt32(RB["DATAMODIFICA"]);
                    // Here the counter comes from the CONTA column, which the query uses as the
                    // alias of MARCID.
                    x.Contatore = Convert.ToInt32(RB["CONTA"]);
                    // Add drops any row whose badge, employee, date, time and operation code match
                    // a record already loaded.
                    Add(x);
                }
            }
        }

        /// <summary>
        /// carica i dati da un DataSet
        /// </summary>
        /// <param name="dst"></param>
        public void DataBinding(DataSet dst)
        {
            MyDataSet = dst;
        }

        /// <summary>
        /// progressione di dati tramite root notation
        /// </summary>
        /// <param name="nomeTabella"></param>
        public void DataMember(string nomeTabella)//nome della tabella nel dataset
        {
            // The list is not cleared here, so these rows are appended to what is already loaded,
            // with duplicates skipped by Add.
            if (MyDataSet != null)
            {
                //qui carica tutta la tabella transazioni
                RecordTransazione x;
                // Throws if the data set has no table named nomeTabella.
                foreach (DataRow RB in MyDataSet.Tables[nomeTabella].Rows)
                {
                    x = new RecordTransazione();
                    x.TipoOperazione = RB["CODICETRAN"].ToString();
                    x.RecordDipendente.Badge = Convert.ToInt32(RB["BADGE"]);
                    x.RecordDipendente.Codice = Convert.ToInt32(RB["DIPENDENTE"]);
                    x.RecordDipendente.Nome = RB["NOME"].ToString();
                    x.RecordDipendente.Cognome = RB["COGNOME"].ToString();
                    x.DataTran = Convert.ToInt32(RB["DATATRAN"]);
                    x.OraTran = Convert.ToInt32(RB["ORATRAN"]);
                    x.DataCreazione = Convert.ToInt32(RB["DATACREAZIONE"]);
                    x.DataModifica = Convert.ToInt32(RB["DATAMODIFICA"]);
                    // Unlike CreaCollezione, this reads the counter from MARCID, so the source
                    // table must keep the unaliased column name.
                    x.Contatore = Convert.ToInt32(RB["MARCID"]);
                    Add(x);
                }
            }
            else
            { 
            }
        }

        /// <summary>
        /// aggiunge una nuova marcatura alla collezione
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public RecordTransazione Add(RecordTransazione Value)
        {
            //se non trova la marcatura la aggiunge
            if (!Cerca(Value))
            {
                // The record object itself is stored, not a copy.
                InnerList.Add(Value);
                return Value;
            }
            else
            {
                // Null tells the caller the record was a duplicate and was not added.
                return null;
            }
        }

        /// <summary>
        /// passa il numero del record da caricare
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public RecordTransazione Item(int Index)
        {
            return (RecordTransazione)InnerList[Index];
        }

        /// <summary>
        /// passa il numero del record da questa dal raccoglitore
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public RecordTransazione Item(RecordTransazione record)
        {
            // If the record is not in the list, IndexOf gives -1 and the indexer throws.
            Int32 trovato = InnerList.IndexOf(record);
            return (RecordTransazione)InnerList[trovato];
        }

        /// <summary>
        /// verifica se la marcatura è già presente nella collezione
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public bool Cerca(RecordTransazione record)
        {
            bool trovato = false;
            // Linear scan, so loading n rows through Add costs about n*n/2 comparisons.
            foreach (RecordTransazione aTransazione in InnerList)
            {
                // Duplicates are judged on these five fields only. Name, creation and change dates
                // and the counter are ignored.
                if (aTransazione.RecordDipendente.Badge == record.RecordDipendente.Badge && aTransazione.DataTran == record.DataTran && aTransazione.OraTran == record.OraTran && aTransazione.RecordDipendente.Codice == record.RecordDipendente.Codice && aTransazione.TipoOperazione == record.TipoOperazione)
                {
                    trovato = true;
                    break;
                }
            }
            return trovato;
        }

        /// <summary>
        /// duplica una collezione su se stessa
        /// </summary>
        /// <returns></returns>
        public TabellaTransazioniPresent Copy()
        {
            return this.Copy(this);
        }

        /// <summary>
        /// duplica una collezione in un altra collezione
        /// </summary>
        /// <param name="MyTabella"></param>
        /// <returns></returns>
        public TabellaTransazioniPresent Copy(TabellaTransazioniPresent MyTabella)
        {
            // The new table shares the same record objects, so editing a record in one table also
            // changes it in the other.
            TabellaTransazioniPresent Destinazione = new TabellaTransazioniPresent(DatabaseBralarex);
            foreach (RecordTransazione aTransazione in MyTabella.InnerList)
            {
                Destinazione.Add(aTransazione);
            }
            return Destinazione;
        }

        /// <summary>
        /// crea la collezione con le ultime transizioni pro utente
        /// </summary>
        /// <returns></returns>
        public TabellaTransazioniPresent GeneraUltimeTransazioni()
        {
            TabellaTransazioniPresent MyTabella = new TabellaTransazioniPresent(DatabaseBralarex);

            // An empty list gives null, not an empty table.
            if (List.Count == 0)
            {
                return null;
            }
            //metto in ordine e razionalizzo
            Sort(0);
            RecordTransazione iniziale = new RecordTransazione();
            RecordTransazione successivo;

            //prendo la prima transzazione
            for (int i = 0; i < List.Count; i++)
            {
                // Takes element 0. The loop always exits after its first pass.
                iniziale = (RecordTransazione)List[i];
                break;
            }
            //scorro la lista cercando lo stesso utente
            for (int j = 1; j < List.Count; j++)
            {
                successivo = (RecordTransazione)List[j];
                //se l'utente è cambiato
                if (successivo.RecordDipendente.Codice != iniziale.RecordDipendente.Codice)
                {
                    MyTabella.Add(iniziale);        //la inserisco nella collezione finale
                    iniziale = successivo;
                }
                else
                {
                    //utente/operazione uguale, scorro il puntatore avanti
                    iniziale = UltimaTRansazione(iniziale, successivo);
                }
            }
            // The last group is never closed inside the loop, so its record is added here. With a
            // single record this adds element 0.
            MyTabella.Add(iniziale);        //l'ultima transazione non viene mai catturata
            return MyTabella;
        }

        /// <summary>
        /// azzera la collezione
        /// </summary>
        public void RemoveAll()
        {
            Clear();
        }

        /// <summary>
        /// elimina un record basandosi su un record passato
        /// </summary>
        /// <param name="record"></param>
        public void Remove(RecordTransazione record)
        {
            InnerList.Remove(record);
        }

        /// <summary>
        /// elimina un record in base al suo indice in memoria
        /// </summary>
        /// <param name="Index"></param>
        public void Remove(Int32 Index)
        {
            RecordTransazione MyTransazione = (RecordTransazione)InnerList[Index];
            if (MyTransazione != null)
            {
                InnerList.Remove(MyTransazione);
            }
        }

        /// <summary>
        /// restituisce la più recente tra due transazioni dello stesso dipendente
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public RecordTransazione UltimaTRansazione(RecordTransazione a, RecordTransazione b)
        {
            // The new instance is always overwritten below, because the date and time branches
            // cover every case.
            RecordTransazione y = new RecordTransazione();
            //passano piu transazioni della stessa tipologia nella stessa giornata, in questo caso
            //prendo l'ultima di quella tipologia
            if (a.RecordDipendente.Codice == b.RecordDipendente.Codice)
            {
                if (a.DataTran > b.DataTran)
                {
                    y = a;
                }
                if (a.DataTran < b.DataTran)
                {
                    y = b;
                }
                if (a.DataTran == b.DataTran)
                {
                    if (a.OraTran > b.OraTran)
                    {
                        y = a;
                    }
                    if (a.OraTran < b.OraTran)
                    {
                        y = b;
                    }
                    if (a.OraTran == b.OraTran)
                    {
                        // When date and time are equal, an operation code of "1" in a wins;
                        // otherwise b wins.
                        if (a.TipoOperazione=="1")
                        {
                            y = a;
                        }
                        else
                        {
                            y = b;
                        }
                    }
                }
                return y;
            }
            // Records of different employees cannot be compared here, so null is returned.
            return null;
        }

        /// <summary>
        /// Orders by employee code, date, time, then operation code as a string. The badge is not
        /// used.
        /// </summary>
        public int Compare(object a, object b)
        {
            int trovato = 0;
            trovato = ((RecordTransazione)a).RecordDipendente.Codice.CompareTo(((RecordTransazione)b).RecordDipendente.Codice);
            if (trovato == 0)
            {
                trovato = ((RecordTransazione)a).DataTran.CompareTo(((RecordTransazione)b).DataTran);
                if (trovato == 0)
                {
                    trovato = ((RecordTransazione)a).OraTran.CompareTo(((RecordTransazione)b).OraTran);
                    if (trovato == 0)
                    {
                        trovato = ((RecordTransazione)a).TipoOperazione.CompareTo(((RecordTransazione)b).TipoOperazione);

                    }
                }
            }
            return trovato;
        }

        /// <summary>
        /// sort di implementazione
        /// </summary>
        /// <param name="beginIndex"></param>
        public void Sort(int beginIndex)
        {
            // With no element from beginIndex onward there is nothing to sort.
            if (beginIndex >= this.List.Count)
                return;

            // Insertion sort. Equal elements keep their relative order, and it runs fast when the
            // list is nearly sorted.
            for (int i = beginIndex; i < this.List.Count; i++)
            {
                object currentElement = this.List[i];

                int index = i - 1;

                // Moves larger elements one slot right until the place for currentElement is
                // found.
                while (index >= 0 && this.Compare(this.List[index], currentElement) > 0)
                {
                    this.List[index + 1] = this.List[index];
                    index--;
                }

                this.List[index + 1] = (RecordTransazione)currentElement;
            }
        }

        /// <summary>
        /// crea un DataSet con i dati della tabella
        /// </summary>
        /// <returns></returns>
        public DataSet RicercaDataset()
        {
            string s = "MARCID > 0";
            string[] MyArrayRicerca = { s };
            string[] MyArrayOrdine = { "MARCID" };
            return RicercaDataset(MyArrayRicerca, MyArrayOrdine);
        }

        /// <summary>
        /// crea un DataSet con i criteri passati
        /// </summary>
        /// <param name="criteri"></param>
        /// <param name="ordinamento"></param>
        /// <returns></returns>
        public DataSet RicercaDataset(string[] criteri, string[] ordinamento)
        {
            string query = "SELECT  MARCATURE.*,  MARCATURE.MARCID AS CONTA  FROM  MARCATURE  WHERE ";
            int c = 0;
            //condizioni
            if (criteri[0] == " ")
            {
                //se la prima posizione dell'array di ricerca è vuoto non faccio nulla
                query = query.Substring(0, query.Length - 6);
            }
            else
            {
                while (c < criteri.Length)
                {
                    // Each criterion is wrapped in parentheses so an OR inside it cannot mix with
                    // the AND joining the criteria.
                    query = query + "(" + criteri[c] + ") AND ";
                    c++;
                }
                // Cuts the final "AND " (4 characters), leaving a trailing space before ORDER BY.
                query = query.Substring(0, query.Length - 4);
            }

            query = query + " ORDER BY ";
            //ordinamento
            c = 0;
            // An empty ordinamento array leaves " ORDER BY " incomplete, and the cut below removes
            // only its last two characters.
            while (c < ordinamento.Length)
            {
                query = query + ordinamento[c] + ", ";
                c++;
            }
            // Removes the trailing ", " after the last sort column.
            query = query.Substring(0, query.Length - 2);

            string[] nomi = { query };
            if (AvviaDebug) { DatiTabella.DebugQuery(nomi, "transazioni_prsent"); }

            DataSet dst = new DataSet();
            dst = DatiTabella.RicercaDataset(query);
            //cambio il nome della tabella nel DataSet da RisultatoQuery a NomeTabella
            dst.Tables[0].TableName = DatiTabella.NomeTabella;
            return dst;
        }

        /// <summary>
        /// carica una datatable dal dataset dei criteri
        /// </summary>
        /// <param name="criteri"></param>
        /// <param name="ordinamento"></param>
        /// <returns></returns>
        public DataTable RicercaDataTable(string[] criteri, string[] ordinamento)
        {
            try
            {
                DataSet dst = RicercaDataset(criteri, ordinamento);
                return dst.Tables[0];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// ritorna una datatable dal DataSet
        /// </summary>
        /// <returns></returns>
        public DataTable RicercaDataTable()
        {
            try
            {
                DataSet dst = RicercaDataset();
                return dst.Tables[0];
            }
            catch
            {
                return null;
            }
        }
    }
}
