/*
 * Holds one daily-ledger entry: an employee record, a transaction date that starts at the base
 * record's DataOggi value, and a total time in minutes; Copy duplicates the employee record
 * through its own Copy.
 */
using Bralarex.TimeFunction.Port;

namespace ValtaVio.Tabelle
{
    public class RecordLibroGiornale : RecordBralarex
    {
        private ValtaVio.Tabelle.RecordDipendente _RecordDipendente;
        private int iDataTran;
        private int iTempoTotMin;


        public RecordDipendente RecordDipendente
        {
            get { return _RecordDipendente; }
            set { _RecordDipendente = value; }
        }
        public int DataTran
        {
            get { return iDataTran; }
            set { iDataTran = value; }
        }
        public int TempoTotMin
        {
            get { return iTempoTotMin; }
            set { iTempoTotMin = value; }
        }
        public RecordLibroGiornale()
        {
            _RecordDipendente = new RecordDipendente();
            iDataTran = this.DataOggi;
            iTempoTotMin = 0;
        }
        /// <summary>
        /// The copy's DataTran comes from the constructor, so it is DataOggi rather than this
        /// record's DataTran; only the employee and TempoTotMin are carried over.
        /// </summary>
        public RecordLibroGiornale Copy()
        {
            RecordLibroGiornale myScheda = new RecordLibroGiornale();
            myScheda.RecordDipendente = this.RecordDipendente.Copy();
            myScheda.TempoTotMin = this.iTempoTotMin;
            return myScheda;
        }
    }
}
