using System;
using System.Data;
using System.Collections;

using Bralarex.TimeFunction.Port;


namespace ValtaVio.Tabelle
{
    using Bralarex.TimeFunction.Port;
    using Bralarex.TimeFunction.Interface;
    /// <summary>
    /// Collection of daily-book entries. At most one entry per badge and date is kept, because Add
    /// drops duplicates.
    /// </summary>
    public class TabellaLibroGiornale: TabellaDatabase
    {
       
        DataSet oMydst;
        TimeClass DI;
        /// <summary>
        /// Static, so the last counter is shared by every instance.
        /// </summary>
        static int iUltimoConta = 0;
        
        public System.Data.DataSet MyDataSet
        {
            get { return oMydst; }
            set { oMydst = value; }
        }
        public ArrayList MyLista
        {
            get
            {
                return base.InnerList;
            }
        }

        #region "Fillfunction"
        public TabellaLibroGiornale()
            : base()
        {
            
        }
        public TabellaLibroGiornale(DatabaseBralarex DatabaseBralarex2)
            : base(DatabaseBralarex2, "ACH04_LIBROGIORNALE")
        {
            DI = new TimeClass();
        }
        public void CreaCollezione()
        {
            string sCriterio = "ACH04_LIBROGIORNALE.CONTA > 0";
            string[] sCriteri = { sCriterio };
            string[] sOrdine = { "BADGE", "DATATRANMAT"};
            CreaCollezione(sCriteri,sOrdine);
        }
        public void CreaCollezione(string[] MyArrayRicerca)
        {
            string[] sOrdine = {  "BADGE", "DATATRANMAT" };
            CreaCollezione(MyArrayRicerca,sOrdine);
        }
        /// <summary>
        /// Reloads the list from the query. The list is cleared only when the table exists in the
        /// result. Rows with a badge and date already present are dropped by Add.
        /// </summary>
        public  void CreaCollezione(string[] MyArrayRicerca, string[] MyArrayOrdine)
        {
            MyDataSet = RicercaDataset(MyArrayRicerca, MyArrayOrdine);
            if (MyDataSet.Tables[DatiTabella.NomeTabella] != null)
            {
                RemoveAll();
                RecordLibroGiornale myScheda;
                foreach (System.Data.DataRow MyRiga in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
                {
                    myScheda = new RecordLibroGiornale();
                    myScheda.RecordDipendente.Badge = Convert.ToInt32(MyRiga["BADGE"]);
                    myScheda.RecordDipendente.Codice = Convert.ToInt32(MyRiga["DIPENDENTE"]);
                    myScheda.RecordDipendente.Nome = MyRiga["NOME"].ToString();
                    myScheda.RecordDipendente.Cognome = MyRiga["COGNOME"].ToString();
                    myScheda.DataTran = Convert.ToInt32(MyRiga["DATATRANMAT"]);
                    myScheda.DataCreazione = Convert.ToInt32(MyRiga["DATACREAZIONE"]);
                    myScheda.DataModifica = Convert.ToInt32(MyRiga["DATAMODIFICA"]);
                    myScheda.Contatore = Convert.ToInt32(MyRiga["CONTA"]);
                    Add(myScheda);
                }
            }
        }
        public void DataBinding(DataSet dst)
        {
            MyDataSet = dst;
        }
        /// <summary>
        /// Fills from a table in the bound dataset without clearing the list first, so entries are
        /// added to what is already there.
        /// </summary>
        public void DataMember(string nomeTabella)
        {
            if (MyDataSet != null)
            {
                RecordLibroGiornale myScheda;
                foreach (System.Data.DataRow MyRiga in MyDataSet.Tables[nomeTabella].Rows)
                {
                    myScheda = new RecordLibroGiornale();
                    myScheda.RecordDipendente.Badge = Convert.ToInt32(MyRiga["BADGE"]);
                    myScheda.RecordDipendente.Codice = Convert.ToInt32(MyRiga["DIPENDENTE"]);
                    myScheda.RecordDipendente.Nome = MyRiga["NOME"].ToString();
                    myScheda.RecordDipendente.Cognome = MyRiga["COGNOME"].ToString();
                    myScheda.DataTran = Convert.ToInt32(MyRiga["DATATRANMAT"]);
                    myScheda.DataCreazione = Convert.ToInt32(MyRiga["DATACREAZIONE"]);
                    myScheda.DataModifica = Convert.ToInt32(MyRiga["DATAMODIFICA"]);
                    myScheda.Contatore = Convert.ToInt32(MyRiga["CONTA"]);
                    Add(myScheda);
                }
            }
            else
            {
            }
        }
        #endregion

        #region "Funzioni di manipolazione della tabella"
        /// <summary>
        /// Returns null and does not add when an entry with the same badge and date is already
        /// present.
        /// </summary>
        public RecordLibroGiornale Add(RecordLibroGiornale Value)
        {
            if (Cerca(Value) == false)
            {
                InnerList.Add(Value);
                return Value;
            }
            else
                return null;
        }
        public RecordLibroGiornale Item(int Index)
        {
            return ((RecordLibroGiornale)InnerList[Index]);
        }
        public RecordLibroGiornale Item(RecordLibroGiornale record)
        {
            int MyIndex = this.InnerList.IndexOf(record);
            return ((RecordLibroGiornale)InnerList[MyIndex]);
        }
        /// <summary>
        /// Matches on badge and transaction date only, not on the employee code.
        /// </summary>
        public bool Cerca(RecordLibroGiornale record)
        {
            bool esiste = false;
            foreach (RecordLibroGiornale myscheda in InnerList)
            {
                if (myscheda.RecordDipendente.Badge == record.RecordDipendente.Badge
                    && myscheda.DataTran == record.DataTran
                    )
                {
                    
                    esiste = true;
                    break;
                }
            }
            return esiste;
        }
        public TabellaLibroGiornale Copy()
        {
            return Copy(this);
        }
        /// <summary>
        /// The new table shares the same record objects. The records themselves are not copied.
        /// </summary>
        public TabellaLibroGiornale Copy(TabellaLibroGiornale MyTabella)
        {
            TabellaLibroGiornale myTabella = new TabellaLibroGiornale(DatabaseBralarex);
            foreach (RecordLibroGiornale myScheda in MyTabella.InnerList)
            {
                myTabella.Add(myScheda);
            }
            return myTabella;
        }
        public void RemoveAll()
        {
            this.Clear();
        }
        public void Remove(RecordLibroGiornale record)
        {
            InnerList.Remove(record);
        }
        public void Remove(int Index)
        {
            RecordLibroGiornale myScheda;
            myScheda = (RecordLibroGiornale)InnerList[Index];
            if ((object)myScheda != null)
            {
                InnerList.Remove(myScheda);
            }
        }
        #endregion

        #region "Sort e ordinamento collezione"
        /// <summary>
        /// Returns one entry per employee code, the one with the latest date. For example, employee
        /// 5 on 20240101 and 20240103 gives the 20240103 entry. Returns null when the list is
        /// empty.
        /// </summary>
        public TabellaLibroGiornale GeneraUltimeTransazioni()
        {
            TabellaLibroGiornale copyLG = new TabellaLibroGiornale(DatabaseBralarex);

            if (this.List.Count == 0)
                return null;
            // Sorting by code and then date keeps each employee's entries next to each other. The
            // scan below relies on this.
            this.Sort(0);
            RecordLibroGiornale primocodice = new RecordLibroGiornale();
            RecordLibroGiornale secondocodice;
            // This loop only takes the first element.
            for (int i = 0; i < this.List.Count; i++)
            {
                primocodice = ((RecordLibroGiornale)this.List[i]);
                break;
            }
            for (int counter = 1; counter < List.Count; counter++)
            {
                secondocodice = ((RecordLibroGiornale)this.List[counter]);
                // confronto i dipendenti
                if (secondocodice.RecordDipendente.Codice != primocodice.RecordDipendente.Codice)
                {
                    // non è lo stesso confronto l'ultimocodice con cio che c'è nell'iteratore indice
                    copyLG.Add(primocodice);
                    // prima di spostarmi sul prossimo dipendente aggiungo il precedente perchè avrà le transazioni più recenti
                    primocodice = secondocodice;
                }
                else
                {
                    //caso contrariorecuprero la transazione col dato più recente
                    primocodice = UltimaTRansazione(primocodice, secondocodice);
                }
            }
            // The last group is never closed inside the loop, so it is added here.
            copyLG.Add(primocodice);
            return copyLG;
        }
        /// <summary>
        /// dati in imput due record, se sono dello stesso dipendente restituisce quello con la datatran + recente(cioè maggiore) altrimenti 
        /// NON RITORNA NULLA altrimenti
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public RecordLibroGiornale UltimaTRansazione(RecordLibroGiornale a, RecordLibroGiornale b)
        {
            RecordLibroGiornale ultima = new RecordLibroGiornale();
            if (a.RecordDipendente.Codice == b.RecordDipendente.Codice)
            {
                if (a.DataTran >= b.DataTran)
                    ultima = a;
                if (a.DataTran < b.DataTran)
                    ultima = b;
                return ultima;
            }
            else
                return null;
        }
        /// <summary>
        /// ordina solo collezione di RecordLibroGiornale per dipendente e per data della transazione 
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public int Compare(object a, object b)
        {
            int result = 0;
            result = ((RecordLibroGiornale)a).RecordDipendente.Codice.CompareTo(((RecordLibroGiornale)b).RecordDipendente.Codice);
            if (result == 0)
            {
                result = ((RecordLibroGiornale)a).DataTran.CompareTo(((RecordLibroGiornale)b).DataTran);
            }
            return result;
        }
        /// <summary>
        /// fa il sort della lista richiamando il meccanismo del compare 
        /// </summary>
        /// <param name="beginIndex"></param>
        public void Sort(int beginIndex)
        {
            if (beginIndex >= List.Count)
            {
                return;
            }
            for (int i = beginIndex; i < List.Count; ++i)
            {
                object value = List[i];
                int j = i - 1;

                // The shift looks back to index 0, not to beginIndex, so elements before
                // beginIndex take part in the ordering.
                while (j >= 0 && this.Compare(List[j], value) > 0)
                {
                    List[j + 1] = List[j];
                    --j;
                }
                List[j + 1] = (RecordLibroGiornale)value;
            }
        }
        #endregion

        #region "Funzioni di ricerca"
        public System.Data.DataSet RicercaDataset()
        {
            string[] sCriterio ={"CONTA > 0"};
            string[] ordine = { "BADGE", "DATATRANMAT" };
            return RicercaDataset(sCriterio, ordine);
        }
        /// <summary>
        /// Joins the criteria with AND, or uses no WHERE when the first criterion is a single
        /// space. The ORDER BY list must not be empty, or the trim cuts the query short.
        /// </summary>
        public System.Data.DataSet RicercaDataset(string[] criteri, string[] ordinamento)
		{
			string sComando = "SELECT * FROM  ACH04_LIBROGIORNALE  WHERE ";
			int i=0;
            //creo i criteri in base alla stringa d'imput per fare la select
			if (criteri[0]==" ")
			{
				// Drops "WHERE " (6 characters) from the command.
				sComando = sComando.Substring(0,sComando.Length-6);
			}
			else
			{
				while (i < criteri.Length)
				{
					sComando = sComando + "("+criteri[i] +") AND ";
					i++;
				}

				// Removes the trailing "AND " and keeps the space before it.
				sComando = sComando.Substring(0,sComando.Length - 4);
			}
            // creo l'ordinamento in base alla stringa d'imput
			sComando += " ORDER BY ";
			i = 0;
            while (i < ordinamento.Length)
            {
                sComando = sComando + ordinamento[i] + ", ";
                i++;
            }
            sComando = sComando.Substring(0, sComando.Length - 2);

            string[] sScriviDebug = { sComando };
            if (this.AvviaDebug == true)
                DatiTabella.DebugQuery(sScriviDebug,"librogiornale_datatable");
            System.Data.DataSet MioDataSet = new DataSet();
            MioDataSet = DatiTabella.RicercaDataset(sComando);
			// Renames the first result table to the table name so callers can look it up by name.
			MioDataSet.Tables[0].TableName = DatiTabella.NomeTabella ;
			return MioDataSet;
		}
		public System.Data.DataTable RicercaDataTable(string[] criteri, string[] ordinamento)
		{
			try
			{
				System.Data.DataSet MioDataSet = RicercaDataset(criteri, ordinamento);
				return MioDataSet.Tables[0];
			}
			catch
			{
				return null;
			}
		}
		public System.Data.DataTable RicercaDataTable()
		{
			try
			{
				System.Data.DataSet MioDataSet = RicercaDataset();
				return MioDataSet.Tables[0];
			}
			catch
			{
				return null;
			}
        }
        #endregion
        #region "Funzioni di Aggiornamento Database"

        /// <summary>
        /// ritorna una stringa ti tipo insert dalla collezione adatta ad essere salvata e far parte della collezione da mandare alal stored procedure 
        /// per salvare a blocchi le informazioni. Ritorna la stringa del comando di insert
        /// </summary>
        /// <param name="record"></param>
        /// <param name="ultimoconta"></param>
        /// <returns>stringa del comando di insert</returns>
        public string InsertStringa(RecordLibroGiornale record, int ultimoconta)
        {
            string query = "INSERT INTO ACH04_LIBROGIORNALE " +
                " (BADGE, DATATRANMAT, TEMPOMIN, DATACREAZIONE, UTENTE, CONTA, DATATRAN, TEMPOORE, DITTAGAMMA) VALUES " +
                      " ('{0}', {1}, {2}, {3}, {4}, {5}, '{6}', '{7}', {8})";
            record.Contatore = ultimoconta +1;
            
            query = string.Format(query,
                 record.RecordDipendente.Badge,
                 record.DataTran,
                 record.TempoTotMin,
                 record.DataOggi,
                 record.Utente,
                 record.Contatore,
                 DI.mostraDataInglese(record.DataTran.ToString()),
                 SqlBralarex.DaVirgolaAPunto(DI.calcolaoreCentesimi(Convert.ToDouble(record.TempoTotMin))),
                 record.Ditta);

            iUltimoConta = record.Contatore ;
            return query ;
        }
        /// <summary>
        /// funzione che riceve in imput la dtatable estratta dalla query delle timbrature per il parziale.
        /// ricica ogni riga della car_parziale,(ne salva la transazione in bachmode) creando un unica collezione 
        /// in cui è infilato il comando insert.
        /// succesivamente esegue la procedura del database che esegue in sequeza uel valore di comandi nella collezione
        /// e lo fa utilizzando la maggiorparte delle primitive di aggiornamento della tabella
        /// in uscita per il debug si scrivono i comandi su un file in cui saranno n comandi di insert sulla tabella car_parziale.
        /// ogni riga di comando sarà una lista di insert per la stored procedure
        /// </summary>
        /// <param name="Tab"></param>
        /// <returns></returns>
        public int InsertAll( DataTable Tab, int utente)
        {
           // ricava l'ultimo contatore in modo da avere il primo di riferimento per la nuova collezione di comandi
            iUltimoConta = DatiTabella.UltimoContatore();
            // One buffer record is reused for every row. This is safe because each query string is
            // built right away.
            RecordLibroGiornale myLibro = new RecordLibroGiornale();
            // riempio il campo utente di ogni record
            myLibro.Utente = utente;
            // imposto la dimensione dell arrau sulla dimensine del datatable
            // cosi da avere un elemnto a zero
            string[] arrayComandi = new string[Tab.Rows.Count];
            int count = 0;
            int inserti =0;
            string query = "";
            // leggo i record per trasformarli in inserimenti e a loro volta in una collezione di comandi
            foreach (DataRow riga in Tab.Rows)
            {
                query = "";
                // se non è da includere nelle elaborazioni controllo che l'eventuale transazione d'uscita possa essere inserita nel libro giornale
                if (Convert.ToString(riga["NICIM"]) != "S")
                {
                    // controllo che il parziale non sia zero
                    if (Convert.ToInt32(riga["TOTALE"]) > 0)
                    {
                        // uso il mio tipo di dati in modo da avere la struttura che ho gia dichiarato ed adatta a questa mansione
                        myLibro.RecordDipendente.Badge = Convert.ToInt32(riga["BADGE"]);
                        myLibro.DataTran = Convert.ToInt32(riga["DATA"]);
                        myLibro.TempoTotMin = Convert.ToInt32(riga["TOTALE"]);
                        myLibro.Ditta = Convert.ToInt32(riga["AZIENDAGAMMA"]);
                        // lancio la conversione di ogni riga di parziale per trasformarla in una collezione di strighe(sotto forma di array di string) che rappresenta la catena dei comandi
                        query = InsertStringa(myLibro, iUltimoConta);
                        // aggiungo la string al mio elemento della matrice dei comandi
                        arrayComandi[count] = query ;

                    } // chiudo il primo if di controllo sul valore parziale che se minore/uguale a zero entrerei lo stesso nel for e metetrei nel debug comandi creati erroneamente
                    else
                    {
                     query = "";
                    }
                }

                // conto le righe che ho elaborato per farle restituire alla funzione e fare il report al programma chiamante
                if (query != "")
                    inserti++;

                // Skipped rows still move the index forward, so they leave null slots in the
                // array.
                count++;
                
            }
            // scarico i dati del record, il buffer
            myLibro = null;
            if (this.AvviaDebug == true)
                DatiTabella.DebugQuery(arrayComandi,"insert_tempito_nicim");

            // pulisco l'array da eventuali vecchi comandi che possono essere sopravvissuti....
            // se si entra quando l'array è settato la prima volta
            // in inizializzazione gli elementi sono inizializzati in id anche voto rendendo superflua la seguente condizione
            while (count < arrayComandi.Length)
            {
                arrayComandi[count] = "";
                count++;
            }
            // chiamo la funzione del database che esegue una stored procedure per fare una o piu insert dall'array di string
            if (DatiTabella.EseguiComandi(arrayComandi))
                // restituisco il valore di inserzioni
                return inserti;
            else
                return 0;

        }

        #endregion
    }
}
