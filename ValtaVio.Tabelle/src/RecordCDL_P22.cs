/*
 * Extends RecordCodiceStringa with a CDL ERP code held as a string and as an integer; the two are
 * set separately and never kept in step.
 */
namespace ValtaVio.Tabelle{
    public class RecordCDL_P22 : RecordCodiceStringa{
		private string sCodiceCDL_ERPStringa = "";
        private int iCodiceCDL_ERPIntero;

        public string CodiceCDL_ERPStringa {
			get { return sCodiceCDL_ERPStringa; }
			set { sCodiceCDL_ERPStringa = value; }
		}

        public int CodiceCDL_ERPIntero {
			get { return iCodiceCDL_ERPIntero; }
			set { iCodiceCDL_ERPIntero = value; }
		}

        public RecordCDL_P22() : base(){
        }

		public RecordCDL_P22(string _codice) : base(_codice){
		}
	}//End_Class
}//End_Namespace
