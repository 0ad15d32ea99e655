/*
 * Ties a model row to its RecordPrimaNotaModello and to an account record. The constructor creates
 * both, so callers can set their fields without null checks.
 */
using ValtaVio.Funzioni;
namespace ValtaVio.Tabelle
{
    public class RecordPrimaNotaModelloRiga : RecordRigaDocumentiIntestati
    {
        private RecordPrimaNotaModello _RecordPrimaNotaModello=null;
        private RecordContoStandard _ContoContabile = null;

        public RecordPrimaNotaModello oRecordPrimaNotaModello { get => _RecordPrimaNotaModello; set => _RecordPrimaNotaModello = value; }
        public RecordContoStandard ContoContabile { get => _ContoContabile; set => _ContoContabile = value; }

        public RecordPrimaNotaModelloRiga()
        {
            _RecordPrimaNotaModello = new RecordPrimaNotaModello();
            _ContoContabile = new RecordContoStandard();
        }
    }
}
