/*
 * Computes a partita's installment total. CalcolaTotaleScadenze reads the SCADENZE rows that match
 * the linked RecordPartita's number and row and sums their IMPORTO into TotaleScadenze. It also
 * writes the installment count and a prima nota reference back onto that RecordPartita. The other
 * properties only hold values.
 */
using System;
using System.Data;

namespace ValtaVio.Tabelle
{
    public class RecordIncPag:RecordRigaDocumentiIntestati
    {
        private int iDataTransazione=0;
        private double dTotaleScadenze=0;
        private int iDatoAvuto;
        private RecordPartita oRecordPartita;
        private RecordTipoDoc oRecordTipoDoc;
        public double TotaleScadenze
        {
            get { return this.dTotaleScadenze; }
            set { this.dTotaleScadenze = value; }
        }
        public int DataTransazione
        {
            get { return this.iDataTransazione; }
            set { this.iDataTransazione = value; }
        }
        public int DatoAvuto
        {
            get { return this.iDatoAvuto; }
            set { this.iDatoAvuto = value; }
        }
        public  RecordPartita RecordPartita
        {
            get { return this.oRecordPartita; }
            set { this.oRecordPartita = value; }
        }
        public RecordTipoDoc RecordTipoDoc
        {
            get { return this.oRecordTipoDoc; }
            set { this.oRecordTipoDoc = value; }
        }
        /// <summary>
        /// Starts with an empty RecordPartita and RecordTipoDoc, so CalcolaTotaleScadenze can
        /// dereference RecordPartita without a null check.
        /// </summary>
        public RecordIncPag()
        {
            this.DatoAvuto = 0;
            this.oRecordPartita = new RecordPartita();
            this.oRecordTipoDoc = new RecordTipoDoc();
        }
        /// <summary>
        /// Keeps the caller's RecordPartita object itself, so the caller sees the NumeroRate and
        /// RecordPrimaNotaImporto values that CalcolaTotaleScadenze writes. A null argument makes
        /// that method throw.
        /// </summary>
        public RecordIncPag(RecordPartita miaPartita)
        {
            this.DatoAvuto = 0;
            this.oRecordPartita = miaPartita;
            this.oRecordTipoDoc = new RecordTipoDoc();
        }
        public bool CalcolaTotaleScadenze()
        {
            // Both values are reset first, so a second call recomputes instead of adding. With no
            // matching rows they stay 0 and the method returns false.
            this.dTotaleScadenze = 0;
            this.RecordPartita.NumeroRate = 0;
            TabellaScadenze tabScadenze = new TabellaScadenze(DatabaseBralarex);
            string criterio1 = "SCADENZE.PARTITA = {0}";
            criterio1 = string.Format(criterio1, this.RecordPartita.Numero);
            string criterio2 = "SCADENZE.RIGAPARTITA = {0}";
            criterio2 = string.Format(criterio2, this.RecordPartita.Riga);
            string[] criteri = { criterio1, criterio2 };
            string[] ordinamento = { "SCADENZE.RATA" };
            DataSet ds;
            ds = new DataSet("scadenze");
            ds = tabScadenze.RicercaDataset(criteri, ordinamento);
            if (ds.Tables[tabScadenze.DatiTabella.NomeTabella].Rows.Count > 0)
            {
                foreach (DataRow riga in ds.Tables[tabScadenze.DatiTabella.NomeTabella].Rows)
                {
                    this.dTotaleScadenze = this.dTotaleScadenze + System.Convert.ToDouble(riga["IMPORTO"]);
                    this.RecordPartita.RecordPrimaNotaImporto.Anno = System.Convert.ToInt32(riga["PRMNANNO"]);
                    this.RecordPartita.RecordPrimaNotaImporto.Numero = System.Convert.ToInt32(riga["PRMNNUMR"]);
                    this.RecordPartita.RecordPrimaNotaImporto.DatabaseBralarex = DatabaseBralarex;
                    RecordPartita.NumeroRate++;
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
