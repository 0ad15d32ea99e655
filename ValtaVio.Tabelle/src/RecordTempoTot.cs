/*
 * Holds a time record that adds to the fields inherited from RecordTempoCDL an array of four
 * RecordTempoProduzione entries, one per operation type "1" to "4". The constructor fills that
 * array. Copy builds a new instance field by field and hands the array to
 * RecordTempoTotOperatore.CopiaVettoreRecordTempoProduzione.
 */
namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Classe RecordTempoTot.
    /// </summary>
    public class RecordTempoTot : RecordTempoCDL
    {
        #region Construttori

        /// <summary>
        /// The setter stores the given reference as is, so null or an array of any length can
        /// replace the four default entries.
        /// </summary>
        public RecordTempoProduzione[] VettoreRecordTempoProduzione
        {
            get { return _VettoreRecordTempoProduzione; }
            set { _VettoreRecordTempoProduzione = value; }
        }

        private RecordTempoProduzione[] _VettoreRecordTempoProduzione = null;

        public RecordTempoTot()
        {
            // Slot i gets TipoOperazione i + 1 as text, so index 2 holds "3" and a new instance
            // never starts with a null entry.
            _VettoreRecordTempoProduzione = new RecordTempoProduzione[4];
            _VettoreRecordTempoProduzione[0] = new RecordTempoProduzione();
            _VettoreRecordTempoProduzione[1] = new RecordTempoProduzione();
            _VettoreRecordTempoProduzione[2] = new RecordTempoProduzione();
            _VettoreRecordTempoProduzione[3] = new RecordTempoProduzione();
            _VettoreRecordTempoProduzione[0].TipoOperazione = "1";
            _VettoreRecordTempoProduzione[1].TipoOperazione = "2";
            _VettoreRecordTempoProduzione[2].TipoOperazione = "3";
            _VettoreRecordTempoProduzione[3].TipoOperazione = "4";
        }

        #endregion Construttori

        #region Metodi

        /// <summary>
        /// Metodo Copy.
        /// </summary>
        /// <returns>The copied RecordTempoTot.</returns>
        public RecordTempoTot Copy()
        {
            // The new object's per-operation entries are copies of this instance's entries.
            RecordTempoTot objCopy = new RecordTempoTot();
            // When the source array is null, the copy keeps the four default entries its own
            // constructor created.
            if (_VettoreRecordTempoProduzione != null)
                objCopy.VettoreRecordTempoProduzione = RecordTempoTotOperatore.CopiaVettoreRecordTempoProduzione(_VettoreRecordTempoProduzione);
            // Nested records are duplicated through their own Copy, so all three must be non-null
            // on the source.
            objCopy.RecordRigaOrdinePro = (RecordRigaOrdinePro)RecordRigaOrdinePro.Copy();
            objCopy.RecordDipendente = (RecordDipendente)RecordDipendente.Copy();
            objCopy.RecordRisorsa = (RecordRisorsa)RecordRisorsa.Copy();
            objCopy.DataTran = this.DataTran;
            objCopy.DataFine = this.DataFine;
            objCopy.OraFine = this.OraFine;
            objCopy.OraInizio = this.OraInizio;
            // Only Anno, Numero and Riga are written, into the RecordOrdinePro the new instance
            // already holds, so RecordOrdinePro and RigaOrdiniCli2 must be non-null on both
            // objects.
            objCopy.RecordOrdinePro.RigaOrdiniCli2.Anno = this.RecordOrdinePro.RigaOrdiniCli2.Anno;
            objCopy.RecordOrdinePro.RigaOrdiniCli2.Numero = this.RecordOrdinePro.RigaOrdiniCli2.Numero;
            objCopy.RecordOrdinePro.RigaOrdiniCli2.Riga = this.RecordOrdinePro.RigaOrdiniCli2.Riga;
            objCopy.TipoTime = this.TipoTime;
            objCopy.TempoTot = this.TempoTot;
            objCopy.TipoTran = this.TipoTran;
            objCopy.TipoOperazione = this.TipoOperazione;
            // RecordDipendente2 is assigned as is rather than through a Copy call.
            objCopy.RecordDipendente2 = RecordDipendente2;
            return objCopy;
        }

        #endregion Metodi
    }
}
