/*
 * Extends RecordPartita with the row, date and causale of an unpaid item; these default to 0, 0
 * and an empty string until set.
 */
namespace ValtaVio.Tabelle
{
    public class RecordInsolutoPartita:RecordPartita
    {
        private int iRigaInsoluto = 0;
        private int iDataInsoluto = 0;
        private string sCausaleInsoluto = "";

        public int RigaInsoluto

        {
            get { return iRigaInsoluto; }
            set { iRigaInsoluto = value; }
        }

        public int DataInsoluto
        {
            get { return iDataInsoluto; }
            set { iDataInsoluto = value; }
        }

        public string CausaleInsoluto
        {
            get { return sCausaleInsoluto; }
            set { sCausaleInsoluto = value; }
        }
    
    }
}
