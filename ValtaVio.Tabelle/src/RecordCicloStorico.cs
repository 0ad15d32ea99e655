/*
 * Adds nothing to RecordCiclo; both constructors pass straight to the base ones.
 */
using Bralarex.Database;
namespace ValtaVio.Tabelle
{
	public class RecordCicloStorico: RecordCiclo
	{
        
		public RecordCicloStorico()
		{
		
		}

		public RecordCicloStorico(RecordArticolo articolo)
			:base(articolo)
		{
			
		}
	}
}
