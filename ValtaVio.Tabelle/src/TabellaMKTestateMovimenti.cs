/*
 * Loads document headers from the MOVIMENTITEST table into an in-memory list of TestataMovimento2
 * objects and writes headers back with SQL text built by String.Format. RicercaDataset builds a
 * SELECT from the caller's criteria and ordering, and CreaCollezione runs it, empties the list and
 * adds one object per row. DataBinding followed by DataMember does the same from a DataSet
 * supplied from outside. Add turns away any header whose Anno and Numero are already in the list.
 * Insert numbers each new header within its year before writing it, and CancellaTestateNulle
 * deletes headers that have no rows in MGMOV00F.
 */
namespace ValtaVio.Tabelle
{
    using System;
    using System.Data;
    using System.Collections;

    public class TabellaMKTestateMovimenti : TabellaDatabase
    {
        #region Fields

        /// <summary>
        /// Holds the DataSet from the last CreaCollezione or DataBinding call; DataMember reads its
        /// rows from here.
        /// </summary>
        private DataSet oMydst = null;
        #endregion

        #region Constructors and Destructors

        public TabellaMKTestateMovimenti()
        {
        }

        public TabellaMKTestateMovimenti(DatabaseBralarex DatabaseBralarex2)
            : base(DatabaseBralarex2, "MOVIMENTITEST")
        {
        }

        public void CreaCollezione(string[] MyArrayRicerca, string[] MyArrayOrdine)
        {
            // Replaces the stored DataSet. Both arrays go into RicercaDataset as raw SQL text, so
            // each needs at least one entry.
            this.MyDataSet = this.RicercaDataset(MyArrayRicerca, MyArrayOrdine);
            //Genero l'anagrafica con gli elementi che ci sono
            if (this.MyDataSet.Tables[base.DatiTabella.NomeTabella] != null)
            {
                // Clearing first makes the list match this query alone; otherwise Add would skip
                // fresh rows whose Anno and Numero match entries left from before.
                this.RemoveAll();
                TestataMovimento2 RecordPasso;
                foreach (DataRow MyRigaDati in this.MyDataSet.Tables[base.DatiTabella.NomeTabella].Rows)
                {
                    RecordPasso = new TestataMovimento2();
                    // Convert.ToInt32 throws on DBNull, so every numeric column read here must be
                    // non-null in each row.
                    RecordPasso.Anno = Convert.ToInt32(MyRigaDati["ANNO"]);
                    RecordPasso.Numero = Convert.ToInt32(MyRigaDati["NUMERO"]);
                    RecordPasso.RecordTipoDoc.Codice = MyRigaDati["TIPODOC"].ToString();
                    RecordPasso.RecordTipoDoc.Descrizione = MyRigaDati["DESCRTIPODOC"].ToString();
                    // DATAREG and DATABOLLA are read as integers, so dates in these columns are
                    // stored as numbers.
                    RecordPasso.DataCreazione = Convert.ToInt32(MyRigaDati["DATAREG"]);
                    RecordPasso.RecordDDT.DataBolla = Convert.ToInt32(MyRigaDati["DATABOLLA"]);
                    RecordPasso.RecordDDT.NumeroBolla = Convert.ToInt32(MyRigaDati["NUMEROBOLLA"]);
                    // Convert.ToString turns a DBNull suffix into an empty string instead of
                    // throwing.
                    RecordPasso.RecordDDT.SuffBolla = Convert.ToString(MyRigaDati["SUFFISSOBOLLA"]);
                    RecordPasso.RecordAnagrafico.PreCodice = Convert.ToInt32(MyRigaDati["PRECODICE"]);
                    RecordPasso.RecordAnagrafico.Codice = Convert.ToInt32(MyRigaDati["CODICE"]);

                    RecordPasso.Contatore = Convert.ToInt32(MyRigaDati["CONTA"]);
                    // RicercaDataset selects IVA without an alias, so the column keeps the name
                    // IVA.
                    RecordPasso.RecordAnagrafico.RecordIVA.Codice = Convert.ToString(MyRigaDati["IVA"]);


                    // The RIGHT JOIN in RicercaDataset leaves ANAGRAFICO null when no registry row
                    // matches PRECODICE and CODICE; the description then keeps its default.
                    if (MyRigaDati["ANAGRAFICO"]!=DBNull.Value){
                    RecordPasso.RecordAnagrafico.Descrizione = Convert.ToString(MyRigaDati["ANAGRAFICO"]);
                    }
                    // A row whose Anno and Numero are already in the list is dropped, because Add
                    // returns null without storing it.
                    this.Add(RecordPasso);
                }
            }
        }

        #endregion

        #region Public Properties

        public System.Data.DataSet MyDataSet
        {
            get { return oMydst; }
            set { oMydst = value; }
        }



        /// <summary>
        /// Returns the base InnerList itself, so items added through it do not get Add's duplicate
        /// check.
        /// </summary>
        public ArrayList MyLista
        {
            get { return base.InnerList; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Only stores the DataSet; call DataMember afterwards to fill the list.
        /// </summary>
        public void DataBinding(System.Data.DataSet dst)
        {
            this.MyDataSet = dst;

        }


        /// <summary>
        /// Unlike CreaCollezione, this does not clear the list, so rows are appended and repeats of
        /// an existing Anno and Numero are skipped. SUFFISSOBOLLA and IVA are not read. The named
        /// table must exist in the DataSet.
        /// </summary>
        public void DataMember(string nomeTabella)
        {
            if (MyDataSet != null)
            {
                TestataMovimento2 RecordPasso;
                foreach (DataRow MyRigaDati in this.MyDataSet.Tables[nomeTabella].Rows)
                {
                    RecordPasso = new TestataMovimento2();
                    RecordPasso.Anno = Convert.ToInt32(MyRigaDati["ANNO"]);
                    RecordPasso.Numero = Convert.ToInt32(MyRigaDati["NUMERO"]);
                    RecordPasso.RecordTipoDoc.Codice = MyRigaDati["TIPODOC"].ToString();
                    RecordPasso.RecordTipoDoc.Descrizione = MyRigaDati["DESCRTIPODOC"].ToString();
                    RecordPasso.DataCreazione = Convert.ToInt32(MyRigaDati["DATAREG"]);
                    RecordPasso.RecordDDT.DataBolla = Convert.ToInt32(MyRigaDati["DATABOLLA"]);
                    RecordPasso.RecordDDT.NumeroBolla = Convert.ToInt32(MyRigaDati["NUMEROBOLLA"]);                    
                    RecordPasso.RecordAnagrafico.PreCodice = Convert.ToInt32(MyRigaDati["PRECODICE"]);
                    RecordPasso.RecordAnagrafico.Codice = Convert.ToInt32(MyRigaDati["CODICE"]);
                    RecordPasso.Contatore = Convert.ToInt32(MyRigaDati["CONTA"]);

                    
                    if (MyRigaDati["ANAGRAFICO"]!=DBNull.Value){
                        RecordPasso.RecordAnagrafico.Descrizione = Convert.ToString(MyRigaDati["ANAGRAFICO"]);
                    }
                                        
                    this.Add(RecordPasso);
                }
            }

        }
        public TestataMovimento2 Item(int Index)
        {
            // An index outside the list throws ArgumentOutOfRangeException.
            return (TestataMovimento2)this.InnerList[Index];
        }

        public TestataMovimento2 Item(TestataMovimento2 record)
        {
            int indice;
            // IndexOf matches by Equals. The record must be in the list, because IndexOf returns
            // -1 otherwise and the indexer then throws.
            indice = this.InnerList.IndexOf(record);
            return (TestataMovimento2)this.InnerList[indice];
        }

        public TestataMovimento2 Add(TestataMovimento2 Value)
        {
            // Returns the stored value, or null when Cerca finds the same Anno and Numero.
            if (this.Cerca(Value) == false)
            {
                this.InnerList.Add(Value);
                return Value;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A linear scan that compares only Anno and Numero. A header for 2024/15 counts as found
        /// even if its other fields differ from the one in the list.
        /// </summary>
        public bool Cerca(TestataMovimento2 record)
        {
            bool trovato = false;
            foreach (TestataMovimento2 testata in this.InnerList)
            {
                if (testata.Anno == record.Anno && testata.Numero == record.Numero)
                {
                    trovato = true;
                    break;
                }
            }
            return trovato;
        }

        public void RemoveAll()
        {
            this.Clear();
        }

        public void Remove(TestataMovimento2 record)
        {
            this.InnerList.Remove(record);
        }

        public void Remove(int Index)
        {
            // Removes by reference whatever object sits at Index.
            TestataMovimento2 MyRecord = (TestataMovimento2)this.InnerList[Index];
            if (MyRecord != null) this.InnerList.Remove(MyRecord);
        }

        /// <summary>
        /// Types 0 and 1 both order by Anno, then by Numero. Any other type returns 0, so every
        /// pair counts as equal. Example: (2023,5) against (2024,1) gives -1, and (2024,3) against
        /// (2024,7) also gives -1.
        /// </summary>
        public int Compare(int tipoComparazione, object a, object b)
        {


            int valoreRitorno = 0;

            switch (tipoComparazione)
            {


                case 0:
                    valoreRitorno = ((TestataMovimento2)a).Anno.CompareTo(((TestataMovimento2)b).Anno);
                    if (valoreRitorno == 0)
                    {
                        valoreRitorno = ((TestataMovimento2)a).Numero.CompareTo(((TestataMovimento2)b).Numero);
                    }
                    break;
                case 1:
                    valoreRitorno = ((TestataMovimento2)a).Anno.CompareTo(((TestataMovimento2)b).Anno);
                    if (valoreRitorno == 0)
                    {
                        valoreRitorno = ((TestataMovimento2)a).Numero.CompareTo(((TestataMovimento2)b).Numero);
                    }
                    break;
            }
            return valoreRitorno;
        }

        /// <summary>
        /// An in-place insertion sort over List. Items before beginIndex are taken as already
        /// sorted, and each later item is shifted back into place. Example: [(2024,3),(2023,9)]
        /// with beginIndex 1 moves (2024,3) up one slot and puts (2023,9) at 0.
        /// </summary>
        public void Sort(int tipoComparazione, int beginIndex)
        {
            if (beginIndex >= List.Count)
            {
                return;
            }
            else
            {
                for (int index = beginIndex; index < List.Count; index++)
                {
                    object x = List[index];
                    int b = index - 1;
                    while (b >= 0 && Compare(tipoComparazione, List[b], x) > 0)
                    {
                        List[b + 1] = List[b]; b--;
                    }
                    List[b + 1] = (TestataMovimento2)x;
                }
            }
        }

        public void Sort(int beginIndex)
        {
            // Uses comparison type 0, which orders by year and then by number.
            Sort(0, beginIndex);
        }

        /// <summary>
        /// Returns the highest MOVNUMR among rows that match every criterion. Each criterion is a
        /// raw SQL condition and is wrapped in brackets.
        /// </summary>
        public int UltimoRecord(String[] criteri)
        {
            String StringaCom = "SELECT max(MOVNUMR) as ULTIMO FROM MOVIMENTITEST WHERE ";
            int i;
            i = 0;

            while (i < criteri.Length)
            {
                StringaCom = StringaCom + "(" + criteri[i] + ") AND ";
                i++;
            }
            // Cutting 4 characters removes the final "AND " and leaves a trailing space. For
            // example, {"MOVANNO = 2024"} ends as "WHERE (MOVANNO = 2024) ".
            StringaCom = StringaCom.Substring(0, StringaCom.Length - 4);
            int valoreRitorno = base.DatiTabella.RicercaInt(StringaCom);
            return valoreRitorno;
        }

        public TestataMovimento2 Insert(TestataMovimento2 record)
        {
            // InsertStringa sets record.Numero and record.Contatore before the command runs, so
            // they stay changed even when Insert returns null.
            String MyValore = InsertStringa(record);
            String[] sql = { MyValore };
            if (DatiTabella.EseguiComandi(sql))
            {
                return record;
            }
            return null;
        }


        public String InsertStringa(TestataMovimento2 mRecord)
        {
            // Fills PAG and MOVIMENTITESTC1 with empty text, and TOTALEVALORE, PERCSCONTO, SCONTO
            // and INDSPEDMERCE with zero.
            String MyValore = " INSERT INTO MOVIMENTITEST  ( MOVANNO, MOVNUMR, TIPODOC, PAG, DATAREG, DATABOLLA, NUMEROBOLLA, SUFFISSOBOLLA, CODICEANAGR, PRECODICEANAGR, TOTALEVALORE, MOVIMENTITESTC1, STATO, PERCSCONTO, SCONTO, INDSPEDMERCE, UTENTE, CONTA, IVA  ) VALUES  ( {0}, {1}, '{2}', '', {3}, {4}, {5}, '{6}', {7}, {8}, 0,'', '{9}', 0, 0, 0, {10}, {11}, '{12}' )";
            // The new counter is the value from DatiTabella.UltimoContatore plus one.
            int contatoreAttuale = DatiTabella.UltimoContatore();
            contatoreAttuale++;
            int conta = 0;
            String Criterio = "MOVANNO = {0}";
            // The year comes from AnnoCorrente, not Anno. That value is both the MOVANNO written
            // and the year searched for the last number.
            Criterio = String.Format(Criterio, mRecord.AnnoCorrente);
            String[] Criteri = { Criterio };
            // The number is the year's current maximum plus one. Example: if the highest MOVNUMR
            // for 2024 is 41, the new header gets 42.
            conta = this.UltimoRecord(Criteri) + 1;
            mRecord.Numero = conta;
            mRecord.Contatore = contatoreAttuale;
            // Text fields pass through TestoSql and are quoted. Numbers, and Utente at position
            // 10, are written without quotes.
            MyValore = String.Format(MyValore, mRecord.AnnoCorrente, conta, TestoSql(mRecord.RecordTipoDoc.Codice), mRecord.DataCreazione, mRecord.RecordDDT.DataBolla, mRecord.RecordDDT.NumeroBolla, TestoSql(mRecord.RecordDDT.SuffBolla), mRecord.RecordAnagrafico.Codice, mRecord.RecordAnagrafico.PreCodice, TestoSql(mRecord.Stato),mRecord.Utente,contatoreAttuale, TestoSql(mRecord.RecordAnagrafico.RecordIVA.Codice));
            return MyValore;
        }
        

        /// <summary>
        /// Changes only TIPODOC and the two registry codes of the row keyed by Anno and Numero.
        /// Returns null when EseguiComandi reports failure.
        /// </summary>
        public TestataMovimento2 Update(TestataMovimento2 record)
        {
            String MySql = " UPDATE MOVIMENTITEST  SET  TIPODOC =  '{0}', CODICEANAGR =  {1}, PRECODICEANAGR =  {2} WHERE  ( (MOVANNO = {3}) AND (MOVNUMR = {4})  )";
            MySql = String.Format(MySql, TestoSql(record.RecordTipoDoc.Codice), record.RecordAnagrafico.Codice, record.RecordAnagrafico.PreCodice, record.Anno, record.Numero);
            String[] sql = { MySql };
            if (base.AvviaDebug == true)
            {
                base.DatiTabella.DebugQuery(sql, "update_test_movimenti");
            }
            if (DatiTabella.EseguiComandi(sql))
            {
                return record;
            }
            return null;


        }

        public DataSet RicercaDataset(String[] criteri, String[] ordinamento)
        {
            // The RIGHT JOIN keeps headers that have no registry row. The INNER JOIN drops headers
            // whose TIPODOC has no row in MK02_TIPIDOC.
            String StringaCom = " SELECT  MOVIMENTITEST.MOVANNO AS ANNO, MOVIMENTITEST.MOVNUMR AS NUMERO, MOVIMENTITEST.TIPODOC AS TIPODOC,  MK02_TIPIDOC.DESCRIZIONE AS DESCRTIPODOC,  MOVIMENTITEST.DATAREG AS DATAREG,  MOVIMENTITEST.DATABOLLA AS DATABOLLA,  MOVIMENTITEST.NUMEROBOLLA AS NUMEROBOLLA,  MOVIMENTITEST.CODICEANAGR AS CODICE,  MOVIMENTITEST.PRECODICEANAGR AS PRECODICE,  MOVIMENTITEST.STATO AS STATO,  MOVIMENTITEST.SUFFISSOBOLLA AS SUFFISSOBOLLA,  MOVIMENTITEST.CONTA AS CONTA,  MOVIMENTITEST.IVA,  MK01_ANAGRAFICI.ANAGRAFICO AS ANAGRAFICO FROM (MK01_ANAGRAFICI  RIGHT JOIN MOVIMENTITEST ON  (MK01_ANAGRAFICI.PRECODICE = MOVIMENTITEST.PRECODICEANAGR) AND  (MK01_ANAGRAFICI.CODICE = MOVIMENTITEST.CODICEANAGR) ) INNER JOIN MK02_TIPIDOC ON  MOVIMENTITEST.TIPODOC = MK02_TIPIDOC.CODICE WHERE ";
            int i = 0;
            while (i < criteri.Length)
            {
                StringaCom = StringaCom + "(" + criteri[i] + ") AND ";
                i++;
            }
            // Removes the final "AND " before adding ORDER BY. Example: criteria
            // {"MOVIMENTITEST.MOVANNO = 2024"} with ordering {"NUMERO"} gives "WHERE
            // (MOVIMENTITEST.MOVANNO = 2024)  ORDER BY NUMERO".
            StringaCom = StringaCom.Substring(0, StringaCom.Length - 4) + " ORDER BY ";
            i = 0;
            while (i < ordinamento.Length)
            {
                StringaCom = StringaCom + ordinamento[i] + ", ";
                i++;
            }
            // Removes the final ", " left by the ordering loop.
            StringaCom = StringaCom.Substring(0, StringaCom.Length - 2);

            String[] sql;
            sql = new String[1];
            sql[0] = StringaCom;
            if (base.AvviaDebug == true)
            {
                base.DatiTabella.DebugQuery(sql, "test_movimenti");
            }


            DataSet dts = new DataSet();
            dts = base.DatiTabella.RicercaDataset(StringaCom);
            // Renaming the first table lets CreaCollezione find it by the name
            // DatiTabella.NomeTabella.
            dts.Tables[0].TableName = base.DatiTabella.NomeTabella;
            return dts;

        }

        public bool CancellaTestateNulle()
        {
            String Mysql;
            // Finds headers with no matching MGMOV00F row: the RIGHT JOIN leaves MVPRGM null
            // exactly where no movement row shares MOVANNO and MOVNUMR.
            String StringaCom = " SELECT MOVIMENTITEST.MOVANNO, MOVIMENTITEST.MOVNUMR  FROM MGMOV00F RIGHT JOIN MOVIMENTITEST ON  (MGMOV00F.MOVNUMR = MOVIMENTITEST.MOVNUMR) AND  (MGMOV00F.MOVANNO = MOVIMENTITEST.MOVANNO)  WHERE (MGMOV00F.MVPRGM Is Null)";
            int conta = 0;
            DataSet dts = new DataSet();
            dts = base.DatiTabella.RicercaDataset(StringaCom);
            dts.Tables[0].TableName = base.DatiTabella.NomeTabella;
            conta = dts.Tables[base.DatiTabella.NomeTabella].Rows.Count;
            String[] sql;
            if (conta > 0)
            {
                int i = 0;
                sql = new string[conta];
                foreach (DataRow MyRigaDati in dts.Tables[base.DatiTabella.NomeTabella].Rows)
                {
                    Mysql = " DELETE FROM MOVIMENTITEST  WHERE  ( (MOVANNO = {0}) AND (MOVNUMR = {1}) )";
                    Mysql = String.Format(Mysql, Convert.ToInt32(MyRigaDati["MOVANNO"]), Convert.ToInt32(MyRigaDati["MOVNUMR"]));
                    sql[i] = Mysql;
                    i++;
                }
                // Sends one DELETE per orphan header as a single batch and returns what
                // EseguiComandi reports.
                return base.DatiTabella.EseguiComandi(sql);
            }
            else
            {
                // Also returns false when there is nothing to delete, so false alone does not tell
                // that case apart from a failed delete.
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Doubles each single quote so the text stays inside a SQL string literal; for example,
        /// O'Neil becomes O''Neil. Convert.ToString turns a null value into an empty string.
        /// </summary>
        private static string TestoSql(object valore)
        {
            string testo = Convert.ToString(valore);
            return testo.Replace("'", "''");
        }
    }
}
