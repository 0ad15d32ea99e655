/*
 * Holds one VAT journal row and loads it in two ways. The DataRow constructor maps a query row
 * onto this record and onto its nested anagrafico, causale, currency and VAT code records.
 * RecuperaDati refills only the four amounts by looking the document up by number, date and year.
 * CalcolaValori sums taxable amount and tax over every row of the same registration. The
 * RecuperaDatiGaugin overloads turn document data into string criteria for the array overload.
 */
using System.Data;
using ValtaVio.Funzioni;


namespace ValtaVio.Tabelle
{
    public class RecordPrimaNotaIVA : RecordRigaDocumentiIntestati
    {
       private RecordCausaleContabile _RecordCausaleContabile = null;
       private RecordRegistroIVA _RecordRegistroIVA=null;
        private string sCausale;
        private string sNumeroFattura;
        private string sSuffissoFattura = "";
        private int iDataDoc;
        private int iRigaGiornale;
        private int iDareAvere;
        private int iPartita;
        private int iRigaPartita;
        private int iProtocollo;
        /// <summary>
        /// Defaults to MEK; the DataRow constructor replaces it with the trimmed ORIGINE column.
        /// </summary>
        private string sOrigine = "MEK";
        public string Origine { get => sOrigine; set => sOrigine = value; }
        public RecordCausaleContabile RecordCausaleContabile { get => _RecordCausaleContabile; set => _RecordCausaleContabile = value; }
        /// <summary>
        /// An empty value is stored as a single space, so an empty string never reaches the field
        /// through the setter; only the field's initial value bypasses this. A null value throws on
        /// Length.
        /// </summary>
        public string SuffissoFattura { get => sSuffissoFattura; set { if (value.Length == 0) value = " "; sSuffissoFattura = value; } }
        public string Causale { get => sCausale; set => sCausale = value; }
        public string NumeroFattura { get => sNumeroFattura; set => sNumeroFattura = value; }
        public int DataDoc { get => iDataDoc; set => iDataDoc = value; }
        public int RigaGiornale { get => iRigaGiornale; set => iRigaGiornale = value; }
        public int DareAvere { get => iDareAvere; set => iDareAvere = value; }
        public RecordRegistroIVA RecordRegistroIVA { get => _RecordRegistroIVA; set => _RecordRegistroIVA = value; }
        public int Partita { get => iPartita; set => iPartita = value; }
        public int RigaPartita { get => iRigaPartita; set => iRigaPartita = value; }
        public int Protocollo { get => iProtocollo; set => iProtocollo = value; }

       

        /// <summary>
        /// Creates the nested registro and causale records so later code can set their fields
        /// directly. NumeroFattura starts as the string 0, not as an empty string.
        /// </summary>
        public RecordPrimaNotaIVA()
        {
            sCausale = "";
            sNumeroFattura = "0";
            DataDoc = 0;
            RigaGiornale = 0;
            DareAvere = 0;
            _RecordRegistroIVA = new RecordRegistroIVA();
            _RecordCausaleContabile = new RecordCausaleContabile();
            Partita = 0;
            RigaPartita = 0;
            Protocollo = 0;
        }
        /// <summary>
        /// Chaining to this() creates RecordCausaleContabile before the assignments below write
        /// into it. Only PAGAMENTO, BARAGS and TIPOCAUSALE are checked for DBNull. A null in any
        /// other numeric column makes Convert throw, while a null text column becomes an empty
        /// string.
        /// </summary>
        public RecordPrimaNotaIVA(DataRow riga):this()
        {
Anno = System.Convert.ToInt32(riga["PRMNANNO"]) ;
Numero = System.Convert.ToInt32(riga["PRMNNUMR"]) ;
Riga = System.Convert.ToInt32(riga["PRMNRIGA"]) ;


RecordAnagrafico.PreCodice = System.Convert.ToInt32(riga["PRECODICEINTEST"]);
RecordAnagrafico.Codice = System.Convert.ToInt32(riga["CODICEINTEST"]);
if (riga["PAGAMENTO"] != System.DBNull.Value)
        RecordAnagrafico.RecordPagamento.Codice = System.Convert.ToString(riga["PAGAMENTO"]).TrimEnd();

if (riga["BARAGS"] != System.DBNull.Value)
RecordAnagrafico.Descrizione = System.Convert.ToString(riga["BARAGS"]);

DataCreazione = System.Convert.ToInt32(riga["DATAREG"]);
Contatore = System.Convert.ToInt32(riga["CONTA"]);

// The causale is trimmed before it is copied as the causale code. DESCRCAUSALE is read only when
// TIPOCAUSALE is present.
Causale = System.Convert.ToString(riga["CAUSALE"]).TrimEnd();
RecordCausaleContabile.Codice = this.Causale;
if (riga["TIPOCAUSALE"] != System.DBNull.Value)
{
RecordCausaleContabile.TipoCausale = System.Convert.ToString(riga["TIPOCAUSALE"]);
RecordCausaleContabile.Descrizione = System.Convert.ToString(riga["DESCRCAUSALE"]);
}
DataDoc = System.Convert.ToInt32(riga["DATADOC"]);
NumeroFattura = System.Convert.ToString(riga["NUMERODOC"]);
// A null or empty SUFFISSODOC converts to an empty string, which the setter stores as a single
// space.
SuffissoFattura = System.Convert.ToString(riga["SUFFISSODOC"]);
RecordAnagrafico.RecordValuta.Codice = System.Convert.ToString(riga["VALUTA"]);
RecordAnagrafico.RecordValuta.DataValuta = System.Convert.ToInt32(riga["DATAVALUTA"]);
RecordAnagrafico.RecordValuta.CambioValuta = System.Convert.ToDouble(riga["CAMBIOVALUTA"]);
Imponibile = System.Convert.ToDouble(riga["IMPONIBILE"]);
ImponibileValuta = System.Convert.ToDouble(riga["IMPONIBILEVALUTA"]);
Imposta = System.Convert.ToDouble(riga["IMPOSTA"]);
ImpostaValuta = System.Convert.ToDouble(riga["IMPOSTAVALUTA"]);
Protocollo = System.Convert.ToInt32(riga["PROTOCOLLO"]);
// The totals are derived, not read: imponibile 100 and imposta 22 give Importo 122. The sum is
// passed through MathMec.Round with 2, and the currency total with 3.
Importo = MathMec.Round(Imponibile + Imposta, 2);
ImportoValuta = MathMec.Round(ImponibileValuta + ImpostaValuta, 3);
RecordAnagrafico.RecordIVA.Codice = System.Convert.ToString(riga["CODICEIVA"]);
RecordAnagrafico.RecordIVA.Descrizione = System.Convert.ToString(riga["DESCRIZIONEIVA"]);
RecordAnagrafico.RecordIVA.Aliquota = System.Convert.ToDouble(riga["ALIQUOTA"]);
Note = System.Convert.ToString(riga["NOTE"]).TrimEnd();
Origine = System.Convert.ToString(riga["ORIGINE"]).TrimEnd();
        }
         /// <summary>
         /// Matches on document number, document date and registration year. It copies the four
         /// amounts only when exactly one row matches. With zero or several matches it returns
         /// false and leaves every field unchanged. Importo and ImportoValuta are not recomputed
         /// here.
         /// </summary>
         public bool RecuperaDati()
        {
            TabellaPrimaNotaIVA tbPNIVA = new TabellaPrimaNotaIVA();
            string criterio1 = "PRIMANOTAIVA.NUMERODOC = '{0}'";
            // A null number is searched as an empty string, and apostrophes are doubled so the
            // value stays inside the quoted literal: 12'A becomes '12''A'.
            criterio1 = string.Format(criterio1, (NumeroFattura ?? "").Replace("'", "''"));
            string criterio2 = "PRIMANOTAIVA.DATADOC = {0}";
            criterio2 = string.Format(criterio2, DataDoc);
            string criterio4 = "PRIMANOTAIVA.PRMNANNO = {0}";
            criterio4 = string.Format(criterio4,Anno);
            string[] criteri = {criterio1,criterio2,criterio4};
            string[] ordinamento = { "PRIMANOTAIVA.PRMNNUMR", "PRIMANOTAIVA.PRMNRIGA" };
            DataSet dsPNIVA = new DataSet();
            dsPNIVA = tbPNIVA.RicercaDataset(criteri, ordinamento);
            if (dsPNIVA.Tables[tbPNIVA.DatiTabella.NomeTabella].Rows.Count == 1)
            {
                Imponibile = System.Convert.ToDouble(dsPNIVA.Tables[tbPNIVA.DatiTabella.NomeTabella].Rows[0]["IMPONIBILE"]);
                ImponibileValuta = System.Convert.ToDouble(dsPNIVA.Tables[tbPNIVA.DatiTabella.NomeTabella].Rows[0]["IMPONIBILEVALUTA"]);
                Imposta = System.Convert.ToDouble(dsPNIVA.Tables[tbPNIVA.DatiTabella.NomeTabella].Rows[0]["IMPOSTA"]);
                ImpostaValuta = System.Convert.ToDouble(dsPNIVA.Tables[tbPNIVA.DatiTabella.NomeTabella].Rows[0]["IMPOSTAVALUTA"]);
               
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Returns a two-element array: index 0 holds the IMPONIBILE sum and index 1 the IMPOSTA
        /// sum, taken over all rows with this record's Anno and Numero. The record's own fields are
        /// not changed.
        /// </summary>
        public double[] CalcolaValori()
        {
            double[] totali = new double[2];
            totali[0] = 0;
            totali[1] = 0;

            // Unlike RecuperaDati, this table is opened on this record's DatabaseBralarex.
            TabellaPrimaNotaIVA tbPNIVA = new TabellaPrimaNotaIVA(DatabaseBralarex);
            string criterio2 = "PRIMANOTAIVA.PRMNANNO = {0}";
            criterio2 = string.Format(criterio2, Anno);
            string criterio3 = "PRIMANOTAIVA.PRMNNUMR = {0}";
            criterio3 = string.Format(criterio3, Numero);
            string[] criteri = {criterio3,criterio2};
            totali[0] = tbPNIVA.DatiTabella.Somma("IMPONIBILE", criteri);
            totali[1] = tbPNIVA.DatiTabella.Somma("IMPOSTA", criteri);
            tbPNIVA = null;
            return totali;
        }
        public bool RecuperaDatiGaugin()
        {
            string criterio1 = "PRIMANOTAIVA.NUMERODOC = '{0}'";
            criterio1 = string.Format(criterio1, (NumeroFattura ?? "").Replace("'", "''"));
            // Here DATADOC is compared as a quoted literal, unlike the unquoted date in
            // RecuperaDati. Rows are ordered by NUMERO and RIGA rather than by the PRMN columns.
            string criterio2 = "PRIMANOTAIVA.DATADOC = '{0}'";
            criterio2 = string.Format(criterio2, DataDoc);
            string[] criteri = { criterio1, criterio2 };
            string[] ordinamento = { "PRIMANOTAIVA.NUMERO", "PRIMANOTAIVA.RIGA" };
            return this.RecuperaDatiGaugin(criteri, ordinamento);
        }
        /// <summary>
        /// Takes all three values as strings. Each null becomes empty and each apostrophe is
        /// doubled before the value is quoted into its criterion; the criteria and ordering then go
        /// to the array overload.
        /// </summary>
        public bool RecuperaDatiGaugin(string fattura, string datafattura,string intestatario)
        {
            string criterio1 = "PRIMANOTAIVA.NUMERODOC = '{0}'";
            criterio1 = string.Format(criterio1, (fattura ?? "").Replace("'", "''"));
            string criterio2 = "PRIMANOTAIVA.DATADOC = '{0}'";
            criterio2 = string.Format(criterio2, (datafattura ?? "").Replace("'", "''"));
            string criterio3 = "PRIMANOTAIVA.INTESTATARIO = '{0}'";
            criterio3 = string.Format(criterio3, (intestatario ?? "").Replace("'", "''"));
            string[] criteri = { criterio1, criterio2, criterio3 };
            string[] ordinamento = { "PRIMANOTAIVA.NUMERO", "PRIMANOTAIVA.RIGA" };
            return this.RecuperaDatiGaugin(criteri, ordinamento);
        }
        public bool RecuperaDatiGaugin( string[] criteri, string[] ordinamento)
        {
            return false;
        }
    }
}
