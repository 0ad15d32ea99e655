/*
 * Adds three integer fields, AnnoOrdPro, NumeroOrdPro and RigaOrdPro, to a row record of the base
 * class; each constructor and Azzera sets them to zero.
 */
using BralaRex;

namespace ValtaVio.Tabelle
{
	public class RecordRigaODL: RecordRigaDocumentiIntestati 
	{
		private int		iAnnoOrdPro;
		private int		iNumeroOrdPro;
		private int		iRigaOrdPro;
    public int AnnoOrdPro
    {
      get { return iAnnoOrdPro; }
      set { iAnnoOrdPro = value; }
    }
    public int NumeroOrdPro
    {
      get { return iNumeroOrdPro; }
      set { iNumeroOrdPro = value; }
    }
    public int RigaOrdPro
    {
      get { return iRigaOrdPro; }
      set { iRigaOrdPro = value; }
    }
    /// <summary>
    /// Clears only the three fields of this class and leaves the base fields as they are.
    /// </summary>
    public void Azzera()
    {
      iRigaOrdPro = 0;
		  iAnnoOrdPro = 0;
		  iNumeroOrdPro = 0;
    }

		public RecordRigaODL()
		{
			iRigaOrdPro = 0;
			iAnnoOrdPro = 0;
			iNumeroOrdPro = 0;
		}
		
		/// <summary>
		/// The arguments go only to the base constructor, so AnnoOrdPro, NumeroOrdPro and
		/// RigaOrdPro still start at zero.
		/// </summary>
		public RecordRigaODL(int anno, int numero, int riga):
      base(anno, numero,riga)
		{
			iRigaOrdPro = 0;
			iAnnoOrdPro = 0;
			iNumeroOrdPro = 0;
		}

    private void CalcolaConsuntivo()
    {

    }


	}
}
