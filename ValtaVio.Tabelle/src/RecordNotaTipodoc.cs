/*
 * Holds a note text, through the inherited description, for one document type and one
 * RecordAnagrafico. It extends the description record with those two linked records, which the
 * constructor creates so that loaders can set their fields straight away.
 */
namespace ValtaVio.Tabelle
{
	public class RecordNotaTipoDoc : RecordDescrizione
	{
		private RecordTipoDoc oRecordTipoDoc;
		
		private RecordAnagrafico oRecordAnagrafico;

		public RecordTipoDoc RecordTipoDoc
		{
			get{return oRecordTipoDoc;}
			set{oRecordTipoDoc = value;}
		}

		public RecordAnagrafico RecordAnagrafico
		{
			get{return oRecordAnagrafico;}
			set{oRecordAnagrafico = value;}
		}

		/// <summary>
		/// Costruttore
		/// </summary>
		public RecordNotaTipoDoc()
		{
            RecordTipoDoc = new RecordTipoDoc();
            RecordAnagrafico = new RecordAnagrafico();
		}

        /// <summary>
        /// Does no work and always returns true.
        /// </summary>
        public bool RecuperaDati()
        {
            return true;
        }
		
	}
}
