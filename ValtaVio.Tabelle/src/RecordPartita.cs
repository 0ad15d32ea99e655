/*
 * Keeps one row of a due-date schedule (document number, installment number, due date, amounts and
 * linked account and journal records) and works out that row's due date and amount from a
 * payment-terms detail record. Each CalcolaPartita variant reads iDataDoc through the inherited
 * DataItaliana helper, builds DataScadenza as a yyyymmdd integer by one of three rules chosen by
 * TipoScadenza, then sets the inherited Importo (and, in CalcolaPartita2, Imponibile and Imposta)
 * as a share of a total or as a difference from an earlier figure. DataDoc must therefore be set
 * before any of them runs. RecuperaDatiDaFattura and ContabilitaModificabile query the database
 * using Anno, NumeroDoc and Numero, which must already hold the values to look up.
 */
using System;
using System.Data;
using ValtaVio.Risorse;
using ValtaVio.Funzioni;
using ValtaVio;

namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Members such as Importo, Imponibile, Imposta, Anno, Numero, DataItaliana and
    /// DatabaseBralarex are used here but not declared, so they come from
    /// RecordRigaDocumentiIntestati.
    /// </summary>
    public class RecordPartita : RecordRigaDocumentiIntestati
    {
        /// <summary>
        /// Kept non-empty by the SuffissoFattura setter, which turns "" into a single space; the
        /// field initializer is the only way it holds "".
        /// </summary>
        private string sSuffissoFattura = "";
        /// <summary>
        /// Starts at 1, like iRata in the constructor, so an untouched record describes installment
        /// 1 of 1.
        /// </summary>
        private int iNumeroRate = 1;
        private string sNumeroRegistrazione = "";
        private string sCausale;
        /// <summary>
        /// Each amount has a plain and a Valuta copy; nothing in this class converts one into the
        /// other, so callers must set both.
        /// </summary>
        private double dImportoOriginario = 0;
        private double dImportoOriginarioValuta = 0;
        private double dImportoTotDoc = 0;
        private double dImportoTotDocValuta = 0;
        private int iTipoOperazioneGeneratrice = 0;
        private string sNumeroDoc;


        private int iDataDoc;
        private int iDataScadenza;
        private int iDareAvere;
        private int iRata;

        private int iTipoPresentazione = 0;


        private bool bInsoluto = false;

        /// <summary>
        /// The constructor fills this and the two RecordPrimaNota fields with new instances, so on
        /// a fresh record they are not null; the setters assign whatever is passed.
        /// </summary>
        private RecordCodiceConto _RecordCodiceConto;
        private RecordPrimaNota _RecordPrimaNotaImporto;
        private RecordPrimaNota _RecordPrimaNotaImponibile;


        public bool Insoluto
        {
            get { return bInsoluto; }
            set { bInsoluto = value; }
        }

        public int TipoPresentazione
        {
            get { return iTipoPresentazione; }
            set { iTipoPresentazione = value; }
        }

        public int TipoOperazioneGeneratrice
        {
            get { return iTipoOperazioneGeneratrice; }
            set { iTipoOperazioneGeneratrice = value; }
        }

        public int NumeroRate
        {
            get { return iNumeroRate; }
            set { iNumeroRate = value; }
        }

        public double ImportoTotDoc
        {
            get { return dImportoTotDoc; }
            set { dImportoTotDoc = value; }
        }

        public double ImportoTotDocValuta
        {
            get { return dImportoTotDocValuta; }
            set { dImportoTotDocValuta = value; }
        }

        public double ImportoOriginario
        {
            get { return dImportoOriginario; }
            set { dImportoOriginario = value; }
        }

        public double ImportoOriginarioValuta
        {
            get { return dImportoOriginarioValuta; }
            set { dImportoOriginarioValuta = value; }
        }



        public string SuffissoFattura
        {
            get
            {
                return sSuffissoFattura;
            }
            set
            {
                // Empty input is stored as " " rather than "", so a blank suffix still has length
                // 1.
                if (value.Length == 0)
                {
                    value = " ";
                }
                sSuffissoFattura = value;
            }
        }


        public string NumeroRegistrazione
        {
            get
            {
                return sNumeroRegistrazione;
            }
            set
            {
                sNumeroRegistrazione = value;
            }
        }

        public string Causale
        {
            get { return sCausale; }
            set { sCausale = value; }
        }

        public string NumeroDoc
        {
            get { return sNumeroDoc; }
            set { sNumeroDoc = value; }
        }


        public int DataDoc
        {
            get { return iDataDoc; }
            set { iDataDoc = value; }
        }

        public int DataScadenza
        {
            get { return iDataScadenza; }
            set { iDataScadenza = value; }
        }

        public int DareAvere
        {
            get { return iDareAvere; }
            set { iDareAvere = value; }
        }

        public int Rata
        {
            get { return iRata; }
            set { iRata = value; }
        }

        public RecordCodiceConto RecordCodiceConto
        {
            get { return _RecordCodiceConto; }
            set { _RecordCodiceConto = value; }
        }

        public RecordPrimaNota RecordPrimaNotaImporto
        {
            get { return _RecordPrimaNotaImporto; }
            set { _RecordPrimaNotaImporto = value; }
        }

        public RecordPrimaNota RecordPrimaNotaImponibile
        {
            get { return _RecordPrimaNotaImponibile; }
            set { _RecordPrimaNotaImponibile = value; }
        }

        /// <summary>
        /// NumeroDoc starts as "0" so that Convert.ToInt32(NumeroDoc) in RecuperaDatiDaFattura
        /// gives 0 on a fresh record instead of throwing; DataDoc starts at 0 and has to be set
        /// before any CalcolaPartita call.
        /// </summary>
        public RecordPartita()
        {
            sCausale = "";
            sNumeroDoc = "0";
            DataDoc = 0;
            DataScadenza = 0;
            DareAvere = 0;
            iRata = 1;
            _RecordCodiceConto = new RecordCodiceConto();

            _RecordPrimaNotaImporto = new RecordPrimaNota();
            _RecordPrimaNotaImponibile = new RecordPrimaNota();
        }

        /// <summary>
        /// Sets DataScadenza from DataDoc and record, then sets Importo to record.Percentuale
        /// percent of _importo, or to all of _importo when the percentage is 0, rounded to two
        /// decimals.
        /// </summary>
        public void CalcolaPartita(RecordPagamentoDettagli record, double _importo)
        {
            int mese_co = 0;
            int anno_co = 0;
            int giorno_co = 0;
            int Rifmese = System.Convert.ToInt32(DataItaliana.mostraMeseItaliano(iDataDoc.ToString()));
            int Rifanno = System.Convert.ToInt32(DataItaliana.mostraAnnoItaliano(iDataDoc.ToString()));
            int Rifgiorno = System.Convert.ToInt32(DataItaliana.mostraGiornoItaliano(iDataDoc.ToString()));
            mese_co = Rifmese;
            // The year from DataItaliana is added to 2000, so only years from 2000 on can be
            // produced here.
            anno_co = 2000 + Rifanno;
            giorno_co = Rifgiorno;

            // TipoScadenza "1" counts whole months: Giorni / 30 months are added to the document
            // month and the day is the one GiorniMeseAnno gives for the resulting month and year;
            // the document's own day plays no part.
            if (record.TipoScadenza == "1")
            {
                // Example: document month 11 and Giorni 60 give 11 + 2 = 13, which the block below
                // turns into month 1 of the following year. Only one 12-month wrap is done.
                mese_co = mese_co + System.Convert.ToInt32((record.Giorni / 30));
                if (mese_co > 12)
                {
                    mese_co = mese_co - 12;
                    anno_co = anno_co + 1;
                }

                giorno_co = System.Convert.ToInt32(this.DataItaliana.GiorniMeseAnno(mese_co, anno_co));
                // Packs year, month and day as yyyymmdd, e.g. year 2024, month 1, day 31 gives
                // 20240131.
                DataScadenza = 10000 * anno_co + 100 * mese_co + giorno_co;
            }
            else if (record.TipoScadenza == "2")
            {
                giorno_co = System.Convert.ToInt32(this.DataItaliana.GiorniMeseAnno(mese_co, anno_co));
                DateTime mydatecomodo = new DateTime(anno_co, mese_co, giorno_co);
                mydatecomodo = mydatecomodo.AddDays(System.Convert.ToDouble(record.Giorni));
                DataScadenza = 10000 * mydatecomodo.Year + 100 * mydatecomodo.Month + mydatecomodo.Day;
            }
            else
            {
                DateTime mydatecomodo = new DateTime(anno_co, mese_co, giorno_co);
                mydatecomodo = mydatecomodo.AddDays(System.Convert.ToDouble(record.Giorni));
                DataScadenza = 10000 * mydatecomodo.Year + 100 * mydatecomodo.Month + mydatecomodo.Day;
            }

            if (record.Percentuale != 0)
            {
                // Example: _importo 1000 and Percentuale 30 give 1000 * 30 / 100 = 300.
                this.Importo = _importo * record.Percentuale / 100;
            }
            else
            {
                this.Importo = _importo;
            }
            // Rounding is done once here, after the percentage, so the stored Importo always has
            // at most two decimals.
            this.Importo = ValtaVio.Funzioni.MathMec.Round(
                Importo, 2);
        }

        /// <summary>
        /// Same due-date rules as the overload above, but Importo is the difference between
        /// _importo and _importoPrecedente, with no percentage applied.
        /// </summary>
        public void CalcolaPartita(RecordPagamentoDettagli record, double _importo, double _importoPrecedente)
        {
            int mese_co = 0;
            int anno_co = 0;
            int giorno_co = 0;
            int Rifmese = System.Convert.ToInt32(DataItaliana.mostraMeseItaliano(iDataDoc.ToString()));
            int Rifanno = System.Convert.ToInt32(DataItaliana.mostraAnnoItaliano(iDataDoc.ToString()));
            int Rifgiorno = System.Convert.ToInt32(DataItaliana.mostraGiornoItaliano(iDataDoc.ToString()));
            mese_co = Rifmese;
            anno_co = 2000 + Rifanno;
            giorno_co = Rifgiorno;

            if (record.TipoScadenza == "1")
            {
                mese_co = mese_co + System.Convert.ToInt32((record.Giorni / 30));
                if (mese_co > 12)
                {
                    mese_co = mese_co - 12;
                    anno_co = anno_co + 1;
                }

                giorno_co = System.Convert.ToInt32(this.DataItaliana.GiorniMeseAnno(mese_co, anno_co));
                DataScadenza = 10000 * anno_co + 100 * mese_co + giorno_co;
            }
            else if (record.TipoScadenza == "2")
            {
                giorno_co = System.Convert.ToInt32(this.DataItaliana.GiorniMeseAnno(mese_co, anno_co));
                DateTime mydatecomodo = new DateTime(anno_co, mese_co, giorno_co);
                mydatecomodo = mydatecomodo.AddDays(System.Convert.ToDouble(record.Giorni));
                DataScadenza = 10000 * mydatecomodo.Year + 100 * mydatecomodo.Month + mydatecomodo.Day;
            }
            else
            {
                DateTime mydatecomodo = new DateTime(anno_co, mese_co, giorno_co);
                mydatecomodo = mydatecomodo.AddDays(System.Convert.ToDouble(record.Giorni));
                DataScadenza = 10000 * mydatecomodo.Year + 100 * mydatecomodo.Month + mydatecomodo.Day;
            }
            // Example: _importo 1000 and _importoPrecedente 700.004 give 299.996, which rounds to
            // 300.00. A larger previous amount makes Importo negative.
            this.Importo = _importo - _importoPrecedente;
            this.Importo = ValtaVio.Funzioni.MathMec.Round(
                Importo, 2);
        }


        /// <summary>
        /// Only the month and year of dataPagamento are used; its day is dropped. Example: a
        /// payment in December gives month 13, which wraps to 16 January of the next year.
        /// </summary>
        public int CalcolaDataScadenzaRitenuta(int dataPagamento)
        {
            /* alla data di pagamento si aggiunge un mese e si imposta al 16 del mese */
            int data_comodo = 0;

            int mese_co = 0;
            int anno_co = 0;
            int giorno_co = 0;

            mese_co = System.Convert.ToInt32(
                DataItaliana.mostraMeseItaliano(dataPagamento.ToString()));

            // As in the CalcolaPartita methods, the year from DataItaliana is offset by 2000.
            anno_co = 2000 + System.Convert.ToInt32(
                DataItaliana.mostraAnnoItaliano(dataPagamento.ToString()));

            mese_co = mese_co + 1;
            if (mese_co > 12)
            {
                mese_co = mese_co - 12;
                anno_co = anno_co + 1;
            }

            giorno_co = 16;
            data_comodo = anno_co * 10000 + mese_co * 100 + giorno_co;

            return data_comodo;
        }


        /// <summary>
        /// Looks up this record's partita number by year, document number and DocumentoFiscale, and
        /// on success writes it into Numero.
        /// </summary>
        public bool RecuperaDatiDaFattura(string DocumentoFiscale)
        {
            TabellaScadenze tabS = new TabellaScadenze();

            string chiave0 = "ORDFA00F.OFANNO = {0}";
            chiave0 = String.Format(chiave0, this.Anno);

            string chiave1 = "ORDFA00F.OFNUMD = {0}";
            // Throws FormatException if NumeroDoc does not hold an integer.
            chiave1 = String.Format(
                chiave1, System.Convert.ToInt32(NumeroDoc));

            string chiave2 = "TAORN00F.TAORTF = '{0}'";
            // Single quotes are doubled so the value stays inside the quoted SQL literal of the
            // filter.
            chiave2 = String.Format(chiave2, DocumentoFiscale == null ? null : DocumentoFiscale.Replace("'", "''"));
            // All three strings are passed to RicercaDatasetScadenzeAttive as filter conditions.
            string[] filtri = {chiave0, chiave1, chiave2};

            // Column names handed to the query as its second argument, alongside the filters.
            string[] sSelectCollate = { "SCADENZE.PARTITA", "SCADENZE.RIGAPARTITA", "SCADENZE.RATA" };

            System.Data.DataSet ds = new DataSet();
            ds = tabS.RicercaDatasetScadenzeAttive(filtri, sSelectCollate); 

            // Only a single matching row counts as a hit; zero rows or several rows both return
            // false and leave Numero unchanged.
            if ((ds.Tables[tabS.DatiTabella.NomeTabella].Rows.Count ==1))
            {
                this.Numero = System.Convert.ToInt32(ds.Tables[tabS.DatiTabella.NomeTabella].Rows[0]["PARTITA"]);
                ds = null;
                tabS = null;
                return true;
            }
            ds = null;
            tabS = null;
            return false;
        }

        /// <summary>
        /// Returns true only when a TabellaIncPag collection filtered on SCADENZE.PARTITA = Numero
        /// is empty; one or more rows make it return false.
        /// </summary>
        public bool ContabilitaModificabile()
        {
            // Uses the inherited DatabaseBralarex, so the check runs against the same database
            // this record is bound to.
            TabellaIncPag tabIP = new TabellaIncPag(this.DatabaseBralarex); 

            string chiave0 = "SCADENZE.PARTITA = {0}";
            chiave0 = String.Format(chiave0, this.Numero);
            string[] filtri = { chiave0 };
            tabIP.CreaCollezione(filtri);
            if (!(tabIP.Count > 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Like CalcolaPartita, but scales imponibile and imposta by separate percentages and sums
        /// them into Importo.
        /// </summary>
        public void CalcolaPartita2(RecordPagamentoDettagli record, double _imponibile, double _imposta)
        {
            int mese_co = 0;
            int anno_co = 0;
            int giorno_co = 0;
            int Rifmese = System.Convert.ToInt32(DataItaliana.mostraMeseItaliano(iDataDoc.ToString()));
            int Rifanno = System.Convert.ToInt32(DataItaliana.mostraAnnoItaliano(iDataDoc.ToString()));
            int Rifgiorno = System.Convert.ToInt32(DataItaliana.mostraGiornoItaliano(iDataDoc.ToString()));
            mese_co = Rifmese;
            anno_co = 2000 + Rifanno;
            giorno_co = Rifgiorno;

            if (record.TipoScadenza == "1")
            {
                mese_co = mese_co + System.Convert.ToInt32((record.Giorni / 30));
                if (mese_co > 12)
                {
                    mese_co = mese_co - 12;
                    anno_co = anno_co + 1;
                }

                giorno_co = System.Convert.ToInt32(this.DataItaliana.GiorniMeseAnno(mese_co, anno_co));
                DataScadenza = 10000 * anno_co + 100 * mese_co + giorno_co;
            }
            else if (record.TipoScadenza == "2")
            {
                giorno_co = System.Convert.ToInt32(this.DataItaliana.GiorniMeseAnno(mese_co, anno_co));
                DateTime mydatecomodo = new DateTime(anno_co, mese_co, giorno_co);
                mydatecomodo = mydatecomodo.AddDays(System.Convert.ToDouble(record.Giorni));
                DataScadenza = 10000 * mydatecomodo.Year + 100 * mydatecomodo.Month + mydatecomodo.Day;
            }
            else
            {
                DateTime mydatecomodo = new DateTime(anno_co, mese_co, giorno_co);
                mydatecomodo = mydatecomodo.AddDays(System.Convert.ToDouble(record.Giorni));
                DataScadenza = 10000 * mydatecomodo.Year + 100 * mydatecomodo.Month + mydatecomodo.Day;
            }

            // Unlike CalcolaPartita, a zero percentage here gives 0, not the full amount. Example:
            // _imponibile 1000 at Percentuale 50 gives 500.
            if (record.Percentuale != 0)
            {
                this.Imponibile = _imponibile * record.Percentuale / 100;
            }
            else
            {
                this.Imponibile = 0;
            }
            // Example: _imposta 220 at PercentualeImposta 100 gives 220, and with the 500 above
            // Importo becomes 720.
            if (record.PercentualeImposta != 0)
            {
                this.Imposta = _imposta * record.PercentualeImposta / 100;
            }
            else
            {
                this.Imposta = 0;
            }

            // Imponibile and Imposta keep full precision; only their sum in Importo is rounded to
            // two decimals.
            this.Importo = this.Imponibile + this.Imposta;
            this.Importo = ValtaVio.Funzioni.MathMec.Round(this.Importo, 2);
        }

        /// <summary>
        /// Same due-date rules; Imponibile and Imposta are each the difference from their earlier
        /// values, and Importo is their sum.
        /// </summary>
        public void CalcolaPartita2(RecordPagamentoDettagli record, double _imponibile, double _imponibilePrecedente, double _imposta, double _impostaPrecedente)
        {
            int mese_co = 0;
            int anno_co = 0;
            int giorno_co = 0;
            int Rifmese = System.Convert.ToInt32(DataItaliana.mostraMeseItaliano(iDataDoc.ToString()));
            int Rifanno = System.Convert.ToInt32(DataItaliana.mostraAnnoItaliano(iDataDoc.ToString()));
            int Rifgiorno = System.Convert.ToInt32(DataItaliana.mostraGiornoItaliano(iDataDoc.ToString()));
            mese_co = Rifmese;
            anno_co = 2000 + Rifanno;
            giorno_co = Rifgiorno;

            if (record.TipoScadenza == "1")
            {
                mese_co = mese_co + System.Convert.ToInt32((record.Giorni / 30));
                if (mese_co > 12)
                {
                    mese_co = mese_co - 12;
                    anno_co = anno_co + 1;
                }

                giorno_co = System.Convert.ToInt32(this.DataItaliana.GiorniMeseAnno(mese_co, anno_co));
                DataScadenza = 10000 * anno_co + 100 * mese_co + giorno_co;
            }
            else if (record.TipoScadenza == "2")
            {
                giorno_co = System.Convert.ToInt32(this.DataItaliana.GiorniMeseAnno(mese_co, anno_co));
                DateTime mydatecomodo = new DateTime(anno_co, mese_co, giorno_co);
                mydatecomodo = mydatecomodo.AddDays(System.Convert.ToDouble(record.Giorni));
                DataScadenza = 10000 * mydatecomodo.Year + 100 * mydatecomodo.Month + mydatecomodo.Day;
            }
            else
            {
                DateTime mydatecomodo = new DateTime(anno_co, mese_co, giorno_co);
                mydatecomodo = mydatecomodo.AddDays(System.Convert.ToDouble(record.Giorni));
                DataScadenza = 10000 * mydatecomodo.Year + 100 * mydatecomodo.Month + mydatecomodo.Day;
            }


            // Example: imponibile 1000 minus 600 gives 400 and imposta 220 minus 132 gives 88, so
            // Importo is 488.
            this.Imponibile = _imponibile - _imponibilePrecedente;
            this.Imposta = _imposta - _impostaPrecedente;

            this.Importo = this.Imponibile + this.Imposta;
            this.Importo = ValtaVio.Funzioni.MathMec.Round(this.Importo, 2);
        }
    }
}
