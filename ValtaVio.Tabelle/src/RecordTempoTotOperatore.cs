/*
 * Holds a per-operator time record that extends RecordTempoProduzione with an array of four
 * RecordTempoProduzione entries for operation types "1" to "4", and supplies the copy helpers that
 * this class and RecordTempoTot use. Copy copies the scalar fields and nested records itself.
 * CopiaVettoreRecordTempoProduzione walks the array and hands each non-null entry to
 * CopiaRecordTempoProduzione.
 */
namespace ValtaVio.Tabelle
{
    /// <summary>
    /// Classe RecordTempoTotOperatore.
    /// </summary>
    public class RecordTempoTotOperatore : RecordTempoProduzione
    {
        #region Construttori

        /// <summary>
        /// The setter keeps whatever reference it is given, including null or an array of another
        /// length.
        /// </summary>
        public RecordTempoProduzione[] VettoreRecordTempoProduzione
        {
            get { return _VettoreRecordTempoProduzione; }
            set { _VettoreRecordTempoProduzione = value; }
        }

        private RecordTempoProduzione[] _VettoreRecordTempoProduzione = null;

        public RecordTempoTotOperatore()
        {
            // Index i gets TipoOperazione i + 1, so a fresh array reads "1", "2", "3", "4" with no
            // null slots.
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
        /// <returns>The copied RecordTempoTotOperatore.</returns>
        public RecordTempoTotOperatore Copy()
        {
            // The new object's per-operation entries are copies of this instance's entries.
            RecordTempoTotOperatore objCopy = new RecordTempoTotOperatore();
            // A null source array leaves the copy with the four default entries from its
            // constructor.
            if (_VettoreRecordTempoProduzione != null)
                objCopy.VettoreRecordTempoProduzione = CopiaVettoreRecordTempoProduzione(_VettoreRecordTempoProduzione);
            // Each nested record is duplicated through its own Copy, which needs all three to be
            // non-null here.
            objCopy.RecordRigaOrdinePro = (RecordRigaOrdinePro)RecordRigaOrdinePro.Copy();
            objCopy.RecordDipendente = (RecordDipendente)RecordDipendente.Copy();
            objCopy.RecordRisorsa = (RecordRisorsa)RecordRisorsa.Copy();
            objCopy.DataTran = this.DataTran;
            objCopy.DataFine = this.DataFine;
            objCopy.OraFine = this.OraFine;
            objCopy.OraInizio = this.OraInizio;
            // These order reference values go into the RecordOrdinePro the new object already
            // holds, so that object and its RigaOrdiniCli2 must exist on both sides.
            objCopy.RecordOrdinePro.RigaOrdiniCli2.Anno = this.RecordOrdinePro.RigaOrdiniCli2.Anno;
            objCopy.RecordOrdinePro.RigaOrdiniCli2.Numero = this.RecordOrdinePro.RigaOrdiniCli2.Numero;
            objCopy.RecordOrdinePro.RigaOrdiniCli2.Riga = this.RecordOrdinePro.RigaOrdiniCli2.Riga;
            objCopy.TipoTime = this.TipoTime;
            objCopy.TempoTot = this.TempoTot;
            objCopy.TipoTran = this.TipoTran;
            objCopy.TipoOperazione = this.TipoOperazione;
            return objCopy;
        }

        /// <summary>
        /// Returns a new array of the same length. Null slots stay null and every other slot gets a
        /// separate copy, so [a, null, c, d] yields [copy of a, null, copy of c, copy of d]. The
        /// argument must not be null, since its Length is read first.
        /// </summary>
        internal static RecordTempoProduzione[] CopiaVettoreRecordTempoProduzione(RecordTempoProduzione[] vettore)
        {
            RecordTempoProduzione[] vettoreCopia = new RecordTempoProduzione[vettore.Length];
            for (int i = 0; i < vettore.Length; i++)
            {
                if (vettore[i] != null)
                    vettoreCopia[i] = CopiaRecordTempoProduzione(vettore[i]);
            }
            return vettoreCopia;
        }

        /// <summary>
        /// Always builds a plain RecordTempoProduzione whatever the runtime type of origine, so
        /// fields a subclass adds, such as the entry array of RecordTempoTotOperatore, are not
        /// carried over. The three nested records of origine must be non-null.
        /// </summary>
        private static RecordTempoProduzione CopiaRecordTempoProduzione(RecordTempoProduzione origine)
        {
            RecordTempoProduzione copia = new RecordTempoProduzione();
            copia.RecordRigaOrdinePro = (RecordRigaOrdinePro)origine.RecordRigaOrdinePro.Copy();
            copia.RecordDipendente = (RecordDipendente)origine.RecordDipendente.Copy();
            copia.RecordRisorsa = (RecordRisorsa)origine.RecordRisorsa.Copy();
            copia.DataTran = origine.DataTran;
            copia.DataFine = origine.DataFine;
            copia.OraFine = origine.OraFine;
            copia.OraInizio = origine.OraInizio;
            // Only these three values are copied into the RecordOrdinePro created with the new
            // object.
            copia.RecordOrdinePro.RigaOrdiniCli2.Anno = origine.RecordOrdinePro.RigaOrdiniCli2.Anno;
            copia.RecordOrdinePro.RigaOrdiniCli2.Numero = origine.RecordOrdinePro.RigaOrdiniCli2.Numero;
            copia.RecordOrdinePro.RigaOrdiniCli2.Riga = origine.RecordOrdinePro.RigaOrdiniCli2.Riga;
            copia.TipoTime = origine.TipoTime;
            copia.TempoTot = origine.TempoTot;
            copia.TipoTran = origine.TipoTran;
            copia.TipoOperazione = origine.TipoOperazione;
            return copia;
        }

        #endregion Metodi
    }
}
