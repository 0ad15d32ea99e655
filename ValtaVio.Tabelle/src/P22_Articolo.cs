/*
 * Extends RecordArticolo with the ELIMINATO and ERPCODE column values and a material-detail
 * object, and can fill all of them from a DataRow.
 */
using System;

namespace ValtaVio.Tabelle{

    public class P22_Articolo : RecordArticolo {
		private string sEliminato = "";
		private string sCodiceERP = "";
		private RecordMaterialeDettagli oRecordMaterialeDett = null;

		public string CodiceERP {
			get { return sCodiceERP; }
			set {
				// An empty string is stored as one space; a null value throws on Length.
				if (value.Length == 0) {
					value = " ";
				}
				sCodiceERP = value;
			}
		}


		public string Eliminato {
			get { return sEliminato; }
			set {
				if (value.Length == 0) {
					value = " ";
				}
				sEliminato = value;
			}
		}

		public RecordMaterialeDettagli RecordMaterialeDett {
			get { return oRecordMaterialeDett; }
			set { oRecordMaterialeDett = value; }
		}

		public P22_Articolo() : base() {
			oRecordMaterialeDett = new RecordMaterialeDettagli();
		}

		public P22_Articolo(string codice) : base(codice){
			oRecordMaterialeDett = new RecordMaterialeDettagli();
		}

		public P22_Articolo(System.Data.DataRow riga) : base(riga){
            // This assigns the field, so an empty column stays empty and does not become the
            // single space the setter would store.
            sEliminato = riga["ELIMINATO"].ToString().Trim();
            oRecordMaterialeDett = new RecordMaterialeDettagli();
            Descrizione = riga["DESCRIZIONE"].ToString().Trim();
            Descrizione2 = "";
            // Text past 40 characters moves to Descrizione2: a 55-character value keeps characters
            // 0 to 39 and passes on the last 15.
            if (Descrizione.Length > 40) {
                string sLocalString = Descrizione;
                Descrizione = sLocalString.Substring(0, 40);
                Descrizione2 = sLocalString.Substring(40, sLocalString.Length - 40);
            }
            // A null ERPCODE leaves the code as an empty string.
            if ((riga["ERPCODE"] != System.DBNull.Value)) {
				sCodiceERP = riga["ERPCODE"].ToString().Trim();
			}
		}


	}//End_Class
}//End_Namespace
