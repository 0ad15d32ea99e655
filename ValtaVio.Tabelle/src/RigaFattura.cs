/*
 * Adds a NumeroFattura string, set to "0" at construction, to a document row inherited from
 * RecordRigaDocumentiIntestati.
 */
using System.Data.SqlClient;

using Bralarex.Risorse.DescProvider;
using Bralarex.Risorse.GenerazioneQuery;


namespace ValtaVio.Tabelle
{
	public class RigaFattura : RecordRigaDocumentiIntestati
{
		private string sNumeroFattura;
		public string NumeroFattura {
			get { return sNumeroFattura; }
			set { sNumeroFattura = value; }
		}


		public RigaFattura():
			base()
		{
			sNumeroFattura = "0";
		}
	}
}
