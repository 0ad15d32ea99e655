/*
 * Keeps an in-memory list of cycle comment records, one per article, cycle number, row and
 * progressive, and writes them to the CICLICOMM table as SQL INSERT commands. CreaCollezione
 * builds a filtered, ordered SELECT through RicercaDataset, renames the result table to
 * DatiTabella.NomeTabella, then turns each row into a RecordCommentoCiclo and adds it with Add,
 * which skips keys already present. The insert path works in three steps: UltimoRecord finds the
 * highest progressive for an article, cycle and row; InsertStringa formats one command and
 * advances a counter; InsertAllOrdine and Insert send the commands through
 * DatiTabella.EseguiComandi. Two static fields carry the last counter and progressive between
 * calls, and every instance shares them.
 */
using System;
using System.Collections;
using System.Data;
using Bralarex.Magazzino.AppConfig;
namespace ValtaVio.Tabelle
{
    public class TabellaCicliComm : TabellaDatabase
    {
		/// <summary>
		/// Last CONTA value written by InsertStringa; InsertAllOrdine passes it back in, so each
		/// record in a batch gets the next counter.
		/// </summary>
		private static int iUltimoConta;
        /// <summary>
        /// Next progressive to assign in the batch overload of InsertAllOrdine, raised by one per
        /// record.
        /// </summary>
        private static int iUltimoNumero;
        
        /// <summary>
        /// Result of the last RicercaDataset call made by CreaCollezione, kept so callers can reach
        /// the raw rows.
        /// </summary>
        private DataSet oMydst = null;
        public DataSet MyDataSet
		{
			get
			{
					return oMydst;
			}
			set
			{
					oMydst = value;
			}

		}

        

        /// <summary>
        /// Returns the underlying list itself, so changes made through it skip the duplicate check
        /// in Add.
        /// </summary>
        public System.Collections.ArrayList MyLista
		{
			get
			{
					return InnerList;
			}
		}
		public TabellaCicliComm ()
		{

		}
		public TabellaCicliComm (DatabaseBralarex DatabaseBralarex) : base (DatabaseBralarex, "CICLICOMM")
		{
		}
		/// <summary>
		/// Adds only when no stored record has the same four-part key. Returns the added record, or
		/// null for a duplicate.
		/// </summary>
		public RecordCommentoCiclo Add (RecordCommentoCiclo Value) 
		{
			if(!Cerca(Value)) 
			{
				InnerList.Add(Value);
				Modifica (Value); 
				return Value;		
			}
			return null; 
		}

		public RecordCommentoCiclo  Item (int Index)
		{
			return (RecordCommentoCiclo) InnerList[Index]; 
		}

		/// <summary>
		/// Returns the stored instance whose key equals that of the argument, not the argument
		/// itself, or null if none matches.
		/// </summary>
		public RecordCommentoCiclo Item (RecordCommentoCiclo record)
		{
			foreach (RecordCommentoCiclo Value in InnerList) 
			{
                if ((Value.Articolo == record.Articolo) && (Value.Numero == record.Numero) && (Value.Riga == record.Riga) && (Value.Progressivo == record.Progressivo))
				{
					return Value;
				}
			}
			return null; 
		}

        /// <summary>
        /// Linear scan comparing article, number, row and progressive, the same key used by Item
        /// and Compare.
        /// </summary>
        public bool Cerca(RecordCommentoCiclo record)
		{
			bool Trovato = false; 
			foreach (RecordCommentoCiclo Value in InnerList) 
			{
                if ((Value.Articolo == record.Articolo) && (Value.Numero == record.Numero) && (Value.Riga == record.Riga) && (Value.Progressivo == record.Progressivo))
				{
					Trovato = true; 
					break;
				}
			}
			return Trovato; 
		}

		/// <summary>
		/// Both Modifica overloads have empty bodies, so the add and remove methods that call them
		/// have no further effect.
		/// </summary>
		public void Modifica (RecordCommentoCiclo record)
		{
        }
		public void Modifica ()
		{
        }
		public void RemoveAll()
		{
			this.Clear(); 
			Modifica();
		}

		/// <summary>
		/// Removes by the list's own equality lookup, so it must be given the stored instance or
		/// something equal to it.
		/// </summary>
		public void Remove (RecordCommentoCiclo record)
		{
			InnerList.Remove(record); 
			Modifica(record);
		}
		/// <summary>
		/// Reads the element at Index first, so an index outside the list fails before anything is
		/// removed.
		/// </summary>
		public void Remove (int Index)
		{
			RecordCommentoCiclo Value = (RecordCommentoCiclo) InnerList[Index]; 
			if(Value!=null) 
			{
				InnerList.Remove(Value); 
			}
			Modifica(Value);
        }


		/// <summary>
		/// Orders by article, then cycle number, then row, then progressive; each later field is
		/// compared only when all earlier ones are equal.
		/// </summary>
		public int Compare  (object a, object b)
		{
			int r=0; 
            r = ((RecordCommentoCiclo)a).Articolo.CompareTo(((RecordCommentoCiclo)b).Articolo);
			if (r==0) 
			{
                r = ((RecordCommentoCiclo)a).Numero.CompareTo(((RecordCommentoCiclo)b).Numero);
				if (r==0) 
				{
                    r = ((RecordCommentoCiclo)a).Riga.CompareTo(((RecordCommentoCiclo)b).Riga);
					if (r==0) 
					{
                        r = ((RecordCommentoCiclo)a).Progressivo.CompareTo(((RecordCommentoCiclo)b).Progressivo);
                    } 
				}
			}
			return r; 
		}
		/// <summary>
		/// Insertion sort from beginIndex onward that treats the elements before it as already
		/// sorted. For example, Sort(0) on progressives 3,1,2 gives 1,3,2 after p=1 and 1,2,3 after
		/// p=2.
		/// </summary>
		public void Sort (int beginIndex)
		{
			if (beginIndex >= List.Count) 
			{
				return; 
			}
			for (int p = beginIndex ; p < List.Count ; p++) 
			{
				object temp = List[p] ; 
				int q = p-1;
				// Shifts each larger element one slot to the right until the slot for temp is
				// found.
				while (q>= 0 && Compare (List[q], temp) > 0) 
				{
					List[q+1] = List[q];
					q-- ; 
				}
				List[q+1] = (RecordCommentoCiclo) temp; 
			}
		}
        // Popola la tabella in memoria
        public void CreaCollezione()
        {
            string[] MyArrayRicerca;
            string[] MyArrayOrdine;

            // The default load skips rows whose CONTA is zero or negative.
            string Condizioni = "CICLICOMM.CONTA > 0";
            string[] Criteri = { Condizioni };
            MyArrayRicerca = Criteri;
            string[] MyOrderBy = { "CICLICOMM.CODICE", "CICLICOMM.IDCICLO", "CICLICOMM.RIGA", "CICLICOMM.CCPROG" };
            MyArrayOrdine = MyOrderBy;
            CreaCollezione(MyArrayRicerca, MyArrayOrdine);
        }
        // Popola la tabella in memoria secondo un filtro che prende in ingresso un array di stringhe
        // questo array di stringhe viene concatenato con l'operatore logico AND...
        public void CreaCollezione(string[] MyArrayRicerca)
        {
            string[] MyOrderBy = { "CICLICOMM.CODICE", "CICLICOMM.IDCICLO", "CICLICOMM.RIGA", "CICLICOMM.CCPROG" };

            CreaCollezione(MyArrayRicerca, MyOrderBy);
        }

        /// <summary>
        /// Clears the list only when the renamed table exists, then refills it in query order. Rows
        /// with a repeated key are dropped by Add.
        /// </summary>
        public void CreaCollezione(string[] MyArrayRicerca, string[] MyArrayOrdine)
        {
            MyDataSet = RicercaDataset(MyArrayRicerca, MyArrayOrdine);
            if (MyDataSet.Tables[DatiTabella.NomeTabella] != null)
            {
                this.RemoveAll();
                RecordCommentoCiclo Valore = null;
                // dal dataset alla struttura dati in memoria
                foreach (DataRow theRow in MyDataSet.Tables[DatiTabella.NomeTabella].Rows)
                {
                    Valore = new RecordCommentoCiclo();
                    // The column names here are the aliases set in RicercaDataset, for example
                    // IDCICLO read as NUMERO and CCPROG read as PROGRESSIVO.
                    Valore.Articolo = Convert.ToString(theRow["CODICE"]);
                    Valore.Numero = Convert.ToInt32(theRow["NUMERO"]);
                    Valore.Riga = Convert.ToInt32(theRow["RIGA"]);
                    Valore.Progressivo = Convert.ToInt32(theRow["PROGRESSIVO"]);
                    Valore.TipoCommento = theRow["TIPO"].ToString(); 
                    Valore.Commento1 = theRow["COMMENTO1"].ToString();
                    Valore.Commento2 = theRow["COMMENTO2"].ToString();
                    Valore.Contatore = Convert.ToInt32(theRow["CONTA"]);
                    Add(Valore);
                }
            }
        }
        //---------------------------------// Query
        public int UltimoRecord(string[] criteri)
        {
            // Puts each criterion in parentheses and joins them with AND. With criteria A and B
            // the query ends in WHERE (A) AND (B) once the trailing AND is cut.
            string condizioni = "SELECT max(CCPROG) as ULTIMO FROM CICLICOMM WHERE ";
            int contatore = 0;
            while (contatore < criteri.Length)
            {
                condizioni += "(" + criteri[contatore] + ") AND ";
                contatore += 1;
            }
            // Removes the last four characters, the word AND and its space, left after the final
            // criterion.
            condizioni = condizioni.Substring(0, condizioni.Length - 4);
            return DatiTabella.RicercaInt(condizioni);
        }
        //
        #region ORDINE
        public int InsertAllOrdine()
        {
            // Counter read from the database; each record written after it gets the next value.
            iUltimoConta = DatiTabella.UltimoContatore();
            // One slot per record in the list. Records that are skipped leave slots that are later
            // filled with empty strings.
            string[] Comando = new string[this.Count];
            int y = 0;
            int z = 0;
            string Valore=""; 
            foreach (RecordCommentoCiclo theRecord in this)
            {
                // Only records whose first comment is longer than one character are written.
                if (theRecord.Commento1.Length > 1)
                {
                    // InsertStringa updates iUltimoConta, so if UltimoContatore returns 10, the
                    // first record gets CONTA 11 and the second 12.
                    Valore = InsertStringa(theRecord, iUltimoConta);
                    Comando[y] = Valore;
                    if (Valore != "")
                    {
                        z++;
                    }
                    y++;
                }
            }
            while (y < Comando.Length)
            {
                Comando[y] = "";
                y++;
            }
            // Returns the number of non-empty commands when execution succeeds, otherwise 0.
            if (DatiTabella.EseguiComandi(Comando)) return z;
            return 0;
        }
        public int InsertAllOrdine(string codice, int numero, int riga, RecordCommentoCiclo[] coll)
        {
            // Empties the in-memory list so that the following call to InsertAllOrdine() sends
            // only the records in coll.
            RemoveAll();

            // cerco il numero di riga...
            string condizioneCodice = "CODICE = '{0}'";
            condizioneCodice = string.Format(condizioneCodice, SqlBralarex.StringaSql(codice));
            string condizioneNumero = "IDCICLO = {0}";
            condizioneNumero = string.Format(condizioneNumero, numero);
            string condizioneRiga = "RIGA = {0}";
            condizioneRiga = string.Format(condizioneRiga, riga);
            string[] criteri = { condizioneCodice, condizioneNumero, condizioneRiga };
            // Next free progressive for this article, cycle and row: if the current maximum CCPROG
            // is 4, the records get 5, 6, 7 in turn.
            iUltimoNumero = UltimoRecord(criteri) + 1;

            if (coll.Length > 0)
            {
                for (int i=0;i<coll.Length;i++)
                {
                    // Overwrites the key fields of each record passed in, so the caller's objects
                    // carry the values that were written.
                    coll[i].Articolo = codice;
                    coll[i].Numero = numero;
                    coll[i].Riga = riga;
                    coll[i].Progressivo = iUltimoNumero;
                    Add(coll[i]);
                    iUltimoNumero++;
                }
                return InsertAllOrdine();
            }
            return 0;
        }
        public string InsertStringa(RecordCommentoCiclo record, int ultimo)
        {
            // CCTIPO is always written as an empty string, and UTENTE goes in without quotes. Text
            // values pass through SqlBralarex.StringaSql before being placed between quotes.
            string Base = " INSERT INTO CICLICOMM ( CODICE, IDCICLO, RIGA, CCDESA, CCDES2, CCTIPO, CONTA, UTENTE, CCPROG ) VALUES  ( '{0}', {1}, {2}, '{3}', '{4}', '{5}', {6}, {7}, {8} )";
            ((RecordBralarex)record).Contatore = ultimo + 1;
            Base = String.Format(Base,
                   SqlBralarex.StringaSql(record.Articolo),
                   record.Numero,
                   record.Riga,
                   SqlBralarex.StringaSql(record.Commento1),
                   SqlBralarex.StringaSql(record.Commento2),
                   "",
                   ((RecordBralarex)record).Contatore,
                   ((RecordBralarex)record).Utente,
                   record.Progressivo
                  );
            // Also sets the record's own Contatore, so the record keeps the counter it was written
            // with.
            iUltimoConta = ((RecordBralarex)record).Contatore;
            return Base;
        }
        public string InsertStringa(RecordCiclo record, int ultimo)
        {
            string Base = " INSERT INTO CICLICOMM ( CODICE, IDCICLO, RIGA, CCDESA, CCDES2, CCTIPO, CONTA, UTENTE, CCPROG ) VALUES  ( '{0}', {1}, {2}, '{3}', '{4}', '{5}', {6}, {7}, {8} )";
            ((RecordBralarex)record).Contatore = ultimo + 1;
            // Same command built from a cycle record: the article comes from RecordArticolo2,
            // IDCICLO from record.Codice, and the comments and progressive from RecordCommento.
            Base = String.Format(Base,
                   SqlBralarex.StringaSql(record.RecordArticolo2.Codice),
                   record.Codice,
                   record.Riga,
                   SqlBralarex.StringaSql(record.RecordCommento.Commento1),
                   SqlBralarex.StringaSql(record.RecordCommento.Commento2),
                   "",
                   ((RecordBralarex)record).Contatore,
                   ((RecordBralarex)record).Utente,
                   record.RecordCommento.Progressivo
                  );
            iUltimoConta = ((RecordBralarex)record).Contatore;
            return Base;
        }
        // INSERT commento ciclo .....
        public RecordCommentoCiclo Insert(RecordCommentoCiclo record)
        {
            // cerco il numero di riga...
            string condizioneCodice = "CODICE = '{0}'";
            condizioneCodice = string.Format(condizioneCodice, SqlBralarex.StringaSql(record.Articolo));
            string condizioneNumero = "IDCICLO = {0}";
            condizioneNumero = string.Format(condizioneNumero, record.Numero);
            string condizioneRiga = "RIGA = {0}";
            condizioneRiga = string.Format(condizioneRiga, record.Riga);
            string[] criteri = { condizioneCodice, condizioneNumero, condizioneRiga };
            // The record's progressive is set before the command is run, so it stays changed even
            // if execution fails.
            record.Progressivo = UltimoRecord(criteri) + 1;

            // ultimo e' il contatore
            string ValoreComm = InsertStringa(record, DatiTabella.UltimoContatore());

            string[] CColl = { ValoreComm };
            // When AvviaDebug is set, the command is passed to DebugQuery under a fixed label
            // before it runs.
            if (AvviaDebug) DatiTabella.DebugQuery(CColl, "commenti_CICLO_insert");

            // Returns the updated record when execution succeeds, otherwise null.
            if (DatiTabella.EseguiComandi(CColl))
            {
                return record;
            }
            return null;
        }
        #endregion
        //---------------------------------// Query
        public DataSet RicercaDataset(string[] criteri, string[] ordinamento)
        {
            
            // The aliases here are the column names that CreaCollezione reads from each row.
            string Condizioni = "SELECT CICLICOMM.CCDESA AS COMMENTO1,  CICLICOMM.CCDES2 AS COMMENTO2,  CICLICOMM.CCTIPO AS TIPO,  CICLICOMM.CODICE,  CICLICOMM.IDCICLO AS NUMERO,  CICLICOMM.CONTA AS CONTA, CICLICOMM.RIGA AS RIGA,  CICLICOMM.CCPROG AS PROGRESSIVO  FROM CICLICOMM WHERE ";
            int contatore = 0;
            while (contatore < criteri.Length)
            {
                Condizioni += "(" + criteri[contatore] + ") AND ";
                contatore += 1;
            }
            // Cuts the trailing AND before adding ORDER BY; the sort columns are then joined with
            // commas and the final comma is removed.
            Condizioni = Condizioni.Substring(0, Condizioni.Length - 4) + " ORDER BY ";
            contatore = 0;
            while (contatore < ordinamento.Length)
            {
                Condizioni += ordinamento[contatore] + ", ";
                contatore += 1;
            }
            Condizioni = Condizioni.Substring(0, Condizioni.Length - 2);

            DataSet creaDataSet;
            if (AvviaDebug)
            {
                string[] cmd = { Condizioni };
                DatiTabella.DebugQuery(cmd, "COMMENTICICLO");
            }

            creaDataSet = new DataSet();
            creaDataSet = DatiTabella.RicercaDataset(Condizioni);
            // Renames the first result table so that CreaCollezione can look it up by
            // DatiTabella.NomeTabella.
            creaDataSet.Tables[0].TableName = DatiTabella.NomeTabella;

            return creaDataSet;
        }
    }
}
